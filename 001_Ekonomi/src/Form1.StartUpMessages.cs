/*
 * Shows the startup welcome and the periodic backup reminder, handles the buttons of the shared
 * message dialog, adds missing keys to the settings file and sends the import menu items to the
 * import form. Two small marker files carry state between runs. ME_WE.bin decides whether the
 * welcome appears, and ME_BA.bin holds the date the backup reminder was last shown or turned off.
 * Both messages go through the single DisplayMessageForm, tagged with a type string ("welcome" or
 * "backup"). The Close and OK handlers read that string to decide what to save and what to do
 * next. The welcome path ends in Activateform with Action.StartUp, either directly or after the
 * dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.CodeDom.Compiler;
using System.Data.SqlClient;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Win32;
using System.Management;
using ZXing.OneD;
using ZXing;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
		#region methods

		/// <summary>
		/// Either shows the welcome dialog or, when the welcome is turned off, goes straight to
		/// normal startup. When the dialog is shown, startup continues from
		/// DisplayMessageForm_buttonClose_Click instead of here.
		/// </summary>
		private void DisplayStartUpMessage()
		{
			// The welcome appears only when ME_WE.bin holds exactly "true" in any letter case. Any
			// other content skips it, such as the "false" that the Close handler writes.
			if ( LoadSimpleStringToFile("ME_WE.bin").ToLower() != "true")
			{

				// These are the same two steps the Close handler runs after the welcome is
				// dismissed, so both paths end in the same startup state.
				currentAction = Action.StartUp;
				Activateform();

			}
			else
			{
				string message1;
				string message2;

				// Picks the body text and title by language code. Any code not matched below,
				// including an empty one, falls through to the Swedish text in the final else.
				if (selectedLanguage == "en")
				{
					message1 =	"EconExact is a free billing program with more and more advanced features " +
								"than many other billing programs that cost money." +
								"\r\n\r\n" +
								"The program has most features expected from an invoice program including quotation, currencies, payments, reminders, credit billing. " +
								"The program includes several very useful features such as mass update, powerful search functions, data export, follow-up, etc. " +
								"There are no restrictions on the number of customers, invoices etc." +
								"\r\n\r\n" +
								"It is also much more than just an invoice program, for example you can use the application for case management or create other types of mailings to your customers. " +
								"You are in control of the design of your invoices and other document. All documents can be printed or sent directly by e-mail to your customers." +
								"\r\n\r\n" +
								"You must create a new database if you do not have a database before using the program. " +
								"You can also use the included Exercise Database to test the various functions. " +
								"More information is available from our website www.billing-software.example or the accompanying manual that can be accessed via the main menu (About->Manual).";
					
					message2 =	"Welcome to EconExact!";
				}
				else if (selectedLanguage == "no")
				{
					message1 =	"EconExact er et gratis fakturaprogram med mer og mer avanserte funksjoner " +
								"enn mange andre fakturaprogrammer som koster penger." +
								"\r\n\r\n" +
								"Programmet har de fleste funksjoner som forventes fra et fakturaprogram, inkludert tilbud, valutaer, betalinger, " +
								"påminnelser, kredittfakturering. Programmet inneholder flere svært nyttige funksjoner som masseoppdatering, kraftige søkefunksjoner, dataeksport, oppfølging, " +
								"etc. Der er ingen restriksjoner på antall kunder, fakturaer etc." +
								"\r\n\r\n" +
								"Det er også mye mer enn bare et fakturaprogram, for eksempel du kan bruk søknaden om saksbehandling eller opprett andre typer sendinger til dine kunder. " +
								"Du bestemmer hvordan fakturaene dine og andre dokumenter vil se ut. Alle dokumenter kan deretter skrives ut eller sendes direkte via e-post til dine kunder." +
								"\r\n\r\n" +
								"Før du bruker programmet, må du opprette en ny database for dataene dine hvis du ikke har en database før. " +
								"Du kan også bruke den medfølgende treningsdatabasen til å teste de ulike funksjonene. " +
								"Når du bruker treningsdatabasen, trenger du ikke å være redd for å gjøre feil. " +
								"Mer informasjon er tilgjengelig fra vår hjemmeside www.billing-software.example eller den medfølgende håndboken som kan nås via hovedmenyen (Om->Håndbok).";

					message2 =	"Velkommen til EconExact!";
				}
				else if (selectedLanguage == "de")
				{
					message1 =	"EconExact er et gratis fakturaprogram med mere og mere avancerede funktioner " +
								"end mange andre fakturaprogrammer, der koster penge." +
								"\r\n\r\n" +
								"Programmet har de fleste funktioner, der forventes af et fakturaprogram, herunder tilbud, " +
								"valutaer, betalinger, påmindelser, kreditfakturering. Programmet indeholder flere meget nyttige funktioner som masse opdatering, " +
								"kraftfulde søgefunktioner, data eksport, opfølgning osv. Der er ingen begrænsninger på antallet af kunder, fakturaer mv." +
								"\r\n\r\n" +
								"Det er også meget mere end blot et faktura program, for eksempel du kan brug ansøgningen om sagsbehandling eller oprette andre typer af mailinger til dine kunder. " +
								"Du bestemmer, hvordan dine fakturaer og andre dokumenter vil se ud. Alle dokumenter kan derefter udskrives eller sendes direkte via e-mail til dine kunder." +
								"\r\n\r\n" +
								"Før du bruger programmet, skal du oprette en ny database til dine data, hvis du ikke har en database før. " +
								"Du kan også bruge den medfølgende øvelsesdatabase til at teste de forskellige funktioner. " +
								"Når du bruger træningsdatabasen, behøver du ikke være bange for at lave fejl. " +
								"Flere oplysninger findes på vores hjemmeside www.billing-software.example eller den tilhørende manual, der kan fås via hovedmenuen (Om->Manual).";

					message2 =	"Velkommen til EconExact!";
				}
				else if (selectedLanguage == "fi")
				{
					message1 =	"EconExact on ilmainen laskutusohjelma, jossa on enemmän ja enemmän kehittyneitä ominaisuuksia kuin monet muut laskutusohjelmat, jotka maksavat rahaa." +
								"\r\n\r\n" +
								"Ohjelmassa on useimmat laskutusohjelmasta odotetut ominaisuudet, kuten noteeraus, valuutat, maksut, muistutukset, luottolaskutus. Ohjelma sisältää useita erittäin hyödyllisiä ominaisuuksia, " +
								"kuten massapäivityksiä, tehokkaita hakutoimintoja, tietojen vientiä, seurantaa jne. Asiakkaita, laskuja jne. Ei rajoiteta." +
								"\r\n\r\n" +
								"Se on myös paljon muutakin kuin laskutusohjelma, esimerkiksi voit käyttää sovellusten tapausten hallintaa tai luoda muuntyyppisiä postituksia asiakkaillesi. " +
								"Hallitset laskujen ja muun asiakirjan suunnittelua. Kaikki asiakirjat voidaan tulostaa tai lähettää suoraan sähköpostitse asiakkaillesi." +
								"\r\n\r\n" +
								"Sinun on luotava uusi tietokanta, jos sinulla ei ole tietokantaa ennen ohjelman käyttämistä. Voit myös käyttää mukana olevaa harjoitustietokantaa testataksesi eri toimintoja. " +
								"Lisätietoa löytyy kotisivuiltamme www.billing-software.example tai sen mukana seuraavasta käsikirjasta, josta päävalikosta pääsee.";

					message2 =	"Tervetuloa EconExact!";
				}
				else
				{
					message1 =	"EconExact är ett gratis fakturaprogram med fler och mer avancerade funktioner " +
								"än många andra fakturaprogram som kostar pengar." +
								@"Programmet har de flesta funktioner som förväntas från ett fakturaprogram inklusive offert, valutor, inbetalningar, påminnelser, kreditfakturering. " +
								"I programmet finns flera mycket användbara funktioner såsom massuppdatering, kraftfulla sökfunktioner, export av data, uppföljning m.m. " +
								"Det finns inte några begränsningar i antal kunder, fakturor o.s.v." +
								"\r\n\r\n" +
								"Det är också mycket mer än bara ett fakturaprogram, du kan t.ex. använda programmet till ärendehantering eller skapa andra typer av utskick till dina kunder. " +
								"Du bestämmer själv hur dina fakturor och andra utskick ska se ut. Alla dokument kan sedan skrivas ut eller skickas direkt på e-post till dina kunder." +
								"\r\n\r\n" +
								"Innan programmet kan användas måste du skapa en ny databas för din data om du inte har en databas sedan tidigare. " +
								"Du kan också använda den medföljande Övningsdatabasen för att testa de olika funktionerna. " +
								"När du använder Övningsdatabasen behöver du inte vara rädd för att göra något fel. Mer information kan fås från vår hemsida www.billing-software.example eller den medföljande manualen som kan öppnas via huvudmenyn Om->Manual.";

					message2 =	"Välkommen till EconExact!";
				}

				// The "welcome" type string is what the Close handler checks to save the opt-out
				// and continue startup, so it must keep containing "welcome".
				DisplayMessageForm.SetForm(true, "", message2, message1, "welcome");
				MakeDialogFormVisible(DisplayMessageForm);
			}
		}

		/// <summary>
		/// Shared Close handler for every use of DisplayMessageForm. It tells the uses apart by a
		/// substring of the form's type string, checked in the order welcome, backup, update. A
		/// type that contains more than one of these words takes the first matching branch.
		/// </summary>
		private void DisplayMessageForm_buttonClose_Click(object sender, EventArgs e)
		{
			if (DisplayMessageForm.GetType().ToLower().Contains("welcome"))
			{
				// ShowAgain reports the dialog's option. When the user turned it off, writing
				// "false" makes the ME_WE.bin check in DisplayStartUpMessage skip the welcome on
				// later runs.
				if (!DisplayMessageForm.ShowAgain())
				{
					// Create a file indicating that the welcome window will not be shown at startup again
					SaveSimpleStringToFile("ME_WE.bin", "false");
				}

				DisplayMessageForm.CloseForm();
				
				// Startup was held back while the welcome was open and resumes here. This matches
				// the branch in DisplayStartUpMessage that skips the welcome.
				currentAction = Action.StartUp;
				Activateform();
			}
			else if (DisplayMessageForm.GetType().ToLower().Contains("backup"))
			{
				// Opting out stores a date far in the future in ME_BA.bin. DisplayBackupMessage
				// then finds the stored date newer than seven days ago and returns before it
				// queries the database.
				if (!DisplayMessageForm.ShowAgain())
				{
					// Create a file indicating the message will not be shown again
					SaveSimpleStringToFile("ME_BA.bin", "2111-01-01");
				}

				DisplayMessageForm.CloseForm();
			}
			else if (DisplayMessageForm.GetType().ToLower().Contains("update"))
			{
				if (!DisplayMessageForm.ShowAgain())
				{
					// For the update message, the opt-out is kept in the menu item's checked state
					// rather than in a file.
					ToolStripMenuItemUpdateRemind.Checked = false;
				}

				DisplayMessageForm.CloseForm();
			}
		}

		/// <summary>
		/// OK reads the same type string as the Close handler. A backup message runs the manual
		/// backup before the dialog closes. An update message closes the dialog first and then
		/// starts the update. Any other type just closes.
		/// </summary>
		private void DisplayMessageForm_buttonOK_Click(object sender, EventArgs e)
		{
			if (DisplayMessageForm.GetType().ToLower().Contains("backup"))
			{
				ManualBackupToFile();
			}

			DisplayMessageForm.CloseForm();

			// CloseForm has already run, so the dialog is gone by the time UpdateTeldeLioNow
			// starts.
			if (DisplayMessageForm.GetType().ToLower().Contains("update"))
			{
				UpdateTeldeLioNow();
			}
		}

		/// <summary>
		/// Shows a backup reminder at most about once a week, and only when neither the stored date
		/// nor the BackupLog table shows a recent backup. It returns silently at the first check
		/// that says no reminder is needed or that fails.
		/// </summary>
		private void DisplayBackupMessage()
		{
			bool MyBool = true;
			string message1;
			string message2;
			string message3;
			SqlConnection con = new SqlConnection();
			string sql;
			SqlCommand cmd;
			SqlDataReader reader;
			string sql2;
			SqlCommand cmd2;
			SqlDataReader reader2;
			string result;
			DateTime lastBackup;
			// After the first check, endDate holds the stored date. The message below uses it to
			// tell a first-time database from one that has gone a while without a backup.
			DateTime endDate = System.DateTime.Now;

			try
			{
				// If the text in ME_BA.bin can't be converted to a date, Convert throws and the
				// catch below returns without a reminder. Example: a stored date three days old is
				// later than now minus seven days, so the method returns. A date ten days old
				// moves on to the database checks.
				lastBackup = Convert.ToDateTime(LoadSimpleStringToFile("ME_BA.bin"));
				endDate = lastBackup;

				if (lastBackup > System.DateTime.Now.AddDays(-7))
				{
					return;
				}
			}
			catch (Exception)
			{
				return;
			}

			// One connection object serves both queries below. Each try opens it and its finally
			// closes it, including on the early returns.
			con = ConnectToDatabase(databaseConnection2);
			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;

				sql = "";
				// In the first query, any BackupLog row whose UserCreated is '#SERVER#' counts as
				// proof that backups exist. There is no date filter, so such a row skips the
				// reminder however old it is.
				sql = "SELECT BackupLogID FROM BackupLog WHERE UserCreated = '#SERVER#'";
				cmd.CommandText = string.Format(sql, Name);

				con.Open();

				reader2 = cmd.ExecuteReader();
				result = "";

				if (reader2.HasRows != true)
				{
					//no backups found
				}
				else
				{
					//backups has been made
					reader2.Read();
					// Returning inside the try still runs the finally, so the connection is closed
					// before the method leaves.
					return;
				}
			}
			catch (SqlException e)
			{
				// A database error is reported through SqlExceptionError and ends the method with
				// no reminder and without updating ME_BA.bin.
				SqlExceptionError(e);
				return;
			}
			finally
			{
				con.Close();
			}

			try
			{
				cmd2 = new SqlCommand();
				cmd2.Connection = con;
				cmd2.CommandType = CommandType.Text;

				sql2 = "";
				// In the second query, any BackupLog row created within the last seven days
				// suppresses the reminder. ConvertToSqlDate formats the cutoff into the SQL
				// literal.
				sql2 = "SELECT BackupLogID FROM BackupLog WHERE DateCreated > '" + ConvertToSqlDate(System.DateTime.Now.AddDays(-7)) + "'";
				cmd2.CommandText = string.Format(sql2, Name);

				con.Open();

				reader = cmd2.ExecuteReader();
				result = "";

				if (reader.HasRows != true)
				{
					//no backups found
				}
				else
				{
					//backups has been made
					reader.Read();
					return;
				}
			}
			catch (SqlException e)
			{
				SqlExceptionError(e);
				return;
			}
			finally
			{
				con.Close();
			}

			// A stored date before this fixed cutoff selects the first-use wording. A later date
			// selects the wording about not having backed up for a while.
			DateTime y2005 = new DateTime(2005, 1, 1);

			if (endDate < y2005)
			{
				if (selectedLanguage == "en")
				{
					message1 = "You do not appear to have backed up the database because it is the first time you use the application or this database.";
				}
				else if (selectedLanguage == "no")
				{
					message1 = "Du ser ikke ut til å ha sikkerhetskopiert databasen fordi det er første gang du bruker programmet eller denne databasen.";
				}
				else if (selectedLanguage == "de")
				{
					message1 = "Du ser ikke ud til at have sikkerhedskopieret databasen, fordi det er første gang du bruger programmet eller denne database.";
				}
				else if (selectedLanguage == "fi")
				{
					message1 = "Sinun ei näyttänyt varmuuskopioinut tietokantaa, koska se on ensimmäinen kerta, kun käytät sovellusta tai tätä tietokantaa.";
				}
				else
				{
					message1 = "Du verkar inte ha gjort någon backup av databasen eftersom det är första gången du använder programmet eller denna databas.";
				}
			}
			else
			{
				if (selectedLanguage == "en")
				{
					message1 = "It appears that you did not backup the database for a while.";
				}
				else if (selectedLanguage == "no")
				{
					message1 = "Det ser ut til at du ikke sikkerhetskopierte databasen for en stund.";
				}
				else if (selectedLanguage == "de")
				{
					message1 = "Det ser ud til, at du ikke har sikkerhedskopieret databasen i et stykke tid.";
				}
				else if (selectedLanguage == "fi")
				{
					message1 = "Näyttää siltä, ettet ole varmuuskopioinut tietokantaa jonkin aikaa.";
				}
				else
				{
					message1 = "Det ser ut som att du inte gjort en backup av databasen på ett tag.";
				}
			}

			// A local installation gets an OK button labelled with message3, which runs
			// ManualBackupToFile through the OK handler. Otherwise the button text is empty, and
			// the text points to the backup menu or the server computer instead.
			if (boolLocalServer == MyBool)
			{
				//this is a local installation

				if (selectedLanguage == "en")
				{
					message1 = message1 + " Backup should be done regularly to prevent data from being lost.\r\n\r\n" +
						"With regular backups, you can also return to a previous version of your database if you regret an action you've performed. " +
						"Therefore, it may be useful to make a new backup before billing many customers or other major changes to the database.\r\n\r\n" +
						"Press the \"Yes!\" button below to backup the database now.\r\n\r\n" +
						"More information about backup and the various backup features can be found in the accompanying manual, which can be accessed via the main menu (About->Manual).";
					message2 = "Do you want to perform a backup?";
					message3 = "Yes!";
				}
				else if (selectedLanguage == "no")
				{
					message1 = message1 + " Sikkerhetskopiering bør gjøres regelmessig for å forhindre at data går tapt.\r\n\r\n" +
						"Med vanlige sikkerhetskopier kan du også gå tilbake til en tidligere versjon av databasen hvis du angre på en handling du har tatt. " +
						"Derfor kan det være nyttig å lage en ny sikkerhetskopiering, for eksempel før du fakturerer mange kunder eller andre viktige endringer i databasen.\r\n\r\n" +
						"Trykk på knappen \"Ja Takk!\" nedenfor for å sikkerhetskopiere databasen nå.\r\n\r\n" +
						"Mer informasjon om sikkerhetskopiering og de forskjellige sikkerhetskopieringsfunksjonene finnes i den medfølgende håndboken, som du kan få tilgang til via hovedmenyen (Om->Håndbok).";
					message2 = "Vil du sikkerhetskopiere?";
					message3 = "Ja Takk!";
				}
				else if (selectedLanguage == "de")
				{
					message1 = message1 + " Sikkerhedskopiering skal udføres regelmæssigt for at forhindre, at data går tabt.\r\n\r\n" +
						"Med regelmæssige sikkerhedskopier kan du også vende tilbage til en tidligere version af din database, hvis du fortryder en handling, du har taget. " +
						"Derfor kan det være nyttigt at lave en ny sikkerhedskopi, fx før du fakturerer mange kunder eller andre vigtige ændringer i databasen.\r\n\r\n" +
						"Tryk på knappen \"Ja Takk!\" nedenfor for at sikkerhedskopiere databasen nu.\r\n\r\n" +
						"Flere oplysninger om backup og de forskellige sikkerhedskopieringsfunktioner findes i den medfølgende vejledning, som du kan få adgang til via hovedmenuen (Om->Manual).";
					message2 = "Vil du sikkerhedskopiere?";
					message3 = "Ja Takk!";
				}
				else if (selectedLanguage == "fi")
				{
					message1 = message1 + " Varmuuskopiointi on tehtävä säännöllisesti estääkseen tietojen menettämisen.\r\n\r\n" +
						"Säännöllisten varmuuskopioiden avulla voit palata tietokannan aiempaan versioon, jos pahoittelette suorittamasi toimintaa. " +
						"Siksi voi olla hyödyllistä tehdä uusi varmuuskopio ennen kuin laskutetaan monia asiakkaita tai muita merkittäviä muutoksia tietokantaan.\r\n\r\n" +
						"Paina alla olevaa painiketta \"Kyllä Kiitos!\" varmistaaksesi tietokannan varmuuskopioinnin nyt.\r\n\r\n" +
						"Lisätietoja varmuuskopioinnista ja erilaisista varmuuskopiointitoiminnoista löytyy mukana olevasta käsikirjasta, joka pääsee päävalikosta..";
					message2 = "Haluatko varmuuskopioida?";
					message3 = "Kyllä Kiitos!";
				}
				else
				{
					message1 = message1 + " Backup bör göras regelbundet för att undvika att data går förlorad.\r\n\r\n" +
						"Med regelbundna backuper kan du också gå tillbaka till en tidigare version av din databas om du skulle ångra en åtgärd du har utfört. " +
						"Det kan därför vara bra att göra en ny backup exempelvis innan fakturering av många kunder eller andra större ändringar i databasen.\r\n\r\n" + 
						"Tryck på knappen \"Ja Tack!\" nedanför om du vill göra en backup av databasen nu.\r\n\r\n" +
						"Mer information om backup och de olika funktionerna för att skapa backuper återfinns i den medföljande manualen som kan öppnas via huvudmenyn (Om->Manual).";
					message2 = "Vill du göra en backup?";
					message3 = "Ja Tack!";
				}

				// message3 is passed as the button text and message2 as the heading, in the same
				// argument order as the welcome call.
				DisplayMessageForm.SetForm(true, message3, message2, message1, "backup");
			}
			else
			{
				if (selectedLanguage == "en")
				{
					message1 = message1 + " Backup should be done regularly to prevent data from being lost.\r\n\r\n" +
						"With regular backups, you can also return to a previous version of your database if you regret an action you've performed. " +
						"Therefore, it may be useful to make a new backup before billing many customers or other major changes to the database.\r\n\r\n" +
						"If the program runs locally on your computer, you can backup using the Database->Backup menu item. " +
						"If the program is running over a network, backup should be done from the computer that acts as a server using EconExact Server.\r\n\r\n" +
						"More information about backup and the various backup features can be found in the accompanying manual, which can be accessed via the main menu (About->Manual).";
					message2 = "You should perform a backup!";
				}
				else if (selectedLanguage == "no")
				{
					message1 = message1 + " Sikkerhetskopiering bør gjøres regelmessig for å forhindre at data går tapt.\r\n\r\n" +
						"Med vanlige sikkerhetskopier kan du også gå tilbake til en tidligere versjon av databasen hvis du angre på en handling du har tatt. " +
						"Derfor kan det være nyttig å lage en ny sikkerhetskopiering, for eksempel før du fakturerer mange kunder eller andre viktige endringer i databasen.\r\n\r\n" +
						"Hvis programmet kjører lokalt på datamaskinen, kan du sikkerhetskopiere ved hjelp av menyen Database->Sikkerhetskopiering. " +
						"Hvis programmet kjører over et nettverk, bør backup gjøres fra datamaskinen som fungerer som en server via EconExact Server.\r\n\r\n" +
						"Mer informasjon om sikkerhetskopiering og de forskjellige sikkerhetskopieringsfunksjonene finnes i den medfølgende håndboken, som du kan få tilgang til via hovedmenyen (Om->Håndbok).";
					message2 = "Du bør utføre en sikkerhetskopi!";
				}
				else if (selectedLanguage == "de")
				{
					message1 = message1 + " Sikkerhedskopiering skal udføres regelmæssigt for at forhindre, at data går tabt.\r\n\r\n" +
						"Med regelmæssige sikkerhedskopier kan du også vende tilbage til en tidligere version af din database, hvis du fortryder en handling, du har taget. " +
						"Derfor kan det være nyttigt at lave en ny sikkerhedskopi, fx før du fakturerer mange kunder eller andre vigtige ændringer i databasen.\r\n\r\n" +
						"Hvis programmet kører lokalt på din computer, kan du sikkerhedskopiere ved hjælp af menuen Database->Sikkerhedskopiering. " +
						"Hvis programmet kører over et netværk, skal backup foretages fra den computer, der fungerer som en server via EconExact Server.\r\n\r\n" +
						"Flere oplysninger om backup og de forskellige sikkerhedskopieringsfunktioner findes i den medfølgende vejledning, som du kan få adgang til via hovedmenuen (Om->Manual).";
					message2 = "Du bør udføre en backup!";
				}
				else if (selectedLanguage == "fi")
				{
					message1 = message1 + " Varmuuskopiointi on tehtävä säännöllisesti estääkseen tietojen menettämisen.\r\n\r\n" +
						"Säännöllisten varmuuskopioiden avulla voit palata tietokannan aiempaan versioon, jos pahoittelette suorittamasi toimintaa. " +
						"Siksi voi olla hyödyllistä tehdä uusi varmuuskopio ennen kuin laskutetaan monia asiakkaita tai muita merkittäviä muutoksia tietokantaan.\r\n\r\n" +
						"Jos ohjelma toimii paikallisesti tietokoneessa, voit varmuuskopioida varmuuskopiointitoiminnon avulla päävalikossa. " +
						"Jos ohjelma toimii verkon välityksellä, varmuuskopiointi tulee tehdä palvelimella toimivasta tietokoneesta.\r\n\r\n" +
						"Lisätietoja varmuuskopioinnista ja erilaisista varmuuskopiointitoiminnoista löytyy mukana olevasta käsikirjasta, joka pääsee päävalikosta..";
					message2 = "Tee varmuuskopio!";
				}
				else
				{
					message1 = message1 + " Backup bör göras regelbundet för att undvika att data går förlorad.\r\n\r\n" +
						"Med regelbundna backuper kan du också gå tillbaka till en tidigare version av din databas om du skulle ångra en åtgärd du har utfört. " +
						"Det kan därför vara bra att göra en ny backup exempelvis innan fakturering av många kunder eller andra större ändringar i databasen.\r\n\r\n" +
						"Om programmet körs lokalt på datorn kan du göra en backup via menyvalet Databas->Backup. Om programmet körs över ett närverk bör backup göras från den dator som fungerar som server.\r\n\r\n" +
						"Mer information om backup och de olika funktionerna för att skapa backuper återfinns i den medföljande manualen som kan öppnas via huvudmenyn (Om->Manual).";
					message2 = "Du bör utföra en backup!";
				}

				// This uses the same "backup" type as the local branch, so the Close handler keeps
				// the opt-out for networked setups too.
				DisplayMessageForm.SetForm(true, "", message2, message1, "backup");
			}

			// Store the date when the backup message was shown
			SaveSimpleStringToFile("ME_BA.bin", System.DateTime.Now.ToShortDateString());

			// The current date was written to ME_BA.bin just above. As a result, the seven-day
			// check at the top suppresses the reminder for the next week even if the user makes no
			// backup.
			MakeDialogFormVisible(DisplayMessageForm);
		}

		/// <summary>
		/// Makes sure every known key is present in EEsettings.txt. A "key = default" row is
		/// appended for each missing key, in the order listed, and existing values are never
		/// changed here.
		/// </summary>
		private void CheckParametersInSettingsFile()
		{
			// The file is read only once, so rows appended by the calls below are not in this
			// array. Each key name must therefore appear only once in this list, or it would be
			// appended twice.
			string[] strArray = GetStringArrayFromFile(mainDirectory + "EEsettings.txt");

			CheckForValueInArray(strArray, "Browser", "http://billing-software.example/?page_id=163");
			CheckForValueInArray(strArray, "LoadCustomers", "true");
			CheckForValueInArray(strArray, "AdvancedEdit", "false");
			CheckForValueInArray(strArray, "ListAllAccounts", "false");
			CheckForValueInArray(strArray, "DatabaseSize", "default");
			CheckForValueInArray(strArray, "DatabaseFileGrowth", "default");
			CheckForValueInArray(strArray, "LogSize", "default");
			CheckForValueInArray(strArray, "LogFileGrowth", "default");
			CheckForValueInArray(strArray, "SetColors", "false");
			CheckForValueInArray(strArray, "FormBackColorA", "default");
			CheckForValueInArray(strArray, "FormBackColorR", "default");
			CheckForValueInArray(strArray, "FormBackColorG", "default");
			CheckForValueInArray(strArray, "FormBackColorB", "default");
			CheckForValueInArray(strArray, "TabPageBackColorA", "default");
			CheckForValueInArray(strArray, "TabPageBackColorR", "default");
			CheckForValueInArray(strArray, "TabPageBackColorG", "default");
			CheckForValueInArray(strArray, "TabPageBackColorB", "default");
			CheckForValueInArray(strArray, "MenuBackColorA", "default");
			CheckForValueInArray(strArray, "MenuBackColorR", "default");
			CheckForValueInArray(strArray, "MenuBackColorG", "default");
			CheckForValueInArray(strArray, "MenuBackColorB", "default");
			CheckForValueInArray(strArray, "FileEncoding", "1252");
			CheckForValueInArray(strArray, "StartSqlBrowser", "true");
			CheckForValueInArray(strArray, "DefaultCountry", "SE");
			// The default text for ListCountries is written into the file as it stands, so anyone
			// reading the settings file sees the example next to the key.
			CheckForValueInArray(strArray, "ListCountries", "ALL (Example: set the value to SE,FI for Sweden and Finland only)");
		}

		/// <summary>
		/// Returns false when a row already defines the parameter, and true when the parameter was
		/// missing and an append was attempted. Matching ignores letter case and the spaces around
		/// the key.
		/// </summary>
		bool CheckForValueInArray(string[] stringArray, string parameter, string value)
		{
			parameter = parameter.Trim();
			value = value.Trim();

			for (int i = 0; i < stringArray.Length; i++)
			{
				// Contains is only a quick filter. A line like "LogSizeMax = 1" contains "logsize"
				// but fails the exact check below, so keys with similar names don't hide each
				// other.
				if (stringArray[i].ToLower().Contains(parameter.ToLower()))
				{
					// The parameter exists in the file
					for (short c = 0; c < stringArray[i].Length; c++)
					{
						// Tries every '=' position and compares the trimmed text before it with
						// the key. Example: in "LogSize = 100" the '=' is at index 8, the text
						// before it trims to "logsize", and the key is found. A line with no '='
						// can never match.
						if (stringArray[i].Substring(c, 1) == "=" && stringArray[i].ToLower().Substring(0, c).Trim() == parameter.ToLower().Trim())
						{
							return false;
						}
					}
				}
			}
			// The parameter does not exist in the file - add it to the file
			AddRowToSettingsFile(parameter + " = " + value);

			return true;
		}

		/// <summary>
		/// Appends one row to EEsettings.txt. After a failed attempt it waits timeBetweenSaveLoad
		/// and tries again, up to maxSaveAttempts attempts in all. It returns false when every
		/// attempt throws, and when maxSaveAttempts is zero no attempt is made.
		/// </summary>
		bool AddRowToSettingsFile(string row)
		{
			// Function for adding a row to the settings file
			// Return true if a new row was added successfully
			FileStream oFileStream = null;
			byte attempt;
			// The row is written in the code page held by encodingCodePage. An unknown code page
			// throws here, before the retry loop starts.
			Encoding oEncoding = Encoding.GetEncoding(encodingCodePage);

			oFileStream = null;
			for (attempt = 0; attempt < maxSaveAttempts; attempt++)
			{
				// Write the line

				try
				{
					// FileMode.Append creates the file if it is missing and starts writing at its
					// end, so existing settings are kept.
					oFileStream = new FileStream(mainDirectory + "EEsettings.txt", FileMode.Append);
					StreamWriter oStreamWriter = new StreamWriter(oFileStream, oEncoding);
					// Writing a blank line first makes the new row start on its own line even when
					// the file's last line has no line break. As a result, every appended row
					// follows an empty line.
					oStreamWriter.WriteLine("");
					oStreamWriter.WriteLine(string.Concat(row));
					oStreamWriter.Close();
					oFileStream.Close();

					// The line was penned successfully
					return true;
				}
				catch (Exception)
				{
					// oFileStream is null when the FileStream constructor itself failed. The
					// nested catch swallows the exception that Close then throws, so the retry
					// loop can continue.
					try
					{
						oFileStream.Close();
					}
					catch (Exception)
					{
					}

					// Wait for a short while and try again
					Thread.Sleep(timeBetweenSaveLoad);
				}
			}

			// The row could not be written
			// Try to close the file in any case to make sure
			try
			{
				// This last close is only an attempt after every try has failed. Any error it
				// raises, including one from a null stream, is ignored.
				oFileStream.Close();
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Opens the customer import only when at least one active customer template exists.
		/// Otherwise it offers to create a template instead.
		/// </summary>
		private void toolStripMenuImportCustomer_Click(object sender, EventArgs e)
		{
			SqlConnection con = new SqlConnection();
			string message1;
			SqlCommand cmd;
			SqlDataReader reader;
			string CustomerTemplateID;

			con = ConnectToDatabase(databaseConnection2);

			// ProcessStart is paired with ProcessStop in both result branches, and each branch
			// calls ProcessStop before any dialog or form is shown.
			ProcessStart();
			try
			{
				cmd = new SqlCommand();
				cmd.Connection = con;
				cmd.CommandType = CommandType.Text;

				string sql = "";
				sql = "SELECT CustomerTemplateID FROM CustomerTemplate WHERE Active = 'True'";
				cmd.CommandText = string.Format(sql, Name);

				con.Open();

				reader = cmd.ExecuteReader();

				// With no active template, the user is asked. Yes opens the template form and No
				// just leaves; the import form is not opened either way.
				if (reader.HasRows != true)
				{
					ProcessStop();
					message1 = "";
					if (selectedLanguage == "en")
					{
						message1 = "There must be at least one customer template for importing customers." +
									"\r\n\r\n" +
									"Would you like to create a new customer template now?";
					}
					else if (selectedLanguage == "no")
					{
						message1 = "Det må være minst én kundemal for import av kunder." + "\r\n\r\n" + "Vil du opprette en ny kundemal nå?";
					}
					else if (selectedLanguage == "de")
					{
						message1 = "Der skal være mindst en kundeskabelon til import af kunder." + "\r\n\r\n" + "Vil du oprette en ny kundeskabelon nu?";
					}
					else if (selectedLanguage == "fi")
					{
						message1 = "Asiakkaan tuontia varten on oltava vähintään yksi asiakassimalli." + "\r\n\r\n" + "Haluatko luoda uuden asiakasmallin nyt?";
					}
					else
					{
						message1 = "Det måste finnas minst en kundmall för att importera kunder." + "\r\n\r\n" + "Vill du skapa en ny kundmall nu?";
					}

					DialogResult result = DialogResult.None;
					result = System.Windows.Forms.MessageBox.Show(this, message1, GetMessageTitle(message1), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
					if (result == DialogResult.Yes)
					{
						OpenCustomerTemplateForm();
					}
				}
				else
				{
					//customer template exists
					reader.Read();

					// Only the ID of the first active template returned is read.
					CustomerTemplateID = reader["CustomerTemplateID"].ToString();

					// The import kind is set on the shared ImportFromFileForm before the form is
					// shown. The three template import items below follow the same pattern with
					// other kind strings.
					currentAction = Action.ImportFromFile;
					ImportFromFileForm.importType = "Customer";
					ProcessStop();
					MakeFormVisible(ImportFromFileForm);
				}
			}
			catch (SqlException e2)
			{
				SqlExceptionError(e2);
			}
			finally
			{
				con.Close();
			}
		}

		/// <summary>
		/// Template imports have no database check beforehand and go straight to the import form
		/// with their kind string.
		/// </summary>
		private void toolStripMenuImportTemplateService_Click(object sender, EventArgs e)
		{
			currentAction = Action.ImportFromFile;
			ImportFromFileForm.importType = "TemplateService";
			MakeFormVisible(ImportFromFileForm);
		}

		private void toolStripMenuImportTemplateAgreement_Click(object sender, EventArgs e)
		{
			currentAction = Action.ImportFromFile;
			ImportFromFileForm.importType = "TemplateServiceAgreement";
			MakeFormVisible(ImportFromFileForm);
		}

		private void toolStripMenuImportTemplateFee_Click(object sender, EventArgs e)
		{
			currentAction = Action.ImportFromFile;
			ImportFromFileForm.importType = "TemplateFee";
			MakeFormVisible(ImportFromFileForm);
		}

		/// <summary>
		/// Each edit is validated in place first, and OrderAgreementTextBoxChanged runs afterwards
		/// on the validated text.
		/// </summary>
		private void textBoxOrderAgreementDaysBeforeBill_TextChanged(object sender, EventArgs e)
		{
			// Validate changes in a textbox
			ValidateTextBoxChange(textBoxOrderAgreementDaysBeforeBill);

			OrderAgreementTextBoxChanged();
		}

		/// <summary>
		/// When focus leaves, the text is replaced with GetIntFromString's result, with 999 and
		/// -999 passed alongside. Assigning Text raises TextChanged again when the value differs,
		/// so the change handler also sees the normalized text.
		/// </summary>
		private void textBoxOrderAgreementDaysBeforeBill_Leave(object sender, EventArgs e)
		{
			// Validate the final contents of a textbox
			textBoxOrderAgreementDaysBeforeBill.Text = GetIntFromString(textBoxOrderAgreementDaysBeforeBill.Text, true, 999, -999);
		}

		/// <summary>
		/// Both mouse clicks and key presses on the menu strip refresh which view menu items apply,
		/// so keyboard use of the menu gets the same update.
		/// </summary>
		private void menuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			ValidateCurrentViewMenuItems();
		}

		private void menuStrip_KeyDown(object sender, KeyEventArgs e)
		{
			ValidateCurrentViewMenuItems();
		}

		#endregion // methods
	}
}
