using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Password : Form
    {
        private bool SqlExceptionError(SqlException e, bool showMessage)
        {
            bool flag = true;
            ProcessStop();
            string text = "";
            if (e.Number == 15350)
            {
                if (selectedLanguage == "en")
                {
                    text = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else
                {
                    text = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }
            else if (e.Number == -2)
            {
                if (selectedLanguage == "en")
                {
                    text = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else
                {
                    text = "SQL Server svarade inte inom angiven tid.";
                }
            }
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                string s = "";
                string value = s;
                string value2 = s;
                for (int i = 0; i < mainDatabaseTable.Length; i++)
                {
                    if (e.Message.Contains(mainDatabaseTable[i].Name))
                    {
                        value2 = mainDatabaseTable[i].ShowName;
                        break;
                    }
                }
                if (e.Message.ToUpper().Contains("SELECT") == flag)
                {
                    if (selectedLanguage == "en")
                    {
                        value = "select";
                    }
                    else if (selectedLanguage == "no")
                    {
                        value = "hente";
                    }
                    else if (selectedLanguage == "de")
                    {
                        value = "hente";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        value = "hakea";
                    }
                    else
                    {
                        value = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == flag)
                {
                    if (selectedLanguage == "en")
                    {
                        value = "update";
                    }
                    else if (selectedLanguage == "no")
                    {
                        value = "endre";
                    }
                    else if (selectedLanguage == "de")
                    {
                        value = "ændre";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        value = "muuttaa";
                    }
                    else
                    {
                        value = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == flag)
                {
                    if (selectedLanguage == "en")
                    {
                        value = "insert";
                    }
                    else if (selectedLanguage == "no")
                    {
                        value = "sette inn";
                    }
                    else if (selectedLanguage == "de")
                    {
                        value = "indsætte";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        value = "lisätä";
                    }
                    else
                    {
                        value = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == flag)
                {
                    if (selectedLanguage == "en")
                    {
                        value = "delete";
                    }
                    else if (selectedLanguage == "no")
                    {
                        value = "slette";
                    }
                    else if (selectedLanguage == "de")
                    {
                        value = "slette";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        value = "poistaa";
                    }
                    else
                    {
                        value = "ta bort";
                    }
                }
                if (value != "" && value2 != "")
                {
                    if (selectedLanguage == "en")
                    {
                        text = "The SQL user has no permission to " + value + " " + value2;
                    }
                    else if (selectedLanguage == "no")
                    {
                        text = "SQL-brukeren har ingen tillatelse til å " + value + " " + value2;
                    }
                    else if (selectedLanguage == "de")
                    {
                        text = "SQL-brugeren har ingen tilladelse til å " + value + " " + value2;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text = "SQL-käyttäjälle ei ole lupaa " + value + " " + value2;
                    }
                    else
                    {
                        text = "SQL användaren saknar behörighet att " + value + " " + value2;
                    }
                }
                else if (value != "" && value2 == "")
                {
                    if (selectedLanguage == "en")
                    {
                        text = "The SQL user has no permission to " + value + " okänt object";
                    }
                    else if (selectedLanguage == "no")
                    {
                        text = "SQL-brukeren har ingen tillatelse til å " + value + " okänt object";
                    }
                    else if (selectedLanguage == "de")
                    {
                        text = "SQL-brugeren har ingen tilladelse til å " + value + " okänt object";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text = "SQL-käyttäjälle ei ole lupaa " + value + " okänt object";
                    }
                    else
                    {
                        text = "SQL användaren saknar behörighet att " + value + " okänt object";
                    }
                }
                else if (value == "" && value2 != "")
                {
                    if (selectedLanguage == "en")
                    {
                        text = "The SQL user lacks permission to perform action for " + value2;
                    }
                    else if (selectedLanguage == "no")
                    {
                        text = "SQL-brukeren mangler tillatelse til å utføre handling for " + value2;
                    }
                    else if (selectedLanguage == "de")
                    {
                        text = "SQL-bruger mangler tilladelse til at udføre handling for " + value2;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text = "SQL-käyttäjälle ei ole oikeutta toimia: " + value2;
                    }
                    else
                    {
                        text = "SQL användaren saknar behörighet att utföra åtgärd för " + value2;
                    }
                }
                if (text != "")
                {
                    if (selectedLanguage == "en")
                    {
                        text = "No permission to the database.\r\n\r\n" + text;
                    }
                    else if (selectedLanguage == "no")
                    {
                        text = "Ingen tillatelse til databasen.\r\n\r\n" + text;
                    }
                    else if (selectedLanguage == "de")
                    {
                        text = "Ingen tilladelse til databasen.\r\n\r\n" + text;
                    }
                    else if (selectedLanguage == "fi")
                    {
                        text = "Tietokannasta ei ole lupaa.\r\n\r\n" + text;
                    }
                    else
                    {
                        text = "Ingen behörighet till databasen.\r\n\r\n" + text;
                    }
                }
                else if (selectedLanguage == "en")
                {
                    text = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    text = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 4064)
            {
                if (selectedLanguage == "en")
                {
                    text = "Could not connect to database because login was denied.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                }
                else
                {
                    text = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                }
            }
            else if (e.Number == 262)
            {
                if (selectedLanguage == "en")
                {
                    text = "No permission to the database.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Ingen tillatelse til databasen.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Ingen tilladelse til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Tietokannasta ei ole lupaa.";
                }
                else
                {
                    text = "Ingen behörighet till databasen.";
                }
            }
            else if (e.Number == 2)
            {
                if (selectedLanguage == "en")
                {
                    text = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                }
                else
                {
                    text = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                }
            }
            else if (e.Number == 911)
            {
                if (selectedLanguage == "en")
                {
                    text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    text = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 1038)
            {
                if (selectedLanguage == "en")
                {
                    text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                }
                else
                {
                    text = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                }
            }
            else if (e.Number == 3201)
            {
                if (selectedLanguage == "en")
                {
                    text = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                }
                else
                {
                    text = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                }
            }
            else if (e.Number == 15151)
            {
                if (selectedLanguage == "en")
                {
                    text = "The SQL user lacks permission to perform the operation.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                }
                else
                {
                    text = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                }
            }
            else if (e.Number == 8152)
            {
                if (selectedLanguage == "en")
                {
                    text = "A text field contains more characters than the allowed number of characters.";
                }
                else if (selectedLanguage == "no")
                {
                    text = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                }
                else if (selectedLanguage == "de")
                {
                    text = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                }
                else if (selectedLanguage == "fi")
                {
                    text = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                }
                else
                {
                    text = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                }
            }
            else if (selectedLanguage == "en")
            {
                text = "An error occurred while connecting to the database. See the error log for more information.";
            }
            else if (selectedLanguage == "no")
            {
                text = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
            }
            else if (selectedLanguage == "de")
            {
                text = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
            }
            else if (selectedLanguage == "fi")
            {
                text = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
            }
            else
            {
                text = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
            }
            if (showMessage == flag)
            {
                SQLError sqlErrorForm = new SQLError();
                sqlErrorForm.autoScaleRatioX = autoScaleRatioX;
                sqlErrorForm.autoScaleRatioY = autoScaleRatioY;
                sqlErrorForm.autoScaleExtraX = autoScaleExtraX;
                sqlErrorForm.autoScaleExtraY = autoScaleExtraY;
                sqlErrorForm.labelMessage1.Text = text;
                sqlErrorForm.textBoxMessage.Text = e.Number + ": " + e.Message;
                sqlErrorForm.ShowDialog();
            }
            DateTime now = DateTime.Now;
            SaveErrorLogEntry(now, text, e.Number + ": " + e.Message);
            return false;
        }

        private bool SqlExceptionError(SqlException e)
        {
            return SqlExceptionError(e, true);
        }

        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string result = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                sqlCommand.CommandText = string.Format(text, Name);
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    result = sqlDataReader["IdentityNo8"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return "";
            }
            finally
            {
                sqlConnection.Close();
            }
            return result;
        }

        private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text2 = "";
                text2 = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.CommandText = string.Format(text2, Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            if (GetDoubleFromString(text.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery = string.Concat(new string[]
            {
                strHistorySqlQuery,
                "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                "True', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text.Replace(",", "."),
                "')"
            });
            return true;
        }

        private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text2 = "";
                text2 = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.CommandText = string.Format(text2, Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            if (text == compareValue.Trim())
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery = string.Concat(new string[]
            {
                strHistorySqlQuery,
                "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                "True', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text,
                "')"
            });
            return true;
        }

        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            DateTime value = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.CommandText = string.Format(text, Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    if (sqlDataReader[columnName] == DBNull.Value)
                    {
                        return false;
                    }
                    value = Convert.ToDateTime(sqlDataReader[columnName].ToString());
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            if (value == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery = string.Concat(new string[]
            {
                strHistorySqlQuery,
                "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                "True', '",
                historyID,
                "', '",
                columnName,
                "', '",
                ConvertToSqlDate(value),
                "')"
            });
            return true;
        }

        private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text2 = "";
                text2 = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.CommandText = string.Format(text2, Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            if (text == compareValue)
            {
                return false;
            }
            string text3;
            if (text.Length >= 2000)
            {
                text3 = "HistoryNvarchar4000";
            }
            else if (text.Length >= 300)
            {
                text3 = "HistoryNvarchar2000";
            }
            else if (text.Length >= 100)
            {
                text3 = "HistoryNvarchar300";
            }
            else if (text.Length >= 30)
            {
                text3 = "HistoryNvarchar100";
            }
            else if (text.Length >= 1)
            {
                text3 = "HistoryNvarchar30";
            }
            else
            {
                text3 = "HistoryNvarchar0";
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery = string.Concat(new string[]
            {
                strHistorySqlQuery,
                "INSERT INTO [",
                text3,
                "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                "True', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text.Replace("'", "''").Replace("{", "{{").Replace("}", "}}"),
                "')"
            });
            return true;
        }

        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string text = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text2 = "";
                text2 = string.Concat(new string[]
                {
                    "SELECT ",
                    columnName,
                    " FROM ",
                    tableName,
                    " WHERE ",
                    tableName,
                    "ID = @TableID"
                });
                sqlCommand.CommandText = string.Format(text2, Name);
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text = sqlDataReader[columnName].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            if (text == "" || Convert.ToBoolean(text) == compareValue)
            {
                return false;
            }
            if (strHistorySqlQuery != "")
            {
                strHistorySqlQuery += " ; ";
            }
            strHistorySqlQuery = string.Concat(new string[]
            {
                strHistorySqlQuery,
                "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('",
                "True', '",
                historyID,
                "', '",
                columnName,
                "', '",
                text,
                "')"
            });
            return true;
        }

        private bool HistoryInsertSqlQuery()
        {
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                sqlCommand.CommandText = string.Format(strHistorySqlQuery, Name);
                sqlConnection.Open();
                sqlCommand.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return false;
            }
            finally
            {
                strHistorySqlQuery = "";
                sqlConnection.Close();
            }
            return true;
        }
    }
}
