#pragma warning disable 1591

namespace Ekonomi
{
    using System;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// Visar adress till avsändaren av meddelanden från ett företag
    /// </summary>
    public partial class EmailCompanyAddress : Form
    {
        /// <summary>
        /// This is the container that owns the components which are not controls, created in
        /// InitializeComponent. It is null until that method runs, which is why DisposeComponents
        /// tests it first.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Egna variabler

        /// <summary>Indikerar om formen har öppnats (för att anpassa storlek osv enligt inställningar)</summary>
        private bool formOpen;

        #region Private inställningar

        /// <summary>Aktuell kolumn i listview i programmet</summary>
        private short currentColumn;

        /// <summary>Aktuell inställning för formens aktiveringsfunktion vid pågående laddning</summary>
        public bool boolLoadFinished;

        /// <summary>Inställning för valt språk</summary>
        public string selectedLanguage;

        /// <summary>Inställning för detta formulärs decimaltecken för andra nummerformat än belopp (Talade inställningar)</summary>
        public string strDecimal;

        /// <summary>Inställning för om programmets version skall släppas publikt (ej bocka i för ej officiella versioner som testversioner, betaversioner osv)</summary>
        private bool releaseVersion;

        /// <summary>Inställning för programmets namn från dll-filens namn</summary>
        private string thisProgramName;

        /// <summary>Inställning för programmets installerade version (från dll-filens versionsinformation)</summary>
        private string thisProgramVersion;

        /// <summary>Inställning för programmets installerade version (från dll-filens versionsinformation)</summary>
        private DateTime thisProgramVersionDate;

        /// <summary>Autoskalning för den horisontala storleken pga formens skalning inställd efter användarens DPI (init i programEE)</summary>
        public double autoScaleRatioX;

        /// <summary>Autoskalning för den horisontala storleken pga formens skalning inställd efter användarens DPI (init i programEE)</summary>
        public double autoScaleRatioY;

        /// <summary>Inställning för formens ändrade horisontnella storlek pga skalning för att anpassa formens innehåll (init i programEE)</summary>
        public double autoScaleExtraX;

        /// <summary>Inställning för formens ändrade vertikala storlek pga skalning för att anpassa formens innehåll (init i programEE)</summary>
        public double autoScaleExtraY;

        /// <summary>Inställning för teckenfärg i guiComboBoxCompany för kund/ leverantör som finns sparad i databasen</summary>
        public Color colorSavedText;

        /// <summary>Inställning för teckenfärg i guiComboBoxCompany för kund/ leverantör som har ändrats och ej är sparad i databasen</summary>
        public Color colorChangedText;

        /// <summary>Inställning för teckenfärg i guiComboBoxCompany för kund/ leverantör som innehåller information som gör att kund/leverantör inte har kunnat sparas i databasen</summary>
        public Color colorInvalidText;

        /// <summary>Inställning för det antal gånger ett försök att ansluta till databasen har gjorts</summary>
        public short connectionAttempt;

        /// <summary>Max antal gånger ett försök att ansluta till databasen görs</summary>
        public short maxConnectionAttempt;

        /// <summary>Inställning för ett tidsintervall som villkorar att laddning/ sparning inte startas innan efter en viss tid</summary>
        private readonly Timer timerWait = new Timer();

        /// <summary>Slumptalsgenerator som alltid finns i programmet (videarebefordras till programsidorna)</summary>
        public readonly Random randNum;

        /// <summary>Inställning för programmets licenstyp (Enanvändartyp, Flerpertundertyp med fast antal licenser, Flerpertyp med flytande antal licenser)</summary>
        public short licenseType;

        /// <summary>Inställning för serverdatabasens tilldelade nyckel för identifiering med klientens nyckel i EE.exe</summary>
        private string serverKey;

        /// <summary>Inställning för serverdatabasens tilldelade namngivna pipe för identifiering med klientens nyckel i EE.exe</summary>
        private string serverPipe;

        /// <summary>Inställning för databasanslutningen med för programmets namn</summary>
        private string userDefinedServerKey;

        /// <summary>Inställning för senast använda SQL-fråga i historiken</summary>
        private string strHistorySqlQuery;

        #endregion

        #region Variabler som har med sökvägar att göra

        /// <summary>Starten av alla använda sökvägar för programkomponenter, databaser mm. Sträng som innehåller det fullständiga sökvägsnamnet för katalogen där programmets filer finns installerade (anpassad för dynamisk/ statisk länkning)</summary>
        public string mainDirectory;

        /// <summary>Sökväg till det lokala formatet-katalog (dataBaseFormatDirectory)</summary>
        private string formDirectory;

        /// <summary>Sökväg till det lokala temp-katalog (dataBaseTempDirectory)</summary>
        private string tempDirectory;

        /// <summary>Sökväg till serverdatabasen (programActive.accdb)</summary>
        private string serverDirectory;

        /// <summary>Sökväg till Bin-katalog (dataBaseBinDirectory)</summary>
        private string binDirectory;

        /// <summary>Sökväg till Resources-katalog (dataBaseResourcesDirectory)</summary>
        private string resourcesDirectory;

        /// <summary>Sökväg till Exe-katalog (dataBaseExeDirectory)</summary>
        private string exeDirectory;

        /// <summary>Sökväg till Databas-katalog (dataBaseGeneralDirectory)</summary>
        private string databaseDirectory;

        /// <summary>Sökväg till katalog med serverdatabasens säkerhetskopior</summary>
        private string backupDirectory;

        /// <summary>Sökväg till fakturatjänstens HTML kodade filsida i Resurser-katalogen</summary>
        private string templateDirectory;

        /// <summary>Sökväg till fakturatjänstens HTML-katalog med kodade sidor för leverans över Internet</summary>
        private string webDirectory;

        #endregion

        #region Variabler som har med inställningar för laddning/sparning mot databasen att göra

        /// <summary>Inställning för max antal försök att ladda serverdata från internt minne upprepas</summary>
        private short maxLoadAttempts;

        /// <summary>Inställning för max antal försök att spara serverdata mot internt minne upprepas</summary>
        private short maxSaveAttempts;

        /// <summary>Inställning villkor att pågående sparning eller laddning mot internt minne avslutas (i ms)</summary>
        private short timeBetweenSaveLoad;

        /// <summary>Inställning för databasanslutningen (lokal eller nätverksdatabas)</summary>
        private bool boolLocalServer;

        /// <summary>Inställning för aktuellt anslutningsnamn oavsett om det lokala eller nätverksdatabasen (OLE-anslutning)</summary>
        private string currentServer;

