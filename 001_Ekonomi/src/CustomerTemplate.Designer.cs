using System;
using System.Data;
using System.Data.SqlClient;

namespace Ekonomi {
    partial class CustomerTemplate {

        /************************************************************
         * SQL Exception Error
         ************************************************************/
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage) {
            bool isIt = true;

            /*Stop process of filling form*/
            ProcessStop();

            /*Show exact SQL error message*/
            String strSqlError = "";
            if (e.Number == 15350) {
                if (selectedLanguage == "en") {
                    strSqlError = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                } else {
                    strSqlError = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            } else if (e.Number == -2) {
                if (selectedLanguage == "en") {
                    strSqlError = "SQL Server did not respond within the specified time.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "SQL Server reagerte ikke innen den angitte tiden.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "SQL Server reagerede ikke inden for den angivne tid.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                } else {
                    strSqlError = "SQL Server svarade inte inom angiven tid.";
                }
            } else if (e.Number == 229 || e.Number == 230 || e.Number == 300) {
                String strTable = "";
                String strOperation = "";

                /***************
                 *Get Table name
                 ***************/
                foreach(MainDatabaseTables f in mainDatabaseTable) {
                    if (e.Message.Contains(f.Name)) {
                        strTable = f.ShowName;
                        break;
                    }
                }

                /***************
                 *Get Operation name
                 ***************/
                if (e.Message.ToUpper().Contains("SELECT") == isIt) {
                    if (selectedLanguage == "en") {
                        strOperation = "select";
                    } else if (selectedLanguage == "no") {
                        strOperation = "hente";
                    } else if (selectedLanguage == "de") {
                        strOperation = "hente";
                    } else if (selectedLanguage == "fi") {
                        strOperation = "hakea";
                    } else {
                        strOperation = "hämta";
                    }
                } else if (e.Message.ToUpper().Contains("UPDATE") == isIt) {
                    if (selectedLanguage == "en") {
                        strOperation = "update";
                    } else if (selectedLanguage == "no") {
                        strOperation = "endre";
                    } else if (selectedLanguage == "de") {
                        strOperation = "ændre";
                    } else if (selectedLanguage == "fi") {
                        strOperation = "muuttaa";
                    } else {
                        strOperation = "ändra";
                    }
                } else if (e.Message.ToUpper().Contains("INSERT") == isIt) {
                    if (selectedLanguage == "en") {
                        strOperation = "insert";
                    } else if (selectedLanguage == "no") {
                        strOperation = "sette inn";
                    } else if (selectedLanguage == "de") {
                        strOperation = "indsætte";
                    } else if (selectedLanguage == "fi") {
                        strOperation = "lisätä";
                    } else {
                        strOperation = "sätta in";
                    }
                } else if (e.Message.ToUpper().Contains("DELETE") == isIt) {
                    if (selectedLanguage == "en") {
                        strOperation = "delete";
                    } else if (selectedLanguage == "no") {
                        strOperation = "slette";
                    } else if (selectedLanguage == "de") {
                        strOperation = "slette";
                    } else if (selectedLanguage == "fi") {
                        strOperation = "poistaa";
                    } else {
                        strOperation = "ta bort";
                    }
                }

                /*****************
                 *Set error message
                 *****************/
                if (strOperation != "" && strTable != "") {
                    if (selectedLanguage == "en") {
                        strSqlError = "The SQL user has no permission to " + strOperation + " " + strTable;
                    } else if (selectedLanguage == "no") {
                        strSqlError = "SQL-brukeren har ingen tillatelse til å " + strOperation + " " + strTable;
                    } else if (selectedLanguage == "de") {
                        strSqlError = "SQL-brugeren har ingen tilladelse til å " + strOperation + " " + strTable;
                    } else if (selectedLanguage == "fi") {
                        strSqlError = "SQL-käyttäjälle ei ole lupaa " + strOperation + " " + strTable;
                    } else {
                        strSqlError = "SQL användaren saknar behörighet att " + strOperation + " " + strTable;
                    }
                } else if (strOperation != "" && strTable == "") {
                    if (selectedLanguage == "en") {
                        strSqlError = "The SQL user has no permission to " + strOperation + " okänt object";
                    } else if (selectedLanguage == "no") {
                        strSqlError = "SQL-brukeren har ingen tillatelse til å " + strOperation + " okänt object";
                    } else if (selectedLanguage == "de") {
                        strSqlError = "SQL-brugeren har ingen tilladelse til å " + strOperation + " okänt object";
                    } else if (selectedLanguage == "fi") {
                        strSqlError = "SQL-käyttäjälle ei ole lupaa " + strOperation + " okänt object";
                    } else {
                        strSqlError = "SQL användaren saknar behörighet att " + strOperation + " okänt object";
                    }
                } else if (strOperation == "" && strTable != "") {
                    if (selectedLanguage == "en") {
                        strSqlError = "The SQL user lacks permission to perform action for " + strTable;
                    } else if (selectedLanguage == "no") {
                        strSqlError = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTable;
                    } else if (selectedLanguage == "de") {
                        strSqlError = "SQL-bruger mangler tilladelse til at udføre handling for " + strTable;
                    } else if (selectedLanguage == "fi") {
                        strSqlError = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTable;
                    } else {
                        strSqlError = "SQL användaren saknar behörighet att utföra åtgärd för " + strTable;
                    }
                }
                if (strSqlError != "") {
                    if (selectedLanguage == "en") {
                        strSqlError = "No permission to the database.\r\n\r\n" + strSqlError;
                    } else if (selectedLanguage == "no") {
                        strSqlError = "Ingen tillatelse til databasen.\r\n\r\n" + strSqlError;
                    } else if (selectedLanguage == "de") {
                        strSqlError = "Ingen tilladelse til databasen.\r\n\r\n" + strSqlError;
                    } else if (selectedLanguage == "fi") {
                        strSqlError = "Tietokannasta ei ole lupaa.\r\n\r\n" + strSqlError;
                    } else {
                        strSqlError = "Ingen behörighet till databasen.\r\n\r\n" + strSqlError;
                    }
                } else {
                    if (selectedLanguage == "en") {
                        strSqlError = "No permission to the database.";
                    } else if (selectedLanguage == "no") {
                        strSqlError = "Ingen tillatelse til databasen.";
                    } else if (selectedLanguage == "de") {
                        strSqlError = "Ingen tilladelse til databasen.";
                    } else if (selectedLanguage == "fi") {
                        strSqlError = "Tietokannasta ei ole lupaa.";
                    } else {
                        strSqlError = "Ingen behörighet till databasen.";
                    }
                }
            } else if (e.Number == 262) {
                if (selectedLanguage == "en") {
                    strSqlError = "No permission to the database.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Ingen tillatelse til databasen.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Ingen tilladelse til databasen.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Tietokannasta ei ole lupaa.";
                } else {
                    strSqlError = "Ingen behörighet till databasen.";
                }
            } else if (e.Number == 4064) {
                if (selectedLanguage == "en") {
                    strSqlError = "Could not connect to database because login was denied.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                } else {
                    strSqlError = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            } else if (e.Number == 2) {
                if (selectedLanguage == "en") {
                    strSqlError = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                } else {
                    strSqlError = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            } else if (e.Number == 911) {
                if (selectedLanguage == "en") {
                    strSqlError = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                } else {
                    strSqlError = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            } else if (e.Number == 1038) {
                if (selectedLanguage == "en") {
                    strSqlError = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                } else {
                    strSqlError = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            } else if (e.Number == 3201) {
                if (selectedLanguage == "en") {
                    strSqlError = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                } else {
                    strSqlError = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            } else if (e.Number == 15151) {
                if (selectedLanguage == "en") {
                    strSqlError = "The SQL user lacks permission to perform the operation.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                } else {
                    strSqlError = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            } else if (e.Number == 8152) {
                if (selectedLanguage == "en") {
                    strSqlError = "A text field contains more characters than the allowed number of characters.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                } else {
                    strSqlError = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            } else {
                if (selectedLanguage == "en") {
                    strSqlError = "An error occurred while connecting to the database. See the error log for more information.";
                } else if (selectedLanguage == "no") {
                    strSqlError = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                } else if (selectedLanguage == "de") {
                    strSqlError = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                } else if (selectedLanguage == "fi") {
                    strSqlError = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                } else {
                    strSqlError = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            /*********************
             *Show error message
             *********************/
            if (showMessage == isIt) {
                SQLError formSqlError = new SQLError();
                formSqlError.autoScaleRatioX = autoScaleRatioX;
                formSqlError.autoScaleRatioY = autoScaleRatioY;
                formSqlError.autoScaleExtraX = autoScaleExtraX;
                formSqlError.autoScaleExtraY = autoScaleExtraY;
                formSqlError.labelMessage1.Text = strSqlError;
                formSqlError.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
                formSqlError.ShowDialog();
            }

            /*Save into error log*/
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, strSqlError, e.Number + ": " + e.Message);

            return false;
        }
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e) {
            return SqlExceptionError(e, true);
        }


        /************************************************************
         * History
         ************************************************************/

        /*History - Add entry to History table. Used for update and delete changes (not selects... ... or updates with no changes done, those should not be saved in history)*/
        private String HistoryAdd(DateTime dateTime, String tableName, String tableID) {
            String newHistoryID = "";
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try {

                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                String strCmds = "";
                strCmds = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                cmd.CommandText = String.Format(strCmds, Name);
                cmd.Parameters.AddWithValue("@TableName", tableName ?? "");
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                cmd.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                cmd.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                /*insert new record and return new ID in "newHistoryID"*/
                conn.Open();
                SqlDataReader sqlDataReader = cmd.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    newHistoryID = sqlDataReader["IdentityNo8"].ToString();
                }
            } catch (SqlException sqlExc) {
                SqlExceptionError(sqlExc);
                return "";
            } finally {
                conn.Close();
            }

            return newHistoryID;
        }
        /*History - Adds the changes to History*/
        private bool HistoryAddFloat(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, String compareValue) {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            String valueAtDatabase = "";
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCmd = "";
                strCmd = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(strCmd, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();
                SqlDataReader sqlDataReader = cmd.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    valueAtDatabase = sqlDataReader[columnName].ToString();
                }
            } catch (SqlException sqlExc) {
                SqlExceptionError(sqlExc);
                return false;
            } finally {
                conn.Close();
            }
            if (GetDoubleFromString(valueAtDatabase.Replace(",", "."), true) == (GetDoubleFromString(compareValue.Replace(",", "."), true))) {
                return false;
            }
            if (strHistorySqlQuery != "") {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + valueAtDatabase.Replace(",", ".") + "')";
            return true;
        }
        /*History - Adds the changes to History*/
        private bool HistoryAddInt(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, String compareValue) {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            String valueAtDatabase = "";
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string strCmd = "";
                strCmd = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(strCmd, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();
                SqlDataReader sqlDataReader = cmd.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    valueAtDatabase = sqlDataReader[columnName].ToString();
                }
            } catch (SqlException sqlExc) {
                SqlExceptionError(sqlExc);
                return false;
            } finally {
                conn.Close();
            }
            if (valueAtDatabase == compareValue.Trim()) {
                return false;
            }
            if (strHistorySqlQuery != "") {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + valueAtDatabase + "')";
            return true;
        }
        /*History - Adds the changes to History*/
        private bool HistoryAddDate(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, DateTime compareValue) {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            DateTime valueAtDatabase = DateTime.Now;
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                String strCmd = "";
                strCmd = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(strCmd, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();
                SqlDataReader sqlDataReader = cmd.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    if (sqlDataReader[columnName] == DBNull.Value) {
                        return false;
                    }
                    valueAtDatabase = Convert.ToDateTime(sqlDataReader[columnName].ToString());
                }
            } catch (SqlException sqlExc) {
                SqlExceptionError(sqlExc);
                return false;
            } finally {
                conn.Close();
            }
            if (valueAtDatabase == compareValue) {
                return false;
            }
            if (strHistorySqlQuery != "") {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(valueAtDatabase) + "')";
            return true;
        }
        /*History - Adds the changes to History*/
        private bool HistoryAddNvarchar(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, String compareValue) {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            String valueAtDatabase = "";
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                String strCmd = "";
                strCmd = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(strCmd, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();
                SqlDataReader sqlDataReader = cmd.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    valueAtDatabase = sqlDataReader[columnName].ToString();
                }
            } catch (SqlException sqlExc) {
                SqlExceptionError(sqlExc);
                return false;
            } finally {
                conn.Close();
            }
            if (valueAtDatabase == compareValue) {
                return false;
            }
            String nvarcharType;
            if (valueAtDatabase.Length >= 2000) {
                nvarcharType = "HistoryNvarchar4000";
            } else if (valueAtDatabase.Length >= 300) {
                nvarcharType = "HistoryNvarchar2000";
            } else if (valueAtDatabase.Length >= 100) {
                nvarcharType = "HistoryNvarchar300";
            } else if (valueAtDatabase.Length >= 30) {
                nvarcharType = "HistoryNvarchar100";
            } else if (valueAtDatabase.Length >= 1) {
                nvarcharType = "HistoryNvarchar30";
            } else if (valueAtDatabase.Length == 0) {
                nvarcharType = "HistoryNvarchar0";
            } else {
                /*Nothing to insert*/
                return false;
            }
            if (strHistorySqlQuery != "") {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + nvarcharType + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + valueAtDatabase.Replace("'", "''") + "')";
            return true;
        }
        /*History - Adds the changes to History*/
        private bool HistoryAddBoolean(String historyID, DateTime dateTime, String tableName, String tableID, String columnName, Boolean compareValue) {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            String valueAtDatabase = "";
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                String strCmd = "";
                strCmd = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                cmd.CommandText = String.Format(strCmd, Name);
                cmd.Parameters.AddWithValue("@TableID", tableID ?? "");
                conn.Open();
                SqlDataReader sqlDataReader = cmd.ExecuteReader();
                if (sqlDataReader.HasRows) {
                    sqlDataReader.Read();
                    valueAtDatabase = sqlDataReader[columnName].ToString();
                }
            } catch (SqlException sqlExc) {
                SqlExceptionError(sqlExc);
                return false;
            } finally {
                conn.Close();
            }
            if (valueAtDatabase == "" || Convert.ToBoolean(valueAtDatabase) == compareValue) {
                return false;
            }
            if (strHistorySqlQuery != "") {
                strHistorySqlQuery = strHistorySqlQuery + " ; ";
            }
            strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True', '" + historyID + "', '" + columnName + "', '" + valueAtDatabase + "')";
            return true;
        }
        /*History - Adds the changes to History*/
        private bool HistoryInsertSqlQuery() {
            if (strHistorySqlQuery.Trim() == "") {
                return false;
            }
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = strHistorySqlQuery;
                conn.Open();
                Int32 z = cmd.ExecuteNonQuery();
            } catch (SqlException sqlExc) {
                SqlExceptionError(sqlExc);
                return false;
            } finally {
                strHistorySqlQuery = "";
                conn.Close();
            }
            return true;
        }
    }
}
