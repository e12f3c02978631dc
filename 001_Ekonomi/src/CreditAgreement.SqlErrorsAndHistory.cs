/*
 * Turns SqlException numbers into localized messages for the user and the error log, and records
 * field-level change history for a form's database rows. SqlExceptionError picks a message by
 * error number and selectedLanguage, shows it in an SQLError dialog when asked, always logs it and
 * returns false. Every database method here sends its SqlException through it. HistoryAdd inserts
 * a History row and returns its identity. Each HistoryAdd* method reads a column's current value
 * and compares it with a caller value; when they differ, it appends a parameterized INSERT to
 * strHistorySqlQuery and puts the values in historySqlValues. HistoryInsertSqlQuery sends the
 * whole batch in one command and resets both, so queued inserts pile up across calls until that
 * flush.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Net.Mail;
using System.Web;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

using BarcodeLib;
using ZXing;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class CreditAgreement : Form
	{
		private Dictionary<string, string> historySqlValues = new Dictionary<string, string>();

		#region Database

		/// <summary>
		/// Calls ProcessStop first, then picks the text by e.Number and, inside each case, by
		/// selectedLanguage. The codes "en", "no", "de" and "fi" get their own text, and any other
		/// value, null included, falls to the last branch. The dialog appears only when showMessage
		/// is true, but the log entry is written every time and the result is always false.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SqlExceptionError(SqlException e, [MarshalAs(UnmanagedType.U1)] bool showMessage)
		{
			bool flag = true;
			ProcessStop();
			string text = "";
			if (e.Number == 15350)
			{
				if (this.selectedLanguage == "en")
				{
					text = "Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "SQL Server did not respond within the specified time.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if (this.selectedLanguage == "fi")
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
				// Permission errors build a sentence from two pieces found in e.Message: text4 for
				// the object and text3 for the action. text2 only seeds both with the empty
				// string.
				string text2 = "";
				string text3 = text2;
				string text4 = text3;
				short num = 0;
				// Takes the ShowName of the first mainDatabaseTable entry whose Name occurs
				// anywhere in the message. num tracks the loop position so the indexer returns
				// that same entry. Because the test is a substring match, list order decides
				// between overlapping names: with "Agreement" listed before "CreditAgreement", a
				// message about CreditAgreement matches Agreement.
				foreach (MainDatabaseTables mainDatabaseTables in this.mainDatabaseTable)
				{
					if (e.Message.Contains(mainDatabaseTables.Name))
					{
						text4 = this.mainDatabaseTable[(int)num].ShowName;
						break;
					}
					num += 1;
				}
				// The action is the first of SELECT, UPDATE, INSERT, DELETE found in the
				// upper-cased message, checked in that order, so a message naming both SELECT and
				// DELETE reads as select. flag is true throughout, so "== flag" is just the
				// Contains result.
				if (e.Message.ToUpper().Contains("SELECT") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "select";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "hente";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "hente";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "hakea";
					}
					else
					{
						text3 = "hämta";
					}
				}
				else if (e.Message.ToUpper().Contains("UPDATE") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "update";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "endre";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "ændre";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "muuttaa";
					}
					else
					{
						text3 = "ändra";
					}
				}
				else if (e.Message.ToUpper().Contains("INSERT") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "insert";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "sette inn";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "indsætte";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "lisätä";
					}
					else
					{
						text3 = "sätta in";
					}
				}
				else if (e.Message.ToUpper().Contains("DELETE") == flag)
				{
					if (this.selectedLanguage == "en")
					{
						text3 = "delete";
					}
					else if (this.selectedLanguage == "no")
					{
						text3 = "slette";
					}
					else if (this.selectedLanguage == "de")
					{
						text3 = "slette";
					}
					else if (this.selectedLanguage == "fi")
					{
						text3 = "poistaa";
					}
					else
					{
						text3 = "ta bort";
					}
				}
				// Three combinations produce a detail sentence. When neither piece was found, text
				// stays empty and only the heading below is used. Example: action select, ShowName
				// "Customers" and language en give the heading, a blank line, then "The SQL user
				// has no permission to select Customers".
				if (text3 != "" && text4 != "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "The SQL user has no permission to " + text3 + " " + text4;
					}
					else if (this.selectedLanguage == "no")
					{
						text = "SQL-brukeren har ingen tillatelse til å " + text3 + " " + text4;
					}
					else if (this.selectedLanguage == "de")
					{
						text = "SQL-brugeren har ingen tilladelse til å " + text3 + " " + text4;
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "SQL-käyttäjälle ei ole lupaa " + text3 + " " + text4;
					}
					else
					{
						text = "SQL användaren saknar behörighet att " + text3 + " " + text4;
					}
				}
				else if (text3 != "" && text4 == "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "The SQL user has no permission to " + text3 + " " + "okänt object";
					}
					else if (this.selectedLanguage == "no")
					{
						text = "SQL-brukeren har ingen tillatelse til å " + text3 + " " + "okänt object";
					}
					else if (this.selectedLanguage == "de")
					{
						text = "SQL-brugeren har ingen tilladelse til å " + text3 + " " + "okänt object";
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "SQL-käyttäjälle ei ole lupaa " + text3 + " " + "okänt object";
					}
					else
					{
						text = "SQL användaren saknar behörighet att " + text3 + " " + "okänt object";
					}
				}
				else if (text3 == "" && text4 != "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "The SQL user lacks permission to perform action for " + text4;
					}
					else if (this.selectedLanguage == "no")
					{
						text = "SQL-brukeren mangler tillatelse til å utføre handling for " + text4;
					}
					else if (this.selectedLanguage == "de")
					{
						text = "SQL-bruger mangler tilladelse til at udføre handling for " + text4;
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "SQL-käyttäjälle ei ole oikeutta toimia: " + text4;
					}
					else
					{
						text = "SQL användaren saknar behörighet att utföra åtgärd för " + text4;
					}
				}
				// Prefixes any detail with a heading and two line breaks, or uses the heading
				// alone when no detail was built.
				if (text != "")
				{
					if (this.selectedLanguage == "en")
					{
						text = "No permission to the database.\r\n\r\n" + text;
					}
					else if (this.selectedLanguage == "no")
					{
						text = "Ingen tillatelse til databasen.\r\n\r\n" + text;
					}
					else if (this.selectedLanguage == "de")
					{
						text = "Ingen tilladelse til databasen.\r\n\r\n" + text;
					}
					else if (this.selectedLanguage == "fi")
					{
						text = "Tietokannasta ei ole lupaa.\r\n\r\n" + text;
					}
					else
					{
						text = "Ingen behörighet till databasen.\r\n\r\n" + text;
					}
				}
				else if (this.selectedLanguage == "en")
				{
					text = "No permission to the database.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Ingen tillatelse til databasen.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Ingen tilladelse til databasen.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "Could not connect to database because login was denied.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "No permission to the database.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Ingen tillatelse til databasen.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Ingen tilladelse til databasen.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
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
				// Shares the exact texts of the 911 case, so both numbers show the
				// database-does-not-exist message.
				if (this.selectedLanguage == "en")
				{
					text = "The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "The SQL user lacks permission to perform the operation.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if (this.selectedLanguage == "fi")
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
				if (this.selectedLanguage == "en")
				{
					text = "A text field contains more characters than the allowed number of characters.";
				}
				else if (this.selectedLanguage == "no")
				{
					text = "Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if (this.selectedLanguage == "de")
				{
					text = "Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if (this.selectedLanguage == "fi")
				{
					text = "Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else
				{
					text = "Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else if (this.selectedLanguage == "en")
			{
				// Fallback for every number not matched above; the message points the user to the
				// error log written at the end of this method.
				text = "An error occurred while connecting to the database. See the error log for more information.";
			}
			else if (this.selectedLanguage == "no")
			{
				text = "Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
			}
			else if (this.selectedLanguage == "de")
			{
				text = "Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
			}
			else if (this.selectedLanguage == "fi")
			{
				text = "Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
			}
			else
			{
				text = "Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
			}
			// Copies the form's scaling values to the dialog before ShowDialog, which blocks until
			// the user closes it. The localized text goes to the label and the raw "number:
			// message" goes to the text box.
			if (showMessage)
			{
				SQLError sqlerror = new SQLError();
				sqlerror.autoScaleRatioX = this.autoScaleRatioX;
				sqlerror.autoScaleRatioY = this.autoScaleRatioY;
				sqlerror.autoScaleExtraX = this.autoScaleExtraX;
				sqlerror.autoScaleExtraY = this.autoScaleExtraY;
				sqlerror.labelMessage1.Text = text;
				int number = e.Number;
				sqlerror.textBoxMessage.Text = number.ToString() + ": " + e.Message;
				sqlerror.ShowDialog();
			}
			// Logging happens whether or not the dialog was shown. It stores both the localized
			// text and the raw server message.
			DateTime now = DateTime.Now;
			this.SaveErrorLogEntry(now, text, e.Number.ToString() + ": " + e.Message);
			return false;
		}

		/// <summary>
		/// Shows the dialog by default; the two-argument overload with false logs without showing
		/// anything.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SqlExceptionError(SqlException e)
		{
			return this.SqlExceptionError(e, true);
		}

		private string AddHistoryValue(string value)
		{
			string parameterName = "@HistoryValue" + this.historySqlValues.Count.ToString();
			this.historySqlValues.Add(parameterName, value);
			return parameterName;
		}

		/// <summary>
		/// Inserts one active History row for tableName and tableID, stamped with dateTime and the
		/// logged-in user's name. It returns the new row's identity as a string, read from the
		/// IdentityNo8 column of the trailing SELECT. It returns an empty string when the reader
		/// yields no row or a SqlException occurs; in the error case the dialog has already been
		/// shown. The outer finally closes the connection on every path, including the return
		/// inside the inner try.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID)
		{
			string result = "";
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				try
				{
					SqlCommand sqlCommand = new SqlCommand();
					sqlCommand.Connection = sqlConnection;
					sqlCommand.CommandType = CommandType.Text;
					string text = "";
					text = string.Concat(new string[]
					{
						"INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES(",
						"'True', ",
						"@TableName",
						", ",
						"@TableID",
						", ",
						"@DateCreated",
						", ",
						"@UserCreated",
						"); select @@identity as IdentityNo8"
					});
					sqlCommand.CommandText = string.Format(text, this.Name);
					// Null arguments are sent as DBNull so the columns receive SQL NULL.
					sqlCommand.Parameters.AddWithValue("@TableName", (object)tableName ?? DBNull.Value);
					sqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
					sqlCommand.Parameters.AddWithValue("@DateCreated", (object)this.ConvertToSqlDateTime(dateTime) ?? DBNull.Value);
					sqlCommand.Parameters.AddWithValue("@UserCreated", (object)this.loggedInUser.UserName ?? DBNull.Value);
					sqlConnection.Open();
					// The batch runs the INSERT and then the SELECT; the reader's first result set
					// is that SELECT's single row.
					SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
					if (sqlDataReader.HasRows)
					{
						sqlDataReader.Read();
						result = sqlDataReader["IdentityNo8"].ToString();
					}
					return result;
				}
				catch (SqlException ex)
				{
					// After the error dialog, control falls through to the empty-string return.
					this.SqlExceptionError(ex);
				}
				return "";
			}
			finally
			{
				sqlConnection.Close();
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				// With no matching row text stays empty, and a NULL column also reads as an empty
				// string, so both cases compare as empty.
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			// Both sides have commas turned into dots and pass through GetDoubleFromString; equal
			// results mean no change. When they differ, the queued value is the stored one, not
			// compareValue.
			if (this.GetDoubleFromString(text.Replace(",", "."), true) == this.GetDoubleFromString(compareValue.Replace(",", "."), true))
			{
				return false;
			}
			// Statements are joined with " ; " so the queued inserts run as one batch in
			// HistoryInsertSqlQuery.
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(",
				"'True', ",
				this.AddHistoryValue(historyID),
				", ",
				this.AddHistoryValue(columnName),
				", ",
				this.AddHistoryValue(text.Replace(",", ".")),
				")"
			});
			return true;
		}

		/// <summary>
		/// Same read-and-compare flow as HistoryAddFloat, but compares text exactly: the stored
		/// value's string form against compareValue with surrounding spaces trimmed. So stored 5
		/// and " 5 " count as equal, while "05" does not. A changed value queues an INSERT into
		/// HistoryInt carrying the stored text.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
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
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(",
				"'True', ",
				this.AddHistoryValue(historyID),
				", ",
				this.AddHistoryValue(columnName),
				", ",
				this.AddHistoryValue(text),
				")"
			});
			return true;
		}

		/// <summary>
		/// Date variant: a NULL column returns false at once, and the finally still closes the
		/// connection. The value is round-tripped through ToString and Convert.ToDateTime, both
		/// using the current culture, then compared with compareValue including the time part. A
		/// difference queues an INSERT into HistoryDate with the stored value formatted by
		/// ConvertToSqlDate.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			// If no row matches, this current-time value is what gets compared and, when it
			// differs, recorded.
			DateTime dateTime2 = DateTime.Now;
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
				sqlCommand.CommandText = string.Format(text, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					if (sqlDataReader[columnName] is DBNull)
					{
						return false;
					}
					dateTime2 = Convert.ToDateTime(sqlDataReader[columnName].ToString());
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return false;
			}
			finally
			{
				sqlConnection.Close();
			}
			if (dateTime2 == compareValue)
			{
				return false;
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(",
				"'True', ",
				this.AddHistoryValue(historyID),
				", ",
				this.AddHistoryValue(columnName),
				", ",
				this.AddHistoryValue(this.ConvertToSqlDate(dateTime2)),
				")"
			});
			return true;
		}

		/// <summary>
		/// Text variant: compares the stored string with compareValue exactly, case and whitespace
		/// included. It then picks the history table from the stored value's length.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			string text2;
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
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
			// Buckets by the stored text's length: 2000 or more goes to HistoryNvarchar4000, 300
			// to 1999 to HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
			// HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and empty to HistoryNvarchar0. For
			// example, a 150-character value lands in HistoryNvarchar300.
			if (text.Length >= 2000)
			{
				text2 = "HistoryNvarchar4000";
			}
			else if (text.Length >= 300)
			{
				text2 = "HistoryNvarchar2000";
			}
			else if (text.Length >= 100)
			{
				text2 = "HistoryNvarchar300";
			}
			else if (text.Length >= 30)
			{
				text2 = "HistoryNvarchar100";
			}
			else if (text.Length >= 1)
			{
				text2 = "HistoryNvarchar30";
			}
			else
			{
				text2 = "HistoryNvarchar0";
			}
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [",
				text2,
				"] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(",
				"'True', ",
				this.AddHistoryValue(historyID),
				", ",
				this.AddHistoryValue(columnName),
				", ",
				this.AddHistoryValue(text),
				")"
			});
			return true;
		}

		/// <summary>
		/// Boolean variant: an empty stored text, from no row or NULL, returns false without
		/// comparing. Otherwise Convert.ToBoolean parses the text, accepting "True" or "False" in
		/// any case; other text throws a FormatException that is not caught here. A differing value
		/// queues an INSERT into HistoryBoolean with the stored text.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, [MarshalAs(UnmanagedType.U1)] bool compareValue)
		{
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			string text = "";
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				string cmdText = "";
				cmdText = string.Concat(new string[]
				{
					"SELECT ",
					columnName,
					" FROM ",
					tableName,
					" WHERE ",
					tableName,
					"ID = @TableID"
				});
				sqlCommand.CommandText = string.Format(cmdText, this.Name);
				sqlCommand.Parameters.AddWithValue("@TableID", (object)tableID ?? DBNull.Value);
				sqlConnection.Open();
				SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
				if (sqlDataReader.HasRows)
				{
					sqlDataReader.Read();
					text = sqlDataReader[columnName].ToString();
				}
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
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
			if (this.strHistorySqlQuery != "")
			{
				this.strHistorySqlQuery += " ; ";
			}
			this.strHistorySqlQuery = string.Concat(new string[]
			{
				this.strHistorySqlQuery,
				"INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES(",
				"'True', ",
				this.AddHistoryValue(historyID),
				", ",
				this.AddHistoryValue(columnName),
				", ",
				this.AddHistoryValue(text),
				")"
			});
			return true;
		}

		/// <summary>
		/// Sends every queued history INSERT as one command, binding each historySqlValues entry by
		/// its name, with null values sent as DBNull. A blank query returns false before the try,
		/// so nothing is reset. Otherwise the finally clears both buffers whether the command
		/// succeeded or raised a SqlException, so a failed batch is dropped, not kept for another
		/// attempt.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool HistoryInsertSqlQuery()
		{
			if (this.strHistorySqlQuery.Trim() == "")
			{
				return false;
			}
			new SqlConnection();
			SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
			try
			{
				SqlCommand sqlCommand = new SqlCommand();
				sqlCommand.Connection = sqlConnection;
				sqlCommand.CommandType = CommandType.Text;
				sqlCommand.CommandText = string.Format(this.strHistorySqlQuery, this.Name);
				foreach (KeyValuePair<string, string> historySqlValue in this.historySqlValues)
				{
					sqlCommand.Parameters.AddWithValue(historySqlValue.Key, (object)historySqlValue.Value ?? DBNull.Value);
				}
				sqlConnection.Open();
				// True is returned once the command completes, whatever the affected row count.
				int num = sqlCommand.ExecuteNonQuery();
				return true;
			}
			catch (SqlException ex)
			{
				this.SqlExceptionError(ex);
				return false;
			}
			finally
			{
				this.strHistorySqlQuery = "";
				this.historySqlValues.Clear();
				sqlConnection.Close();
			}
		}
		#endregion Database
	}
}
