/*
 * Translates SQL Server exceptions into a localized message, shows it in a dialog when asked and
 * writes it to the error log, and also records the history of changed column values. History is
 * written in three steps. HistoryAdd inserts a History header row and returns its identity. Then
 * the typed HistoryAdd* methods each read the column's current stored value, compare it with the
 * incoming value and, when they differ, append a parameterized INSERT of the old value to the
 * shared strHistorySqlQuery batch. HistoryInsertSqlQuery finally runs that batch in one command
 * and resets both the batch text and historySqlParameters. Any SqlException met along the way is
 * routed through SqlExceptionError.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class BillDivide : Form
    {
        /// <summary>
        /// Parameters for the pending history batch in strHistorySqlQuery. Its Count gives each new
        /// parameter a unique name, so it must be cleared together with the batch text, as
        /// HistoryInsertSqlQuery does in its finally block.
        /// </summary>
        private List<SqlParameter> historySqlParameters = new List<SqlParameter>();

        /// <summary>
        /// Maps e.Number to a user-facing message in the selected language, optionally shows it in
        /// an SQLError dialog, and always logs it. The return value is false on every path, so a
        /// caller can hand it back directly as its own failure result.
        /// </summary>
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            // ProcessStop runs before anything else, on every path, including when no dialog is
            // shown.
            ProcessStop();
            // Each branch below assigns this. The permission branch can leave it empty until its
            // own fallback fills it in.
            string strMessage = "";
            // Every branch has the same language pattern: "en", "no", "de" and "fi" each get their
            // own text, and any other selectedLanguage value, null included, falls through to the
            // Swedish text in the final else.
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
                string strObjectName = "";
                // Takes the ShowName of the first table in mainDatabaseTable whose Name occurs
                // anywhere in the message. The match is a case-sensitive substring test, so a
                // short table name that is contained in a longer one can match first, depending on
                // list order.
                foreach (MainDatabaseTables tabell in mainDatabaseTable)
                {
                    if (e.Message.Contains(tabell.Name))
                    {
                        strObjectName = tabell.ShowName;
                        break;
                    }
                }
                // Verbs are checked in the order SELECT, UPDATE, INSERT, DELETE against an
                // upper-cased copy of the message, and the first hit wins. A message containing
                // both "select" and "delete" is reported as a select.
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


                // Three combinations produce a detail line: action and object, action only (with a
                // fixed placeholder for the object), and object only. When neither was found,
                // strMessage stays empty and only the general text below is used.
                if (strAction != "" && strObjectName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "The SQL user has no permission to " + strAction + " " + strObjectName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strObjectName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strObjectName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strObjectName;
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att " + strAction + " " + strObjectName;
                    }
                }
                else if (strAction != "" && strObjectName == "")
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
                else if (strAction == "" && strObjectName != "")
                {
                    if (selectedLanguage == "en")
                    {
                        strMessage = "The SQL user lacks permission to perform action for " + strObjectName;
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + strObjectName;
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + strObjectName;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + strObjectName;
                    }
                    else
                    {
                        strMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + strObjectName;
                    }
                }


                // A non-empty detail gets the general no-permission heading plus a blank line (two
                // CRLFs) in front of it. For example, an English select on a found table becomes
                // "No permission to the database." then an empty line, then "The SQL user has no
                // permission to select " followed by the table's ShowName.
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
            else if (e.Number == 262)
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
            else if (e.Number == 4064)
            {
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
            else if (e.Number == 2)
            {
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
            // The dialog shows the localized text in one control and the raw number plus server
            // message in another, so the user sees both the explanation and the original error.
            if (showMessage == true)
            {
                SQLError sQLError = new SQLError();
                // The form's scaling factors are copied to the dialog before it is shown, so the
                // dialog can scale the same way as this form.
                sQLError.autoScaleRatioX = autoScaleRatioX;
                sQLError.autoScaleRatioY = autoScaleRatioY;
                sQLError.autoScaleExtraX = autoScaleExtraX;
                sQLError.autoScaleExtraY = autoScaleExtraY;
                sQLError.labelMessage1.Text = strMessage;
                sQLError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                // The dialog is modal, so logging below happens only after the user closes it.
                sQLError.ShowDialog();
            }
            // The log entry is written whether or not the dialog was shown, and it holds the same
            // localized text and the raw "number: message" string.
            DateTime dateTimeThis = DateTime.Now;
            SaveErrorLogEntry(dateTimeThis, strMessage, e.Number + ": " + e.Message);
            return false;
        }
        /// <summary>
        /// Shorthand that always shows the dialog. Every history method in this file uses this
        /// overload.
        /// </summary>
        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        private string HistoryAddParameter(string value)
        {
            string parameterName = "@HistoryValue" + historySqlParameters.Count;
            historySqlParameters.Add(new SqlParameter(parameterName, value ?? ""));
            return parameterName;
        }

        /// <summary>
        /// Inserts one History header row for the given table and row ID, stamped with the date and
        /// the logged-in user's name. It returns the new row's identity as a string, which callers
        /// pass as historyID to the HistoryAdd* methods. It returns "" on a SQL error or when no
        /// identity row comes back.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string value = "";
            SqlConnection myConnection = new SqlConnection();
            // The connection created on the line above is replaced by the one ConnectToDatabase
            // returns for databaseConnection2. That returned connection is opened and closed here.
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                {
                    // One batch: the INSERT produces no result set, so the reader's first result
                    // set is the SELECT of @@identity under the alias IdentityNo8. Active is
                    // written as the literal 'True', and every other value is a parameter.
                    strSQL = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                }
                // string.Format substitutes this.Name into any {0} placeholder. This text has
                // none, so it passes through unchanged.
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                // The date goes in as whatever string ConvertToSqlDateTime returns. A null result
                // is replaced by an empty string.
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                // loggedInUser must be set before this call; only its UserName is null-guarded.
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    value = myReader["IdentityNo8"].ToString();
                }

                // The return inside try still runs the finally block, so the connection is closed
                // before the value reaches the caller.
                return value;
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return "";
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Reads the column's current value for the row and compares it numerically with
        /// compareValue. When they differ, it appends an INSERT into HistoryFloat holding the old
        /// value and returns true. It returns false when the values are equal or on a SQL error,
        /// and in that case the batch is unchanged.
        /// </summary>
        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            string value = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                {
                    // The key column is assumed to be the table name followed by "ID". For
                    // example, table "Bill" and column "Amount" give "SELECT Amount FROM Bill
                    // WHERE BillID = @TableID". Table and column names are concatenated into the
                    // text; only the row ID is a parameter.
                    strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                }
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                // When no row matches, value stays "" and is compared as such below.
                if (myReader.HasRows)
                {
                    myReader.Read();
                    value = myReader[columnName].ToString();
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
            // Both sides have commas turned into dots before parsing, so "12,5" and "12.5" reach
            // GetDoubleFromString in the same form and count as unchanged.
            if (GetDoubleFromString(value.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }
            // A " ; " separator is added only after the first statement, so the batch becomes
            // "stmt1 ; stmt2 ; …" with no leading separator.
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            {
                // The stored Value is the old database value, not compareValue, normalized to dot
                // decimals. Three parameters are registered per recorded change.
                strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + HistoryAddParameter(historyID) + ", " + HistoryAddParameter(columnName) + ", " + HistoryAddParameter(value.Replace(",", ".")) + ")";
            }
            return true;
        }

        /// <summary>
        /// Same read-compare-append flow as HistoryAddFloat, targeting HistoryInt. Here the
        /// comparison is a plain string comparison rather than a numeric one.
        /// </summary>
        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            string value = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                {
                    strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                }
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    value = myReader[columnName].ToString();
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
            // Only compareValue is trimmed. A stored 5 matches " 5 ", but it does not match "05"
            // or "+5", so those inputs record a change.
            if (value == compareValue.Trim())
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            {
                strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + HistoryAddParameter(historyID) + ", " + HistoryAddParameter(columnName) + ", " + HistoryAddParameter(value) + ")";
            }
            return true;
        }

        /// <summary>
        /// Same flow as the other typed methods, targeting HistoryDate. compareValue is a DateTime,
        /// and a NULL in the database column means nothing is recorded.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            DateTime value = DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                {
                    strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                }
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A NULL date returns false at once, so no history row is written for a column
                    // that had no previous value. The finally block still closes the connection.
                    if (myReader[columnName] is DBNull)
                    {
                        return false;
                    }
                    // The value is converted to a string and parsed back with Convert.ToDateTime,
                    // so it depends on the current culture's date format round-tripping.
                    value = Convert.ToDateTime(myReader[columnName].ToString());
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
            // DateTime equality compares the full value, time of day included. For example, the
            // same day at 00:00 and at 12:00 counts as a change.
            if (value == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            {
                // The old date is stored in whatever form ConvertToSqlDate returns.
                strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + HistoryAddParameter(historyID) + ", " + HistoryAddParameter(columnName) + ", " + HistoryAddParameter(ConvertToSqlDate(value)) + ")";
            }
            return true;
        }

        /// <summary>
        /// Same read-compare-append flow for text columns. The old value goes into one of several
        /// HistoryNvarchar tables chosen by its length.
        /// </summary>
        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            string value = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                {
                    strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                }
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    value = myReader[columnName].ToString();
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
            // C# string equality is ordinal and case-sensitive, so "abc" against "ABC" records a
            // change.
            if (value == compareValue)
            {
                return false;
            }
            string strTable = "";
            // Length buckets: 0 gives HistoryNvarchar0, 1–29 gives …30, 30–99 gives …100, 100–299
            // gives …300, 300–1999 gives …2000, and 2000 or more gives …4000. For example, a
            // 150-character value lands in HistoryNvarchar300.
            if (value.Length >= 2000)
            {
                strTable = "HistoryNvarchar4000";
            }
            else if (value.Length >= 300)
            {
                strTable = "HistoryNvarchar2000";
            }
            else if (value.Length >= 100)
            {
                strTable = "HistoryNvarchar300";
            }
            else if (value.Length >= 30)
            {
                strTable = "HistoryNvarchar100";
            }
            else if (value.Length >= 1)
            {
                strTable = "HistoryNvarchar30";
            }
            else if (value.Length == 0)
            {
                strTable = "HistoryNvarchar0";
            }
            else
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            {
                // The table name comes only from the fixed set above, so it is safe to splice into
                // the SQL text; the values go in as parameters.
                strHistorySqlQuery += "INSERT INTO [" + strTable + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + HistoryAddParameter(historyID) + ", " + HistoryAddParameter(columnName) + ", " + HistoryAddParameter(value) + ")";
            }
            return true;
        }

        /// <summary>
        /// Same flow for bit columns, targeting HistoryBoolean. The old value is stored as the
        /// reader's string form, "True" or "False".
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            string value = "";
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                {
                    strSQL = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                }
                myCommand.CommandText = string.Format(strSQL, this.Name);
                myCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (myReader.HasRows)
                {
                    myReader.Read();
                    // A bit column read through the reader turns into "True" or "False", which
                    // Convert.ToBoolean accepts in the check below. A NULL turns into "".
                    value = myReader[columnName].ToString();
                }
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                myConnection.Close();
            }
            // If no row matched or the column is NULL, value is empty: there is no old value to keep.
            if (value == "" || Convert.ToBoolean(value) == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            {
                strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', " + HistoryAddParameter(historyID) + ", " + HistoryAddParameter(columnName) + ", " + HistoryAddParameter(value) + ")";
            }
            return true;
        }

        /// <summary>
        /// Runs every statement collected in strHistorySqlQuery as one command, with all parameters
        /// registered by HistoryAddParameter. It returns false if nothing is pending or on a SQL
        /// error. Call it after the HistoryAdd* calls for one save, since it is what actually
        /// writes their rows.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            // An empty or whitespace-only batch returns without opening a connection, and the
            // parameter list is left as it is.
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;
                {
                    // The batch text has no {0} placeholder, so Format leaves it unchanged. A
                    // literal brace in a spliced column or table name would make Format throw a
                    // FormatException, which this catch does not handle.
                    myCommand.CommandText = string.Format(strHistorySqlQuery, this.Name);
                }
                // All parameters are attached to this command. The statements reference them by
                // the @HistoryValueN names that HistoryAddParameter handed out in the same order.
                myCommand.Parameters.AddRange(historySqlParameters.ToArray());
                myConnection.Open();
                int Result = myCommand.ExecuteNonQuery();
            }
            catch (SqlException sqlex)
            {
                SqlExceptionError(sqlex);
                return false;
            }
            finally
            {
                // The batch and its parameters are cleared even when execution failed. A failed
                // batch is therefore dropped rather than re-sent, and parameter numbering restarts
                // at @HistoryValue0 for the next save.
                strHistorySqlQuery = "";
                historySqlParameters.Clear();
                myConnection.Close();
            }
            return true;
        }
    }
}