        /// <summary>Inställning för aktuellt anslutningsnamn oavsett om det lokala eller nätverksdatabasen (OLE-anslutning)</summary>
        private string currentConnectionName;

        /// <summary>Inställning för namnet i aktuell serveranslutning som har full kontroll över databasen</summary>
        private string currentUserName;

        /// <summary>Inställning för lösenordet i aktuell serveranslutning som har full kontroll över databasen</summary>
        private string currentUserPassword;

        /// <summary>Inställning förväntad tid (sek) från initiering server till leverans av databasen klient. Om Timeout sker kastas undantaget "TimeoutException"</summary>
        private short serverTimeOut;

        /// <summary>Inställning för TCP-Ip TcpCleint (clientTCP) har valts till datakällan</summary>
        private bool boolTcpClient;

        /// <summary>Inställning för IP-adressen på på i nätverksuttaget (se net file ipconfig /all)</summary>
        private string currentTcpIPAdress;

        /// <summary>Inställning för porten på i nätverksuttaget (sätts normalt till noll)</summary>
        private int currentTcpPort;

        /// <summary>Inställning per server försök forward-lookup i DNS-klienten förväntad tid (sek) från initiering server till leverans av identifierings-IP och port</summary>
        private short serverTimeOutTcp;

        /// <summary>Inställning för antal serveranslutningsförsök (DNS forward-lookup)</summary>
        private short serverAttemptsTcp;

        /// <summary>Inställning för tiden som TimeOut inkrementeras per server försök forward-lookup i DNS-klienten</summary>
        private int serverTimeOutTcpIncrement;

        #endregion

        #region Variabler som har med inloggad klient att göra

        /// <summary>Inställning för lokal dator IP-adress (satt i EEm.serverCommunication.Connect())</summary>
        private string localIpAddress;

        /// <summary>Inställning för lokal dator Namn (satt i EEm.serverCommunication.Connect())</summary>
        private string localMachineName;

        /// <summary>Inställning för lokal dators användare som loggade in (satt i EEm.serverCommunication.Connect())</summary>
        private string localUserName;

        #endregion

        /// <summary>Inställning för kulturen som används i SQL-frågor</summary>
        private System.Globalization.CultureInfo cultureSql;

        /// <summary>Inställning för Common Array med värden laddade från internt minne vid senaste hämtning (först i programEE.sessionLoad())</summary>
        private MainDatabaseTables[] mainDatabaseTable;

        /// <summary>Inställning för DB: DocumentSize (första sorterar på namn) (laddas vid programEE.sessionLoad())</summary>
        private DocumentSize[] documentSize;

        /// <summary>Inställning för program-, dokumentmarginal och papper (laddas vid programEE.sessionLoad())</summary>
        private float floatPixelPerCm;

        /// <summary>Inställning för DB: Users (första sorterar på namn) (laddas vid programEE.sessionLoad())</summary>
        private Users[] user;

        /// <summary>Inställning för DB: Users (första sorterar på nummer) (laddas vid programEE.sessionLoad())</summary>
        private Users2[] user2;

        /// <summary>Inställning för loggad in i programmet </summary>
        private Users2 loggedInUser;

        /// <summary>Inställning för DB: Terms (första sorterar på nummer) (laddas vid programEE.sessionLoad())</summary>
        private Terms[] term;

        /// <summary>Inställning för DB: Units (första sorterar på namn) (laddas vid programEE.sessionLoad())</summary>
        private Units[] unit;

        /// <summary>Inställning för DB: Currencies (första sorterar på nummer) (laddas vid programEE.sessionLoad())</summary>
        public Currencies[] currency;

        /// <summary>Inställning för DB: Vats (första sorterar på nummer) (laddas vid programEE.sessionLoad())</summary>
        private Vats[] vat;

        /// <summary>Inställning för DB: PriceGroup (första sorterar på nummer) (laddas vid programEE.sessionLoad())</summary>
        private PriceGroup[] priceGroup;

        /// <summary>Inställning för DB: DatabaseConnections (första sorterar på namn) (laddas vid programEE.sessionLoad())</summary>
        private DatabaseConnections[] databaseConnection;

        /// <summary>Inställning för aktuell anslutning i databasrutin (default first i databaseConnection)</summary>
        private DatabaseConnections databaseConnection2;

        /// <summary>Inställning för DB: Countries (första sorterar på nummer) (laddas vid programEE.sessionLoad())</summary>
        private Countries[] country;

        /// <summary>Inställning för DB: Backups (första sorterar på namn) (laddas vid programEE.sessionLoad())</summary>
        private Backups[] backup;

        /// <summary>Inställning för DB: Titles (första sorterar på namn) (laddas vid programEE.sessionLoad())</summary>
        private Titles[] title;

        /// <summary>Inställning för DB: StandardDiscounts (första sorterar på Ranking) (laddas vid programEE.sessionLoad())</summary>
        private StandardDiscounts[] standardDiscount;

        /// <summary>
        /// These flags are kept with the other session settings and have no effect on the controls
        /// built in this file.
        /// </summary>
        private bool boolMessageValidate;
        private bool boolMessageDelete;
        private bool boolMessageHelp;

        /// <summary> Inställning för max antal returnerade resultat i sökrutiner ordrar faktura</summary>
        private short searchMaxResults;

        /// <summary>Inställning för minsta tillåtna ordernummer som skapas</summary>
        private long minimumOrderNumber;

        /// <summary>Inställning för ordernummerräknaren separat för offert och avtal</summary>
        private bool separateOrderNumber;

        /// <summary>Inställning för hur mycket räknaren ökar efter varje ordernummerskapande</summary>
        private int increamentOrderNumber;

        /// <summary>Inställning för minsta tillåtna ärendenummer som skapas</summary>
        private long minimumTicketNumber;

        /// <summary>Inställning för hur mycket räknaren ökar efter varje ärendenummerskapande</summary>
        private int increamentTicketNumber;

        /// <summary>Inställning för minsta tillåtna avtalsnummer som skapas</summary>
        private long minimumAgreementNumber;

        /// <summary>Inställning för hur mycket räknaren ökar efter varje avtalsnummerskapande</summary>
        private int increamentAgreementNumber;

        /// <summary>Inställning för minsta tillåtna kundnummer som skapas</summary>
        private long minimumCustomerNumber;

        /// <summary>Inställning för hur mycket räknaren ökar efter varje kundnummerskapande</summary>
        private int increamentCustomerNumber;

        /// <summary>Inställning för att generera kundnumret automatiskt då nr fältet anges med ?</summary>
        private bool generateCustomerNumber;

        /// <summary>Inställning för minsta tillåtna avgiftsnummer som skapas</summary>
        private long minimumFeeNumber;

