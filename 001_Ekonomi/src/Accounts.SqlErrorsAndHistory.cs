/*
 * Turns a SqlException into a localized explanation, shows it in a modal error dialog and writes
 * it to the error log. The file also records field-level change history for rows in other tables.
 * HistoryAdd inserts one History row and returns its identity as a string. The HistoryAdd* methods
 * each read a column's currently stored value and compare it with a given value; only when the two
 * differ do they append an INSERT for a type-specific history table to the shared
 * strHistorySqlQuery buffer. HistoryInsertSqlQuery sends that whole buffer as one batch and
 * empties it. Every database step uses its own connection from ConnectToDatabase with
 * databaseConnection2 and reports SqlException failures through SqlExceptionError.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Ekonomi
{
    public partial class Accounts : Form
    {
        /// <summary>
        /// Picks a message from e.Number and selectedLanguage through nested if chains. Each number
        /// has its own text for the codes en, no, de and fi, and any other language code falls
        /// through to the final else text. The dialog appears only when showMessage is true, but
        /// the log entry is written in every case, and the method always returns false. The
        /// MarshalAs attributes only govern marshalling to native code and change nothing for
        /// ordinary C# calls.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
        {
            // result is never reassigned and serves only as the constant true in the "== result"
            // comparisons below, so each such test just asks whether the left side is true. The
            // value returned at the end is a literal false, not this variable.
            bool result = true;
            // ProcessStop runs before any text is built, so it has already run even when
            // showMessage is false and no dialog follows.
            this.ProcessStop();
            // Every branch of the chain below assigns text, so it is never empty by the time the
            // dialog and the log entry are produced.
            string text = "";
            // The numbers are tested one after another. A number that matches none of them reaches
            // the generic text at the very end of the chain, which points the user to the error
            // log.
            if (e.Number == 15350)
            {
                // Language codes are compared by exact, case-sensitive string equality, so a value
                // such as "EN" or "en-US" is not treated as "en" and gets the fallback text
                // instead.
                if (this.selectedLanguage == "en")
                {
                    text = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else
                {
                    if (this.selectedLanguage == "no")
                    {
                        text = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                    }
                    else
                    {
                        if (this.selectedLanguage == "de")
                        {
                            text = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                        }
                        else
                        {
                            if (this.selectedLanguage == "fi")
                            {
                                text = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                            }
                            else
                            {
                                // Fallback for every selectedLanguage other than en, no, de and
                                // fi. The same five-way pattern repeats for each error number and
                                // message part below.
                                text = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                            }
                        }
                    }
                }
            }
            else
            {
                // Number -2 gets a fixed text that names no object or command; nothing from
                // e.Message is used for it.
                if (e.Number == -2)
                {
                    if (this.selectedLanguage == "en")
                    {
                        text = "SQL Server did not respond within the specified time.";
                    }
                    else
                    {
                        if (this.selectedLanguage == "no")
                        {
                            text = "SQL Server reagerte ikke innen den angitte tiden.";
                        }
                        else
                        {
                            if (this.selectedLanguage == "de")
                            {
                                text = "SQL Server reagerede ikke inden for den angivne tid.";
                            }
                            else
                            {
                                if (this.selectedLanguage == "fi")
                                {
                                    text = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                                }
                                else
                                {
                                    text = "SQL Server svarade inte inom angiven tid.";
                                }
                            }
                        }
                    }
                }
                else
                {
                    // For 229, 230 and 300 the message is assembled from two parts taken out of
                    // e.Message: text2, a localized verb for the kind of statement, and text3, the
                    // display name of the table involved. Which of the two were found decides
                    // which of four sentence forms is used.
                    if (e.Number == 229 || e.Number == 230 || e.Number == 300)
                    {
                        // text2 stays empty when e.Message contains none of SELECT, UPDATE, INSERT
                        // or DELETE.
                        string text2 = "";
                        // text3 stays empty when no entry of mainDatabaseTable has its Name inside
                        // e.Message.
                        string text3 = "";
                        // The loop relies on mainDatabaseTable having at most 32767 entries, the
                        // largest value a short can hold.
                        short num = 0;
                        // The Length check is needed because the do-while below runs its body
                        // before testing the condition. Without the check, an empty array would be
                        // indexed at 0 and throw IndexOutOfRangeException.
                        if (this.mainDatabaseTable.Length > 0)
                        {
                            do
                            {
                                // This is a case-sensitive substring match made in array order,
                                // and the first entry whose Name appears anywhere in the message
                                // wins. For example, an entry named "Account" is found inside a
                                // message that mentions "Accounts", so the order of entries
                                // decides which one is reported.
                                if (e.Message.Contains(this.mainDatabaseTable[(int)num].Name))
                                {
                                    // ShowName, not Name, goes into the user message, so the
                                    // dialog shows the table's display name rather than the name
                                    // found in the SQL text.
                                    text3 = this.mainDatabaseTable[(int)num].ShowName;
                                    // break stops at the first match, so later entries are never
                                    // checked.
                                    break;
                                }
                                num += 1;
                            }
                            while (num < this.mainDatabaseTable.Length);
                        }
                        // Keywords are checked on the upper-cased message in the order SELECT,
                        // UPDATE, INSERT, DELETE, and the first one found decides the verb. A
                        // message containing both INSERT and SELECT is therefore reported with the
                        // select verb.
                        if (e.Message.ToUpper().Contains("SELECT") == result)
                        {
                            // Each verb is placed after a fixed sentence start, so every
                            // language's word is the form that follows that start, for example
                            // "select" after "has no permission to ".
                            if (this.selectedLanguage == "en")
                            {
                                text2 = "select";
                            }
                            else
                            {
                                if (this.selectedLanguage == "no")
                                {
                                    text2 = "hente";
                                }
                                else
                                {
                                    if (this.selectedLanguage == "de")
                                    {
                                        text2 = "hente";
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "fi")
                                        {
                                            text2 = "hakea";
                                        }
                                        else
                                        {
                                            text2 = "hämta";
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Reached only when SELECT does not appear in the upper-cased message.
                            if (e.Message.ToUpper().Contains("UPDATE") == result)
                            {
                                if (this.selectedLanguage == "en")
                                {
                                    text2 = "update";
                                }
                                else
                                {
                                    if (this.selectedLanguage == "no")
                                    {
                                        text2 = "endre";
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "de")
                                        {
                                            text2 = "ændre";
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "fi")
                                            {
                                                text2 = "muuttaa";
                                            }
                                            else
                                            {
                                                text2 = "ändra";
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Reached only when neither SELECT nor UPDATE appears in the
                                // message.
                                if (e.Message.ToUpper().Contains("INSERT") == result)
                                {
                                    if (this.selectedLanguage == "en")
                                    {
                                        text2 = "insert";
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "no")
                                        {
                                            text2 = "sette inn";
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "de")
                                            {
                                                text2 = "indsætte";
                                            }
                                            else
                                            {
                                                if (this.selectedLanguage == "fi")
                                                {
                                                    text2 = "lisätä";
                                                }
                                                else
                                                {
                                                    text2 = "sätta in";
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // This is the last keyword checked. If DELETE is also absent,
                                    // text2 remains empty and only the table name, if one was
                                    // found, can be reported.
                                    if (e.Message.ToUpper().Contains("DELETE") == result)
                                    {
                                        if (this.selectedLanguage == "en")
                                        {
                                            text2 = "delete";
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "no")
                                            {
                                                text2 = "slette";
                                            }
                                            else
                                            {
                                                if (this.selectedLanguage == "de")
                                                {
                                                    text2 = "slette";
                                                }
                                                else
                                                {
                                                    if (this.selectedLanguage == "fi")
                                                    {
                                                        text2 = "poistaa";
                                                    }
                                                    else
                                                    {
                                                        text2 = "ta bort";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // When both parts were found, the sentence names the verb and the table.
                        // Example with selectedLanguage "en", a message containing "SELECT" and a
                        // matching entry whose ShowName is "Invoices": text becomes "The SQL user
                        // has no permission to select Invoices".
                        if (text2 != "" && text3 != "")
                        {
                            if (this.selectedLanguage == "en")
                            {
                                text = string.Concat(new string[]
                                {
                                    "The SQL user has no permission to ",
                                    text2,
                                    " ",
                                    text3
                                });
                            }
                            else
                            {
                                if (this.selectedLanguage == "no")
                                {
                                    text = string.Concat(new string[]
                                    {
                                        "SQL-brukeren har ingen tillatelse til å ",
                                        text2,
                                        " ",
                                        text3
                                    });
                                }
                                else
                                {
                                    if (this.selectedLanguage == "de")
                                    {
                                        text = string.Concat(new string[]
                                        {
                                            "SQL-brugeren har ingen tilladelse til å ",
                                            text2,
                                            " ",
                                            text3
                                        });
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "fi")
                                        {
                                            text = string.Concat(new string[]
                                            {
                                                "SQL-käyttäjälle ei ole lupaa ",
                                                text2,
                                                " ",
                                                text3
                                            });
                                        }
                                        else
                                        {
                                            text = string.Concat(new string[]
                                            {
                                                "SQL användaren saknar behörighet att ",
                                                text2,
                                                " ",
                                                text3
                                            });
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When the verb was found but no table matched, the sentence puts
                            // fixed placeholder words where the table name would go, the same two
                            // words in every language.
                            if (text2 != "" && text3 == "")
                            {
                                if (this.selectedLanguage == "en")
                                {
                                    text = string.Concat(new string[]
                                    {
                                        "The SQL user has no permission to ",
                                        text2,
                                        " ",
                                        "okänt",
                                        " ",
                                        "object"
                                    });
                                }
                                else
                                {
                                    if (this.selectedLanguage == "no")
                                    {
                                        text = string.Concat(new string[]
                                        {
                                            "SQL-brukeren har ingen tillatelse til å ",
                                            text2,
                                            " ",
                                            "okänt",
                                            " ",
                                            "object"
                                        });
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "de")
                                        {
                                            text = string.Concat(new string[]
                                            {
                                                "SQL-brugeren har ingen tilladelse til å ",
                                                text2,
                                                " ",
                                                "okänt",
                                                " ",
                                                "object"
                                            });
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "fi")
                                            {
                                                text = string.Concat(new string[]
                                                {
                                                    "SQL-käyttäjälle ei ole lupaa ",
                                                    text2,
                                                    " ",
                                                    "okänt",
                                                    " ",
                                                    "object"
                                                });
                                            }
                                            else
                                            {
                                                text = string.Concat(new string[]
                                                {
                                                    "SQL användaren saknar behörighet att ",
                                                    text2,
                                                    " ",
                                                    "okänt",
                                                    " ",
                                                    "object"
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // When the table was found but no verb, a sentence without a verb
                                // is used. If neither part was found, none of these three branches
                                // runs and text is still empty; the check below handles that case.
                                if (text2 == "" && text3 != "")
                                {
                                    if (this.selectedLanguage == "en")
                                    {
                                        text = string.Concat(new string[]
                                        {
                                            "The SQL user lacks permission to perform action for ",
                                            text3
                                        });
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "no")
                                        {
                                            text = string.Concat(new string[]
                                            {
                                                "SQL-brukeren mangler tillatelse til å utføre handling for ",
                                                text3
                                            });
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "de")
                                            {
                                                text = string.Concat(new string[]
                                                {
                                                    "SQL-bruger mangler tilladelse til at udføre handling for ",
                                                    text3
                                                });
                                            }
                                            else
                                            {
                                                if (this.selectedLanguage == "fi")
                                                {
                                                    text = string.Concat(new string[]
                                                    {
                                                        "SQL-käyttäjälle ei ole oikeutta toimia: ",
                                                        text3
                                                    });
                                                }
                                                else
                                                {
                                                    text = string.Concat(new string[]
                                                    {
                                                        "SQL användaren saknar behörighet att ",
                                                        "utföra åtgärd för",
                                                        " ",
                                                        text3
                                                    });
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // A non-empty detail sentence is placed under a general no-permission
                        // heading, separated by a blank line made from two Environment.NewLine
                        // values. Continuing the example above, the dialog label shows the
                        // heading, an empty line, then "The SQL user has no permission to select
                        // Invoices".
                        if (text != "")
                        {
                            if (this.selectedLanguage == "en")
                            {
                                text = "No permission to the database." + Environment.NewLine + Environment.NewLine + text;
                            }
                            else
                            {
                                if (this.selectedLanguage == "no")
                                {
                                    text = "Ingen tillatelse til databasen." + Environment.NewLine + Environment.NewLine + text;
                                }
                                else
                                {
                                    if (this.selectedLanguage == "de")
                                    {
                                        text = "Ingen tilladelse til databasen." + Environment.NewLine + Environment.NewLine + text;
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "fi")
                                        {
                                            text = "Tietokannasta ei ole lupaa." + Environment.NewLine + Environment.NewLine + text;
                                        }
                                        else
                                        {
                                            text = "Ingen behörighet till databasen." + Environment.NewLine + Environment.NewLine + text;
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // With no detail sentence only the heading is used, so numbers 229,
                            // 230 and 300 always end with a non-empty text.
                            if (this.selectedLanguage == "en")
                            {
                                text = "No permission to the database.";
                            }
                            else
                            {
                                if (this.selectedLanguage == "no")
                                {
                                    text = "Ingen tillatelse til databasen.";
                                }
                                else
                                {
                                    if (this.selectedLanguage == "de")
                                    {
                                        text = "Ingen tilladelse til databasen.";
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "fi")
                                        {
                                            text = "Tietokannasta ei ole lupaa.";
                                        }
                                        else
                                        {
                                            text = "Ingen behörighet till databasen.";
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Each remaining number maps to one fixed sentence per language, and
                        // nothing is taken from e.Message.
                        if (e.Number == 4064)
                        {
                            if (this.selectedLanguage == "en")
                            {
                                text = "Could not connect to database because login was denied.";
                            }
                            else
                            {
                                if (this.selectedLanguage == "no")
                                {
                                    text = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                                }
                                else
                                {
                                    if (this.selectedLanguage == "de")
                                    {
                                        text = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "fi")
                                        {
                                            text = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                                        }
                                        else
                                        {
                                            text = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Number 262 reuses the heading text of the permission branch, with no
                            // detail line.
                            if (e.Number == 262)
                            {
                                if (this.selectedLanguage == "en")
                                {
                                    text = "No permission to the database.";
                                }
                                else
                                {
                                    if (this.selectedLanguage == "no")
                                    {
                                        text = "Ingen tillatelse til databasen.";
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "de")
                                        {
                                            text = "Ingen tilladelse til databasen.";
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "fi")
                                            {
                                                text = "Tietokannasta ei ole lupaa.";
                                            }
                                            else
                                            {
                                                text = "Ingen behörighet till databasen.";
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (e.Number == 2)
                                {
                                    if (this.selectedLanguage == "en")
                                    {
                                        text = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                                    }
                                    else
                                    {
                                        if (this.selectedLanguage == "no")
                                        {
                                            text = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "de")
                                            {
                                                text = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                                            }
                                            else
                                            {
                                                if (this.selectedLanguage == "fi")
                                                {
                                                    text = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                                                }
                                                else
                                                {
                                                    text = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Numbers 911 and 1038 have identical texts in every language,
                                    // so either number produces the same dialog message.
                                    if (e.Number == 911)
                                    {
                                        if (this.selectedLanguage == "en")
                                        {
                                            text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                                        }
                                        else
                                        {
                                            if (this.selectedLanguage == "no")
                                            {
                                                text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                                            }
                                            else
                                            {
                                                if (this.selectedLanguage == "de")
                                                {
                                                    text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                                                }
                                                else
                                                {
                                                    if (this.selectedLanguage == "fi")
                                                    {
                                                        text = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                                                    }
                                                    else
                                                    {
                                                        text = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (e.Number == 1038)
                                        {
                                            if (this.selectedLanguage == "en")
                                            {
                                                text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                                            }
                                            else
                                            {
                                                if (this.selectedLanguage == "no")
                                                {
                                                    text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                                                }
                                                else
                                                {
                                                    if (this.selectedLanguage == "de")
                                                    {
                                                        text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                                                    }
                                                    else
                                                    {
                                                        if (this.selectedLanguage == "fi")
                                                        {
                                                            text = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                                                        }
                                                        else
                                                        {
                                                            text = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (e.Number == 3201)
                                            {
                                                if (this.selectedLanguage == "en")
                                                {
                                                    text = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                                                }
                                                else
                                                {
                                                    if (this.selectedLanguage == "no")
                                                    {
                                                        text = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                                                    }
                                                    else
                                                    {
                                                        if (this.selectedLanguage == "de")
                                                        {
                                                            text = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                                                        }
                                                        else
                                                        {
                                                            if (this.selectedLanguage == "fi")
                                                            {
                                                                text = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                                                            }
                                                            else
                                                            {
                                                                text = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                if (e.Number == 15151)
                                                {
                                                    if (this.selectedLanguage == "en")
                                                    {
                                                        text = "The SQL user lacks permission to perform the operation.";
                                                    }
                                                    else
                                                    {
                                                        if (this.selectedLanguage == "no")
                                                        {
                                                            text = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                                                        }
                                                        else
                                                        {
                                                            if (this.selectedLanguage == "de")
                                                            {
                                                                text = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                                                            }
                                                            else
                                                            {
                                                                if (this.selectedLanguage == "fi")
                                                                {
                                                                    text = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                                                                }
                                                                else
                                                                {
                                                                    text = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Number 8152 gets a text about field length; which
                                                    // field was too long is not extracted from
                                                    // e.Message.
                                                    if (e.Number == 8152)
                                                    {
                                                        if (this.selectedLanguage == "en")
                                                        {
                                                            text = "A text field contains more characters than the allowed number of characters.";
                                                        }
                                                        else
                                                        {
                                                            if (this.selectedLanguage == "no")
                                                            {
                                                                text = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                                                            }
                                                            else
                                                            {
                                                                if (this.selectedLanguage == "de")
                                                                {
                                                                    text = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                                                                }
                                                                else
                                                                {
                                                                    if (this.selectedLanguage == "fi")
                                                                    {
                                                                        text = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                                                                    }
                                                                    else
                                                                    {
                                                                        text = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // This is the catch-all for any number not listed
                                                        // above. The raw number and message still reach the
                                                        // dialog's text box and the log, which is what this
                                                        // text refers the user to.
                                                        if (this.selectedLanguage == "en")
                                                        {
                                                            text = "An error occurred while connecting to the database. See the error log for more information.";
                                                        }
                                                        else
                                                        {
                                                            if (this.selectedLanguage == "no")
                                                            {
                                                                text = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                                                            }
                                                            else
                                                            {
                                                                if (this.selectedLanguage == "de")
                                                                {
                                                                    text = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                                                                }
                                                                else
                                                                {
                                                                    if (this.selectedLanguage == "fi")
                                                                    {
                                                                        text = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                                                                    }
                                                                    else
                                                                    {
                                                                        text = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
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
                }
            }
            // "showMessage == result" holds only when showMessage is true. With false the user
            // sees nothing, but the entry is still logged below.
            if (showMessage == result)
            {
                // The dialog gets its values before ShowDialog is called. The "labelMessage1 = {
                // Text = ... }" form sets Text on the controls the dialog already created rather
                // than replacing them. ShowDialog blocks until the user closes the dialog, so the
                // log entry below is written only after that.
                new SQLError
                {
                    // The four scaling values are copied unchanged from this form's own fields
                    // into the dialog.
                    autoScaleRatioX = this.autoScaleRatioX,
                    autoScaleRatioY = this.autoScaleRatioY,
                    autoScaleExtraX = this.autoScaleExtraX,
                    autoScaleExtraY = this.autoScaleExtraY,
                    labelMessage1 = 
                    {
                        Text = text
                    },
                    textBoxMessage = 
                    {
                        Text = Convert.ToString(e.Number) + ": " + e.Message
                    }
                }.ShowDialog();
            }
            // This is the local time after the dialog has closed, if one was shown, so with a
            // dialog it can be later than the moment of the error.
            DateTime now = DateTime.Now;
            // The log receives the localized text and, separately, "number: message" built the
            // same way as the dialog's text box, for example "2: " followed by the provider's
            // message.
            this.SaveErrorLogEntry(now, text, Convert.ToString(e.Number) + ": " + e.Message);
            // Always false, whether or not the dialog was shown. The callers in this file ignore
            // the value and set their own results.
            return false;
        }
        
        /// <summary>
        /// Shorthand that always shows the dialog. Every catch block in this file uses it, so
        /// history failures are both shown to the user and logged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SqlExceptionError(SqlException e)
        {
            return this.SqlExceptionError(e, true);
        }
        
        /// <summary>
        /// Inserts one active History row for tableName and tableID, stamped with dateTime and the
        /// logged-in user's name, and returns the new row's identity as a string. Returns an empty
        /// string when a SqlException occurs or when the batch yields no row. Other exceptions
        /// raised inside the try are not caught, although finally still closes the connection.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            SqlConnection sqlConnection = new SqlConnection();
            // Each method here takes its own connection from ConnectToDatabase with
            // databaseConnection2, opens it only right before executing and closes it in finally,
            // so no connection stays open between calls.
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string result;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                string text = "";
                // Active is written as the literal text of true.ToString(), "True", inside quotes;
                // the other values are parameters. The trailing select @@identity returns the last
                // identity value generated on this connection, aliased so the reader can fetch it
                // by that name.
                str = string.Concat(new string[]
                {
                    "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('",
                    true.ToString(),
                    "', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8"
                });
                // Null arguments become empty strings because ADO.NET treats a parameter whose
                // value is null as not supplied, and the command would then fail.
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date goes in as the string from ConvertToSqlDateTime, and the server
                // converts it to the column's type, so that string must be in a format the server
                // accepts.
                sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dateTime) ?? "");
                // loggedInUser must already be set. A null loggedInUser throws
                // NullReferenceException here, which the SqlException handler does not catch.
                sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                // The text has no {0} placeholder and no braces, so string.Format returns it
                // unchanged and cannot throw here.
                sqlCommand.CommandText = string.Format(str, this.Name);
                connection.Open();
                // The INSERT returns no result set of its own, so the first result set the reader
                // sees comes from select @@identity.
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // When HasRows is false, text stays empty and the caller gets "" exactly as it
                // would after a failure.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // The identity arrives as a number and is turned into its string form; for
                    // example, 1234 becomes "1234".
                    text = sqlDataReader["IdentityNo8"].ToString();
                }
                result = text;
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                // An empty string tells the caller that no History row was created. The error has
                // already been shown and logged by this point.
                result = "";
            }
            finally
            {
                connection.Close();
            }
            return result;
        }
        
        /// <summary>
        /// Reads the value now stored in columnName of the tableName row whose key column, named
        /// tableName followed by "ID", equals tableID; for tableName "Invoice" that column is
        /// InvoiceID. If that value and compareValue are numerically equal as read by
        /// GetDoubleFromString, nothing is queued and false is returned. Otherwise an INSERT into
        /// HistoryFloat carrying the stored value is appended to strHistorySqlQuery and true is
        /// returned. Nothing is written to the database by this method.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            bool result;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                // tableName and columnName are put into the SQL text as given, and only tableID is
                // a parameter. Both names must therefore be valid identifiers and must not contain
                // braces, because the string.Format call below throws on a single unmatched brace.
                str = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // Format would replace a {0} with this form's Name and reduce {{ and }} to single
                // braces. The fixed parts of this query contain neither, so the text only changes
                // if the names themselves contain braces.
                sqlCommand.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // When no row matches, text stays empty and the comparison below runs against an
                // empty string.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // A NULL column reads as DBNull, whose ToString is an empty string. From here
                    // on, NULL and a missing row look the same.
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                // On a database error nothing is queued and false is returned from inside the
                // catch. finally still closes the connection before the method exits.
                this.SqlExceptionError(e);
                result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // Both strings have their commas replaced with dots before GetDoubleFromString, so a
            // stored value and a compareValue that use different decimal separators, such as
            // "12,5" and "12.5", reach it in the same form. Equal numbers mean no change, so no
            // history is recorded.
            if (this.GetDoubleFromString(text.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                result = false;
                return result;
            }
            // Statements are joined with " ; ", and the separator is added only when something is
            // already queued, so the batch never starts with a separator. With two queued changes
            // the buffer reads "INSERT ... ; INSERT ...".
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The value read from the database is recorded, not compareValue, with commas turned
            // into dots. Single quotes are doubled to keep the value inside its SQL string
            // literal. Braces are doubled because HistoryInsertSqlQuery passes the whole batch
            // through string.Format, which turns {{ back into {. Example: a{b}'c is queued as
            // a{{b}}''c, becomes a{b}''c after Format, and SQL stores a{b}'c.
            this.strHistorySqlQuery = string.Concat(new string[]
            {
                this.strHistorySqlQuery,
                "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                true.ToString(),
                "', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text.Replace(",", ".").Replace("'", "''").Replace("{", "{{").Replace("}", "}}"),
                "')"
            });
            // true tells the caller that a change was queued. HistoryInsertSqlQuery must still be
            // called to write it.
            result = true;
            return result;
        }
        
        /// <summary>
        /// Follows the same read, compare and queue steps as HistoryAddFloat, but compares strings
        /// rather than numbers and targets HistoryInt.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            bool result;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                str = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // Only compareValue is trimmed, and the strings are then compared exactly. A stored
            // "5" equals " 5 ", but a stored "5" and "05" count as different, so the stored value
            // is queued.
            if (text == compareValue.Trim())
            {
                result = false;
                return result;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The value is escaped as in HistoryAddFloat, with quotes and braces doubled but no
            // comma replacement.
            this.strHistorySqlQuery = string.Concat(new string[]
            {
                this.strHistorySqlQuery,
                "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                true.ToString(),
                "', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text.Replace("'", "''").Replace("{", "{{").Replace("}", "}}"),
                "')"
            });
            result = true;
            return result;
        }
        
        /// <summary>
        /// Date variant: reads the stored column as a DateTime and compares it with compareValue. A
        /// NULL column returns false without queuing anything. A differing value is queued into
        /// HistoryDate as the text produced by ConvertToSqlDate.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // Holds the stored date once a row has been read. The initial DateTime.Now is kept
            // only when the query returns no row.
            DateTime dateTime2 = DateTime.Now;
            bool result;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                str = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    // A NULL date cannot be converted, so the method stops here. The return inside
                    // try still runs finally, which closes the connection.
                    if (sqlDataReader[columnName] is DBNull)
                    {
                        result = false;
                        return result;
                    }
                    // The value is turned into a string and parsed back with Convert.ToDateTime,
                    // both in the current culture, so this round trip relies on that culture being
                    // able to parse its own output.
                    dateTime2 = Convert.ToDateTime(sqlDataReader[columnName].ToString());
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // DateTime equality compares ticks, so the time of day counts: the same day with a
            // different time is treated as a change.
            if (dateTime2 == compareValue)
            {
                result = false;
                return result;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // ConvertToSqlDate supplies the stored date as text. Its output is not escaped here,
            // so it must contain no quotes or braces.
            this.strHistorySqlQuery = string.Concat(new string[]
            {
                this.strHistorySqlQuery,
                "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                true.ToString(),
                "', '",
                historyID,
                "', '",
                columnName,
                "', '",
                this.ConvertToSqlDate(dateTime2),
                "')"
            });
            result = true;
            return result;
        }
        
        /// <summary>
        /// Text variant: compares the stored text with compareValue exactly, including letter case
        /// and surrounding spaces. A differing value is queued into one of several HistoryNvarchar
        /// tables, chosen by the length of the stored text.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            bool result;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                str = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // Unlike HistoryAddInt, compareValue is not trimmed here, so "abc" and "abc " count as
            // different and produce a history entry.
            if (text == compareValue)
            {
                result = false;
                return result;
            }
            // text2 names the target table, chosen by the length of the stored text before
            // escaping. 2000 or more characters go to HistoryNvarchar4000, 300 to 1999 to
            // HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
            // HistoryNvarchar100, and 1 to 29 to HistoryNvarchar30. A 150-character value fails
            // the 2000 and 300 tests and lands in HistoryNvarchar300.
            string text2;
            if (text.Length >= 2000)
            {
                text2 = "HistoryNvarchar4000";
            }
            else
            {
                if (text.Length >= 300)
                {
                    text2 = "HistoryNvarchar2000";
                }
                else
                {
                    if (text.Length >= 100)
                    {
                        text2 = "HistoryNvarchar300";
                    }
                    else
                    {
                        if (text.Length >= 30)
                        {
                            text2 = "HistoryNvarchar100";
                        }
                        else
                        {
                            if (text.Length >= 1)
                            {
                                text2 = "HistoryNvarchar30";
                            }
                            else
                            {
                                if (text.Length != 0)
                                {
                                    result = false;
                                    return result;
                                }
                                // An empty stored value, including one from a NULL column, is
                                // still recorded, in its own table. HistoryAddBoolean, by
                                // contrast, skips empty values.
                                text2 = "HistoryNvarchar0";
                            }
                        }
                    }
                }
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The table name is inserted inside brackets, and the value is escaped as in
            // HistoryAddFloat.
            this.strHistorySqlQuery = string.Concat(new string[]
            {
                this.strHistorySqlQuery,
                "INSERT INTO [",
                text2,
                "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                true.ToString(),
                "', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text.Replace("'", "''").Replace("{", "{{").Replace("}", "}}"),
                "')"
            });
            result = true;
            return result;
        }
        
        /// <summary>
        /// Boolean variant: the stored text is parsed with Convert.ToBoolean and compared with
        /// compareValue. An empty stored value, whether from a NULL column or a missing row, is
        /// never recorded.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
        {
            SqlConnection sqlConnection = new SqlConnection();
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string text = "";
            bool result;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str = "";
                str = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                this.SqlExceptionError(e);
                result = false;
                return result;
            }
            finally
            {
                connection.Close();
            }
            // The || short-circuits, so Convert.ToBoolean is never called on an empty string.
            // Convert.ToBoolean accepts "True" and "False" in any letter case; any other text
            // throws FormatException, which the SqlException handler above does not cover.
            if (text == "" || Convert.ToBoolean(text) == compareValue)
            {
                result = false;
                return result;
            }
            if (this.strHistorySqlQuery != "")
            {
                this.strHistorySqlQuery += " ; ";
            }
            // The stored text itself, such as "True", is queued rather than a converted value.
            this.strHistorySqlQuery = string.Concat(new string[]
            {
                this.strHistorySqlQuery,
                "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                true.ToString(),
                "', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text.Replace("'", "''").Replace("{", "{{").Replace("}", "}}"),
                "')"
            });
            result = true;
            return result;
        }
        
        /// <summary>
        /// Sends everything queued by the HistoryAdd* methods as one command and then empties the
        /// buffer. Returns false without contacting the database when nothing is queued, true when
        /// the batch ran, and false after a SqlException has been shown and logged.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool HistoryInsertSqlQuery()
        {
            bool result;
            // Trim makes a buffer that holds only whitespace count as empty.
            if (this.strHistorySqlQuery.Trim() == "")
            {
                result = false;
            }
            else
            {
                SqlConnection sqlConnection = new SqlConnection();
                SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;
                    // This Format call is why every queued value has its braces doubled. {{ and }}
                    // come back as single braces and a {0} would become this form's Name, while an
                    // unmatched single brace would make Format throw.
                    sqlCommand.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
                    connection.Open();
                    // All queued INSERT statements are sent in one ExecuteNonQuery call, and the
                    // returned row count is not used.
                    sqlCommand.ExecuteNonQuery();
                    result = true;
                }
                catch (SqlException e)
                {
                    this.SqlExceptionError(e);
                    result = false;
                }
                finally
                {
                    // The buffer is cleared in finally, so it is emptied after a failure too and
                    // the failed statements are dropped rather than kept for another attempt. The
                    // next HistoryAdd* call starts a new batch.
                    this.strHistorySqlQuery = "";
                    connection.Close();
                }
            }
            return result;
        }
    }
}
