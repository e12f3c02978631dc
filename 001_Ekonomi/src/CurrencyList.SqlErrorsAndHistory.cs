/*
 * Turns a SqlException into a localized message, shows it in a dialog when asked and writes it to
 * the error log; it also records field-level change history for database rows. The history path
 * starts with HistoryAdd, which inserts a History row and returns its identity. The typed
 * HistoryAdd* helpers then read a column's current stored value and skip it when it already equals
 * the incoming value. Otherwise they append an INSERT carrying the stored value to the shared
 * strHistorySqlQuery string. HistoryInsertSqlQuery runs that accumulated batch as one command and
 * empties it, and each caught SqlException is routed through SqlExceptionError, which always
 * returns false.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.IO.Ports;
using System.Management;
using System.Data.SqlTypes;
using ZXing;


namespace Ekonomi{
	public partial class CurrencyList : System.Windows.Forms.Form{

		/// <summary>
		/// Picks a message by e.Number and selectedLanguage. Each branch tests "en", "no", "de" and
		/// "fi" in turn and falls to its final else for any other value, including an unset one.
		/// Numbers matched by no branch get the generic connection message. The chosen text and the
		/// raw "number: message" pair are then shown if showMessage is true, and logged in every
		/// case.
		/// </summary>
		private bool SqlExceptionError(SqlException e, bool showMessage){
			// ProcessStop runs before any message is built, so it happens whether or not
			// showMessage is set.
			ProcessStop();

			int a;
			// Must start empty, because the permission branch below tests strError!="" to tell
			// whether a detail sentence was produced.
			string strError="";
			string mode="";			
			string tableShowName="";

			//Meddelanden för våra specika fel
			if(e.Number==15350){
				//Could not connect to the database. This may be because an incorrect filename for the database has been specified.
				if(selectedLanguage=="en"){
					strError="Could not connect to the database. This may be because an incorrect filename for the database has been specified.";
				}
				else if(selectedLanguage=="no"){
					strError="Kunne ikke koble til databasen. Dette kan skyldes at et feil filnavn for databasen er angitt.";
				}
				else if(selectedLanguage=="de"){
					strError="Kunne ikke oprette forbindelse til databasen. Dette kan skyldes, at der er angivet et forkert filnavn til databasen.";
				}
				else if(selectedLanguage=="fi"){
					strError="Yhteys tietokantaan ei onnistunut. Tämä voi johtua tietokannan väärästä tiedostonimityksestä.";
				}
				else{
					strError="Kunde inte ansluta till databasen. Detta kan bero på att felaktigt filnamn för databased har angetts.";
				}
			}
			else if(e.Number==-2){
				//SQL Server did not respond within the specified time.
				if(selectedLanguage=="en"){
					strError="SQL Server did not respond within the specified time.";
				}
				else if(selectedLanguage=="no"){
					strError="SQL Server reagerte ikke innen den angitte tiden.";
				}
				else if(selectedLanguage=="de"){
					strError="SQL Server reagerede ikke inden for den angivne tid.";
				}
				else if(selectedLanguage=="fi"){
					strError="SQL Server ei vastannut määrätyn ajan kuluessa.";
				}
				else{
					strError="SQL Server svarade inte inom angiven tid.";
				}
			}
			else if(e.Number==229 || e.Number==230 || e.Number==300){
				//SELECT/INSERT/DELETE/UPDATE permission was denied on the object
				mode="";
				tableShowName="";

				// a counts the loop passes so that mainDatabaseTable[a] is the item just matched.
				// The first entry whose Name occurs anywhere in the server message wins, so a name
				// that is a substring of another name can match in its place depending on list
				// order.
				a=0;
				foreach(MainDatabaseTables item in mainDatabaseTable){
					if(e.Message.Contains(item.Name)){
						tableShowName=mainDatabaseTable[a].ShowName;
						break;
					}

					a+=1;
				}

				// The operation is read from keywords in the uppercased message, tested in the
				// order SELECT, UPDATE, INSERT, DELETE. The first one found decides mode, and if
				// none is found mode stays empty.
				if(e.Message.ToUpper().Contains("SELECT")==true){
					if(selectedLanguage=="en"){
						mode="select";
					}
					else if(selectedLanguage=="no"){
						mode="hente";
					}
					else if(selectedLanguage=="de"){
						mode="hente";
					}
					else if(selectedLanguage=="fi"){
						mode="hakea";
					}
					else{
						mode="hämta";
					}
				}
				else if(e.Message.ToUpper().Contains("UPDATE")==true){
					if(selectedLanguage=="en"){
						mode="update";
					}
					else if(selectedLanguage=="no"){
						mode="endre";
					}
					else if(selectedLanguage=="de"){
						mode="ændre";
					}
					else if(selectedLanguage=="fi"){
						mode="muuttaa";
					}
					else{
						mode="ändra";
					}
				}
				else if(e.Message.ToUpper().Contains("INSERT")==true){
					if(selectedLanguage=="en"){
						mode="insert";
					}
					else if(selectedLanguage=="no"){
						mode="sette inn";
					}
					else if(selectedLanguage=="de"){
						mode="indsætte";
					}
					else if(selectedLanguage=="fi"){
						mode="lisätä";
					}
					else{
						mode="sätta in";
					}
				}
				else if(e.Message.ToUpper().Contains("DELETE")==true){
					if(selectedLanguage=="en"){
						mode="delete";
					}
					else if(selectedLanguage=="no"){
						mode="slette";
					}
					else if(selectedLanguage=="de"){
						mode="slette";
					}
					else if(selectedLanguage=="fi"){
						mode="poistaa";
					}
					else{
						mode="ta bort";
					}
				}

				// Three combinations build a detail sentence. When both mode and tableShowName are
				// empty no branch runs and strError stays empty. Example in English: mode "update"
				// with a matched ShowName X yields "The SQL user has no permission to update X".
				if(mode!="" && tableShowName!=""){
					if(selectedLanguage=="en"){
						strError="The SQL user has no permission to "+mode+" "+tableShowName;
					}
					else if(selectedLanguage=="no"){
						strError="SQL-brukeren har ingen tillatelse til å "+mode+" "+tableShowName;
					}
					else if(selectedLanguage=="de"){
						strError="SQL-brugeren har ingen tilladelse til å "+mode+" "+tableShowName;
					}
					else if(selectedLanguage=="fi"){
						strError="SQL-käyttäjälle ei ole lupaa "+mode+" "+tableShowName;
					}
					else{
						strError="SQL användaren saknar behörighet att "+mode+" "+tableShowName;
					}
				}
				else if(mode!="" && tableShowName==""){
					if(selectedLanguage=="en"){
						strError="The SQL user has no permission to "+mode+" okänt object";
					}
					else if(selectedLanguage=="no"){
						strError="SQL-brukeren har ingen tillatelse til å "+mode+" okänt object";
					}
					else if(selectedLanguage=="de"){
						strError="SQL-brugeren har ingen tilladelse til å "+mode+" okänt object";
					}
					else if(selectedLanguage=="fi"){
						strError="SQL-käyttäjälle ei ole lupaa "+mode+" okänt object";
					}
					else{
						strError="SQL användaren saknar behörighet att "+mode+" okänt object";
					}
				}
				else if(mode=="" && tableShowName!=""){
					if(selectedLanguage=="en"){
						strError="The SQL user lacks permission to perform action for "+tableShowName;
					}
					else if(selectedLanguage=="no"){
						strError="SQL-brukeren mangler tillatelse til å utføre handling for "+tableShowName;
					}
					else if(selectedLanguage=="de"){
						strError="SQL-bruger mangler tilladelse til at udføre handling for "+tableShowName;
					}
					else if(selectedLanguage=="fi"){
						strError="SQL-käyttäjälle ei ole oikeutta toimia: "+tableShowName;
					}
					else{
						strError="SQL användaren saknar behörighet att utföra åtgärd för "+tableShowName;
					}
				}

				// A detail sentence is prefixed with the heading and a blank line, giving "No
				// permission to the database.\r\n\r\nThe SQL user has no permission to update X".
				// Without a detail sentence only the heading is used.
				if(strError!=""){
					if(selectedLanguage=="en"){
						strError="No permission to the database.\r\n\r\n"+strError;
					}
					else if(selectedLanguage=="no"){
						strError="Ingen tillatelse til databasen.\r\n\r\n"+strError;
					}
					else if(selectedLanguage=="de"){
						strError="Ingen tilladelse til databasen.\r\n\r\n"+strError;
					}
					else if(selectedLanguage=="fi"){
						strError="Tietokannasta ei ole lupaa.\r\n\r\n"+strError;
					}
					else{
						strError="Ingen behörighet till databasen.\r\n\r\n"+strError;
					}
				}
				else{
					if(selectedLanguage=="en"){
						strError="No permission to the database.";
					}
					else if(selectedLanguage=="no"){
						strError="Ingen tillatelse til databasen.";
					}
					else if(selectedLanguage=="de"){
						strError="Ingen tilladelse til databasen.";
					}
					else if(selectedLanguage=="fi"){
						strError="Tietokannasta ei ole lupaa.";
					}
					else{
						strError="Ingen behörighet till databasen.";
					}
				}
			}
			else if (e.Number==4064){
				//Could not connect to the database because login was denied.
				if(selectedLanguage=="en"){
					strError="Could not connect to database because login was denied.";
				}
				else if(selectedLanguage=="no"){
					strError="Kunne ikke koble til databasen fordi pålogging ble nektet.";
				}
				else if(selectedLanguage=="de"){
					strError="Kunne ikke oprette forbindelse til databasen, fordi login blev nægtet.";
				}
				else if(selectedLanguage=="fi"){
					strError="Tietokantaan ei voitu muodostaa yhteyttä, koska kirjautuminen estettiin.";
				}
				else{
					strError="Kunde inte ansluta till databasen eftersom inloggningen nekades.";
				}
			}
			else if (e.Number==262){
				//No permission to the database
				if(selectedLanguage=="en"){
					strError="No permission to the database.";
				}
				else if(selectedLanguage=="no"){
					strError="Ingen tillatelse til databasen.";
				}
				else if(selectedLanguage=="de"){
					strError="Ingen tilladelse til databasen.";
				}
				else if(selectedLanguage=="fi"){
					strError="Tietokannasta ei ole lupaa.";
				}
				else{
					strError="Ingen behörighet till databasen.";
				}
			}
			else if(e.Number==2){
				//SQL Server is not available.
				if(selectedLanguage=="en"){
					strError="SQL Server is not available. This may be because the connection to SQL Server is missing or the settings for the connection to the database are incorrect.";
				}
				else if(selectedLanguage=="no"){
					strError="SQL Server er ikke tilgjengelig. Dette kan skyldes at forbindelsen til SQL Server mangler eller innstillingene for forbindelsen til databasen er feil.";
				}
				else if(selectedLanguage=="de"){
					strError="SQL Server er ikke tilgængelig. Det kan skyldes, at forbindelsen til SQL Server mangler, eller indstillingerne for forbindelsen til databasen er forkerte.";
				}
				else if(selectedLanguage=="fi"){
					strError="SQL Server ei ole käytettävissä. Tämä voi johtua siitä, että yhteys SQL Server -ohjelmaan puuttuu tai yhteys tietokantaan on virheellinen.";
				}
				else{
					strError="SQL Server är inte tillgänglig. Detta kan bero på att anslutningen till SQL Server saknas eller att inställningarna för anlutningen till databasen är felaktiga.";
				}
			}
			else if(e.Number==911){
				//The database doesn't exist, and can't activate.
				if(selectedLanguage=="en"){
					strError="The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if(selectedLanguage=="no"){
					strError="Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage=="de"){
					strError="Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage=="fi"){
					strError="Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else{
					strError="Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if(e.Number==1038){
				// Error 1038 gets the same wording as the 911 branch above.
				if(selectedLanguage=="en"){
					strError="The specified database does not exist. Make sure the correct name of the database is specified under database connection settings.";
				}
				else if(selectedLanguage=="no"){
					strError="Den angitte databasen eksisterer ikke. Kontroller at riktig navn på databasen er spesifisert under innstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage=="de"){
					strError="Den angivne database eksisterer ikke. Sørg for, at databasens korrekte navn er angivet under indstillinger for databaseforbindelse.";
				}
				else if(selectedLanguage=="fi"){
					strError="Määritettyä tietokantaa ei ole olemassa. Varmista, että tietokannan oikea nimi on määritetty tietokannan yhteysasetuksissa.";
				}
				else{
					strError="Angiven databas existerar inte. Se till att rätt namn på databasen är angiven under inställningar för databasanslutningen.";
				}
			}
			else if(e.Number==3201){
				//Cannot open file or operating system denied.
				if(selectedLanguage=="en"){
					strError="The operation was canceled because one of the paths or filenames is invalid. Verify that the filename is correctly entered and that the path is available.";
				}
				else if(selectedLanguage=="no"){
					strError="Operasjonen ble kansellert fordi en av filbanene eller filnavnene er ugyldige. Kontroller at filnavnet er riktig angitt og at banen er tilgjengelig.";
				}
				else if(selectedLanguage=="de"){
					strError="Operationen blev annulleret, fordi en af filstierne eller filnavnet er ugyldig. Kontroller, at filnavnet er indtastet korrekt, og at stien er tilgængelig.";
				}
				else if(selectedLanguage=="fi"){
					strError="Tehtävä peruutettiin, koska jokin tiedostopolkuista tai tiedostonimistä on virheellinen. Varmista, että tiedostonimi on syötetty oikein ja että polku on käytettävissä.";				
				}
				else{
					strError="Operationen avbröts eftersom en av sökvägarna eller filnamnen är ogiltig. Kontrollera att filnamnet är korrekt angivet och att sökvägen är tillgänglig.";
				}
			}
			else if(e.Number==15151){
				//No permission to exec sp_addrolemember or Cannot alter role 'db_owner', because it does not exist or you do not have permission.
				if(selectedLanguage=="en"){
					strError="The SQL user lacks permission to perform the operation.";
				}
				else if(selectedLanguage=="no"){
					strError="SQL-brukeren mangler tillatelse til å utføre operasjonen.";
				}
				else if(selectedLanguage=="de"){
					strError="SQL-brugeren mangler tilladelse til at udføre operationen.";
				}
				else if(selectedLanguage=="fi"){
					strError="SQL-käyttäjälle ei ole oikeutta suorittaa tehtävää.";
				}
				else{
					strError="SQL-användaren\u00a0 saknar behörighet för att kunna utföra åtgärden.";
				}
			}
			else if(e.Number==8152){
				//String or binary data would be truncated.
				if(selectedLanguage=="en"){
					strError="A text field contains more characters than the allowed number of characters.";
				}
				else if(selectedLanguage=="no"){
					strError="Et tekstfelt inneholder flere tegn enn det tillatte antall tegn.";
				}
				else if(selectedLanguage=="de"){
					strError="Et tekstfelt indeholder flere tegn end det tilladte antal tegn.";
				}
				else if(selectedLanguage=="fi"){
					strError="Tekstikenttä sisältää enemmän merkkejä kuin sallittu merkkien määrä.";
				}
				else{
					strError="Ett textfält innehåller fler tecken än tillåtet antal tecken.";
				}
			}
			else {
				// Fallback for every number not listed above. The raw number and message are still
				// kept in the dialog's text box and in the log.
				if(selectedLanguage=="en"){
					strError="An error occurred while connecting to the database. See the error log for more information.";
				}
				else if(selectedLanguage=="no"){
					strError="Det oppsto en feil under tilkobling til databasen. Se feilloggen for mer informasjon.";
				}
				else if(selectedLanguage=="de"){
					strError="Der opstod en fejl under forbindelse til databasen. Se fejlloggen for yderligere information.";
				}
				else if(selectedLanguage=="fi"){
					strError="Tietokantaan liittymisessä tapahtui virhe. Katso lisätietoja virhelokista.";
				}
				else{
					strError="Ett fel inträffade vid anslutning till databasen. Se fel-loggen för mer information.";
				}
			}
			
			//Dialogmeddelande
			if(showMessage==true){
				// The dialog receives this form's auto-scale ratios and extras. It shows the
				// localized text in its label and the raw "number: message" in its text box, and
				// ShowDialog blocks until it is closed.
				SQLError sqlError=new SQLError();
				sqlError.autoScaleRatioX=autoScaleRatioX;
				sqlError.autoScaleRatioY=autoScaleRatioY;
				sqlError.autoScaleExtraX=autoScaleExtraX;
				sqlError.autoScaleExtraY=autoScaleExtraY;
				sqlError.labelMessage1.Text=strError;
				sqlError.textBoxMessage.Text=e.Number+": "+e.Message;
				sqlError.ShowDialog();
			}
		
			//Felloggningar
			DateTime dateTime=System.DateTime.Now;
			// Logged whether or not the dialog was shown, with the local time, the localized text
			// and the raw number and message.
			SaveErrorLogEntry(dateTime, strError, e.Number+": "+e.Message);

			// Always false, so a caller can return this call's result directly as its own failure
			// value.
			return false;
		}
		/// <summary>
		/// Shorthand that always shows the dialog; every history method below reports its errors
		/// through it.
		/// </summary>
		private bool SqlExceptionError(SqlException e){
			return SqlExceptionError(e, true);
		}


		
		//History
		//--------------------
		private string HistoryAdd(DateTime dateTime, string tableName, string tableID){
			// Inserts one active History row naming the table and row ID, stamped with dateTime
			// and the logged-in user's name. It returns the new row's identity as a string so it
			// can be passed as historyID to the HistoryAdd* helpers, and returns "" when the
			// insert fails or no identity row is read.
			SqlConnection m_SQLConn = new SqlConnection();
			m_SQLConn=ConnectToDatabase(databaseConnection2);

			try{
				SqlCommand m_Command = new SqlCommand();
				m_Command.Connection=m_SQLConn;
				m_Command.CommandType=CommandType.Text;	

				//Query
				string query="";
				query="INSERT INTO [History] ([Active],[TableName],[TableID],[DateCreated],[UserCreated]) VALUES(";
				// Active is written as the literal 'True'; the other values go in as parameters,
				// with null turned into an empty string.
				query+="'True', ";
				query+="@TableName, ";
				query+="@TableID, ";
				query+="@DateCreated, ";
				query+="@UserCreated); ";
				// The batch's second statement returns @@identity under the alias IdentityNo8,
				// which the reader below looks up by that name.
				query+="select @@identity as IdentityNo8";
				m_Command.CommandText="";
				m_Command.CommandText=String.Format(query, this.Name);
				m_Command.Parameters.AddWithValue("@TableName", tableName ?? "");
				m_Command.Parameters.AddWithValue("@TableID", tableID ?? "");
				m_Command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime) ?? "");
				m_Command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
				m_SQLConn.Open();

				//Reader
				SqlDataReader m_SQLReader;
				m_SQLReader=m_Command.ExecuteReader();

				string getInsertedId="";

				// getInsertedId stays "" if the reader returns no row.
				if(m_SQLReader.HasRows){
					m_SQLReader.Read();
					getInsertedId=m_SQLReader["IdentityNo8"].ToString();
				}

				//Stäng förbindelsen
				m_SQLConn.Close();

				return getInsertedId;
			}
			catch(SqlException m_SqlException){
				// After the error is reported, control leaves the try and reaches the final return
				// of "".
				SqlExceptionError(m_SqlException);
			}
			finally{
				m_SQLConn.Close();
			}
			
			return "";
		}
		/// <summary>
		/// Compares the stored value of columnName with compareValue as numbers. The stored value
		/// is read from row tableID of tableName, whose key column is named tableName plus "ID".
		/// Returns false without queuing anything when the read fails or the values are equal.
		/// Otherwise it appends an INSERT into HistoryFloat with the stored value and returns true.
		/// It must run before the row is updated, because afterwards the stored value would already
		/// equal compareValue and nothing would be recorded.
		/// </summary>
		private bool HistoryAddFloat(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue){
			SqlConnection m_SQLConn = new SqlConnection();
			m_SQLConn=ConnectToDatabase(databaseConnection2);

			//Läs in värdet som skall jämföras
			string rtnValue="";
			try{				
				SqlCommand m_Command = new SqlCommand();
				m_Command.Connection=m_SQLConn;
				m_Command.CommandType=CommandType.Text;	

				//Query
				string query="SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @TableID";
				m_Command.CommandText="";
				m_Command.CommandText=String.Format(query, this.Name);
				// tableID is passed as a parameter, with null sent as an empty string.
				m_Command.Parameters.AddWithValue("@TableID", tableID ?? "");
				m_SQLConn.Open();

				//Reader
				SqlDataReader m_SQLReader;
				m_SQLReader=m_Command.ExecuteReader();

				if(m_SQLReader.HasRows){
					m_SQLReader.Read();
					rtnValue=m_SQLReader[columnName].ToString();
				}
			}
			catch(SqlException m_SqlException){
				SqlExceptionError(m_SqlException);
				return false;
			}
			finally{
				m_SQLConn.Close();
			}

			//Använd punkt istället för komma för att få en korrekt jämförelse
			//Använd double för att få korrekt jämförelse för tal

			//Samma värde finns - mata inte in
			if(GetDoubleFromString(rtnValue.Replace(",", "."), true) == GetDoubleFromString(compareValue.Replace(",", "."), true)){
				// Both sides have commas turned into dots before GetDoubleFromString, so a stored
				// "1,5" and a new "1.5" count as equal and nothing is queued.
				return false;
			}

			//Inputstr
			if(strHistorySqlQuery!=""){
				// Statements in the shared batch are separated by " ; " only once it already holds
				// one, so the first statement has no leading separator.
				strHistorySqlQuery+=" ; ";
			}
			strHistorySqlQuery+="INSERT INTO [HistoryFloat] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery+="True', '";
			strHistorySqlQuery+=historyID+"', '";
			strHistorySqlQuery+=columnName+"', '";
			// The value written is the old stored one, with comma replaced by dot and each single
			// quote doubled so it fits inside the quoted SQL literal.
			strHistorySqlQuery+=rtnValue.Replace(",", ".").Replace("'", "''")+"')";

			return true;
		}
		/// <summary>
		/// Same read-compare-queue flow as HistoryAddFloat, but the comparison is on text: the
		/// stored value's string form must equal compareValue with surrounding spaces trimmed.
		/// Example: stored "42" and new " 42 " match and nothing is queued. Stored "42" and new
		/// "042" differ, so a HistoryInt row holding "42" is queued.
		/// </summary>
		private bool HistoryAddInt(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue){
			SqlConnection m_SQLConn = new SqlConnection();
			m_SQLConn=ConnectToDatabase(databaseConnection2);

			//Läs in värdet som skall jämföras
			string rtnValue="";
			try{				
				SqlCommand m_Command = new SqlCommand();
				m_Command.Connection=m_SQLConn;
				m_Command.CommandType=CommandType.Text;	

				//Query
				string query="SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @TableID";
				m_Command.CommandText="";
				m_Command.CommandText=String.Format(query, this.Name);
				m_Command.Parameters.AddWithValue("@TableID", tableID ?? "");
				m_SQLConn.Open();

				//Reader
				SqlDataReader m_SQLReader;
				m_SQLReader=m_Command.ExecuteReader();

				// No row leaves rtnValue as "", which matches only a compareValue that is empty or
				// all spaces.
				if(m_SQLReader.HasRows){
					m_SQLReader.Read();
					rtnValue=m_SQLReader[columnName].ToString();
				}
			}
			catch(SqlException m_SqlException){
				SqlExceptionError(m_SqlException);
				return false;
			}
			finally{
				m_SQLConn.Close();
			}

			//Samma värde finns - mata inte in
			if(rtnValue==compareValue.Trim()){
				return false;
			}

			//Inputstr
			if(strHistorySqlQuery!=""){
				strHistorySqlQuery+=" ; ";
			}
			strHistorySqlQuery+="INSERT INTO [HistoryInt] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery+="True', '";
			strHistorySqlQuery+=historyID+"', '";
			strHistorySqlQuery+=columnName+"', '";
			strHistorySqlQuery+=rtnValue.Replace("'", "''")+"')";

			return true;
		}
		/// <summary>
		/// Date variant: reads the stored column and returns false when it is NULL or exactly equal
		/// to compareValue, time of day included. Otherwise it queues a HistoryDate row holding the
		/// stored date formatted by ConvertToSqlDate.
		/// </summary>
		private bool HistoryAddDate(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, DateTime compareValue){
			SqlConnection m_SQLConn = new SqlConnection();
			m_SQLConn=ConnectToDatabase(databaseConnection2);

			//Läs in värdet som skall jämföras
			DateTime rtnValue=System.DateTime.Now;
			try{				
				SqlCommand m_Command = new SqlCommand();
				m_Command.Connection=m_SQLConn;
				m_Command.CommandType=CommandType.Text;	

				//Query
				string query="SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @TableID";
				m_Command.CommandText="";
				m_Command.CommandText=String.Format(query, this.Name);
				m_Command.Parameters.AddWithValue("@TableID", tableID ?? "");
				m_SQLConn.Open();

				//Reader
				SqlDataReader m_SQLReader;
				m_SQLReader=m_Command.ExecuteReader();

				// If no row is returned, rtnValue keeps the DateTime.Now it was given above and is
				// compared and queued as that value.
				if(m_SQLReader.HasRows){
					m_SQLReader.Read();
					// A NULL stored date returns false here; the finally block still closes the
					// connection, and nothing is queued.
					if(m_SQLReader[columnName]==DBNull.Value){
						return false;
					}
					// The value goes through its string form and back via Convert.ToDateTime,
					// which parses with the current culture.
					rtnValue=Convert.ToDateTime(m_SQLReader[columnName].ToString());
				}
			}
			catch(SqlException m_SqlException){
				SqlExceptionError(m_SqlException);
				return false;
			}
			finally{
				m_SQLConn.Close();
			}

			//Samma värde finns - mata inte in
			if(rtnValue==compareValue){
				return false;
			}

			//Inputstr
			if(strHistorySqlQuery!=""){
				strHistorySqlQuery+=" ; ";
			}
			strHistorySqlQuery+="INSERT INTO [HistoryDate] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery+="True', '";
			strHistorySqlQuery+=historyID+"', '";
			strHistorySqlQuery+=columnName+"', '";
			strHistorySqlQuery+=ConvertToSqlDate(rtnValue)+"')";

			return true;
		}
		/// <summary>
		/// Text variant: compares the stored string with compareValue exactly, case and spaces
		/// included. If they differ, it queues the stored text in a history table chosen by that
		/// text's length.
		/// </summary>
		private bool HistoryAddNvarchar(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, string compareValue){
			SqlConnection m_SQLConn = new SqlConnection();
			m_SQLConn=ConnectToDatabase(databaseConnection2);

			//Läs in värdet som skall jämföras
			string rtnValue="";
			try{				
				SqlCommand m_Command = new SqlCommand();
				m_Command.Connection=m_SQLConn;
				m_Command.CommandType=CommandType.Text;	

				//Query
				string query="SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @TableID";
				m_Command.CommandText="";
				m_Command.CommandText=String.Format(query, this.Name);
				m_Command.Parameters.AddWithValue("@TableID", tableID ?? "");
				m_SQLConn.Open();

				//Reader
				SqlDataReader m_SQLReader;
				m_SQLReader=m_Command.ExecuteReader();

				// A missing row or a NULL column leaves rtnValue as "", so it matches only an
				// empty compareValue and is otherwise queued into HistoryNvarchar0.
				if(m_SQLReader.HasRows){
					m_SQLReader.Read();
					rtnValue=m_SQLReader[columnName].ToString();
				}
			}
			catch(SqlException m_SqlException){
				SqlExceptionError(m_SqlException);
				return false;
			}
			finally{
				m_SQLConn.Close();
			}

			//Samma värde finns - mata inte in
			if(rtnValue==compareValue){
				return false;
			}

			//Inputstr
			string tableNameToUse="";
			// Buckets by the stored value's length: 0 goes to HistoryNvarchar0, 1–29 to
			// HistoryNvarchar30, 30–99 to HistoryNvarchar100, 100–299 to HistoryNvarchar300,
			// 300–1999 to HistoryNvarchar2000, and 2000 or more to HistoryNvarchar4000. Example: a
			// 150-character value lands in HistoryNvarchar300. The new value's length plays no
			// part.
			if(rtnValue.Length>=2000){
				tableNameToUse="HistoryNvarchar4000";
			}
			else if(rtnValue.Length>=300){
				tableNameToUse="HistoryNvarchar2000";
			}
			else if(rtnValue.Length>=100){
				tableNameToUse="HistoryNvarchar300";
			}
			else if(rtnValue.Length>=30){
				tableNameToUse="HistoryNvarchar100";
			}
			else if(rtnValue.Length>=1){
				tableNameToUse="HistoryNvarchar30";
			}
			else if(rtnValue.Length==0){
				tableNameToUse="HistoryNvarchar0";
			}
			else{
				return false;
			}

			if(strHistorySqlQuery!=""){
				strHistorySqlQuery+=" ; ";
			}
			// The target table comes from the length bucket above; the column list is the same as
			// in the other typed history tables.
			strHistorySqlQuery+="INSERT INTO ["+tableNameToUse+"] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery+="True', '";
			strHistorySqlQuery+=historyID+"', '";
			strHistorySqlQuery+=columnName+"', '";
			strHistorySqlQuery+=rtnValue.Replace("'", "''")+"')";

			return true;
		}
		/// <summary>
		/// Boolean variant with the same read-compare-queue flow. The stored value is handled as
		/// text, and the incoming value is a real bool.
		/// </summary>
		private bool HistoryAddBoolean(string historyID, DateTime dateTime, string tableName, string tableID, string columnName, bool compareValue){
			SqlConnection m_SQLConn = new SqlConnection();
			m_SQLConn=ConnectToDatabase(databaseConnection2);

			//Läs in värdet som skall jämföras
			string rtnValue="";
			try{				
				SqlCommand m_Command = new SqlCommand();
				m_Command.Connection=m_SQLConn;
				m_Command.CommandType=CommandType.Text;	

				//Query
				string query="SELECT "+columnName+" FROM "+tableName+" WHERE "+tableName+"ID = @TableID";
				m_Command.CommandText="";
				m_Command.CommandText=String.Format(query, this.Name);
				m_Command.Parameters.AddWithValue("@TableID", tableID ?? "");
				m_SQLConn.Open();

				//Reader
				SqlDataReader m_SQLReader;
				m_SQLReader=m_Command.ExecuteReader();

				if(m_SQLReader.HasRows){
					m_SQLReader.Read();
					rtnValue=m_SQLReader[columnName].ToString();
				}
			}
			catch(SqlException m_SqlException){
				SqlExceptionError(m_SqlException);
				return false;
			}
			finally{
				m_SQLConn.Close();
			}

			//Samma värde finns - mata inte in
			if(rtnValue=="" || Convert.ToBoolean(rtnValue)==compareValue){
				// An empty stored string, which is what a missing row or a NULL column gives here,
				// returns false before Convert.ToBoolean would see it. Otherwise Convert.ToBoolean
				// reads the "True"/"False" text that a bool's ToString produces.
				return false;
			}

			//Inputstr
			if(strHistorySqlQuery!=""){
				strHistorySqlQuery+=" ; ";
			}
			strHistorySqlQuery+="INSERT INTO [HistoryBoolean] ([Active],[HistoryID],[ColumnName],[Value]) VALUES('";
			strHistorySqlQuery+="True', '";
			strHistorySqlQuery+=historyID+"', '";
			strHistorySqlQuery+=columnName+"', '";
			// The queued value is the stored text itself, with single quotes doubled.
			strHistorySqlQuery+=rtnValue.Replace("'", "''")+"')";

			return true;
		}
		/// <summary>
		/// Runs everything queued in strHistorySqlQuery as one command. An empty or whitespace-only
		/// batch returns false without opening a connection.
		/// </summary>
		private bool HistoryInsertSqlQuery(){
			if(strHistorySqlQuery.Trim()==""){
				return false;
			}

			SqlConnection m_SQLConn = new SqlConnection();
			m_SQLConn=ConnectToDatabase(databaseConnection2);

			try{
				SqlCommand m_Command = new SqlCommand();
				m_Command.Connection=m_SQLConn;
				m_Command.CommandType=CommandType.Text;	

				//Query
				m_Command.CommandText=strHistorySqlQuery;
				m_SQLConn.Open();

				//Command
				int result=m_Command.ExecuteNonQuery();
			}
			catch(SqlException m_SqlException){
				SqlExceptionError(m_SqlException);
				return false;
			}
			finally{
				// The batch is cleared in finally, so after a failure the queued statements are
				// discarded rather than carried into the next call.
				strHistorySqlQuery="";
				m_SQLConn.Close();
			}

			return true;
		}
	}
}