        /// <summary>Inställning för hur mycket räknaren ökar efter varje avgiftsnummerskapande</summary>
        private int increamentFeeNumber;

        /// <summary>Inställning för användning av programmets alla fil-inställningar</summary>
        private bool useAdvancedFileSettings;

        /// <summary>Inställning för aktuellt namn på filen med programinställningarna oberoende den avancerade inställningen</summary>
        private string fileNameFileSettings;

        /// <summary>Inställning för aktuellt namn på filen med programanvändarens inloggningsuppgifter oberoende den avancerade inställningen</summary>
        private string fileNameFileUsers;

        /// <summary>Inställning för programanvändarens inloggningsuppgifters krav på lösenordets säkerhet</summary>
        private short currentPasswordSecurity;

        /// <summary>Inställning för minsta tillåtna fakturanummer som skapas</summary>
        private long minimumBillNumber;

        /// <summary>Inställning för hur mycket räknaren ökar efter varje fakturanummerskapande</summary>
        private int increamentBillNumber;

        /// <summary>Inställning för minsta tillåtna kreditfakturanummer som skapas</summary>
        private long minimumCreditBillNumber;

        /// <summary>Inställning för hur mycket räknaren ökar efter varje kreditfakturanummerskapande</summary>
        private int increamentCreditBillNumber;

        /// <summary>Inställning för användning av OCR-nummer på Bankgirot</summary>
        private bool ocrUse;

        /// <summary>Inställning för OCR-nummer med kundnummer</summary>
        private bool ocrCustomerNumber;

        /// <summary>Inställning för OCR-nummer med fakturanummer</summary>
        private bool ocrBillNumber;

        /// <summary>Inställning för OCR-nummer med organisationsnummer</summary>
        private bool ocrOrganisationNumber;

        /// <summary>Inställning för OCR-nummers sifferordning med kundnummer</summary>
        private short ocrCustomerNumberOrder;

        /// <summary>Inställning för OCR-nummers sifferordning med fakturanummer</summary>
        private short ocrBillNumberOrder;

        /// <summary>Inställning för OCR-nummers sifferordning med organisationsnummer</summary>
        private short ocrOrganisationNumberOrder;

        /// <summary>Inställning för maximal längd av OCR-nummer med sifferkontroll</summary>
        private short maximumOcrNumber;

        /// <summary>Inställning för minimal längd av OCR-nummer med sifferkontroll som om underskrids ska fyllas ut med siffran i fillOcrNumber</summary>
        private short minimumOcrNumber;

        /// <summary>Inställning för med vilken nollsiffra OCR-nummer med sifferkontroll ska fyllas ut med om minimumOcrNumber underskrids</summary>
        private string fillOcrNumber;

        /// <summary>
        /// The reminder settings are kept here only as part of the session's settings.
        /// </summary>
        private short maxBillRemind;
        private short feeBillRemind;
        private bool maxOneBillRemind;

        /// <summary>Inställning avgiftskontroll för om återfakturering av lagerartiklar skall göras</summary>
        private bool boolRebillRees;

        /// <summary>Inställning avgiftskontroll för om beskrivning skall uppdateras med upprepat avgiftsnummer eller omvänt</summary>
        private bool boolUpdateFeeDescription;

        /// <summary>Inställning avgiftskontroll för hur beskrivning skall uppdateras med upprepat avgiftsnummer</summary>
        private string strUpdateFeeDescription;

        /// <summary>Inställning för antal decimaler i programmets belopp i Krona valuta och radantal (min 2 max 4)</summary>
        private short intDecimals;

        /// <summary>Inställning för autosparning av fil vid utskrift av dokument</summary>
        private bool saveFileAuto;

        /// <summary>Inställning för dpi-upplösning av sparad fil vid utskrift av dokument</summary>
        private short saveFileResolution;

        /// <summary>Inställning för färgbit-upplösning av sparad fil vid utskrift av dokument</summary>
        private short saveFileBit;

        /// <summary>Inställning för sparformat av fil vid utskrift av dokument</summary>
        private string saveFileFormat;

        /// <summary>Inställning för transparent bakgrund hos fil vid utskrift av dokument</summary>
        private bool saveFileTransparent;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av faktura</summary>
        private string saveFileNameBill;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av betalningspåminnelse</summary>
        private string saveFileNameBillRemind;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av kreditfaktura</summary>
        private string saveFileNameCreditBill;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av kunddokument</summary>
        private string saveFileNameDocumentCustomer;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av avtalsdokument</summary>
        private string saveFileNameDocumentAgreement;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av makuleringsdokument</summary>
        private string saveFileNameDocumentCancel;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av offert</summary>
        private string saveFileNameOffer;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av faktura</summary>
        private string saveFilePathBill;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av betalningspåminnelse</summary>
        private string saveFilePathBillRemind;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av kreditfaktura</summary>
        private string saveFilePathCreditBill;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av kunddokument</summary>
        private string saveFilePathDocumentCustomer;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av avtalsdokument</summary>
        private string saveFilePathDocumentAgreement;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av makuleringsdokument</summary>
        private string saveFilePathDocumentCancel;

        /// <summary>Inställning för filnamn med sökvägen vid automatisk sparad fil och utskrift av offert</summary>
        private string saveFilePathOffer;

        /// <summary>Inställning med datum då fakturan skrevs ut som ska bifogas på den sparade filen av fakturan</summary>
        private bool saveFileBillPrintDate;

        /// <summary>Inställning med datum då betalningspåminnelsen skrevs ut som ska bifogas på den sparade filen av betalningspåminnelsen</summary>
        private bool saveFileBillRemindPrintDate;

        /// <summary>Inställning med datum då kreditfakturan skrevs ut som ska bifogas på den sparade filen av kreditfakturan</summary>
        private bool saveFileCreditBillPrintDate;

        /// <summary>Inställning med datum då kunddokumentet skrevs ut som ska bifogas på den sparade filen av kunddokumentet</summary>
        private bool saveFileDocumentCustomerPrintDate;

        /// <summary>Inställning med datum då avtalsdokumentet skrevs ut som ska bifogas på den sparade filen av avtalsdokumentet</summary>
        private bool saveFileDocumentAgreementPrintDate;

        /// <summary>Inställning med datum då makuleringsdokumentet skrevs ut som ska bifogas på den sparade filen av makuleringsdokumentet</summary>
        private bool saveFileDocumentCancelPrintDate;

        /// <summary>Inställning med datum då offerten skrevs ut som ska bifogas på den sparade filen av offerten</summary>
        private bool saveFileOfferPrintDate;

        /// <summary>Inställning med fakturadatumet som ska bifogas på den sparade filen av fakturan</summary>
        private bool saveFileBillDocumentDate;

