namespace Ekonomi
{
    //Form
    public partial class BillMerge : System.Windows.Forms.Form
    {
        //
        //Database
        //

        private bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage)
        {
            bool result = true;
            ProcessStop();

            string strError = "";

            if (e.Number == 15350) //ssr->cs,
            {
                //15350 Login failed for SQL user '{0}'. The login is from an untrusted domain and cannot be used with Windows authentication. Change the login name to a SQL Server login and retry the connection. [CLIENT: <local machine>]

                if (selectedLanguage == "en")
                {
                    strError = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
                }
                else if (selectedLanguage == "no")
                {
                    strError = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
                }
                else if (selectedLanguage == "de")
                {
                    strError = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
                }
                else if (selectedLanguage == "fi")
                {
                    strError = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
                }
                else //if (selectedLanguage == "sv")
                {
                    strError = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
                }
            }

            else if (e.Number == -2) //ssr->cs
            {
                //-2 Timeout expired. The timeout period elapsed prior to completion of the operation or the server is not responding. The statement has been terminated.

                if (selectedLanguage == "en")
                {
                    strError = "SQL Server did not respond within the specified time.";
                }
                else if (selectedLanguage == "no")
                {
                    strError = "SQL Server reagerte ikke innen den angitte tiden.";
                }
                else if (selectedLanguage == "de")
                {
                    strError = "SQL Server reagerede ikke inden for den angivne tid.";
                }
                else if (selectedLanguage == "fi")
                {
                    strError = "SQL Server ei vastannut määrätyn ajan kuluessa.";
                }
                else //if (selectedLanguage == "sv")
                {
                    strError = "SQL Server svarade inte inom angiven tid.";
                }
            }


            else //from cs
            {
                if (e.Number == 229 || e.Number == 230 || e.Number == 300)//cs->ssr
                {
                    //229 The SELECT permission was denied on the object '{0}', database '{1}', schema '{2}'.
                    //230 The ? permission was denied on the column '?' of the object '?', database '?', schema '?'.

                    string strAction = "";
                    string strObject = "";

                    for (int index = 0; index < mainDatabaseTable.Length; index++)
                    {
                        if (e.Message.Contains(mainDatabaseTable[index].Name))
                        {
                            strObject = mainDatabaseTable[index].ShowName;
                            break;
                        }
                    }

                    if (e.Message.ToUpper().Contains("SELECT") == result)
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
                        else //if (selectedLanguage == "sv")
                        {
                            strAction = "hämta";
                        }
                    }
                    else if (e.Message.ToUpper().Contains("UPDATE") == result)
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
                        else //if (selectedLanguage == "sv")
                        {
                            strAction = "ändra";
                        }
                    }
                    else if (e.Message.ToUpper().Contains("INSERT") == result)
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
                        else //if (selectedLanguage == "sv")
                        {
                            strAction = "sätta in";
                        }
                    }
                    else if (e.Message.ToUpper().Contains("DELETE") == result)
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
                        else //if (selectedLanguage == "sv")
                        {
                            strAction = "ta bort";
                        }
                    }

                    if (strAction != "" && strObject != "")
                    {
                        if (selectedLanguage == "en")
                        {
                            strError = "The SQL user has no permission to " + strAction + " " + strObject;
                        }
                        else if (selectedLanguage == "no")
                        {
                            strError = "SQL-brukeren har ingen tillatelse til å " + strAction + " " + strObject;
                        }
                        else if (selectedLanguage == "de")
                        {
                            strError = "SQL-brugeren har ingen tilladelse til å " + strAction + " " + strObject;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strError = "SQL-käyttäjälle ei ole lupaa " + strAction + " " + strObject;
                        }
                        else //if (selectedLanguage == "sv")
                        {
                            strError = "SQL användaren saknar behörighet att " + strAction + " " + strObject;
                        }
                    }
                    else if (strAction != "" && strObject == "")
                    {
                        if (selectedLanguage == "en")
                        {
                            strError = "The SQL user has no permission to " + strAction + " okänt object";
                        }
                        else if (selectedLanguage == "no")
                        {
                            strError = "SQL-brukeren har ingen tillatelse til å " + strAction + " okänt object";
                        }
                        else if (selectedLanguage == "de")
                        {
                            strError = "SQL-brugeren har ingen tilladelse til å " + strAction + " okänt object";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strError = "SQL-käyttäjälle ei ole lupaa " + strAction + " okänt object";
                        }
                        else //if (selectedLanguage == "sv")
                        {
                            strError = "SQL användaren saknar behörighet att " + strAction + " okänt object";
                        }
                    }
                    else if (strAction == "" && strObject != "")
                    {
                        if (selectedLanguage == "en")
                        {
                            strError = "The SQL user lacks permission to perform action for " + strObject;
                        }
                        else if (selectedLanguage == "no")
                        {
                            strError = "SQL-brukeren mangler tillatelse til å utføre handling for " + strObject;
                        }
                        else if (selectedLanguage == "de")
                        {
                            strError = "SQL-bruger mangler tilladelse til at udføre handling for " + strObject;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strError = "SQL-käyttäjälle ei ole oikeutta toimia: " + strObject;
                        }
                        else //if (selectedLanguage == "sv")
                        {
                            strError = "SQL användaren saknar behörighet att utföra åtgärd för " + strObject;
                        }
                    }

                    if (strError != "")
                    {
                        if (selectedLanguage == "en")
                        {
                            strError = "No permission to the database.\r\n\r\n" + strError;
                        }
                        else if (selectedLanguage == "no")
                        {
                            strError = "Ingen tillatelse til databasen.\r\n\r\n" + strError;
                        }
                        else if (selectedLanguage == "de")
                        {
                            strError = "Ingen tilladelse til databasen.\r\n\r\n" + strError;
                        }
                        else if (selectedLanguage == "fi")
                        {
                            strError = "Tietokannasta ei ole lupaa.\r\n\r\n" + strError;
                        }
                        else //if (selectedLanguage == "sv")
                        {
                            strError = "Ingen behörighet till databasen.\r\n\r\n" + strError;
                        }
                    }
                    else if (selectedLanguage == "en")
                    {
                        strError = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Tietokannasta ei ole lupaa.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "Ingen behörighet till databasen.";
                    }
                }

                else if (e.Number == 4064)
                {
                    if (selectedLanguage == "en")
                    {
                        strError = "Could not connect to database because login was denied.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
                    }
                }

                else if (e.Number == 262)//cs->ssr
                {
                    //262 CREATE TABLE permission denied in database ’EmailSharp’.
                    //262 Lacks permission to do a CREATE TABLE operation

                    if (selectedLanguage == "en")
                    {
                        strError = "No permission to the database.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Ingen tillatelse til databasen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Ingen tilladelse til databasen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Tietokannasta ei ole lupaa.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "Ingen behörighet till databasen.";
                    }
                }

                else if (e.Number == 2) //cs->ssr
                {
                    //2 No connection to SQL Server

                    if (selectedLanguage == "en")
                    {
                        strError = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
                    }
                }

                else if (e.Number == 911)
                {
                    if (selectedLanguage == "en")
                    {
                        strError = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }

                else if (e.Number == 1038)
                {
                    if (selectedLanguage == "en")
                    {
                        strError = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
                    }
                }

                else if (e.Number == 3201) //cs->ssr
                {
                    //3201 The operation was canceled by the user because one of the paths or file names is invalid.  Verify that the file name is correctly entered and that the path is available.

                    if (selectedLanguage == "en")
                    {
                        strError = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
                    }
                }

                else if (e.Number == 15151)
                {
                    //15151 The SQL user lacks permission to do an operation

                    if (selectedLanguage == "en")
                    {
                        strError = "The SQL user lacks permission to perform the operation.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "SQL-brugeren mangler tilladelse til at udføre operationen.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
                    }
                }

                else if (e.Number == 8152)
                {
                    //8152 String or binary data would be truncated

                    if (selectedLanguage == "en")
                    {
                        strError = "A text field contains more characters than the allowed number of characters.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strError = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strError = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strError = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
                    }
                    else //if (selectedLanguage == "sv")
                    {
                        strError = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
                    }
                }

                else if (selectedLanguage == "en")
                {
                    strError = "An error occurred while connecting to the database. See the error log for more information.";
                }

                else if (selectedLanguage == "no")
                {
                    strError = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
                }
                else if (selectedLanguage == "de")
                {
                    strError = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
                }
                else if (selectedLanguage == "fi")
                {
                    strError = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
                }
                else //if (selectedLanguage == "sv")
                {
                    strError = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
                }
            }

            System.DateTime dateTime;

            if (showMessage == true)
            {
                SQLError sqlError = new SQLError();
                sqlError.autoScaleRatioX = autoScaleRatioX;
                sqlError.autoScaleRatioY = autoScaleRatioY;
                sqlError.autoScaleExtraX = autoScaleExtraX;
                sqlError.autoScaleExtraY = autoScaleExtraY;
                sqlError.labelMessage1.Text = strError;
                sqlError.textBoxMessage.Text = e.Number + ": " + e.Message;
                sqlError.ShowDialog();
            }

            dateTime = System.DateTime.Now;
            SaveErrorLogEntry(dateTime, strError, e.Number + ": " + e.Message);

            return false;
        }

        private bool SqlExceptionError(System.Data.SqlClient.SqlException e)
        {
            return SqlExceptionError(e, true);
        }





        //
        //History
        //

        private string HistoryAdd(System.DateTime dateTime, string tableName, string tableID)
        {
            string strQuery = "";
            string strLastHistoryInsertedId = "";
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand sqlCommand;
            System.Data.SqlClient.SqlDataReader sqlReader;
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                //transaction start
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                strQuery = "";
                strQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True" + "', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
                sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");

                sqlCommand.CommandText = string.Format(strQuery, this.Name);
                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strLastHistoryInsertedId = sqlReader["IdentityNo8"].ToString();
                }
                //transaction end
            }

            catch (System.Data.SqlClient.SqlException sqle)
            {
                SqlExceptionError(sqle);
                return "";
            }

            finally
            {
                sqlConnection2.Close();
            }

            return strLastHistoryInsertedId;
        }

        private bool HistoryAddFloat(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand sqlCommand;
            System.Data.SqlClient.SqlDataReader sqlReader;
            string strOldValue = "";
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string strQuery = "";
                strQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(strQuery, this.Name);
                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strOldValue = sqlReader[columnName].ToString();
                }
            }

            catch (System.Data.SqlClient.SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }

            finally
            {
                sqlConnection2.Close();
            }

            //if new value different from last value
            if (GetDoubleFromString(strOldValue.Replace(",", "."), true) != GetDoubleFromString(compareValue.Replace(",", "."), true))
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strOldValue.Replace(",", ".") + "')";

                return true;
            }

            return false;
        }

        private bool HistoryAddInt(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand sqlCommand;
            System.Data.SqlClient.SqlDataReader sqlReader;
            string strOldValue = "";
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string strQuery = "";
                strQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(strQuery, this.Name);
                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strOldValue = sqlReader[columnName].ToString();
                }
            }

            catch (System.Data.SqlClient.SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }

            finally
            {
                sqlConnection2.Close();
            }

            //if new value different from last value
            if (strOldValue != compareValue.Trim())
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strOldValue + "')";

                return true;
            }

            return false;
        }

        private bool HistoryAddDate(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, System.DateTime compareValue)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand sqlCommand;
            System.DateTime oldValue = System.DateTime.Now;
            System.Data.SqlClient.SqlDataReader sqlReader;
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string strQuery = "";
                strQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(strQuery, this.Name);
                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    if (sqlReader[columnName] == System.DBNull.Value)
                    {
                        return false;
                    }
                    oldValue = System.Convert.ToDateTime(sqlReader[columnName].ToString());
                }
            }

            catch (System.Data.SqlClient.SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }

            finally
            {
                sqlConnection2.Close();
            }

            //if new value different from last value
            if (oldValue != compareValue)
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + ConvertToSqlDate(oldValue) + "')";

                return true;
            }

            return false;
        }

        private bool HistoryAddNvarchar(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand sqlCommand;
            string strOldValue = "";
            string strOldPath = "";
            System.Data.SqlClient.SqlDataReader sqlReader;
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string strQuery = "";
                strQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(strQuery, this.Name);
                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strOldValue = sqlReader[columnName].ToString();
                }
            }

            catch (System.Data.SqlClient.SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }

            finally
            {
                sqlConnection2.Close();
            }

            //if new value different from last value
            if (strOldValue != compareValue)
            {
                if (strOldValue.Length >= 2000)
                {
                    strOldPath = "HistoryNvarchar4000";
                }

                else if (strOldValue.Length >= 300)
                {
                    strOldPath = "HistoryNvarchar2000";
                }

                else if (strOldValue.Length >= 100)
                {
                    strOldPath = "HistoryNvarchar300";
                }

                else if (strOldValue.Length >= 30)
                {
                    strOldPath = "HistoryNvarchar100";
                }

                else if (strOldValue.Length >= 1)
                {
                    strOldPath = "HistoryNvarchar30";
                }

                else if (strOldValue.Length == 0)
                {
                    strOldPath = "HistoryNvarchar0";
                }

                else
                {
                    return false;
                }

                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + strOldPath + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strOldValue.Replace("'", "''") + "')";

                return true;
            }

            return false;
        }

        private bool HistoryAddBoolean(string historyID, System.DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
        {
            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand sqlCommand;
            System.Data.SqlClient.SqlDataReader sqlReader;
            string strOldValue = "";
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;
                string strQuery = "";
                strQuery = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
                sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                sqlCommand.CommandText = string.Format(strQuery, this.Name);
                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    strOldValue = sqlReader[columnName].ToString();
                }
            }

            catch (System.Data.SqlClient.SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }

            finally
            {
                sqlConnection2.Close();
            }

            //if new value different from last value
            if (strOldValue != "" && System.Convert.ToBoolean(strOldValue) != compareValue)
            {
                if (strHistorySqlQuery != "")
                {
                    strHistorySqlQuery = strHistorySqlQuery + " ; ";
                }

                strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" + "True" + "', '" + historyID + "', '" + columnName + "', '" + strOldValue + "')";

                return true;
            }

            return false;
        }

        private bool HistoryInsertSqlQuery()
        {
            if (strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            System.Data.SqlClient.SqlConnection sqlConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlCommand sqlCommand;
            System.Data.SqlClient.SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            try
            {
                sqlCommand = new System.Data.SqlClient.SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = System.Data.CommandType.Text;

                sqlCommand.CommandText = strHistorySqlQuery;
                sqlConnection2.Open();
                int rowsAffected = sqlCommand.ExecuteNonQuery();
            }

            catch (System.Data.SqlClient.SqlException sqle)
            {
                SqlExceptionError(sqle);
                return false;
            }

            finally
            {
                strHistorySqlQuery = "";
                sqlConnection2.Close();
            }

            return true;
        }
    }
}
