/*
 * Turns a SqlException into a message in the chosen language, optionally shows it in an SQLError
 * dialog, always writes it to the error log, and records change history for table rows in a shared
 * SQL batch. History recording follows a fixed order. HistoryAdd inserts a History header row and
 * returns its new ID. Each HistoryAdd* method then reads one column's current database value for a
 * row and, if it differs from the caller's value, appends an INSERT holding that database value to
 * strHistorySqlQuery. HistoryInsertSqlQuery then runs the whole batch at once and empties it.
 * Every database call opens its own connection from databaseConnection2, closes it in a finally
 * block, and sends any SqlException to SqlExceptionError.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BarcodeLib;
using System.Net.Mail;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace Ekonomi
{
	public partial class VerificationExport : System.Windows.Forms.Form
	{
		/// <summary>
		/// Picks a message by e.Number in the language given by selectedLanguage; any code other
		/// than en, no, de or fi falls through to the final else text of each chain. ProcessStop
		/// runs before anything else. The result is always false whatever the number; the callers
		/// in this file ignore it and return their own failure value.
		/// </summary>
		private Boolean SqlExceptionError(SqlException e,Boolean showMessage) {
			Boolean errorfound=true;
			ProcessStop();
			String errormessage="";

			// Each branch of this chain only sets errormessage; the dialog and logging steps
			// shared by all numbers come after the chain.
			if (e.Number==15350) {
				if (selectedLanguage=="en") errormessage="Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				else if (selectedLanguage=="no") errormessage="Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				else if (selectedLanguage=="de") errormessage="Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				else if (selectedLanguage=="fi") errormessage="Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				else errormessage="Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				} 
			else if (e.Number==-2) {
				if (selectedLanguage=="en") errormessage="SQL Server did not respond within the specified time.";
				else if (selectedLanguage=="no") errormessage="SQL Server reagerte ikke innen den angitte tiden.";
				else if (selectedLanguage=="de") errormessage="SQL Server reagerede ikke inden for den angivne tid.";
				else if (selectedLanguage=="fi") errormessage="SQL Server ei vastannut määrätyn ajan kuluessa.";
				else errormessage="SQL Server svarade inte inom angiven tid.";
				} 
			else if (e.Number==229 || e.Number==230 || e.Number==300) {
				// Both strings start empty and stay empty when nothing in the exception text
				// matches; which of them got filled decides the wording below.
				string operationString="";
				string showName="";

				// Takes the ShowName of the first mainDatabaseTable entry, in array order, whose
				// Name occurs anywhere in the exception text; the break stops at that first hit,
				// so a later entry whose Name also occurs is never used.
				for(int i=0;i<=(mainDatabaseTable.Length-1);i++) { 
					if (e.Message.Contains(mainDatabaseTable[i].Name)) {
						showName+=mainDatabaseTable[i].ShowName;
						break;
						}
					}

				// Keywords are tested on an upper-cased copy, so case in the message does not
				// matter, and in the order SELECT, UPDATE, INSERT, DELETE; a message containing
				// both SELECT and DELETE gets the select wording.
				if (e.Message.ToUpper().Contains("SELECT")==true) {
					if (selectedLanguage=="en") operationString="select";
					else if (selectedLanguage=="no") operationString="hente";
					else if (selectedLanguage=="de") operationString="hente";
					else if (selectedLanguage=="fi") operationString="hakea";
					else operationString="hämta";
					} 
				else if (e.Message.ToUpper().Contains("UPDATE")==true) {
					if (selectedLanguage=="en") operationString="update";
					else if (selectedLanguage=="no") operationString="endre";
					else if (selectedLanguage=="de") operationString="ændre";
					else if (selectedLanguage=="fi") operationString="muuttaa";
					else operationString="ändra";
					} 
				else if (e.Message.ToUpper().Contains("INSERT")==true) {
					if (selectedLanguage=="en") operationString="insert";
					else if (selectedLanguage=="no") operationString="sette inn";
					else if (selectedLanguage=="de") operationString="indsætte";
					else if (selectedLanguage=="fi") operationString="lisätä";
					else operationString="sätta in";
					} 
				else if (e.Message.ToUpper().Contains("DELETE")==true) {
					if (selectedLanguage=="en") operationString="delete";
					else if (selectedLanguage=="no") operationString="slette";
					else if (selectedLanguage=="de") operationString="slette";
					else if (selectedLanguage=="fi") operationString="poistaa";
					else operationString="ta bort";
					} 

				// With both parts found, the text names the action and then the table's ShowName,
				// for example in English the permission sentence ending in update followed by the
				// ShowName.
				if (operationString!="" && showName!="") {
					if (selectedLanguage=="en") errormessage="The SQL user has no permission to "+operationString+" "+showName;
					else if (selectedLanguage=="no") errormessage="SQL-brukeren har ingen tillatelse til å "+operationString+" "+showName;
					else if (selectedLanguage=="de") errormessage="SQL-brugeren har ingen tilladelse til å "+operationString+" "+showName;
					else if (selectedLanguage=="fi") errormessage="SQL-käyttäjälle ei ole lupaa "+operationString+" "+showName;
					else errormessage="SQL användaren saknar behörighet att "+operationString+" "+showName;
					}
				else if (operationString!="" && showName=="") {
					// Only the action was found, so a fixed trailing text takes the place of the
					// table name in every language.
					if (selectedLanguage=="en") errormessage="The SQL user has no permission to "+operationString+" okänt object";
					else if (selectedLanguage=="no") errormessage="SQL-brukeren har ingen tillatelse til å "+operationString+" okänt object";
					else if (selectedLanguage=="de") errormessage="SQL-brugeren har ingen tilladelse til å "+operationString+" okänt object";
					else if (selectedLanguage=="fi") errormessage="SQL-käyttäjälle ei ole lupaa "+operationString+" okänt object";
					else errormessage="SQL användaren saknar behörighet att "+operationString+" okänt object";
					}
				else if (operationString=="" && showName!="") {
					// Only the table was found, so the text names the table without any action.
					if (selectedLanguage=="en") errormessage="The SQL user lacks permission to perform action for "+showName;
					else if (selectedLanguage=="no") errormessage="SQL-brukeren mangler tillatelse til å utføre handling for "+showName;
					else if (selectedLanguage=="de") errormessage="SQL-bruger mangler tilladelse til at udføre handling for "+showName;
					else if (selectedLanguage=="fi") errormessage="SQL-käyttäjälle ei ole oikeutta toimia: "+showName;
					else errormessage="SQL användaren saknar behörighet att utföra åtgärd för "+showName;
					}

				// When neither part was found, errormessage is still empty here and only the
				// general no-permission line is used; otherwise that line goes in front, followed
				// by a blank line made of two CRLF pairs.
				if (errormessage!="") {
					if (selectedLanguage=="en") errormessage="No permission to the database.\r\n\r\n"+errormessage;
					else if (selectedLanguage=="no") errormessage="Ingen tillatelse til databasen.\r\n\r\n"+errormessage;
					else if (selectedLanguage=="de") errormessage="Ingen tilladelse til databasen.\r\n\r\n"+errormessage;
					else if (selectedLanguage=="fi") errormessage="Tietokannasta ei ole lupaa.\r\n\r\n"+errormessage;
					else errormessage="Ingen behörighet till databasen.\r\n\r\n"+errormessage;
					}
				else {
					if (selectedLanguage=="en") errormessage="No permission to the database.";
					else if (selectedLanguage=="no") errormessage="Ingen tillatelse til databasen.";
					else if (selectedLanguage=="de") errormessage="Ingen tilladelse til databasen.";
					else if (selectedLanguage=="fi") errormessage="Tietokannasta ei ole lupaa.";
					else errormessage="Ingen behörighet till databasen.";
					}
				}
			else if (e.Number==262) {
				// Unlike the branch above, this number gets only the general no-permission line,
				// with no table or action lookup.
				if (selectedLanguage=="en") errormessage="No permission to the database.";
				else if (selectedLanguage=="no") errormessage="Ingen tillatelse til databasen.";
				else if (selectedLanguage=="de") errormessage="Ingen tilladelse til databasen.";
				else if (selectedLanguage=="fi") errormessage="Tietokannasta ei ole lupaa.";
				else errormessage="Ingen behörighet till databasen.";
				} 
			else if (e.Number==4064) {
				if (selectedLanguage=="en") errormessage="Could not connect to database because login was denied.";
				else if (selectedLanguage=="no") errormessage="Kunne ikke koble til databasen fordi pålogging ble nektet.";
				else if (selectedLanguage=="de") errormessage="Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				else if (selectedLanguage=="fi") errormessage="Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				else errormessage="Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				} 
			else if (e.Number==2) {
				if (selectedLanguage=="en") errormessage="SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				else if (selectedLanguage=="no") errormessage="SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				else if (selectedLanguage=="de") errormessage="SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				else if (selectedLanguage=="fi") errormessage="SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				else errormessage="SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				} 
			else if (e.Number==911) {
				if (selectedLanguage=="en") errormessage="The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				else if (selectedLanguage=="no") errormessage="Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				else if (selectedLanguage=="de") errormessage="Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				else if (selectedLanguage=="fi") errormessage="Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				else errormessage="Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				} 
			else if (e.Number==1038) {
				// Same text as the branch for 911.
				if (selectedLanguage=="en") errormessage="The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				else if (selectedLanguage=="no") errormessage="Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				else if (selectedLanguage=="de") errormessage="Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				else if (selectedLanguage=="fi") errormessage="Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				else errormessage="Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				} 
			else if (e.Number==3201) {
				if (selectedLanguage=="en") errormessage="The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				else if (selectedLanguage=="no") errormessage="Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				else if (selectedLanguage=="de") errormessage="Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				else if (selectedLanguage=="fi") errormessage="Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";
				else errormessage="Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			else if (e.Number==15151) {
				if (selectedLanguage=="en") errormessage="The SQL user lacks permission to perform the operation.";
				else if (selectedLanguage=="no") errormessage="SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				else if (selectedLanguage=="de") errormessage="SQL-brugeren mangler tilladelse til at udføre operationen.";
				else if (selectedLanguage=="fi") errormessage="SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				else errormessage="SQL-användaren  saknar behörighet för att kunna utföra åtgärden.";
				}
			else if (e.Number==8152) {
				if (selectedLanguage=="en") errormessage="A text field contains more characters than the allowed number of characters.";
				else if (selectedLanguage=="no") errormessage="Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				else if (selectedLanguage=="de") errormessage="Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				else if (selectedLanguage=="fi") errormessage="Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				else errormessage="Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				} 
			else {
				// Every number not listed above ends here, with a text that points the user to the
				// error log.
				if (selectedLanguage=="en") errormessage="An error occurred while connecting to the database. See the error log for more information.";
				else if (selectedLanguage=="no") errormessage="Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				else if (selectedLanguage=="de") errormessage="Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				else if (selectedLanguage=="fi") errormessage="Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				else errormessage="Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}

			// When requested, the dialog receives this form's four auto-scale values and is shown
			// modally, so execution waits until the user closes it; the log entry below is written
			// whether or not it is shown.
			if (showMessage==true) {
				SQLError frmSQLError=new SQLError();
				frmSQLError.autoScaleRatioX=autoScaleRatioX;
				frmSQLError.autoScaleRatioY=autoScaleRatioY;
				frmSQLError.autoScaleExtraX=autoScaleExtraX;
				frmSQLError.autoScaleExtraY=autoScaleExtraY;

				frmSQLError.labelMessage1.Text=errormessage;
				// The text box carries the raw number and server text next to the translated
				// summary, for example "2: " followed by the exception message.
				frmSQLError.textBoxMessage.Text=e.Number.ToString()+": "+e.Message;
				frmSQLError.ShowDialog();
				}

			// The log gets the current time, the translated text and the same raw "number:
			// message" string that the dialog shows.
			DateTime saveTime=DateTime.Now;
			SaveErrorLogEntry(saveTime,errormessage,e.Number+": "+e.Message);
			return false;
			}
		/// <summary>
		/// Shorthand that always shows the dialog; every method in this file calls this overload.
		/// </summary>
		private Boolean SqlExceptionError(SqlException e) {
			return SqlExceptionError(e,true);
			}

		/// <summary>
		/// Inserts one active History header row for the given table and row ID and returns the
		/// identity of that new row as a string, to be passed as historyID to the HistoryAdd*
		/// methods. Returns an empty string when a SqlException occurs (after the dialog) or when
		/// no row comes back.
		/// </summary>
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID) {
			
			// Ten fragments are concatenated in order into one statement; elements 2, 4 and 8 are
			// parameter names, while the date is written straight into the text.
			string[] sqlQuery=new string[10];

			string historyID="";

			SqlConnection sqlConnection=new SqlConnection();
			SqlCommand sqlCommand=new SqlCommand();
			SqlConnection sqlConnection1=ConnectToDatabase(databaseConnection2);

			string sqlQuery1="";

			try {
				sqlCommand=new SqlCommand();
				sqlCommand.Connection=sqlConnection1;
				sqlCommand.CommandType=CommandType.Text;
		
				sqlQuery1="";
				sqlQuery[0]="INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES('";
				sqlQuery[1]="True', ";
				sqlQuery[2]="@TableName";
				sqlQuery[3]=", ";
				sqlQuery[4]="@TableID";
				sqlQuery[5]=", '";
				// The timestamp sits inside the quoted literal that element 5 opens and element 7
				// closes, formatted by ConvertToSqlDateTime instead of being passed as a
				// parameter.
				sqlQuery[6]=ConvertToSqlDateTime(dateTime);
				sqlQuery[7]="', ";
				sqlQuery[8]="@UserCreated";
				// The SELECT after the semicolon runs in the same batch on the same connection, so
				// @@identity gives the identity produced by this INSERT; IdentityNo8 is the column
				// name read back below.
				sqlQuery[9]="); select @@identity as IdentityNo8";
				sqlQuery1=String.Concat(sqlQuery);

				// Name fills {0}, but the text has no placeholder and passes through unchanged;
				// because Format parses braces, the text must contain no unmatched brace.
				sqlCommand.CommandText=String.Format(sqlQuery1,Name);
				// A null argument is sent as an empty string, so each parameter always carries a
				// value; ADO.NET does not send a parameter whose value is null.
				sqlCommand.Parameters.AddWithValue("@TableName",tableName??"");
				sqlCommand.Parameters.AddWithValue("@TableID",tableID??"");
				sqlCommand.Parameters.AddWithValue("@UserCreated",loggedInUser.UserName??"");
				sqlConnection1.Open();

				// The INSERT produces no result set, so the reader's rows come from the trailing
				// SELECT.
				SqlDataReader dataReader=sqlCommand.ExecuteReader();

				// Only one row is expected; with none, historyID stays empty.
				if (dataReader.HasRows==true) {
					dataReader.Read();
					historyID=dataReader["IdentityNo8"].ToString();
        			}
				}
			catch (SqlException e1) {
				// On failure an empty ID is returned; callers must check for it before queuing
				// history rows, which would otherwise carry the empty string as HistoryID.
				SqlExceptionError(e1);
				return "";
				}
			finally {
				// Closes the connection on every path, including the early return in the catch.
				sqlConnection1.Close();
				}

			return historyID;
			}

		/// <summary>
		/// Reads the current value of columnName for the row whose tableName-plus-ID column equals
		/// tableID, and queues an INSERT into HistoryFloat with that database value when it differs
		/// numerically from compareValue. Returns true only when a row was queued; equal values or
		/// a SqlException (after the dialog) give false. Nothing is written here; the INSERT waits
		/// in strHistorySqlQuery until HistoryInsertSqlQuery runs.
		/// </summary>
		private Boolean HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection sqlConnection=new SqlConnection();
			SqlCommand sqlCommand=new SqlCommand();
			SqlConnection sqlConnection1=ConnectToDatabase(databaseConnection2);

			string tmpvalue="";

			try {
				sqlCommand=new SqlCommand();
				sqlCommand.Connection=sqlConnection1;
				sqlCommand.CommandType=CommandType.Text;

				string TMPtext="";
				string[] sqlQuery=new string[9];
				// The key column is the table name followed by ID; for example tableName Account
				// and columnName Amount give SELECT Amount FROM Account WHERE AccountID =
				// @TableID. Only the ID is a parameter.
				sqlQuery[0]="SELECT ";
				sqlQuery[1]=columnName;
				sqlQuery[2]=" FROM ";
				sqlQuery[3]=tableName;
				sqlQuery[4]=" WHERE ";
				sqlQuery[5]=tableName;
				sqlQuery[6]="ID = ";
				sqlQuery[7]="@TableID";
				sqlQuery[8]="";
				TMPtext=String.Concat(sqlQuery);

				sqlCommand.CommandText=String.Format(TMPtext,Name);
				sqlCommand.Parameters.AddWithValue("@TableID",tableID??"");
				sqlConnection1.Open();

                SqlDataReader dataReader=sqlCommand.ExecuteReader();

	            // When no row matches, tmpvalue stays empty; a database NULL also reads as an
	            // empty string, because DBNull.ToString returns one.
	            if (dataReader.HasRows==true) {
	                dataReader.Read();
					tmpvalue=dataReader[columnName].ToString();
	                }

        		}
			catch (SqlException e1) {
				SqlExceptionError(e1);
				return false;
				}
			finally {
				sqlConnection1.Close();
				}

			// Both strings get commas turned into dots and then pass through GetDoubleFromString
			// with the same flag, so the test compares parsed numbers rather than text; for
			// example 12,5 from the database and 12.5 from the caller both become 12.5 before
			// parsing and count as equal.
			if (GetDoubleFromString(tmpvalue.Replace(",","."),true)==GetDoubleFromString(compareValue.Replace(",","."),true)) return false;

			// Queued statements are joined by " ; ", added only when something is already queued,
			// so the first statement has no leading separator.
			if (strHistorySqlQuery!="") strHistorySqlQuery+=" ; ";

			string[] sqlQuery2=new string[9];
			sqlQuery2[0]=strHistorySqlQuery;
			sqlQuery2[1]="INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			sqlQuery2[2]="True', '";
			sqlQuery2[3]=historyID;
			sqlQuery2[4]="', '";
			sqlQuery2[5]=columnName;
			sqlQuery2[6]="', '";
			// The stored value is the database value read above, not compareValue, with commas
			// turned into dots and written as a quoted literal.
			sqlQuery2[7]=tmpvalue.Replace(",",".");
			sqlQuery2[8]="')";
			strHistorySqlQuery=String.Concat(sqlQuery2);

			return true;
			}

		/// <summary>
		/// Same read-and-queue flow as HistoryAddFloat, writing to HistoryInt, but the test
		/// compares text: the database value's string form must equal compareValue with surrounding
		/// spaces trimmed. For example 5 in the database and " 5 " from the caller match and queue
		/// nothing, while "05" does not match and queues 5.
		/// </summary>
		private Boolean HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection sqlConnection=new SqlConnection();
			SqlCommand sqlCommand=new SqlCommand();
			SqlConnection sqlConnection1=ConnectToDatabase(databaseConnection2);

			string tmpvalue="";

			try {
				sqlCommand=new SqlCommand();
				sqlCommand.Connection=sqlConnection1;
				sqlCommand.CommandType=CommandType.Text;

				string TMPtext="";
				string[] sqlQuery=new string[9];
				sqlQuery[0]="SELECT ";
				sqlQuery[1]=columnName;
				sqlQuery[2]=" FROM ";
				sqlQuery[3]=tableName;
				sqlQuery[4]=" WHERE ";
				sqlQuery[5]=tableName;
				sqlQuery[6]="ID = ";
				sqlQuery[7]="@TableID";
				sqlQuery[8]="";
				TMPtext=String.Concat(sqlQuery);

				sqlCommand.CommandText=String.Format(TMPtext,Name);
				sqlCommand.Parameters.AddWithValue("@TableID",tableID??"");
				sqlConnection1.Open();

                SqlDataReader dataReader=sqlCommand.ExecuteReader();

	            if (dataReader.HasRows==true) {
	                dataReader.Read();
					tmpvalue=dataReader[columnName].ToString();
	                }

        		}
			catch (SqlException e1) {
				SqlExceptionError(e1);
				return false;
				}
			finally {
				sqlConnection1.Close();
				}

			// Only compareValue is trimmed; a NULL or a missing row gives an empty tmpvalue, which
			// matches an empty or all-blank compareValue.
			if (tmpvalue==compareValue.Trim())
				return false;


			if (strHistorySqlQuery!="") strHistorySqlQuery+=" ; ";

			string[] sqlQuery1=new string[9];
			sqlQuery1[0]=strHistorySqlQuery;
			sqlQuery1[1]="INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			sqlQuery1[2]="True', '";
			sqlQuery1[3]=historyID;
			sqlQuery1[4]="', '";
			sqlQuery1[5]=columnName;
			sqlQuery1[6]="', '";
			// When the row was missing or NULL and compareValue is not blank, tmpvalue is empty
			// and an empty value is queued.
			sqlQuery1[7]=tmpvalue;
			sqlQuery1[8]="')";
			strHistorySqlQuery=String.Concat(sqlQuery1);

			return true;
			}

		/// <summary>
		/// Same flow for date columns, writing to HistoryDate. The comparison is exact DateTime
		/// equality, so the time of day counts as well. A NULL column value returns false from
		/// inside the try, and the finally block still closes the connection.
		/// </summary>
		private Boolean HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue) {
			SqlConnection sqlConnection=new SqlConnection();
			SqlCommand sqlCommand=new SqlCommand();
			SqlConnection sqlConnection1=ConnectToDatabase(databaseConnection2);

			DateTime tmpvalue=DateTime.Now;

			try {
				sqlCommand=new SqlCommand();
				sqlCommand.Connection=sqlConnection1;
				sqlCommand.CommandType=CommandType.Text;

				string TMPtext="";
				string[] sqlQuery=new string[9];
				sqlQuery[0]="SELECT ";
				sqlQuery[1]=columnName;
				sqlQuery[2]=" FROM ";
				sqlQuery[3]=tableName;
				sqlQuery[4]=" WHERE ";
				sqlQuery[5]=tableName;
				sqlQuery[6]="ID = ";
				sqlQuery[7]="@TableID";
				sqlQuery[8]="";
				TMPtext=String.Concat(sqlQuery);

				sqlCommand.CommandText=String.Format(TMPtext,Name);
				sqlCommand.Parameters.AddWithValue("@TableID",tableID??"");
				sqlConnection1.Open();

                SqlDataReader dataReader=sqlCommand.ExecuteReader();

	            if (dataReader.HasRows==true) {
	                dataReader.Read();
					if (dataReader[columnName] == DBNull.Value) {
						return false;
					}
					// The value goes through its string form and Convert.ToDateTime, so parsing
					// uses the current culture's date format.
					tmpvalue=Convert.ToDateTime(dataReader[columnName].ToString());
	                }

        		}
			catch (SqlException e1) {
				SqlExceptionError(e1);
				tmpvalue=DateTime.Now;
				return false;
				}
			finally {
				sqlConnection1.Close();
				}

			if (tmpvalue==compareValue)
				return false;


			if (strHistorySqlQuery!="") strHistorySqlQuery+=" ; ";

			string[] sqlQuery1=new string[9];
			sqlQuery1[0]=strHistorySqlQuery;
			sqlQuery1[1]="INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			sqlQuery1[2]="True', '";
			sqlQuery1[3]=historyID;
			sqlQuery1[4]="', '";
			sqlQuery1[5]=columnName;
			sqlQuery1[6]="', '";
			// The stored value is the database date formatted by ConvertToSqlDate and placed
			// inside quotes.
			sqlQuery1[7]=ConvertToSqlDate(tmpvalue);
			sqlQuery1[8]="')";

			strHistorySqlQuery=String.Concat(sqlQuery1);

			return true;
			}

		/// <summary>
		/// Same flow for text columns. The database text and compareValue are compared exactly,
		/// with case and spaces included. The database value is routed to one of several
		/// HistoryNvarchar tables by its length.
		/// </summary>
		private Boolean HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue) {
			SqlConnection sqlConnection=new SqlConnection();
			SqlCommand sqlCommand=new SqlCommand();
			SqlConnection sqlConnection1=ConnectToDatabase(databaseConnection2);

			string tmpvalue="";

			try {
				sqlCommand=new SqlCommand();
				sqlCommand.Connection=sqlConnection1;
				sqlCommand.CommandType=CommandType.Text;

				string TMPtext="";
				string[] sqlQuery=new string[9];
				sqlQuery[0]="SELECT ";
				sqlQuery[1]=columnName;
				sqlQuery[2]=" FROM ";
				sqlQuery[3]=tableName;
				sqlQuery[4]=" WHERE ";
				sqlQuery[5]=tableName;
				sqlQuery[6]="ID = ";
				sqlQuery[7]="@TableID";
				sqlQuery[8]="";
				TMPtext=String.Concat(sqlQuery);

				sqlCommand.CommandText=String.Format(TMPtext,Name);
				sqlCommand.Parameters.AddWithValue("@TableID",tableID??"");
				sqlConnection1.Open();

                SqlDataReader dataReader=sqlCommand.ExecuteReader();

	            if (dataReader.HasRows==true) {
	                dataReader.Read();
					tmpvalue=dataReader[columnName].ToString();
	                }

        		}
			catch (SqlException e1) {
				SqlExceptionError(e1);
				return false;
				}
			finally {
				sqlConnection1.Close();
				}

			if (tmpvalue==compareValue)
				return false;


			string tableName2="";

			// Length buckets, checked from the largest: 2000 and up go to HistoryNvarchar4000, 300
			// to 1999 to HistoryNvarchar2000, 100 to 299 to HistoryNvarchar300, 30 to 99 to
			// HistoryNvarchar100, 1 to 29 to HistoryNvarchar30, and an empty value to
			// HistoryNvarchar0. For example, a 150-character value lands in HistoryNvarchar300.
			if (tmpvalue.Length>=2000)
				tableName2="HistoryNvarchar4000";
			else if (tmpvalue.Length>=300)
				tableName2="HistoryNvarchar2000";
			else if (tmpvalue.Length>=100)
				tableName2="HistoryNvarchar300";
			else if (tmpvalue.Length>=30)
				tableName2="HistoryNvarchar100";
			else if (tmpvalue.Length>=1)
				tableName2="HistoryNvarchar30";
			else if (tmpvalue.Length==0)
				tableName2="HistoryNvarchar0";
			else
				return false;

			if (strHistorySqlQuery!="") strHistorySqlQuery+=" ; ";


			string[] sqlQuery1=new string[11];
			sqlQuery1[0]=strHistorySqlQuery;
			sqlQuery1[1]="INSERT INTO [";
			sqlQuery1[2]=tableName2;
			sqlQuery1[3]="] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			sqlQuery1[4]="True', '";
			sqlQuery1[5]=historyID;
			sqlQuery1[6]="', '";
			sqlQuery1[7]=columnName;
			sqlQuery1[8]="', '";
			// Quotes are doubled for the SQL literal, and braces are doubled because
			// HistoryInsertSqlQuery passes the whole batch through String.Format, which turns {{
			// and }} back into single braces. For example a{b}'c is queued as a{{b}}''c, Format
			// yields a{b}''c, and SQL stores a{b}'c.
			sqlQuery1[9]=tmpvalue.Replace("'","''").Replace("{","{{").Replace("}","}}");
			sqlQuery1[10]="')";

			strHistorySqlQuery=String.Concat(sqlQuery1);

			return true;
			}

		/// <summary>
		/// Same read-and-queue flow for bit columns, writing to HistoryBoolean; returns true only
		/// when a row was queued.
		/// </summary>
		private Boolean HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, Boolean compareValue) {
			SqlConnection sqlConnection=new SqlConnection();
			SqlCommand sqlCommand=new SqlCommand();
			SqlConnection sqlConnection1=ConnectToDatabase(databaseConnection2);

			string tmpvalue="";

			try {
				sqlCommand=new SqlCommand();
				sqlCommand.Connection=sqlConnection1;
				sqlCommand.CommandType=CommandType.Text;

				string TMPtext="";
				string[] sqlQuery=new string[9];
				sqlQuery[0]="SELECT ";
				sqlQuery[1]=columnName;
				sqlQuery[2]=" FROM ";
				sqlQuery[3]=tableName;
				sqlQuery[4]=" WHERE ";
				sqlQuery[5]=tableName;
				sqlQuery[6]="ID = ";
				sqlQuery[7]="@TableID";
				sqlQuery[8]="";
				TMPtext=String.Concat(sqlQuery);

				sqlCommand.CommandText=String.Format(TMPtext,Name);
				sqlCommand.Parameters.AddWithValue("@TableID",tableID??"");
				sqlConnection1.Open();

                SqlDataReader dataReader=sqlCommand.ExecuteReader();

	            if (dataReader.HasRows==true) {
	                dataReader.Read();
					// A bit column reads here as True or False, the form Convert.ToBoolean parses
					// below.
					tmpvalue=dataReader[columnName].ToString();
	                }

        		}
			catch (SqlException e1) {
				SqlExceptionError(e1);
				return false;
				}
			finally {
				sqlConnection1.Close();
				}

			// An empty value, from a missing row or a NULL, queues nothing; the || stops before
			// Convert.ToBoolean, which does not accept an empty string.
			if (tmpvalue=="" || Convert.ToBoolean(tmpvalue)==compareValue)
				return false;


			if (strHistorySqlQuery!="") strHistorySqlQuery+=" ; ";

			string[] sqlQuery1=new string[9];
			sqlQuery1[0]=strHistorySqlQuery;
			sqlQuery1[1]="INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			sqlQuery1[2]="True', '";
			sqlQuery1[3]=historyID;
			sqlQuery1[4]="', '";
			sqlQuery1[5]=columnName;
			sqlQuery1[6]="', '";
			// The stored literal is the text True or False read from the database, not
			// compareValue.
			sqlQuery1[7]=tmpvalue;
			sqlQuery1[8]="')";
			strHistorySqlQuery=String.Concat(sqlQuery1);

			return true;
			}

		/// <summary>
		/// Runs every INSERT queued by the HistoryAdd* methods as one batch on a single connection.
		/// Returns false without connecting when nothing is queued, false after the error dialog
		/// when the batch fails, and true otherwise.
		/// </summary>
		private Boolean HistoryInsertSqlQuery() {
			if (strHistorySqlQuery.Trim()=="") return false;

			SqlConnection sqlConnection=new SqlConnection();
			SqlCommand sqlCommand=new SqlCommand();
			SqlConnection sqlConnection1=ConnectToDatabase(databaseConnection2);

			try {
				sqlCommand=new SqlCommand();
				sqlCommand.Connection=sqlConnection1;
				sqlCommand.CommandType=CommandType.Text;

				// Format turns the braces doubled by HistoryAddNvarchar back into single ones;
				// since every brace from queued text values was doubled, Name is never inserted.
				sqlCommand.CommandText=String.Format(strHistorySqlQuery,Name);

				sqlConnection1.Open();

				// The row count is not used; success is judged only by the absence of a
				// SqlException.
				int numberOfRowsAffected=sqlCommand.ExecuteNonQuery();
				} 
			catch (SqlException e1) {
				SqlExceptionError(e1);
				return false;
				}
			finally {
				// The queue is cleared on success and on failure alike, so a failed batch is
				// dropped rather than sent again with the next one.
				strHistorySqlQuery="";
				sqlConnection1.Close();
				}
			return true;
			}
		}
	}