        /// <summary>Inställning med betalningspåminnelsedatumet som ska bifogas på den sparade filen av betalningspåminnelsen</summary>
        private bool saveFileBillRemindDocumentDate;

        /// <summary>Inställning med kreditfakturadatumet som ska bifogas på den sparade filen av kreditfakturan</summary>
        private bool saveFileCreditBillDocumentDate;

        /// <summary>Inställning med kunddokumentdatumet som ska bifogas på den sparade filen av kunddokumentet</summary>
        private bool saveFileDocumentCustomerDocumentDate;

        /// <summary>Inställning med avtalsdokumentsdatumet som ska bifogas på den sparade filen av kunddokumentet</summary>
        private bool saveFileDocumentAgreementDocumentDate;

        /// <summary>Inställning med makuleringsdokumentsdatumet som ska bifogas på den sparade filen av makuleringsdokumentet</summary>
        private bool saveFileDocumentCancelDocumentDate;

        /// <summary>Inställning med offertens datum som ska för påkomma på den sparade filen av offerten</summary>
        private bool saveFileOfferDocumentDate;

        /// <summary>Inställning för titel med lagstadgad information i PDF-filen</summary>
        private string pdfTitle;

        /// <summary>Inställning för författare med lagstadgad information i PDF-filen</summary>
        private string pdfAuthor;

        /// <summary>Inställning för ämne med lagstadgad information i PDF-filen</summary>
        private string pdfSubject;

        /// <summary>Inställning för nyckelord med lagstadgad information i PDF-filen</summary>
        private string pdfKeywords;

        /// <summary>Inställning om säkerhetskod skall skapas med fakturautskrift</summary>
        private bool pdfSecurityBill;

        /// <summary>Inställning om säkerhetskod skall skapas med påminnelseutskrift</summary>
        private bool pdfSecurityBillRemind;

        /// <summary>Inställning om säkerhetskod skall skapas med kreditfakturautskrift</summary>
        private bool pdfSecurityCreditBill;

        /// <summary>Inställning om säkerhetskod skall skapas med kunddokumentutskrift</summary>
        private bool pdfSecurityDocumentCustomer;

        /// <summary>Inställning om säkerhetskod skall skapas med makuleringsdokumentutskrift</summary>
        private bool pdfSecurityDocumentCancel;

        /// <summary>Inställning om säkerhetskod skall skapas med avtalsdokumentutskrift</summary>
        private bool pdfSecurityDocumentAgreement;

        /// <summary>Inställning för lösenord med säkerhetsfunktioner i PDF-filen som ska skyddas med kod</summary>
        private string pdfUserPassword;

        /// <summary>Inställning för lösenord med säkerhetsfunktioner i PDF-filen som ska anses som ägare</summary>
        private string pdfOwnerPassword;

        /// <summary>Inställning om 128 eller 40 bitssäkerhetskod används</summary>
        private bool pdfEncrypted40Bit;

        /// <summary>Inställning om datorerna måste ha möjlighet att ha tillgång till innehåll med ytterligare behov i PDF-filen som ska fokuseras för synskadade genom att aktivera information </summary>
        private bool pdfPermitAccessibilityExtractContent;

        /// <summary>Inställning om användare får lägga till kommentarer och markera i PDF-filen</summary>
        private bool pdfPermitAnnotations;

        /// <summary>Inställning om utformningen av innehållet i PDF-filen får ändras</summary>
        private bool pdfPermitAssembleDocument;

        /// <summary>Inställning om användare får kopiera text och bilder i PDF-filen</summary>
        private bool pdfPermitExtractContent;

        /// <summary>Inställning om användare får fylla i formulär i PDF-filen</summary>
        private bool pdfPermitFormsFill;

        /// <summary>Inställning om användare får välja alternativet full kvalitet vid utskrift i PDF-filen</summary>
        private bool pdfPermitFullQualityPrint;

        /// <summary>Inställning om användare tillåts ändra innehåll i PDF-filen</summary>
        private bool pdfPermitModifyDocument;

        /// <summary>Inställning om dokumentet kan skrivas ut i PDF-filen</summary>
        private bool pdfPermitPrint;

        /// <summary>Optimera prestanda genom att inte hela tiden fylla i vissa kolumners informationsfält standard är sant</summary>
        private bool boolOptimizePerformance;

        /// <summary>Maximalt antal visa värden i combobox av granska automatisk av resultat</summary>
        private short maxDropDown;

        #region Program

        /// <summary>
        /// This is a program setting that is carried in the session.
        /// </summary>
        private bool fillCustomerComboBoxes;

        #endregion

        /// <summary>
        /// These flags for inserting documents and for search behaviour are session settings. They
        /// have no effect on the controls built in this file.
        /// </summary>
        private bool boolInsertDocumentAgreement;

        private bool boolInsertDocumentAgreementAsk;

        private bool boolInsertDocumentCancel;

        private bool boolInsertDocumentCancelAsk;

        private bool boolAdvancedSearchAuto;

        private bool boolAdvancedSearchOpen;

        private bool boolUnmarkNewAuto;

        private bool boolUnmarkNewDays;

        /// <summary>
        /// This is the count paired with boolUnmarkNewDays.
        /// </summary>
        private short intUnmarkNewDays;

        private bool boolIncludeAllSubstrings;

        /// <summary>Inställning för även söka i sökresultat</summary>
        public int customerSearchHistory;

        /// <summary>Inställning för sökningens resultatordning</summary>
        private string sqlOrderResults;

        /// <summary>inställning för e-posthantering i SmtpServer (server)</summary>
        private string emailSmptServer;

        /// <summary>inställning för e-posthantering i SmtpServer (port i den lokala datorn)</summary>
        private string emailPort;

        /// <summary>inställning för e-posthantering i SmtpServer (antal sekunders timeout i den lokala datorn)</summary>
        private short emailTimeOut;

        /// <summary>inställning för e-posthantering i SmtpServer (PickupDirectoryLocation i den lokala datorn)</summary>
        private string emailPickupDirectoryLocation;

        /// <summary>inställning för e-posthantering i SmtpServer (UsePickupDirectoryLocation i den lokala datorn)</summary>
        private bool emailSpecifiedPickupDirectory;

        /// <summary>inställning för e-posthantering i SmtpServer (filnamn till loggningen)</summary>
        private string emailFileName;

        /// <summary>inställning för e-posthantering i SmtpServer (Sekunder för smtpClient som väntar)</summary>
        private short emailWait;

        /// <summary>inställning för e-posthantering i SmtpServer (Max antal sekunder innan ett mail sänds)</summary>
        private short emailMax;

