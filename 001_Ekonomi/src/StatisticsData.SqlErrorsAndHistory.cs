/*
 * Turns SqlException numbers into user-facing messages in one of several languages, and keeps a
 * change history of table columns through a second connection setting. SqlExceptionError picks a
 * text by error number and selectedLanguage, can show it in an SQLError dialog, and always writes
 * it to the error log; each catch block here passes its SqlException to it. HistoryAdd inserts a
 * [History] row and returns its identity. Each of the five typed HistoryAdd methods reads a
 * column's stored value, compares it with a given value and, when they differ, appends an INSERT
 * holding the stored value to the shared strHistorySqlQuery. HistoryInsertSqlQuery sends that
 * accumulated batch as one command and empties it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO.Compression;

namespace Ekonomi
{
	public partial class StatisticsData : System.Windows.Forms.Form
	{
		// SqlExceptionError, databas-felhantering
		private bool SqlExceptionError(SqlException e, bool showMessage)
		{
			// ProcessStop runs before any message is built, so it happens whether or not a dialog
			// is shown later.
			ProcessStop();

			// Each branch below ends with errorText set. Only inside the permission branch does an
			// empty errorText carry meaning: there it tells whether a table or an operation was
			// recognised.
			string errorText = "";
			string strOperator = "";
			string strTableName = "";

			// Every branch chooses its text by selectedLanguage: "en", "no", "de" and "fi" each
			// have their own text, and any other value, null included, gets the last one. Number
			// 15350 gets the text about a wrong database filename.
			if (e.Number == 15350) // SQL-ane
			{
				if (selectedLanguage == "en")
				{
					errorText = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else
				{
					errorText = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if (e.Number == -2) // SQL-timeout
			{
				if (selectedLanguage == "en")
				{
					errorText = "SQL Server did not respond within the specified time.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else
				{
					errorText = "SQL Server svarade inte inom angiven tid.";
				}
			}
			else if (e.Number == 229 || e.Number == 230 || e.Number == 300) // SQL-behörighetsfel
			{
				// Finds the first table in mainDatabaseTable whose Name occurs anywhere in the
				// server message, and uses its ShowName in the text. This is a plain substring
				// test, so a Name that is part of a longer name can match first; array order
				// decides.
				for (int i = 0; i < mainDatabaseTable.Length; i++)
				{
					if (e.Message.Contains(mainDatabaseTable[i].Name))
					{
						strTableName = (mainDatabaseTable[i].ShowName);
						break;
					}
				}
				// The words are tested in the order SELECT, UPDATE, INSERT, DELETE against the
				// upper-cased message, so a message holding several of them gets the first in that
				// order. The sentence receives the localized verb, not the SQL keyword.
				if (e.Message.ToUpper().Contains("SELECT") == true)
				{
					if (selectedLanguage == "en")
					{
						strOperator = "select";
					}
					else if (selectedLanguage == "no")
					{
						strOperator = "hente";
					}
					else if (selectedLanguage == "de")
					{
						strOperator = "hente";
					}
					else if (selectedLanguage == "fi")
					{
						strOperator = "hakea";
					}
					else
					{
						strOperator = "hämta";
					}
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == true)
				{
					if (selectedLanguage == "en")
					{
						strOperator = "update";
					}
					else if (selectedLanguage == "no")
					{
						strOperator = "endre";
					}
					else if (selectedLanguage == "de")
					{
						strOperator = "ændre";
					}
					else if (selectedLanguage == "fi")
					{
						strOperator = "muuttaa";
					}
					else
					{
						strOperator = "ändra";
					}
				}
				else if (e.Message.ToUpper().Contains("INSERT") == true)
				{
					if (selectedLanguage == "en")
					{
						strOperator = "insert";
					}
					else if (selectedLanguage == "no")
					{
						strOperator = "sette inn";
					}
					else if (selectedLanguage == "de")
					{
						strOperator = "indsætte";
					}
					else if (selectedLanguage == "fi")
					{
						strOperator = "lisätä";
					}
					else
					{
						strOperator = "sätta in";
					}
				}
				else if (e.Message.ToUpper().Contains("DELETE") == true)
				{
					if (selectedLanguage == "en")
					{
						strOperator = "delete";
					}
					else if (selectedLanguage == "no")
					{
						strOperator = "slette";
					}
					else if (selectedLanguage == "de")
					{
						strOperator = "slette";
					}
					else if (selectedLanguage == "fi")
					{
						strOperator = "poistaa";
					}
					else
					{
						strOperator = "ta bort";
					}
				}

				// Three combinations give a detailed sentence: both found, only the operation, or
				// only the table. With neither found, errorText stays empty and only the general
				// header is used below.
				if (strTableName != "" && strOperator != "")
				{
					if (selectedLanguage == "en")
					{
						errorText = "The SQL user has no permission to " + strOperator + " " + strTableName;
					}
					else if (selectedLanguage == "no")
					{
						errorText = "SQL-brukeren har ingen tillatelse til å " + strOperator + " " + strTableName;
					}
					else if (selectedLanguage == "de")
					{
						errorText = "SQL-brugeren har ingen tilladelse til å " + strOperator + " " + strTableName;
					}
					else if (selectedLanguage == "fi")
					{
						errorText = "SQL-käyttäjälle ei ole lupaa " + strOperator + " " + strTableName;
					}
					else
					{
						errorText = "SQL användaren saknar behörighet att " + strOperator + " " + strTableName;
					}
				}
				else if (strOperator != "" && strTableName == "")
				{
					if (selectedLanguage == "en")
					{
						errorText = "The SQL user has no permission to " + strOperator + " okänt object";
					}
					else if (selectedLanguage == "no")
					{
						errorText = "SQL-brukeren har ingen tillatelse til å " + strOperator + " okänt object";
					}
					else if (selectedLanguage == "de")
					{
						errorText = "SQL-brugeren har ingen tilladelse til å " + strOperator + " okänt object";
					}
					else if (selectedLanguage == "fi")
					{
						errorText = "SQL-käyttäjälle ei ole lupaa " + strOperator + " okänt object";
					}
					else
					{
						errorText = "SQL användaren saknar behörighet att " + strOperator + " okänt object";
					}
				}
				else if (strOperator == "" && strTableName != "")
				{
					if (selectedLanguage == "en")
					{
						errorText = "The SQL user lacks permission to perform action for " + strTableName;
					}
					else if (selectedLanguage == "no")
					{
						errorText = "SQL-brukeren mangler tillatelse til å utføre handling for " + strTableName;
					}
					else if (selectedLanguage == "de")
					{
						errorText = "SQL-bruger mangler tilladelse til at udføre handling for " + strTableName;
					}
					else if (selectedLanguage == "fi")
					{
						errorText = "SQL-käyttäjälle ei ole oikeutta toimia: " + strTableName;
					}
					else
					{
						errorText = "SQL användaren saknar behörighet att utföra åtgärd för " + strTableName;
					}
				}

				// The general header goes in front, followed by a blank line. Example: operator
				// "update" and ShowName "Budget" in English give "No permission to the database.",
				// a blank line, then "The SQL user has no permission to update Budget".
				if (errorText != "")
				{
					if (selectedLanguage == "en")
					{
						errorText = "No permission to the database.\r\n\r\n" + errorText;
					}
					else if (selectedLanguage == "no")
					{
						errorText = "Ingen tillatelse til databasen.\r\n\r\n" + errorText;
					}
					else if (selectedLanguage == "de")
					{
						errorText = "Ingen tilladelse til databasen.\r\n\r\n" + errorText;
					}
					else if (selectedLanguage == "fi")
					{
						errorText = "Tietokannasta ei ole lupaa.\r\n\r\n" + errorText;
					}
					else
					{
						errorText = "Ingen behörighet till databasen.\r\n\r\n" + errorText;
					}
				}
				else
				{
					if (selectedLanguage == "en")
					{
						errorText = "No permission to the database.";
					}
					else if (selectedLanguage == "no")
					{
						errorText = "Ingen tillatelse til databasen.";
					}
					else if (selectedLanguage == "de")
					{
						errorText = "Ingen tilladelse til databasen.";
					}
					else if (selectedLanguage == "fi")
					{
						errorText = "Tietokannasta ei ole lupaa.";
					}
					else
					{
						errorText = "Ingen behörighet till databasen.";
					}
				}
			}
			else if (e.Number == 4064) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "Could not connect to database because login was denied.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else
				{
					errorText = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if (e.Number == 262) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "No permission to the database.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Ingen tillatelse til databasen.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Ingen tilladelse til databasen.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Tietokannasta ei ole lupaa.";
				}
				else
				{
					errorText = "Ingen behörighet till databasen.";
				}
			}
			else if (e.Number == 2) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else
				{
					errorText = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if (e.Number == 911) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					errorText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 1038) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else
				{
					errorText = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if (e.Number == 3201) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				}
				else
				{
					errorText = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if (e.Number == 15151) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "The SQL user lacks permission to perform the operation.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else
				{
					errorText = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if (e.Number == 8152) // SQL-felmeddelande 
			{
				if (selectedLanguage == "en")
				{
					errorText = "A text field contains more characters than the allowed number of characters.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					errorText = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else
			{
				if (selectedLanguage == "en")
				{
					errorText = "An error occurred while connecting to the database. See the error log for more information.";
				}
				else if (selectedLanguage == "no")
				{
					errorText = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}
				else if (selectedLanguage == "de")
				{
					errorText = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}
				else if(selectedLanguage == "fi")
				{
					errorText = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}
				else
				{
					errorText = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}

			// With showMessage false nothing is shown. The entry is still logged below, and false
			// is still returned.
			if (showMessage == true)
			{
				SQLError sqlErrorMessageShowDialog = new SQLError();

				// The dialog receives this form's four scaling values before ShowDialog.
				sqlErrorMessageShowDialog.autoScaleRatioX = this.autoScaleRatioX;
				sqlErrorMessageShowDialog.autoScaleRatioY = this.autoScaleRatioY;
				sqlErrorMessageShowDialog.autoScaleExtraX = this.autoScaleExtraX;
				sqlErrorMessageShowDialog.autoScaleExtraY = this.autoScaleExtraY;

				sqlErrorMessageShowDialog.labelMessage1.Text = errorText;
				// The localized text goes to the label. The raw number and server message go to
				// the text box. ShowDialog blocks until the user closes the dialog.
				sqlErrorMessageShowDialog.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				sqlErrorMessageShowDialog.ShowDialog();
			}

			DateTime now = DateTime.Now;
			// The log gets the same localized text plus the number and raw message, stamped with
			// local time.
			SaveErrorLogEntry(now, errorText, e.Number + ": " + e.Message);

			// The result is false for every error number.
			return false;
		}
		/// <summary>
		/// Shorthand that always shows the dialog; every catch block in this file calls this
		/// overload.
		/// </summary>
		private bool SqlExceptionError(SqlException e)
		{
			return SqlExceptionError(e, true);
		}
		//------------------------------------------------Slut på SqlExceptionError--------------------------------------------------

		//------------------------------------------------Början på history-rutiner---------------------------------------------------
		// Lägg till en ny rad i Historikdatabasens tabell, [History]
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			// Holds the new identity as text. The method returns empty when the insert fails or no
			// row comes back.
			string returnValue = "";
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlDataReader1;

			// Every method in the history group connects through databaseConnection2.
			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			string tempSQL = "";
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				// The batch inserts an active row and then selects @@identity, which the reader
				// gets as column IdentityNo8. @@identity is the last identity value made on the
				// connection in any scope.
				tempSQL = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES(" +
				"'True', @TableName, @TableID, @DateCreated, @UserCreated); select @@identity as IdentityNo8";
				// The text holds no {0} placeholder, so String.Format returns it as it is.
				sqlCommand1.CommandText = String.Format(tempSQL, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				// Convert.ToDateTime on a DateTime returns the same value. The date is sent as the
				// string form of ConvertToSqlDateTime's result.
				sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(Convert.ToDateTime(dateTime)).ToString());
				// Null names become empty strings, because a parameter whose value is null is
				// treated as not supplied by SqlClient.
				sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
					sqlDataReader1.Read();
					returnValue = sqlDataReader1["IdentityNo8"].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return "";
			}
			finally
			{
				// The finally closes the connection after success and after the early return from
				// the catch.
				sqlConnection1.Close();
			}

			return returnValue;
		}
		//------------------------------------

		// Spara i Float i historiktabellen , [HistoryFloat]
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlDataReader1;
			string tempValue1 = "";

			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			string tempSql = "";
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				// Column and table names are joined into the text directly, and the key column is
				// taken to be the table name followed by ID. Example: tableName Account and
				// columnName Amount give SELECT Amount FROM Account WHERE AccountID = @TableID.
				tempSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				// With no {0} in the text, Format leaves it as it is. A curly brace in a name
				// makes Format throw a FormatException, which the SqlException catch does not
				// handle.
				sqlCommand1.CommandText = String.Format(tempSql, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				// With no matching row, tempValue1 stays empty. A DBNull also reads as empty
				// through ToString.
				if (sqlDataReader1.HasRows)
				{
					sqlDataReader1.Read();
					tempValue1 = sqlDataReader1[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection1.Close();
			}

			// On both sides, commas become points before GetDoubleFromString, and the result is
			// parsed with the invariant culture. When TryParse fails its out value is 0, so two
			// values that both fail to parse compare equal and nothing is queued.
			double.TryParse(GetDoubleFromString(tempValue1.Replace(",","."), true), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double mTempValue1);
			double.TryParse(GetDoubleFromString(compareValue.Replace(",", "."), true), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double mTempValue2);

			// Exact double equality; an unchanged value returns false and queues nothing.
			if (mTempValue1 == mTempValue2)
			{
				return false;
			}
			else
			{
				// Statements are joined with " ; " so HistoryInsertSqlQuery can send all of them
				// as one batch.
				if (strHistorySqlQuery != "")
				{
					strHistorySqlQuery = strHistorySqlQuery + " ; ";
				}
				// The queued value is the stored value read above, not compareValue, with commas
				// turned into points. SqlTextLiteral doubles the apostrophes in each quoted value.
				// Example: a stored "12,5" is queued as '12.5'.
				strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
				"True', '" + SqlTextLiteral(historyID) + "', '" + SqlTextLiteral(columnName) + "', '" + SqlTextLiteral(tempValue1.Replace(",", ".")) + "')";
			}
			// true means a statement was added to strHistorySqlQuery.
			return true;
		}
		// Spara i Int i historiktabellen , [HistoryInt]
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlDataReader1;
			string tempValue1 = "";

			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			string tempSql = "";
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				tempSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";
				sqlCommand1.CommandText = String.Format(tempSql, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
					sqlDataReader1.Read();
					tempValue1 = sqlDataReader1[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Plain text comparison: compareValue is trimmed, the stored text is not. Example:
			// stored "5" and compareValue " 5 " are equal, while "5" and "05" differ and queue an
			// entry. With no row, the empty stored text differs from any non-empty compareValue.
			if (tempValue1 == compareValue.Trim())
			{
				return false;
			}
			else
			{
				if (strHistorySqlQuery != "")
				{
					strHistorySqlQuery = strHistorySqlQuery + " ; ";
				}
				// The old stored text goes into [HistoryInt] as a quoted string, exactly as read.
				strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
				"True', '" + SqlTextLiteral(historyID) + "', '" + SqlTextLiteral(columnName) + "', '" + SqlTextLiteral(tempValue1) + "')";
			}
			return true;
		}
		// Spara i Date i historiktabellen , [HistoryDate]
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			// Starts as the time of the call. If the query returns no row it keeps that value,
			// which is then compared with compareValue and queued on a difference.
			DateTime tempDate1 = DateTime.Now;
			SqlDataReader sqlDataReader1;

			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			string tempSql = "";
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				tempSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				sqlCommand1.CommandText = String.Format(tempSql, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
					sqlDataReader1.Read();
					// A NULL in the column ends the method with false before any comparison; the
					// finally still closes the connection.
					if (sqlDataReader1[columnName] == DBNull.Value)
					{
						return false;
					}
					// The value goes through ToString and back through Convert.ToDateTime, so both
					// steps use the current culture.
					tempDate1 = Convert.ToDateTime(sqlDataReader1[columnName].ToString());
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection1.Close();
			}

			// DateTime equality compares ticks, so a stored value and a compareValue that differ
			// only in the time of day count as changed.
			if (tempDate1 == compareValue)
			{
				return false;
			}
			else
			{
				if (strHistorySqlQuery != "")
				{
					strHistorySqlQuery = strHistorySqlQuery + " ; ";
				}
				// The old date is formatted by ConvertToSqlDate, then quoted.
				strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
				"True', '" + SqlTextLiteral(historyID) + "', '" + SqlTextLiteral(columnName) + "', '" + SqlTextLiteral(Convert.ToString(ConvertToSqlDate(tempDate1))) + "')";
			}

			return true;
		}
		// Spara i Nvarchar i historiktabellen , [HistoryNvarchar]
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			string tempValue1 = "";
			string tableNvarchar = "";
			SqlDataReader sqlDataReader1;

			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			string tempSql = "";
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				tempSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				sqlCommand1.CommandText = String.Format(tempSql, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
					sqlDataReader1.Read();
					tempValue1 = sqlDataReader1[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Ordinal, case-sensitive comparison without trimming, so "abc" and "ABC" count as
			// changed.
			if (tempValue1 == compareValue)
			{
				return false;
			}
			else
			{
				// The length of the stored text picks the target table. Examples: 0 characters go
				// to HistoryNvarchar0, 1 to 29 to HistoryNvarchar30, 30 to 99 to
				// HistoryNvarchar100, 100 to 299 to HistoryNvarchar300, 300 to 1999 to
				// HistoryNvarchar2000, and 2000 or more to HistoryNvarchar4000.
				if (tempValue1.Length >= 2000)
				{
					tableNvarchar = "HistoryNvarchar4000";
				}
				else if (tempValue1.Length >= 300)
				{
					tableNvarchar = "HistoryNvarchar2000";
				}
				else if (tempValue1.Length >= 100)
				{
					tableNvarchar = "HistoryNvarchar300";
				}
				else if (tempValue1.Length >= 30)
				{
					tableNvarchar = "HistoryNvarchar100";
				}
				else if (tempValue1.Length >= 1)
				{
					tableNvarchar = "HistoryNvarchar30";
				}
				else
				{
					tableNvarchar = "HistoryNvarchar0";
				}

				if (strHistorySqlQuery != "")
				{
					strHistorySqlQuery = strHistorySqlQuery + " ; ";
				}
				// The table name is not passed through SqlTextLiteral; it can only be one of the
				// fixed names chosen above.
				strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [" + tableNvarchar + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
				"True', '" + SqlTextLiteral(historyID) + "', '" + SqlTextLiteral(columnName) + "', '" + SqlTextLiteral(tempValue1) + "')";
			}
			return true;
		}
		// Spara i Boolean i historiktabellen , [HistoryBoolean]
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue)
		{
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlDataReader1;
			string tempValue1 = "";

			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			string tempSql = "";
			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				tempSql = "SELECT " + columnName + " FROM " + tableName + " WHERE " + tableName + "ID = @TableID";

				sqlCommand1.CommandText = String.Format(tempSql, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlDataReader1 = sqlCommand1.ExecuteReader();
				if (sqlDataReader1.HasRows)
				{
					sqlDataReader1.Read();
					// A bit column reads as "True" or "False" through ToString.
					tempValue1 = sqlDataReader1[columnName].ToString();
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				sqlConnection1.Close();
			}
			// Convert.ToBoolean accepts only "True" or "False" text, in any case. An empty string,
			// from a missing row or a DBNull, holds no old value, so nothing is queued.
			if (tempValue1 == "" || Convert.ToBoolean(tempValue1) == compareValue)
			{
				return false;
			}
			else
			{
				if (strHistorySqlQuery != "")
				{
					strHistorySqlQuery = strHistorySqlQuery + " ; ";
				}
				// The old text as read, "True" or "False", is stored in [HistoryBoolean].
				strHistorySqlQuery = strHistorySqlQuery + "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('" +
				"True', '" + SqlTextLiteral(historyID) + "', '" + SqlTextLiteral(columnName) + "', '" + SqlTextLiteral(tempValue1) + "')";
			}
			return true;
		}
		// Dubblerar apostrofer så att värdet kan stå inom '...' i en sql-fråga
		private static string SqlTextLiteral(string value)
		{
			// Null becomes empty and each apostrophe is doubled. Example: it's becomes it''s,
			// which SQL reads back as it's between quotes.
			return (value ?? "").Replace("'", "''");
		}
		// Sparar sql-frågan som skapas av HistoryAddFloat, HistoryAddInt, HistoryAddDate, HistoryAddNvarchar och HistoryAddBoolean
		private bool HistoryInsertSqlQuery()
		{
			// An empty or whitespace-only batch returns false without opening a connection.
			if (strHistorySqlQuery.Trim() == "")
			{
				return false;
			}

			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;

			sqlConnection1 = ConnectToDatabase(databaseConnection2);

			try
			{
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				// The whole accumulated batch runs as one command. Its count of affected rows is
				// not used.
				sqlCommand1.CommandText = strHistorySqlQuery;
				sqlConnection1.Open();
				int returnValue = sqlCommand1.ExecuteNonQuery();
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return false;
			}
			finally
			{
				// The queue is emptied in the finally, so after a failed batch its statements are
				// dropped and are not sent again with the next call.
				strHistorySqlQuery = "";
				sqlConnection1.Close();
			}
			return true;
		}
	}
}
