/*
 * Turns a SqlException into a localized message, optionally shows it in an SQLError dialog and
 * always writes it to the error log. The same code also records change history for database rows.
 * HistoryAdd inserts a History header row and returns its new ID. Each typed HistoryAdd* method
 * reads one column's stored value for a row, compares it with the caller's value and, when they
 * differ, appends an INSERT for a typed history table to the shared strHistorySqlQuery buffer.
 * HistoryInsertSqlQuery then runs the whole buffer as one batch and empties it. Every database
 * call opens its own connection from ConnectToDatabase(databaseConnection2) and closes it in a
 * finally block.
 */
namespace Ekonomi
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Windows.Forms;

	public partial class NoteFollowUp: Form
	{
		/// <summary>
		/// Works in two steps. The outer chain chooses the case from e.Number, and inside each case
		/// selectedLanguage picks the text, with the final else (Swedish) used for any code other
		/// than "en", "no", "de" or "fi". ProcessStop runs first, so it runs even when no dialog is
		/// shown. The method always returns false, so callers can pass its result straight back as
		/// a failure.
		/// </summary>
		private bool SqlExceptionError(System.Data.SqlClient.SqlException e, bool showMessage)
		{
            // flag is set to true and never changes. Tests such as "x == flag" therefore behave
            // exactly like "x".
            bool flag = true;
            ProcessStop();
            string str = "";

            string str1;
            string str2 = "";

            SQLError sQLError;

            // Each recognised number gets a fixed message per language. The permission case is the
            // only one whose text is built from parts of the server message.
            if (e.Number == 15350)
            {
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
            else if (e.Number == 229 || e.Number == 230 || e.Number == 300)
            {
                // For the permission numbers the message is built from two parts. str2 holds the
                // display name of the table involved, and str1 holds the verb for the denied
                // action. Both start empty, and an empty part changes which sentence is chosen
                // further down.
                string str4 = "";
                str1 = str4;
                str2 = str4;
                short num1 = 0;
                // Scans mainDatabaseTable in array order and stops at the first entry whose Name
                // occurs anywhere in the server message, then takes that entry's ShowName. When
                // several names occur in the message, the one earliest in the array wins. The
                // array field is read again on every pass, so the loop always sees the current
                // table list.
                NoteFollowUp.MainDatabaseTables[] mainDatabaseTablesArray1 = this.mainDatabaseTable;
                while (num1 < mainDatabaseTablesArray1.Length)
                {
                    if (e.Message.Contains(mainDatabaseTablesArray1[num1].Name))
                    {
                        str2 = this.mainDatabaseTable[num1].ShowName;
                        break;
                    }
                    num1 = (short)(num1 + 1);
                    mainDatabaseTablesArray1 = this.mainDatabaseTable;
                }
                // The verb is found by searching the upper-cased message for SELECT, UPDATE,
                // INSERT and DELETE in that order, and the first keyword found wins. If none
                // occurs, str1 stays empty.
                if (e.Message.ToUpper().Contains("SELECT") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str1 = "select";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str1 = "hente";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str1 = "hente";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str1 = "hakea";
                    }
                    else
                    {
                        str1 = "hämta";
                    }
                }
                else if (e.Message.ToUpper().Contains("UPDATE") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str1 = "update";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str1 = "endre";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str1 = "ændre";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str1 = "muuttaa";
                    }
                    else
                    {
                        str1 = "ändra";
                    }
                }
                else if (e.Message.ToUpper().Contains("INSERT") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str1 = "insert";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str1 = "sette inn";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str1 = "indsætte";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str1 = "lisätä";
                    }
                    else
                    {
                        str1 = "sätta in";
                    }
                }
                else if (e.Message.ToUpper().Contains("DELETE") == flag)
                {
                    if (this.selectedLanguage == "en")
                    {
                        str1 = "delete";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str1 = "slette";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str1 = "slette";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str1 = "poistaa";
                    }
                    else
                    {
                        str1 = "ta bort";
                    }
                }
                // With both parts found, the sentence names the verb and the table. For example,
                // "en", verb "update" and ShowName "Notes" give "The SQL user has no permission to
                // update Notes".
                if ((str1 != "") && (str2 != ""))
                {
                    if (this.selectedLanguage == "en")
                    {
                        str = string.Concat("The SQL user has no permission to ", str1, " ", str2);
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = string.Concat("SQL-brukeren har ingen tillatelse til å ", str1, " ", str2);
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = string.Concat("SQL-brugeren har ingen tilladelse til å ", str1, " ", str2);
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = string.Concat("SQL-käyttäjälle ei ole lupaa ", str1, " ", str2);
                    }
                    else
                    {
                        str = string.Concat("SQL användaren saknar behörighet att ", str1, " ", str2);
                    }
                }
                else if ((str1 != "") && (str2 == ""))
                {
                    // A verb was found but no table matched, so a fixed suffix stands in for the
                    // object name.
                    if (this.selectedLanguage == "en")
                    {
                        str = string.Concat("The SQL user has no permission to ", str1, " okänt object");
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = string.Concat("SQL-brukeren har ingen tillatelse til å ", str1, " okänt object");
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = string.Concat("SQL-brugeren har ingen tilladelse til å ", str1, " okänt object");
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = string.Concat("SQL-käyttäjälle ei ole lupaa ", str1, " okänt object");
                    }
                    else
                    {
                        str = string.Concat("SQL användaren saknar behörighet att ", str1, " okänt object");
                    }
                }
                else if ((str1 == "") && (str2 != ""))
                {
                    // A table matched but no verb was found, so the sentence speaks of an action
                    // in general for that table.
                    if (this.selectedLanguage == "en")
                    {
                        str = string.Concat("The SQL user lacks permission to perform action for ", str2);
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = string.Concat("SQL-brukeren mangler tillatelse til å utføre handling for ", str2);
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = string.Concat("SQL-bruger mangler tilladelse til at udføre handling for ", str2);
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = string.Concat("SQL-käyttäjälle ei ole oikeutta toimia: ", str2);
                    }
                    else
                    {
                        str = string.Concat("SQL användaren saknar behörighet att utföra åtgärd för ", str2);
                    }
                }
                // A detailed sentence gets a heading and a blank line in front of it. When neither
                // part was found, str is still empty and the message falls back to the bare
                // heading alone.
                if (str != "")
                {
                    if (this.selectedLanguage == "en")
                    {
                        str = string.Concat("No permission to the database.\r\n\r\n", str);
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        str = string.Concat("Ingen tillatelse til databasen.\r\n\r\n", str);
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        str = string.Concat("Ingen tilladelse til databasen.\r\n\r\n", str);
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        str = string.Concat("Tietokannasta ei ole lupaa.\r\n\r\n", str);
                    }
                    else
                    {
                        str = string.Concat("Ingen behörighet till databasen.\r\n\r\n", str);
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
            else if (e.Number == 4064)
            {
                // Login refusal gets its own wording, separate from the general permission message
                // used for 262.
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
            else if (e.Number == 262)
            {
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
            else if (e.Number == 911)
            {
                // Numbers 911 and 1038 share identical texts in every language.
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
            else if (e.Number == 1038)
            {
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
            else if (e.Number == 3201)
            {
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
            else if (e.Number == 15151)
            {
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
            else if (e.Number == 8152)
            {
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
                // Any number not matched above lands here and gets the generic message that points
                // to the error log. These language tests hang directly off the number chain, so
                // they act as its final else.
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
            DateTime now;
            // The dialog is shown only when showMessage is true. It receives the form's auto-scale
            // ratios and extras so that it scales like the calling form.
            if (showMessage == flag)
            {
                sQLError = new SQLError()
                {
                    autoScaleRatioX = this.autoScaleRatioX,
                    autoScaleRatioY = this.autoScaleRatioY,
                    autoScaleExtraX = this.autoScaleExtraX,
                    autoScaleExtraY = this.autoScaleExtraY
                };
                // The label shows the localized explanation, while the text box shows the raw
                // server text as "number: message", for example "-2: " followed by the timeout
                // text.
                sQLError.labelMessage1.Text = str;
                int number = e.Number;
                sQLError.textBoxMessage.Text = string.Concat(number.ToString(), ": ", e.Message);
                // ShowDialog is modal, so the log entry below is written only after the user
                // closes the dialog.
                sQLError.ShowDialog();
            }
            // The log entry is written whether or not a dialog was shown. It stores the localized
            // text together with the raw number and message.
            now = DateTime.Now;
            this.SaveErrorLogEntry(now, str, string.Concat(e.Number, ": ", e.Message));
            return false;
        }

        /// <summary>
        /// This overload always shows the dialog. All history methods below use it.
        /// </summary>
        private bool SqlExceptionError(System.Data.SqlClient.SqlException e)
		{
			return this.SqlExceptionError(e, true);
		}

        /// <summary>
        /// Inserts one History row marked Active with the table name, row ID, creation time and
        /// logged-in user name, and returns the new identity as a string. It returns "" when a
        /// SqlException occurs (after the message is shown) or when no identity row comes back.
        /// Null arguments and a null user name are stored as "". The returned ID is the historyID
        /// the typed HistoryAdd* methods expect.
        /// </summary>
        private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
        {
            string str;
            SqlCommand sqlCommand;
            SqlDataReader nullable;
            SqlConnection sqlConnection;
            string str1;
            string str2 = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    sqlCommand = new SqlCommand();

                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;

                    str1 = "";

                    // The INSERT and "select @@identity" are sent as one batch on one command, so
                    // the identity read back belongs to this insert's session. DateCreated is
                    // embedded as text produced by ConvertToSqlDateTime, while the other three
                    // values are passed as parameters.
                    str = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('" + "True', @TableName, @TableID, '" + this.ConvertToSqlDateTime(dateTime) + "', @UserCreated); select @@identity as IdentityNo8";
                    sqlCommand.Parameters.AddWithValue("@TableName", tableName ?? "");
                    sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                    sqlCommand.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    // The command text passes through string.Format with the form's Name, so any
                    // {0} in it would be replaced and literal braces would need doubling. This
                    // statement contains no braces.
                    sqlCommand.CommandText = string.Format(str, this.Name);
                    sqlConnection.Open();
                    nullable = sqlCommand.ExecuteReader();
                    // Only the first row is read, and the identity comes from the alias
                    // IdentityNo8 given in the batch.
                    if (nullable.HasRows)
                    {
                        nullable.Read();
                        str2 = nullable["IdentityNo8"].ToString();
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlException sqlException1 = sqlException;
                    this.SqlExceptionError(sqlException1);
                    return "";
                }
            }
            finally
            {
                // The finally block closes the connection even when the catch returns early.
                sqlConnection.Close();
            }
            return str2;
        }

		/// <summary>
		/// Reads the stored value of columnName for the row and compares it numerically with
		/// compareValue, after both have had commas turned into dots and been passed through
		/// GetDoubleFromString. For example, stored "12,5" and compareValue "12.5" both become
		/// 12.5, so nothing is queued and the method returns false. When the values differ, the
		/// stored value is queued in dot form and the method returns true. It also returns false
		/// when a SqlException occurs.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			bool flag;
			SqlConnection sqlConnection = new SqlConnection();

            SqlCommand sqlCommand;
			SqlDataReader nullable;
			SqlConnection sqlConnection1;
			string str;
			string str1 = "";
			sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					sqlCommand = new SqlCommand();

					sqlCommand.Connection = sqlConnection1;
					sqlCommand.CommandType = CommandType.Text;

					str = "";
					// The key column is assumed to be the table name followed by "ID". For
					// example, tableName "Note" and columnName "Amount" give "SELECT Amount FROM
					// Note WHERE NoteID = @TableID". Only the ID is passed as a parameter.
					str = string.Concat("SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlCommand.CommandText = string.Format(str, this.Name);
					sqlConnection1.Open();
					nullable = sqlCommand.ExecuteReader();
					// If no row matches, str1 stays "" and is still compared with compareValue
					// below.
					if (nullable.HasRows)
					{
						nullable.Read();
						str1 = nullable[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					SqlException sqlException1 = sqlException;
					this.SqlExceptionError(sqlException1);
					return false;
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			if (this.GetDoubleFromString(str1.Replace(",", "."), true) != this.GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				// The buffer holds several statements joined by " ; ". A separator is added only
				// when something is already queued, so the batch never begins with one.
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
				}
				// Every value is written into the statement as a quoted literal. The value
				// recorded is the one stored before the caller's change, so this method has to run
				// before the row is updated in order to capture the old value.
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID, "', '", columnName, "', '", str1.Replace(",", "."), "')");
				flag = true;
			}
			else
			{
				flag = false;
			}
			return flag;
		}

		/// <summary>
		/// Compares the stored value and compareValue as text, trimming only compareValue. For
		/// example, stored "5" and compareValue " 5 " are equal, but stored "5" and compareValue
		/// "05" differ and the stored value is queued. compareValue must not be null, because Trim
		/// is called on it. The method returns true only when a statement was queued.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
            bool flag;

            SqlConnection sqlConnection = new SqlConnection();
			SqlCommand sqlCommand;
			SqlDataReader nullable;
			string str;
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			string str1 = "";
			try
			{
				try
				{
					sqlCommand = new SqlCommand();
                    
					sqlCommand.Connection = sqlConnection1;
					sqlCommand.CommandType = CommandType.Text;

                    string str2 = "";
                    str2 = string.Concat("SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlCommand.CommandText = string.Format(str2, this.Name);
					sqlConnection1.Open();
					nullable = sqlCommand.ExecuteReader();
					if (nullable.HasRows)
					{
						nullable.Read();
						// A NULL column gives "" through ToString, so it differs from any
						// non-blank compareValue.
						str1 = nullable[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					SqlException sqlException1 = sqlException;
					this.SqlExceptionError(sqlException1);
					return false;
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			if (str1 != compareValue.Trim())
            {
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
				}
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID, "', '", columnName, "', '", str1, "')");
				flag = true;
			}
			else
			{
				flag = false;
			}
			return flag;
		}

        /// <summary>
        /// Reads a date column and compares it with compareValue. A NULL column returns false
        /// before any comparison, and the finally block still closes the connection. The stored
        /// value is converted to text and parsed back with Convert.ToDateTime, so parsing follows
        /// the current culture.
        /// </summary>
        private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
        {
            bool flag;

            SqlConnection sqlConnection = new SqlConnection();
            SqlCommand sqlCommand;
            DateTime now;
            SqlDataReader nullable;
            SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
            // now starts as the current time. If the query returns no row, this time is what gets
            // compared and recorded.
            now = DateTime.Now;
            try
            {
                try
                {
                    sqlCommand = new SqlCommand();

                    sqlCommand.Connection = sqlConnection1;
                    sqlCommand.CommandType = CommandType.Text;

                    string str = "";
                    str = string.Concat("SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID");
                    sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
                    sqlCommand.CommandText = string.Format(str, this.Name);
                    sqlConnection1.Open();
                    nullable = sqlCommand.ExecuteReader();
                    if (nullable.HasRows)
                    {
                        nullable.Read();
                        if (nullable[columnName] == DBNull.Value)
                        {
                            return false;
                        }
                        now = Convert.ToDateTime(nullable[columnName].ToString());
                    }
                }
                catch (SqlException sqlException)
                {
                    SqlException sqlException1 = sqlException;
                    this.SqlExceptionError(sqlException1);

                    return false;
                }
            }
            finally
            {
                sqlConnection1.Close();
            }
            // The comparison is exact and includes the time of day. For example, a stored 08:30 on
            // a given day differs from midnight on that same day. The queued value, however, is
            // formatted by ConvertToSqlDate.
            if (now != compareValue)
            {
                if (this.strHistorySqlQuery != "")
                {
                    this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
                }
                
                this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID, "', '", columnName, "', '", this.ConvertToSqlDate(now), "')");

                flag = true;
            }
            else
            {
                flag = false;
            }
            return flag;
        }

		/// <summary>
		/// Compares the stored text and compareValue with exact, case-sensitive equality. When they
		/// differ, the stored text is queued into a history table chosen by its length. The method
		/// returns true only when a statement was queued.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			bool flag;
			SqlConnection sqlConnection = new SqlConnection();

            SqlCommand sqlCommand;
			SqlDataReader nullable;
			string str;
			string str1;
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			str = "";
			try
			{
				try
				{
					sqlCommand = new SqlCommand();

					sqlCommand.Connection = sqlConnection1;
					sqlCommand.CommandType = CommandType.Text;

					string str2 = "";
					str2 = string.Concat("SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlCommand.CommandText = string.Format(str2, this.Name);
					sqlConnection1.Open();
					nullable = sqlCommand.ExecuteReader();
					if (nullable.HasRows)
					{
						nullable.Read();
						str = nullable[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					SqlException sqlException1 = sqlException;
					this.SqlExceptionError(sqlException1);
					return false;
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			if (str == compareValue)
			{
				flag = false;
			}
			else
			{
				// Table choice by stored length: 2000 or more goes to HistoryNvarchar4000,
				// 300–1999 to HistoryNvarchar2000, 100–299 to HistoryNvarchar300, 30–99 to
				// HistoryNvarchar100, 1–29 to HistoryNvarchar30, and an empty value to
				// HistoryNvarchar0. For example, a 150-character value goes to HistoryNvarchar300.
				if (str.Length >= 2000)
				{
					str1 = "HistoryNvarchar4000";
				}
				else if (str.Length >= 300)
				{
					str1 = "HistoryNvarchar2000";
				}
				else if (str.Length >= 100)
				{
					str1 = "HistoryNvarchar300";
				}
				else if (str.Length >= 30)
				{
					str1 = "HistoryNvarchar100";
				}
				else if (str.Length >= 1)
				{
					str1 = "HistoryNvarchar30";
				}
				else
				{
					if (str.Length != 0)
					{
						flag = false;
                        return flag;
					}
					str1 = "HistoryNvarchar0";
				}
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
				}
                // Single quotes are doubled so the value stays a valid SQL literal. Braces are
                // doubled because HistoryInsertSqlQuery passes the whole batch through
                // string.Format. For example, O'Brien {x} is stored in the buffer as O''Brien
                // {{x}}, and Format turns it back into {x} before execution.
                this.strHistorySqlQuery = string.Concat(strHistorySqlQuery, "INSERT INTO [", str1, "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID, "', '", columnName, "', '", str.Replace("'", "''").Replace("{", "{{").Replace("}", "}}"), "')");
				flag = true;
			}
			return flag;
		}

        /// <summary>
        /// Reads a bit column as text and compares it with compareValue. An empty result, from a
        /// missing row or a NULL, never queues anything. Otherwise Convert.ToBoolean parses the
        /// "True" or "False" text. For example, stored "True" with compareValue false queues 'True'
        /// and returns true.
        /// </summary>
        private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			bool flag;
            SqlConnection sqlConnection = new SqlConnection();

            SqlCommand sqlCommand;
			SqlDataReader nullable;
            string str = "";
			SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);
			str = "";
			try
			{
				try
				{
					sqlCommand = new SqlCommand();

					sqlCommand.Connection = sqlConnection1;
					sqlCommand.CommandType = CommandType.Text;

					string str1 = "";
					str1 = string.Concat("SELECT ", columnName, " FROM ", tableName, " WHERE ", tableName, "ID = @TableID");
					sqlCommand.Parameters.AddWithValue("@TableID", tableID ?? "");
					sqlCommand.CommandText = string.Format(str1, this.Name);
					sqlConnection1.Open();
					nullable = sqlCommand.ExecuteReader();
					if (nullable.HasRows)
					{
						nullable.Read();
						str = nullable[columnName].ToString();
					}
				}
				catch (SqlException sqlException)
				{
					SqlException sqlException1 = sqlException;
					this.SqlExceptionError(sqlException1);
					return false;
				}
			}
			finally
			{
				sqlConnection1.Close();
			}
			if (str != "" && Convert.ToBoolean(str) != compareValue)
			{
				if (this.strHistorySqlQuery != "")
				{
					this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, " ; ");
				}
				this.strHistorySqlQuery = string.Concat(this.strHistorySqlQuery, "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('", "True', '", historyID, "', '", columnName, "', '", str, "')");
				flag = true;
			}
			else
			{
				flag = false;
			}
			return flag;
		}

        /// <summary>
        /// Runs every statement queued by the typed HistoryAdd* methods as one batch. An empty or
        /// whitespace-only buffer returns false without opening a connection.
        /// </summary>
        private bool HistoryInsertSqlQuery()
        {
            if (this.strHistorySqlQuery.Trim() == "")
            {
                return false;
            }

            SqlConnection sqlConnection = new SqlConnection();
            
            SqlCommand sqlCommand;
            SqlConnection sqlConnection1 = this.ConnectToDatabase(this.databaseConnection2);

            try
            {
                try
                {
                    sqlCommand = new SqlCommand();

                    sqlCommand.Connection = sqlConnection1;
                    sqlCommand.CommandType = CommandType.Text;

                    // string.Format with the form's Name turns doubled braces back into single
                    // ones and replaces any {0}. This is why queued values must have their braces
                    // doubled.
                    sqlCommand.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
                    sqlConnection1.Open();
                    sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return false;
                }
            }
            finally
            {
                // The buffer is cleared in the finally block, after success and failure alike, so
                // a failed batch is dropped rather than kept for the next call.
                this.strHistorySqlQuery = "";
                sqlConnection1.Close();
            }
            return true;
        }
    }
}