        /// <summary>inställning för e-posthantering i SmtpServer (Förhindra pågående mail sänds innan annat skickas)</summary>
        private bool emailPreventSleepMode;

        /// <summary>inställning för e-posthantering i SmtpServer (Aktuell mailanvändare för att logga in)</summary>
        private string emailUsername;

        /// <summary>inställning för e-posthantering i SmtpServer (Aktuellt lösenord för mailanvändaren)</summary>
        private string emailPassword;

        /// <summary>inställning för e-posthantering i SmtpServer (Anslutning till servern med SSL-säkerhet)</summary>
        private bool emailSsl;

        /// <summary>Aktuell kulturkomponent används av fakturtjänsten för databehållning information (satt i checkCustomerNumber())</summary>
        private string cultureName;

        /// <summary>Aktuell teckenuppsättning i programmet med tilldelning i fakturakundregistret samt fillCombobox() med förval CP1252 </summary>
        public int encodingCodePage;

        /// <summary>Sätt till kommunicera med databasen att granska endast först N uppdaterad kund och multipel kund/leverantörsinformation med ifyllningen alla laddningar med default 5</summary>
        public int intUpdateCurrentListMax;

        /// <summary>Inställning för alla anteckningar som sparas till fil (0:ingen skapas, 1:om textversionen saknas återskapas med data, 2:skapa varje gång)</summary>
        public int noteFileOption;

        /// <summary>En katalog att spara filer till med slutsnedstreck</summary>
        public string noteFileFolder;

        /// <summary>Inställning för alla kunder som sparas till fil (0:ingen skapas, 1:om textversionen saknas återskapas med data, 2:skapa varje gång)</summary>
        public int customerFileOption;

        /// <summary>En katalog att spara filer till med slutsnedstreck</summary>
        public string customerFileFolder;

        /// <summary>Inställning för aktuellt namn (med eventuell sökvägskatalog) för programmets utskriftsfiler med textdokument</summary>
        public string saveFileNameTextDocument;

        /// <summary>Inställning för aktuell sökvägskatalog för programmets utskriftsfiler med textdokument</summary>
        public string saveFilePathTextDocument;

        /// <summary>Inställning med utskriftsdatum som ska för påkomma på den sparade filen med textdokument</summary>
        public bool saveFileDateTextDocument;

        /// <summary>
        /// These customer address settings are carried in the session.
        /// </summary>
        public bool customerAddCities;

        public bool customerAddCitiesCapital;

        public bool customerSuggestCity;

        public bool customerSuggestCountry;

        /// <summary>Lokal text för post på blankettutskrift av kundnamn</summary>
        private string strStandard_CustomerName;

        /// <summary>Lokal text för post på blankettutskrift av kundnummer</summary>
        private string strStandard_CustomerNumber;

        /// <summary>Lokal text för post på blankettutskrift av organisationsnummer</summary>
        private string strStandard_OrgNr;

        /// <summary>Lokal text för post på blankettutskrift av order</summary>
        private string strStandard_Order;

        /// <summary>Lokal text för post på blankettutskrift av orderAvtal</summary>
        private string strStandard_OrderAgreement;

        /// <summary>Lokal text för post på blankettutskrift av orderTjänst</summary>
        private string strStandard_OrderService;

        /// <summary>Lokal text för post på blankettutskrift av orderAvgift</summary>
        private string strStandard_OrderFee;

        /// <summary>Lokal text för post på blankettutskrift av faktura</summary>
        private string strStandard_Bill;

        /// <summary>Lokal text för post på blankettutskrift av betalningspåminnelse</summary>
        private string strStandard_BillRemind;

        /// <summary>Lokal text för post på blankettutskrift av kreditfaktura</summary>
        private string strStandard_CreditBill;

        /// <summary>Lokal text för post på blankettutskrift av betalning</summary>
        private string strStandard_Payment;

        /// <summary>Lokal text för filtyp OCR-fil</summary>
        private string strStandard_OCRfile;

        /// <summary>Lokal text för filtyp Kundregister-fil</summary>
        private string strStandard_Customer;

        /// <summary>Lokal text för val av alla poster utan filtrering av text (standard makulering på och datum val)</summary>
        private string strStandard_All;

        /// <summary>Lokal text för svar ja</summary>
        private string strStandard_Yes;

        /// <summary>Lokal text för svar nej</summary>
        private string strStandard_No;

        /// <summary>Lokal text för filtyp av okänt format</summary>
        private string strStandard_UnknownFormat;

        /// <summary>Lokal text define Meddelande title rutin i besök</summary>
        private string strStandard_Message;

        /// <summary>Lokal text define Felmeddelande title rutin i besök</summary>
        private string strStandard_ErrorMessage;

        /// <summary>Lokal text define Frågemeddelande title rutin i besök</summary>
        private string strStandard_QuestionMessage;

        /// <summary>Lokal text på meddelanden som börjar med att sökningen ej gav något resultat</summary>
        private string strStandard_CouldNotFindAny;

        /// <summary>Lokal text på meddelanden som slutar med endast de som matchade det inlagda sökkriteriat</summary>
        private string strStandard_ThatMatchesCriteria;

        /// <summary>
        /// These are localized texts used in the plural, and they are held with the other
        /// strStandard_ values.
        /// </summary>
        private string strStandard_Bills;

        private string strStandard_BillReminds;

        private string strStandard_CreditBills;

        /// <summary>Lokal text define dokument i besök</summary>
        private string strStandard_Document;

        /// <summary>Lokal text define dokument MULTIPLE PRODUCT i besök</summary>
        private string strStandard_Documents;

        /// <summary>Lokal text define dokument CUSTOMER i besök</summary>
        private string strStandard_DocumentCustomer;

        /// <summary>Lokal text define dokument CUSTOMER MULTIPLE PRODUCT i besök (hämtas från utökade egenskaper på dokumentets forms namn)</summary>
        private string strStandard_DocumentsCustomer;

        /// <summary>Lokal text define dokument AGREEMENT i besök</summary>
        private string strStandard_DocumentAgreement;

        /// <summary>Lokal text define dokument AGREEMENT MULTIPLE PRODUCT i besök</summary>
        private string strStandard_DocumentsAgreement;

        /// <summary>Lokal text define dokument CANCEL i besök</summary>
        private string strStandard_DocumentCancel;

        /// <summary>Lokal text define dokument CANCEL MULTIPLE PRODUCT i besök (hämtas från utökade egenskaper på dokumentets forms namn)</summary>
        private string strStandard_DocumentsCancel;

        /// <summary>Lokal text define OFFER i besök</summary>
        private string strStandard_Offer;

