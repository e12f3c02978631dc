/*
 * Turns SQL Server exceptions into localized messages that can be shown and are always logged, and
 * records the earlier values of changed columns as history rows. SqlExceptionError picks a text
 * from e.Number and selectedLanguage, can show it in an SQLError dialog, and always writes it to
 * the error log. HistoryAdd inserts one History row and returns its identity. The HistoryAdd*
 * column methods compare the stored value with a given one and, when they differ, append an INSERT
 * to the shared strHistorySqlQuery buffer. HistoryInsertSqlQuery runs the whole buffer as one
 * batch and then empties it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Data.SqlClient;
using System.Security.Principal;
using System.Runtime;
using System.DirectoryServices;
using BarcodeLib;
using System.Drawing.Imaging;

namespace Ekonomi {
	public partial class PrintLabel: Form {
		/// <summary>
		/// Builds the message in two steps: e.Number picks the case, then selectedLanguage picks
		/// the text, where "en", "no", "de" and "fi" have their own branches and any other value,
		/// including an empty one, gets the last branch. The result is always false, so a caller
		/// can return it directly as its own failure value.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage) {
			bool result = true;
			
			// ProcessStop runs first, before any text is built or any dialog is shown.
			ProcessStop();
			
			string errorMessage = "";
			// Each number has its own fixed text, and any number not listed here falls through to
			// the general text at the end.
			if(e.Number == 15350) {
				if(selectedLanguage == "en") {
					errorMessage = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				} else {
					errorMessage = "Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			} else if(e.Number == -2) {
				if(selectedLanguage == "en") {
					errorMessage = "SQL Server did not respond within the specified time.";
				} else if(selectedLanguage == "no") {
					errorMessage = "SQL Server reagerte ikke innen den angitte tiden.";
				} else if(selectedLanguage == "de") {
					errorMessage = "SQL Server reagerede ikke inden for den angivne tid.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "SQL Server ei vastannut määrätyn ajan kuluessa.";
				} else {
					errorMessage = "SQL Server svarade inte inom angiven tid.";
				}
			} else if(e.Number == 229 || e.Number == 230 || e.Number == 300) {
				// Permission errors are put together from two parts taken from e.Message: the
				// display name of a table and an action verb. Either part can stay empty, and the
				// branches below choose a sentence for each combination.
				string database = "";
				string permission = "";
				string tableShowName = "";
				// Scans mainDatabaseTable in order and keeps the ShowName of the first entry whose
				// Name appears anywhere in the message. Because this is a substring match, a
				// shorter name that is contained in a longer one can be matched first.
				for(short i0 = 0; i0 < mainDatabaseTable.Length; i0++) {
					if(e.Message.Contains(mainDatabaseTable[i0].Name)) {
						tableShowName = mainDatabaseTable[i0].ShowName;
						break;
					}
				}
				
				// The message is upper-cased, so keyword case does not matter. The checks run in
				// the order SELECT, UPDATE, INSERT, DELETE, and the first hit wins; a message that
				// mentions both SELECT and DELETE gets the select verb.
				if(e.Message.ToUpper().Contains("SELECT") == true) {
					if(selectedLanguage == "en") {
						database = "select";
					} else if(selectedLanguage == "no") {
						database = "hente";
					} else if(selectedLanguage == "de") {
						database = "hente";
					} else if(selectedLanguage == "fi") {
						database = "hakea";
					} else {
						database = "hämta";
					}
				} else if(e.Message.ToUpper().Contains("UPDATE") == true) {
					if(selectedLanguage == "en") {
						database = "update";
					} else if(selectedLanguage == "no") {
						database = "endre";
					} else if(selectedLanguage == "de") {
						database = "ændre";
					} else if(selectedLanguage == "fi") {
						database = "muuttaa";
					} else {
						database = "ändra";
					}
				} else if(e.Message.ToUpper().Contains("INSERT") == true) {
					if(selectedLanguage == "en") {
						database = "insert";
					} else if(selectedLanguage == "no") {
						database = "sette inn";
					} else if(selectedLanguage == "de") {
						database = "indsætte";
					} else if(selectedLanguage == "fi") {
						database = "lisätä";
					} else {
						database = "sätta in";
					}
				} else if(e.Message.ToUpper().Contains("DELETE") == true) {
					if(selectedLanguage == "en") {
						database = "delete";
					} else if(selectedLanguage == "no") {
						database = "slette";
					} else if(selectedLanguage == "de") {
						database = "slette";
					} else if(selectedLanguage == "fi") {
						database = "poistaa";
					} else {
						database = "ta bort";
					}
				}
				// With both a verb and a table the sentence names them, for example "no permission
				// to update" followed by the table's ShowName. With a verb only, a fixed object
				// text replaces the table. With a table only, a generic action sentence is used.
				if(database != "" && tableShowName != "") {
					if(selectedLanguage == "en") {
						errorMessage = "The SQL user has no permission to " + database + " " + tableShowName;
					} else if(selectedLanguage == "no") {
						errorMessage = "SQL-brukeren har ingen tillatelse til å " + database + " " + tableShowName;
					} else if(selectedLanguage == "de") {
						errorMessage = "SQL-brugeren har ingen tilladelse til å " + database + " " + tableShowName;
					} else if(selectedLanguage == "fi") {
						errorMessage = "SQL-käyttäjälle ei ole lupaa " + database + " " + tableShowName;
					} else {
						errorMessage = "SQL användaren saknar behörighet att " + database + " " + tableShowName;
					}
				} else if(database != "" && tableShowName == "") {
					if(selectedLanguage == "en") {
						errorMessage = "The SQL user has no permission to " + database + " " + "okänt object";
					} else if(selectedLanguage == "no") {
						errorMessage = "SQL-brukeren har ingen tillatelse til å " + database + " " + "okänt object";
					} else if(selectedLanguage == "de") {
						errorMessage = "SQL-brugeren har ingen tilladelse til å " + database + " " + "okänt object";
					} else if(selectedLanguage == "fi") {
						errorMessage = "SQL-käyttäjälle ei ole lupaa " + database + " " + "okänt object";
					} else {
						errorMessage = "SQL användaren saknar behörighet att " + database + " " + "okänt object";
					}
				} else if(database == "" && tableShowName != "") {
					if(selectedLanguage == "en") {
						errorMessage = "The SQL user lacks permission to perform action for " + tableShowName;
					} else if(selectedLanguage == "no") {
						errorMessage = "SQL-brukeren mangler tillatelse til å utføre handling for " + tableShowName;
					} else if(selectedLanguage == "de") {
						errorMessage = "SQL-bruger mangler tilladelse til at udføre handling for " + tableShowName;
					} else if(selectedLanguage == "fi") {
						errorMessage = "SQL-käyttäjälle ei ole oikeutta toimia: " + tableShowName;
					} else {
						errorMessage = "SQL användaren saknar behörighet att utföra åtgärd för " + tableShowName;
					}
				}
				// If neither part was found, errorMessage is still empty and only the general
				// heading is used. Otherwise the heading is placed in front, separated by a blank
				// line.
				if(errorMessage != "") {
					if(selectedLanguage == "en") {
						errorMessage = "No permission to the database.\r\n\r\n" + errorMessage;
					} else if(selectedLanguage == "no") {
						errorMessage = "Ingen tillatelse til databasen.\r\n\r\n" + errorMessage;
					} else if(selectedLanguage == "de") {
						errorMessage = "Ingen tilladelse til databasen.\r\n\r\n" + errorMessage;
					} else if(selectedLanguage == "fi") {
						errorMessage = "Tietokannasta ei ole lupaa.\r\n\r\n" + errorMessage;
					} else {
						errorMessage = "Ingen behörighet till databasen.\r\n\r\n" + errorMessage;
					}
				} else {
					if(selectedLanguage == "en") {
						errorMessage = "No permission to the database.";
					} else if(selectedLanguage == "no") {
						errorMessage = "Ingen tillatelse til databasen.";
					} else if(selectedLanguage == "de") {
						errorMessage = "Ingen tilladelse til databasen.";
					} else if(selectedLanguage == "fi") {
						errorMessage = "Tietokannasta ei ole lupaa.";
					} else {
						errorMessage = "Ingen behörighet till databasen.";
					}
				}
			} else if(e.Number == 4064) {
				// Login refusal and the next number use plain one-line texts and have no table or
				// verb lookup.
				if(selectedLanguage == "en") {
					errorMessage = "Could not connect to database because login was denied.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				} else {
					errorMessage = "Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			} else if(e.Number == 262) {
				if(selectedLanguage == "en") {
					errorMessage = "No permission to the database.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Ingen tillatelse til databasen.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Ingen tilladelse til databasen.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Tietokannasta ei ole lupaa.";
				} else {
					errorMessage = "Ingen behörighet till databasen.";
				}
			} else if(e.Number == 2) {
				if(selectedLanguage == "en") {
					errorMessage = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				} else if(selectedLanguage == "no") {
					errorMessage = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				} else if(selectedLanguage == "de") {
					errorMessage = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				} else {
					errorMessage = "SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			} else if(e.Number == 911) {
				// This number and the next one share the same text, so they read alike to the
				// user.
				if(selectedLanguage == "en") {
					errorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				} else {
					errorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			} else if(e.Number == 1038) {
				if(selectedLanguage == "en") {
					errorMessage = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				} else {
					errorMessage = "Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			} else if(e.Number == 3201) {
				if(selectedLanguage == "en") {
					errorMessage = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				} else {
					errorMessage = "Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			} else if(e.Number == 15151) {
				if(selectedLanguage == "en") {
					errorMessage = "The SQL user lacks permission to perform the operation.";
				} else if(selectedLanguage == "no") {
					errorMessage = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				} else if(selectedLanguage == "de") {
					errorMessage = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				} else {
					errorMessage = "SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			} else if(e.Number == 8152) {
				if(selectedLanguage == "en") {
					errorMessage = "A text field contains more characters than the allowed number of characters.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				} else {
					errorMessage = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			} else {
				// Any number without its own branch gets this general text, which points to the
				// error log where the raw number and message are saved below.
				if(selectedLanguage == "en") {
					errorMessage = "An error occurred while connecting to the database. See the error log for more information.";
				} else if(selectedLanguage == "no") {
					errorMessage = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				} else if(selectedLanguage == "de") {
					errorMessage = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				} else if(selectedLanguage == "fi") {
					errorMessage = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				} else {
					errorMessage = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}
			
			// When showMessage is false the dialog is skipped, but the logging below still
			// happens.
			if(showMessage == true) {
				// The four autoScale values are copied from this form to the dialog before it is
				// shown. The label gets the localized text and the text box gets the raw "number:
				// message" pair.
				SQLError x = new SQLError();
				x.autoScaleRatioX = this.autoScaleRatioX;
				x.autoScaleRatioY = this.autoScaleRatioY;
				x.autoScaleExtraX = this.autoScaleExtraX;
				x.autoScaleExtraY = this.autoScaleExtraY;
				x.labelMessage1.Text = errorMessage;
				x.textBoxMessage.Text = e.Number.ToString() + ": " + e.Message;
				// ShowDialog is modal, so the method does not reach the logging step until the
				// user closes the dialog.
				x.ShowDialog();
			}
			
			// Logging runs on every path, with local time, the localized text and the raw number
			// and message. A logged entry therefore does not depend on whether the dialog was
			// shown.
			DateTime timeNow = DateTime.Now;
			SaveErrorLogEntry(timeNow, errorMessage, (e.Number+": "+e.Message));
			return false;
		}
		/// <summary>
		/// Shorthand used by the history methods; the dialog is always shown.
		/// </summary>
		private bool SqlExceptionError(SqlException e) {
			return SqlExceptionError(e, true);
		}
		/// <summary>
		/// Inserts one active History row for the table and row id and returns the new identity as
		/// a string. It returns "" when the reader has no row or when a SqlException occurs, after
		/// that error has been shown and logged. Null arguments and a null user name are sent as
		/// "".
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID) {
			string strIdentityNo8 = "";
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlReader1;
			// ConnectToDatabase returns a connection that is opened inside the try and closed in
			// finally, on both the success path and the error path.
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			try {
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				String sqlQuery = "";
				sqlQuery = "INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('";
				sqlQuery += "True" + "', ";
				sqlQuery += "@TableName, ";
				sqlQuery += "@TableID, ";
				sqlQuery += "@DateCreated, ";
				sqlQuery += "@UserCreated); ";
				// "select @@identity" runs in the same batch right after the INSERT, so the
				// reader's single row carries the new row's id under the column alias IdentityNo8.
				sqlQuery += "select @@identity as IdentityNo8";
				// String.Format with this.Name leaves the text unchanged here, because the query
				// has no {0} placeholder and no braces.
				sqlCommand1.CommandText = String.Format(sqlQuery, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableName", tableName ?? "");
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
				sqlCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				sqlConnection1.Open();
				sqlReader1 = sqlCommand1.ExecuteReader();
				if(sqlReader1.HasRows) {
					sqlReader1.Read();
					strIdentityNo8 = sqlReader1["IdentityNo8"].ToString();
				}
				return strIdentityNo8;
			} catch(SqlException sqlError1) {
				SqlExceptionError(sqlError1);
				return "";
			} finally {
				sqlConnection1.Close();
			}
		}
		/// <summary>
		/// Reads the stored value of columnName from the row whose tableName + "ID" equals tableID.
		/// If it differs numerically from compareValue, it queues a HistoryFloat INSERT holding the
		/// stored value and returns true. It returns false when the values match or when the read
		/// fails. Nothing is written to the database here; HistoryInsertSqlQuery does that.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlReader1;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			string value = "";
			try {
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				String sqlQuery = "";
				sqlQuery = "SELECT ";
				sqlQuery += columnName;
				sqlQuery += " FROM ";
				sqlQuery += tableName;
				sqlQuery += " WHERE ";
				// The column and table names are placed straight into the SQL text and only the id
				// is a parameter. The key column name follows the pattern of table name plus "ID",
				// so table "Article" gives "ArticleID = @TableID".
				sqlQuery += tableName + "ID = @TableID";
				sqlCommand1.CommandText = String.Format(sqlQuery, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlReader1 = sqlCommand1.ExecuteReader();
				if(sqlReader1.HasRows) {
					sqlReader1.Read();
					value = sqlReader1[columnName].ToString();
				}
			} catch(SqlException sqlError1) {
				SqlExceptionError(sqlError1);
				return false;
			} finally {
				sqlConnection1.Close();
			}
			// Commas become dots on both sides before parsing, so "12,5" and "12.5" reach
			// GetDoubleFromString as the same text. If no row was found, value stays "" and is
			// compared the same way.
			if(GetDoubleFromString(value.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true)) {
				return false;
			}
			// Statements in the shared buffer are separated by " ; ", so several columns can be
			// recorded by one later batch.
			if(strHistorySqlQuery != "") { strHistorySqlQuery += " ; "; }
			strHistorySqlQuery += "INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery += "True" + "', '";
			strHistorySqlQuery += historyID + "', '";
			strHistorySqlQuery += columnName + "', '";
			// The value written is the stored one, not compareValue. The row therefore keeps the
			// value as it was before the change, with a dot as decimal separator.
			strHistorySqlQuery += value.Replace(",", ".") + "')";
			return true;
		}
		/// <summary>
		/// Same read-and-queue flow as HistoryAddFloat, but for HistoryInt and with a plain text
		/// comparison.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlReader1;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			string value = "";
			try {
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				String sqlQuery = "";
				sqlQuery = "SELECT ";
				sqlQuery += columnName;
				sqlQuery += " FROM ";
				sqlQuery += tableName;
				sqlQuery += " WHERE ";
				sqlQuery += tableName + "ID = @TableID";
				sqlCommand1.CommandText = String.Format(sqlQuery, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlReader1 = sqlCommand1.ExecuteReader();
				if(sqlReader1.HasRows) {
					sqlReader1.Read();
					value = sqlReader1[columnName].ToString();
				}
			} catch(SqlException sqlError1) {
				SqlExceptionError(sqlError1);
				return false;
			} finally {
				sqlConnection1.Close();
			}
			// Only compareValue is trimmed, so " 7" equals a stored "7". Because nothing is
			// parsed, "07" and "7" count as different and get recorded.
			if(value == compareValue.Trim()) {
				return false;
			}
			if(strHistorySqlQuery != "") { strHistorySqlQuery += " ; "; }
			strHistorySqlQuery += "INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery += "True" + "', '";
			strHistorySqlQuery += historyID + "', '";
			strHistorySqlQuery += columnName + "', '";
			strHistorySqlQuery += value + "')";
			return true;
		}
		/// <summary>
		/// Reads the stored date and queues a HistoryDate INSERT when it differs from compareValue.
		/// A NULL column returns false before anything is queued; the finally block still closes
		/// the connection on that early return.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue) {
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			// This starting value is kept when the reader has no row, so a missing row is compared
			// as the current time.
			DateTime getDateTime1 = DateTime.Now;
			SqlDataReader sqlReader1;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			try {
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				String sqlQuery = "";
				sqlQuery = "SELECT ";
				sqlQuery += columnName;
				sqlQuery += " FROM ";
				sqlQuery += tableName;
				sqlQuery += " WHERE ";
				sqlQuery += tableName + "ID = @TableID";
				sqlCommand1.CommandText = String.Format(sqlQuery, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlReader1 = sqlCommand1.ExecuteReader();
				if(sqlReader1.HasRows) {
					sqlReader1.Read();
					if(sqlReader1[columnName] == DBNull.Value) {
						return false;
					}
					// The value goes through ToString and Convert.ToDateTime, so both the
					// formatting and the parsing use the current culture.
					getDateTime1 = Convert.ToDateTime(sqlReader1[columnName].ToString());
				}
			} catch(SqlException sqlError1) {
				SqlExceptionError(sqlError1);
				return false;
			} finally {
				sqlConnection1.Close();
			}
			// Full DateTime equality, so the same day with a different time of day counts as a
			// change.
			if(getDateTime1 == compareValue) {
				return false;
			}
			if(strHistorySqlQuery != "") { strHistorySqlQuery += " ; "; }
			strHistorySqlQuery += "INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery += "True" + "', '";
			strHistorySqlQuery += historyID + "', '";
			strHistorySqlQuery += columnName + "', '";
			// The stored date is written through ConvertToSqlDate, not as the raw reader text.
			strHistorySqlQuery += ConvertToSqlDate(getDateTime1) + "')";
			return true;
		}
		/// <summary>
		/// Reads the stored text and, when it is not exactly equal to compareValue (case and spaces
		/// included), queues an INSERT into a history table chosen by the length of that text.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlReader1;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			string value = "";
			string nvarchar = "";
			try {
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				String sqlQuery = "";
				sqlQuery = "SELECT ";
				sqlQuery += columnName;
				sqlQuery += " FROM ";
				sqlQuery += tableName;
				sqlQuery += " WHERE ";
				sqlQuery += tableName + "ID = @TableID";
				sqlCommand1.CommandText = String.Format(sqlQuery, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlReader1 = sqlCommand1.ExecuteReader();
				if(sqlReader1.HasRows) {
					sqlReader1.Read();
					value = sqlReader1[columnName].ToString();
				}
			} catch(SqlException sqlError1) {
				SqlExceptionError(sqlError1);
				return false;
			} finally {
				sqlConnection1.Close();
			}
			if(value == compareValue) {
				return false;
			}
			// Length bands: 0 goes to HistoryNvarchar0, 1–29 to HistoryNvarchar30, 30–99 to 100,
			// 100–299 to 300, 300–1999 to 2000, and 2000 or more to 4000. For example, a
			// 250-character value goes to HistoryNvarchar300.
			if(value.Length >= 2000) {
				nvarchar = "HistoryNvarchar4000";
			} else if(value.Length >= 300) {
				nvarchar = "HistoryNvarchar2000";
			} else if(value.Length >= 100) {
				nvarchar = "HistoryNvarchar300";
			} else if(value.Length >= 30) {
				nvarchar = "HistoryNvarchar100";
			} else if(value.Length >= 1) {
				nvarchar = "HistoryNvarchar30";
			} else if(value.Length == 0) {
				nvarchar = "HistoryNvarchar0";
			} else {
				return false;
			}
			if(strHistorySqlQuery != "") { strHistorySqlQuery += " ; "; }
			strHistorySqlQuery += "INSERT INTO [" + nvarchar + "] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery += "True" + "', '";
			strHistorySqlQuery += historyID + "', '";
			strHistorySqlQuery += columnName + "', '";
			// Single quotes are doubled so the text stays inside the SQL literal, so O'Neil
			// becomes O''Neil. Braces are doubled because HistoryInsertSqlQuery passes the whole
			// buffer through String.Format, which turns "{{" back into "{"; a lone brace would
			// make that call throw a FormatException.
			strHistorySqlQuery += value.Replace("'", "''").Replace("{", "{{").Replace("}", "}}") + "')";
			return true;
		}
		/// <summary>
		/// Same read-and-queue flow for HistoryBoolean, comparing the stored flag with
		/// compareValue.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue) {
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			SqlDataReader sqlReader1;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			string value = "";
			try {
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				String sqlQuery = "";
				sqlQuery = "SELECT ";
				sqlQuery += columnName;
				sqlQuery += " FROM ";
				sqlQuery += tableName;
				sqlQuery += " WHERE ";
				sqlQuery += tableName + "ID = @TableID";
				sqlCommand1.CommandText = String.Format(sqlQuery, this.Name);
				sqlCommand1.Parameters.AddWithValue("@TableID", tableID ?? "");
				sqlConnection1.Open();
				sqlReader1 = sqlCommand1.ExecuteReader();
				if(sqlReader1.HasRows) {
					sqlReader1.Read();
					value = sqlReader1[columnName].ToString();
				}
			} catch(SqlException sqlError1) {
				SqlExceptionError(sqlError1);
				return false;
			} finally {
				sqlConnection1.Close();
			}
			// An empty value, from a missing row or a NULL column, returns false before
			// Convert.ToBoolean, which needs text such as "True" or "False".
			if(value == "" || Convert.ToBoolean(value) == compareValue) {
				return false;
			}
			if(strHistorySqlQuery != "") { strHistorySqlQuery += " ; "; }
			strHistorySqlQuery += "INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery += "True" + "', '";
			strHistorySqlQuery += historyID + "', '";
			strHistorySqlQuery += columnName + "', '";
			// The stored flag's text, such as "True", is written as the value.
			strHistorySqlQuery += value + "')";
			return true;
		}
		/// <summary>
		/// Sends everything queued by the HistoryAdd* methods as one batch. It returns false when
		/// the buffer is blank or the batch fails, and true once ExecuteNonQuery has finished.
		/// </summary>
		private bool HistoryInsertSqlQuery() {
			// An all-whitespace buffer counts as empty, and no connection is opened.
			if(strHistorySqlQuery.Trim() == "") {
				return false;
			}
			SqlConnection sqlConnection1 = new SqlConnection();
			SqlCommand sqlCommand1;
			sqlConnection1 = ConnectToDatabase(databaseConnection2);
			try {
				sqlCommand1 = new SqlCommand();
				sqlCommand1.Connection = sqlConnection1;
				sqlCommand1.CommandType = CommandType.Text;
				// String.Format unescapes the doubled braces that HistoryAddNvarchar put into the
				// text values.
				sqlCommand1.CommandText = String.Format(strHistorySqlQuery, this.Name);
				sqlConnection1.Open();
				// All statements run in one call; the affected-row count is not checked.
				int sqlReader1 = sqlCommand1.ExecuteNonQuery();
				return true;
			} catch(SqlException sqlError1) {
				SqlExceptionError(sqlError1);
				return false;
			} finally {
				// The buffer is cleared whether the batch succeeded or failed, so the next history
				// run starts empty. After an error, the queued rows are dropped rather than
				// retried.
				strHistorySqlQuery = "";
				sqlConnection1.Close();
			}
		}
	}
}