        /// <summary>Lokal text define OFFER MULTIPLE PRODUCT i besök</summary>
        private string strStandard_Offers;

        /// <summary>Lokal text define dokument TEMPLATE i besök </summary>
        private string strStandard_Template;

        /// <summary>Lokal text define dokument TEMPLATE avseende Service logg i besök</summary>
        private string strStandard_TemplateService;

        /// <summary>Lokal text define dokument TEMPLATE avseende avtal i besök</summary>
        private string strStandard_TemplateAgreement;

        /// <summary>Lokal text define dokument TEMPLATE avseende avgift i besök</summary>
        private string strStandard_TemplateFee;

        /// <summary>Lokal text define dokument CANCEL CONFIRM i besök</summary>
        private string strStandard_CancelConfirm;

        /// <summary>Lokal text define TICKET i besök</summary>
        private string strStandard_Ticket;

        /// <summary>Lokal text define TICKET MULTIPLE PRODUCT i besök</summary>
        private string strStandard_Tickets;

        /// <summary>Lokal text define NOTES i besök</summary>
        private string strStandard_Note;

        /// <summary>Lokal text define NOTES table i besök</summary>
        private string strStandard_TableNote;

        /// <summary>Lokal text define EMAILS i besök</summary>
        private string strStandard_Email;

        /// <summary>Lokal text define EMAIL TEMPLATE i besök</summary>
        private string strStandard_EmailTemplate;

        /// <summary>Lokal text define on (new name) database connection MENU-VIEW-CONNECTIONS</summary>
        private string strStandard_NewName;

        /// <summary>Lokal text define search folder i Sök/ Importera</summary>
        private string strStandard_Search;

        /// <summary>
        /// This is a localized text, held with the other strStandard_ values.
        /// </summary>
        private string strStandard_PrimaryConnection;

        /// <summary>Lokal text define företag f.ö.</summary>
        private string strStandard_Company;

        /// <summary>Lokal text define vår referens avseende order</summary>
        private string strStandard_OurReference;

        /// <summary>Lokal text define er referens avseende order</summary>
        private string strStandard_YourReference;

        /// <summary>Lokal text define Verifikation avseende bokföringshänvisning</summary>
        private string strStandard_Verification;

        /// <summary>Lokal text define sökfråga</summary>
        private string strStandard_SearchString;

        /// <summary>Lokal text define Avslutad</summary>
        private string strStandard_Terminated;

        /// <summary>Lokal text define Lagerrörelse</summary>
        private string strStandard_StockTransaction;

        /// <summary>Lokal text define Anpassad</summary>
        private string strStandard_Custom;

        /// <summary>Lokal text define filer i verktyg fil-rutin</summary>
        private string strStandard_Files;

        /// <summary>Lokal text define text i verktyg fil-rutin</summary>
        private string strStandard_TextDocument;

        /// <summary>Lokal text define utskrifter i verktyg fil-rutin</summary>
        private string strStandard_PrintedFile;

        /// <summary>Lokal text define databasfiler i verktyg fil-rutin</summary>
        private string strStandard_StoredFileDatabase;

        /// <summary>Lokal text define katalogfiler i verktyg fil-rutin</summary>
        private string strStandard_StoredFileDirectory;

        /// <summary>Lokal text define skapade filer i verktyg fil-rutin</summary>
        private string strStandard_CreatedFiles;

        /// <summary>Lokal text define Ingen</summary>
        private string strStandard_None;

        /// <summary>Verktygstips för listview, annars -1=störs av versal, 0=störs ej, 1=grön</summary>
        public short showToolTipListView;

        /// <summary>
        /// This is the Clear entry of contextMenuStrip.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItemClear;

        /// <summary>
        /// This is the Select all entry of contextMenuStrip.
        /// </summary>
        private ToolStripMenuItem ToolStripMenuItemSelectAll;

        /// <summary>
        /// Clear and Select all are added to this menu in InitializeComponent. It is created with
        /// the components container, so DisposeComponents frees it.
        /// </summary>
        private ContextMenuStrip contextMenuStrip;

        /// <summary>Aktuellt sorteringsordning i listview i programmet</summary>
        public bool currentSortAscending;

        #endregion
        private ToolTip toolTipListView;

        /// <summary>
        /// It is created with the components container in InitializeComponent, so it is disposed
        /// together with the form's other components.
        /// </summary>
        private ToolTip toolTip;

        #region Denna formens inställningar
        /// <summary>
        /// This label stands next to comboBoxCompany.
        /// </summary>
        private Label labelCompany;

        /// <summary>
        /// Frigör alla resurser som används.
        /// </summary>
        private void DisposeComponents()
        {

            // The field is copied to a local before the test, so the null check and the Dispose
            // call work on the same reference. components stays null until InitializeComponent has
            // run.
            var container = components;

            // Disposing the container also disposes contextMenuStrip and toolTip, because both
            // were created with components as their container. Controls that are created without
            // it are not freed here.
            if (container != null) container.Dispose();

        }

        /// <summary>
        /// DropDownList means the user can only pick an existing company. Its SelectedIndexChanged
        /// handler is wired in InitializeComponent, and the list is refilled from it.
        /// </summary>
        private ComboBox comboBoxCompany;
        private GroupBox groupBoxEmail;
        private Button buttonEmailCc;
        private Button buttonEmailTo;
        private Button buttonEmailBcc;
        /// <summary>
        /// MultiSelect is false and FullRowSelect is true, so at most one row, name and address
        /// together, is selected when one of the From, To, Cc or Bcc buttons is pressed.
        /// </summary>
        private System.Windows.Forms.ListView listView;
        private ColumnHeader columnHeader1;
        private ColumnHeader columnHeader2;
        private GroupBox groupBoxMain;
        /// <summary>
        /// This field is public so the calling code can read the chosen blind-copy addresses after
        /// the dialog has closed. The same holds for textBoxCc, textBoxTo and textBoxFrom.
        /// </summary>
        public TextBox textBoxBcc;
        private Label labelBcc;
        public TextBox textBoxCc;
        private Label labelCc;
        /// <summary>
        /// TextChanged, MouseClick and Leave are all wired for this box. The shared
        /// controlAny_TextChanged handler is also used by the other address boxes and by
        /// comboBoxCompany.
        /// </summary>
        public TextBox textBoxTo;
        private Label labelTo;
        private Button buttonCancel;
        /// <summary>
        /// buttonOK is public so the caller can reach it, for example to make it the form's accept
        /// button.
        /// </summary>
        public Button buttonOK;
        private Button buttonFrom;
        /// <summary>
        /// This is the sender field. It takes tab index 0 inside groupBoxMain, so it comes before
        /// To, Cc and Bcc.
        /// </summary>
        public TextBox textBoxFrom;
        private Label labelFrom;

        /// <summary>
        /// Krävs för Windows Designer-stöd - lägg inte till eller ta bort den här klassen från programmet. Ändra den här klassen med hjälp av kodredigeraren.
        /// </summary>
        public void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            comboBoxCompany = new ComboBox();
            labelCompany = new Label();
            groupBoxEmail = new GroupBox();
            buttonFrom = new Button();
            buttonEmailCc = new Button();
            buttonEmailTo = new Button();
            buttonEmailBcc = new Button();
            listView = new System.Windows.Forms.ListView();
            columnHeader1 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            groupBoxMain = new GroupBox();
            textBoxFrom = new TextBox();
            labelFrom = new Label();
            textBoxBcc = new TextBox();
            labelBcc = new Label();
            textBoxCc = new TextBox();
            labelCc = new Label();
            textBoxTo = new TextBox();
            labelTo = new Label();
            buttonCancel = new Button();
            buttonOK = new Button();
            contextMenuStrip = new ContextMenuStrip(components);
            ToolStripMenuItemClear = new ToolStripMenuItem();
            ToolStripMenuItemSelectAll = new ToolStripMenuItem();
            toolTip = new ToolTip(components);
            groupBoxEmail.SuspendLayout();
            groupBoxMain.SuspendLayout();
            contextMenuStrip.SuspendLayout();
            SuspendLayout();
            //comboBoxCompany
            comboBoxCompany.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCompany.FormattingEnabled = true;
            comboBoxCompany.Location = new Point(94, 12);
            comboBoxCompany.Name = "comboBoxCompany";
            comboBoxCompany.Size = new Size(252, 21);
            comboBoxCompany.TabIndex = 0;
            comboBoxCompany.SelectedIndexChanged += comboBoxCompany_SelectedIndexChanged;
            comboBoxCompany.TextChanged += controlAny_TextChanged;
            //labelCompany
            labelCompany.AutoSize = true;
            labelCompany.Location = new Point(12, 15);
            labelCompany.Name = "labelCompany";
            labelCompany.Size = new Size(43, 13);
            labelCompany.TabIndex = 1;
            labelCompany.Text = "Företag";
            //groupBoxEmail
            groupBoxEmail.Controls.Add(buttonFrom);
            groupBoxEmail.Controls.Add(buttonEmailCc);
            groupBoxEmail.Controls.Add(buttonEmailTo);
            groupBoxEmail.Controls.Add(buttonEmailBcc);
            groupBoxEmail.Controls.Add(listView);
            groupBoxEmail.Location = new Point(12, 39);
            groupBoxEmail.Name = "groupBoxEmail";
            groupBoxEmail.Size = new Size(458, 236);
            groupBoxEmail.TabIndex = 1;
            groupBoxEmail.TabStop = false;
            groupBoxEmail.Text = "E-postadresser";
            //buttonFrom
            buttonFrom.Location = new Point(6, 207);
            buttonFrom.Name = "buttonFrom";
            buttonFrom.Size = new Size(107, 23);
            buttonFrom.TabIndex = 1;
            buttonFrom.Text = "Från >>";
            buttonFrom.UseVisualStyleBackColor = true;
            buttonFrom.Click += buttonFrom_Click;
            //buttonEmailCc
            buttonEmailCc.Location = new Point(232, 207);
            buttonEmailCc.Name = "buttonEmailCc";
            buttonEmailCc.Size = new Size(107, 23);
            buttonEmailCc.TabIndex = 3;
            buttonEmailCc.Text = "Kopia >>";
            buttonEmailCc.UseVisualStyleBackColor = true;
            buttonEmailCc.Click += buttonEmailCc_Click;
            //buttonEmailTo
            buttonEmailTo.Location = new Point(119, 207);
            buttonEmailTo.Name = "buttonEmailTo";
            buttonEmailTo.Size = new Size(107, 23);
            buttonEmailTo.TabIndex = 2;
            buttonEmailTo.Text = "Till >>";
            buttonEmailTo.UseVisualStyleBackColor = true;
            buttonEmailTo.Click += buttonEmailTo_Click;
            //buttonEmailBcc
            buttonEmailBcc.Location = new Point(345, 207);
            buttonEmailBcc.Name = "buttonEmailBcc";
            buttonEmailBcc.Size = new Size(107, 23);
            buttonEmailBcc.TabIndex = 4;
            buttonEmailBcc.Text = "Hemlig kopia >>";
            buttonEmailBcc.UseVisualStyleBackColor = true;
            buttonEmailBcc.Click += buttonEmailBcc_Click;
            //listView
            listView.BackColor = SystemColors.Window;
            listView.Columns.AddRange(new[] { columnHeader1, columnHeader2 });
            listView.ForeColor = SystemColors.WindowText;
            listView.FullRowSelect = true;
            listView.Location = new Point(6, 19);
            listView.MultiSelect = false;
            listView.Name = "listView";
            listView.Size = new Size(446, 182);
            listView.TabIndex = 0;
            listView.UseCompatibleStateImageBehavior = false;
            listView.View = View.Details;
            listView.ColumnClick += listView_ColumnClick;
            listView.ContextMenuStrip = contextMenuStrip;
            //columnHeader1
            columnHeader1.Text = "Namn";
            columnHeader1.Width = 184;
            //columnHeader2
            columnHeader2.Text = "E-post";
            columnHeader2.Width = 197;
            //groupBoxMain
            groupBoxMain.Controls.Add(textBoxFrom);
            groupBoxMain.Controls.Add(labelFrom);
            groupBoxMain.Controls.Add(textBoxBcc);
            groupBoxMain.Controls.Add(labelBcc);
            groupBoxMain.Controls.Add(textBoxCc);
            groupBoxMain.Controls.Add(labelCc);
            groupBoxMain.Controls.Add(textBoxTo);
            groupBoxMain.Controls.Add(labelTo);
            groupBoxMain.Location = new Point(12, 281);
            groupBoxMain.Name = "groupBoxMain";
            groupBoxMain.Size = new Size(458, 127);
            groupBoxMain.TabIndex = 2;
            groupBoxMain.TabStop = false;
            groupBoxMain.Text = "E-post";
            //textBoxFrom
            textBoxFrom.Location = new Point(107, 19);
            textBoxFrom.Name = "textBoxFrom";
            textBoxFrom.Size = new Size(345, 20);
            textBoxFrom.TabIndex = 0;
            textBoxFrom.MouseClick += textBoxFrom_MouseClick;
            textBoxFrom.TextChanged += controlAny_TextChanged;
            textBoxFrom.Leave += textBoxFrom_Leave;
            //labelFrom
            labelFrom.AutoSize = true;
            labelFrom.Location = new Point(6, 22);
            labelFrom.Name = "labelFrom";
            labelFrom.Size = new Size(28, 13);
            labelFrom.TabIndex = 9;
            labelFrom.Text = "Från";
            //textBoxBcc
            textBoxBcc.Location = new Point(107, 97);
            textBoxBcc.Name = "textBoxBcc";
            textBoxBcc.Size = new Size(345, 20);
            textBoxBcc.TabIndex = 3;
            textBoxBcc.MouseClick += textBoxBcc_MouseClick;
            textBoxBcc.TextChanged += controlAny_TextChanged;
            textBoxBcc.Leave += textBoxBcc_Leave;
            //labelBcc
            labelBcc.AutoSize = true;
            labelBcc.Location = new Point(6, 100);
            labelBcc.Name = "labelBcc";
            labelBcc.Size = new Size(68, 13);
            labelBcc.TabIndex = 7;
            labelBcc.Text = "Hemlig kopia";
            //textBoxCc
            textBoxCc.Location = new Point(107, 71);
            textBoxCc.Name = "textBoxCc";
            textBoxCc.Size = new Size(345, 20);
            textBoxCc.TabIndex = 2;
            textBoxCc.MouseClick += textBoxCc_MouseClick;
            textBoxCc.TextChanged += controlAny_TextChanged;
            textBoxCc.Leave += textBoxCc_Leave;
            //labelCc
            labelCc.AutoSize = true;
            labelCc.Location = new Point(6, 74);
            labelCc.Name = "labelCc";
            labelCc.Size = new Size(34, 13);
            labelCc.TabIndex = 5;
            labelCc.Text = "Kopia";
            //textBoxTo
            textBoxTo.Location = new Point(107, 45);
            textBoxTo.Name = "textBoxTo";
            textBoxTo.Size = new Size(345, 20);
            textBoxTo.TabIndex = 1;
            textBoxTo.MouseClick += textBoxTo_MouseClick;
            textBoxTo.TextChanged += controlAny_TextChanged;
            textBoxTo.Leave += textBoxTo_Leave;
            //labelTo
            labelTo.AutoSize = true;
            labelTo.Location = new Point(6, 48);
            labelTo.Name = "labelTo";
            labelTo.Size = new Size(20, 13);
            labelTo.TabIndex = 3;
            labelTo.Text = "Till";
            //buttonCancel
            buttonCancel.Location = new Point(395, 416);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.TabIndex = 4;
            buttonCancel.Text = "Avbryt";
            buttonCancel.UseVisualStyleBackColor = true;
            buttonCancel.Click += buttonCancel_Click;
            //buttonOK
            buttonOK.Location = new Point(314, 416);
            buttonOK.Name = "buttonOK";
            buttonOK.Size = new Size(75, 23);
            buttonOK.TabIndex = 3;
            buttonOK.Text = "OK";
            buttonOK.UseVisualStyleBackColor = true;
            //contextMenuStrip
            contextMenuStrip.Items.AddRange(new ToolStripItem[] { ToolStripMenuItemClear, ToolStripMenuItemSelectAll });
            contextMenuStrip.Name = "contextMenuStrip";
            contextMenuStrip.Size = new Size(115, 48);
            //ToolStripMenuItemClear
            ToolStripMenuItemClear.Name = "ToolStripMenuItemClear";
            ToolStripMenuItemClear.Size = new Size(114, 22);
            ToolStripMenuItemClear.Text = "Rensa";
            ToolStripMenuItemClear.Click += ToolStripMenuItemClear_Click;
            //ToolStripMenuItemSelectAll
            ToolStripMenuItemSelectAll.Name = "ToolStripMenuItemSelectAll";
            ToolStripMenuItemSelectAll.Size = new Size(114, 22);
            ToolStripMenuItemSelectAll.Text = "Välj alla";
            ToolStripMenuItemSelectAll.Click += ToolStripMenuItemSelectAll_Click;
            //EmailCompanyAddress
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(482, 451);
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(groupBoxMain);
            Controls.Add(groupBoxEmail);
            Controls.Add(labelCompany);
            Controls.Add(comboBoxCompany);
            MinimumSize = new Size(498, 380);
            Name = "EmailCompanyAddress";
            ShowIcon = false;
            Text = "E-postadresser";
            Activated += EmailCompanyAddress_Activated;
            FormClosing += EmailCompanyAddress_FormClosing;
            Load += EmailCompanyAddress_Load;
            Resize += EmailCompanyAddress_Resize;
            groupBoxEmail.ResumeLayout(false);
            groupBoxMain.ResumeLayout(false);
            groupBoxMain.PerformLayout();
            contextMenuStrip.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion

        /// <summary>
        /// Ändrar formens storlek en gång med den extra skalningen och låser storleken
        /// </summary>
        private void ResizeFormOnce(Form form)
        {
            // Convert.ToInt32 rounds to the nearest whole number, and a half goes to the even
            // neighbour. For example, with autoScaleExtraX = 12.5 and a width of 498 the new width
            // is 498 + 12 = 510, while 13.5 would give 498 + 14 = 512. The extra values are added
            // to the current outer size, so every call grows the form again by the same amount. A
            // value outside the int range throws OverflowException here, before any of the guarded
            // steps run.
            var newSize = new Size(Convert.ToInt32(autoScaleExtraX) + form.Size.Width, Convert.ToInt32(autoScaleExtraY) + form.Size.Height);
            // Each of the three assignments has its own try block, so a step that is rejected does
            // not stop the ones after it. A rejected step leaves that property as it was.
            try
            {
                // The maximum is raised first so the new size is not clamped to an older, smaller
                // MaximumSize when Size is set next. When the extras are negative, this step may
                // already shrink the form to newSize.
                form.MaximumSize = newSize;
            }
            catch (Exception)
            {
            }
            // This step runs after MaximumSize and before MinimumSize, so newSize lies between the
            // two limits when it is applied.
            try
            {
                // The form then reaches newSize even when the previous MinimumSize would have held
                // it larger or the previous MaximumSize would have held it smaller.
                form.Size = newSize;
            }
            catch (Exception)
            {
            }
            // The minimum is set last, so that maximum and minimum are equal. This locks the form
            // at newSize, and later user resizing cannot change it.
            try
            {
                // In Windows Forms, a MinimumSize larger than the current MaximumSize also raises
                // MaximumSize. The lock still holds here because both are set to the same newSize.
                form.MinimumSize = newSize;
            }
            catch (Exception)
            {
            }
        }
    }
}

#pragma warning restore 1591
