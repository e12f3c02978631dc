using System;
using System.Data.OleDb;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListOrderAgreement : System.Windows.Forms.Form
    {
        private bool LoadSettings()
        {
            // Läser inställningarna från fil.

            // Hämta lokal IP-adress.
            localIpAddress = GetInformationIpAddress();

            // Originaltext.
            string originalText = Text;
            // ProcessStart runs once before the loop, but ProcessStop in the finally block below
            // runs at the end of every attempt, so a retried load calls ProcessStop several times.
            ProcessStart();
            // Declared outside the loop so the catch block can close whatever stream the current
            // attempt opened.
            System.IO.FileStream bS = null; // Stream

            // Counts load attempts. The loop gives up after maxLoadAttempts tries and returns
            // false.
            int c = 0;

            // Samma kod sparas på två ställen så gör alltid ändringarna på båda ställen.

            while (c < maxLoadAttempts)
            {
                // The outer try exists only for the finally block, so ProcessStop runs whether an
                // attempt returns, retries or throws.
                try
                {
                    // Läsa från fil.
                    try
                    {
                        // Öppnar filen med inställningarna.
                        bS = new System.IO.FileStream("" + binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                        // Skapar Reader för att läsa från filen
                        System.IO.BinaryReader BR = new System.IO.BinaryReader(bS);

                        // Läser filens egenskaper.
                        string fileCheckVersion = BR.ReadString();

                        // Hantera filer som ska stå kvar.
                        int vers = 0;
                        // The header is "Settings" followed by the version number. A 9-character
                        // header holds one digit and a 10-character one holds two. For example,
                        // "Settings9" gives 9 and "Settings20" gives 20. Any other length leaves
                        // vers at 0, so every old-format block below is read.
                        if (fileCheckVersion.Length == 9)
                        {
                            // Substring(8, 1) takes the single digit after the 8-character
                            // "Settings" prefix.
                            vers = Convert.ToInt16(fileCheckVersion.Substring(8, 1));
                        }
                        else if (fileCheckVersion.Length == 10)
                        {
                            // Substring(8, 2) takes the two digits after the prefix. "Settings20",
                            // which SaveSettings writes, gives 20.
                            vers = Convert.ToInt16(fileCheckVersion.Substring(8, 2));
                        }

                        // Kolla versionen.
                        if (vers <= 14)
                        {
                            // Nollställ alla systemuppgifter.
                            try { priceGroup = null; }
                            catch (Exception) { }

                            // Ny prisgrupp. 5st
                            priceGroup = new PriceGroup[5];
                            // Version 14 and older files start with exactly five price group
                            // names. Newer files have no price group block, and SaveSettings never
                            // writes one.
                            int i;
                            for (i = 0; i < 5; i++)
                            {
                                priceGroup[i] = new PriceGroup();
                                priceGroup[i].Name = BR.ReadString();
                            }
                        }

                        // Antal pappersformat
                        Int16 antalDocumentSize = Convert.ToInt16(BR.ReadString());
                        // The pixels-per-cm value sits between the paper count and the paper list.
                        // SaveSettings writes it in the same place, so the two methods must keep
                        // this order.
                        floatPixelPerCm = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                        // Nollställ alla pappersformat.
                        try { documentSize = null; }
                        catch (Exception) { }

                        // A count of zero gives an empty array and no paper entries are read. A
                        // negative count makes the array constructor throw, which counts as a
                        // failed attempt and leads to a retry.
                        documentSize = new DocumentSize[antalDocumentSize];

                        for (int ii = 0; ii < documentSize.Length; ii++)
                        {
                            documentSize[ii] = new DocumentSize();
                        }

                        // Läs in formaten.
                        int ij;
                        // Each paper entry is stored as X, Y and name, in that order, matching the
                        // loop in SaveSettings.
                        for (ij = 0; ij < antalDocumentSize; ij++)
                        {
                            // The size is parsed as a float and then widened to double, so values
                            // read back only keep float precision.
                            double d = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[ij].X = d;

                            double d8 = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[ij].Y = d8;

                            // Namn
                            documentSize[ij].Name = BR.ReadString();

                            // Kontroll.
                            if (documentSize[ij].X > 99)
                            {
                                // X and Y are clamped to the range 1 to 99. For example, a stored
                                // 150 is read back as 99 and a stored 0 as 1.
                                documentSize[ij].X = 99;
                            }
                            if (documentSize[ij].X < 1)
                            {
                                documentSize[ij].X = 1;
                            }
                            if (documentSize[ij].Y > 99)
                            {
                                documentSize[ij].Y = 99;
                            }
                            if (documentSize[ij].Y < 1)
                            {
                                documentSize[ij].Y = 1;
                            }
                        }

                        // Terms, units, VAT rates, countries and titles only exist in version 14
                        // and older files. The nested version checks repeat the outer condition,
                        // so the whole chain is either read in full or skipped.
                        if (vers <= 14)
                        {
                            // Antal villkor
                            Int16 antalTerms = Convert.ToInt16(BR.ReadString());

                            // Nollställ alla villkor.
                            try { term = null; }
                            catch (Exception) { }

                            term = new Terms[antalTerms];

                            for (int i2 = 0; i2 < term.Length; i2++)
                            {
                                term[i2] = new Terms();
                            }

                            // Läs in villkoren
                            int i3;
                            for (i3 = 0; i3 < antalTerms; i3++)
                            {
                                term[i3].Name = BR.ReadString();
                                term[i3].Days = Convert.ToInt16(BR.ReadString());
                            }

                            if (vers <= 14)
                            {
                                // Antal enheter
                                Int16 antalUnits = Convert.ToInt16(BR.ReadString());

                                // Nollställ alla enheter.
                                try { unit = null; }
                                catch (Exception) { }

                                unit = new Units[antalUnits];

                                for (int i4 = 0; i4 < unit.Length; i4++)
                                {
                                    unit[i4] = new Units();
                                }

                                // Läs in enheterna.
                                int i5;
                                for (i5 = 0; i5 < antalUnits; i5++)
                                {
                                    unit[i5].Name = BR.ReadString();
                                    unit[i5].Abbreviation = BR.ReadString();
                                }
                            }
                        }

                        // The currency block only exists in version 13 and older files, so it sits
                        // between units and VAT. Inside it, the RoundUp and RoundDown fields were
                        // added in version 10 and Default in version 11.
                        if (vers <= 13)
                        {
                            // Nedan behöver ej göras eftersom egenskaperna lagras i databasen.

                            // Antal valutor
                            Int16 antalCurrencies = Convert.ToInt16(BR.ReadString());

                            // Nollställ alla valutor.
                            try { currency = null; }
                            catch (Exception) { }

                            currency = new Currencies[antalCurrencies];

                            for (int i6 = 0; i6 < currency.Length; i6++)
                            {
                                currency[i6] = new Currencies();
                            }

                            // Läs in valutan
                            int i7;
                            for (i7 = 0; i7 < antalCurrencies; i7++)
                            {
                                currency[i7].International = BR.ReadString();
                                currency[i7].Name = BR.ReadString();
                                currency[i7].Abbreviation = BR.ReadString();
                                currency[i7].Suffix = Convert.ToBoolean(BR.ReadString());
                                currency[i7].Decimals = Convert.ToInt16(BR.ReadString());
                                currency[i7].Round = Convert.ToDouble(BR.ReadString());
                                currency[i7].Divider = Convert.ToBoolean(BR.ReadString());
                                currency[i7].StringDivider = BR.ReadString();
                                currency[i7].UseInternational = Convert.ToBoolean(BR.ReadString());
                                currency[i7].UseAbbreviation = Convert.ToBoolean(BR.ReadString());
                                currency[i7].Ignore = Convert.ToDouble(BR.ReadString());
                                currency[i7].Redebit = Convert.ToDouble(BR.ReadString());
                                // Fields added in later versions are read only when the file is
                                // new enough. Otherwise they keep whatever value they had before
                                // the load.
                                if (vers >= 10)
                                {
                                    currency[i7].RoundUp = Convert.ToBoolean(BR.ReadString());
                                    currency[i7].RoundDown = Convert.ToBoolean(BR.ReadString());
                                }
                                if (vers >= 11)
                                {
                                    currency[i7].Default = Convert.ToBoolean(BR.ReadString());
                                }
                            }
                        }

                        if (vers <= 14)
                        {
                            // Antal momssatser
                            Int16 antalVats = Convert.ToInt16(BR.ReadString());

                            // Nollställ alla moms.
                            try { vat = null; }
                            catch (Exception) { }

                            vat = new Vats[antalVats];

                            for (int i8 = 0; i8 < vat.Length; i8++)
                            {
                                vat[i8] = new Vats();
                            }

                            // Läs in moms
                            int i9;
                            for (i9 = 0; i9 < antalVats; i9++)
                            {
                                vat[i9].Name = BR.ReadString();
                                vat[i9].Percentage = Convert.ToSingle(BR.ReadString());
                            }

                            if (vers <= 14)
                            {
                                // Antal länder
                                Int16 antalLänder = Convert.ToInt16(BR.ReadString());

                                // Nollställ alla länder.
                                try { country = null; }
                                catch (Exception) { }

                                country = new Countries[antalLänder];

                                for (int i10 = 0; i10 < country.Length; i10++)
                                {
                                    country[i10] = new Countries();
                                }

                                // Läs in länder
                                int i11;
                                for (i11 = 0; i11 < antalLänder; i11++)
                                {
                                    country[i11].Name = BR.ReadString();
                                    country[i11].Currency = BR.ReadString();
                                }

                                if (vers <= 14)
                                {
                                    // Antal Title
                                    Int16 antalTitle = Convert.ToInt16(BR.ReadString());

                                    // Nollställ Title.
                                    try { title = null; }
                                    catch (Exception) { }

                                    title = new Titles[antalTitle];

                                    for (int i12 = 0; i12 < title.Length; i12++)
                                    {
                                        title[i12] = new Titles();
                                    }

                                    // Läs in Title.
                                    int i13;
                                    for (i13 = 0; i13 < antalTitle; i13++)
                                    {
                                        title[i13].Name = BR.ReadString();
                                    }
                                }
                            }
                        }

                        // Validera
                        boolMessageValidate = Convert.ToBoolean(BR.ReadString());

                        // Radera
                        boolMessageDelete = Convert.ToBoolean(BR.ReadString());

                        // Hjälpmeddelande
                        boolMessageHelp = Convert.ToBoolean(BR.ReadString());

                        // Maximalt antal sökningar
                        searchMaxResults = Convert.ToInt16(BR.ReadString());

                        // The numbering, OCR, reminder and standard discount settings only exist
                        // in version 14 and older files. SaveSettings no longer writes them, so
                        // after a save they are not in the file.
                        if (vers <= 14)
                        {
                            // Minsta ordernummer
                            minimumOrderNumber = Convert.ToInt32(BR.ReadString());

                            // Separera ordernumret för faktura, kredit, påminnelse och kundkort
                            separateOrderNumber = Convert.ToBoolean(BR.ReadString());

                            // Nummer som nya ordernummer ska öka med i databasen
                            increamentOrderNumber = Convert.ToInt32(BR.ReadString());

                            // Minsta fakturanummer
                            minimumTicketNumber = Convert.ToInt32(BR.ReadString());

                            // Nummer som nya fakturanummer ska öka med i databasen
                            increamentTicketNumber = Convert.ToInt32(BR.ReadString());

                            // Minsta avtalsnummer
                            minimumAgreementNumber = Convert.ToInt32(BR.ReadString());

                            // Nummer som nya avtalsnummer ska öka med i databasen
                            increamentAgreementNumber = Convert.ToInt32(BR.ReadString());

                            // Minsta kundnummer
                            minimumCustomerNumber = Convert.ToInt32(BR.ReadString());

                            // Nummer som nya kundnummer ska öka med i databasen
                            increamentCustomerNumber = Convert.ToInt32(BR.ReadString());

                            // Läser in om kundnummer ska sättas när information sparas
                            generateCustomerNumber = Convert.ToBoolean(BR.ReadString());

                            // Minsta fakturanummer
                            minimumBillNumber = Convert.ToInt32(BR.ReadString());

                            // Nummer som nya fakturanummer ska öka med i databasen
                            increamentBillNumber = Convert.ToInt32(BR.ReadString());

                            // Minsta kreditnummer
                            minimumCreditBillNumber = Convert.ToInt32(BR.ReadString());

                            // Nummer som nya kreditnummer ska öka med i databasen
                            increamentCreditBillNumber = Convert.ToInt32(BR.ReadString());

                            // Minsta Fee nummer
                            minimumFeeNumber = Convert.ToInt32(BR.ReadString());

                            // Nummer som ska öka med i databasen
                            increamentFeeNumber = Convert.ToInt32(BR.ReadString());

                            // Läser in om OCR-numret ska användas
                            ocrUse = Convert.ToBoolean(BR.ReadString());

                            // Läser in om kundnumret ska användas i OCR-numret vid utskriften
                            ocrCustomerNumber = Convert.ToBoolean(BR.ReadString());

                            // Läser in om fakturanummer ska ingå i OCR-numret
                            ocrBillNumber = Convert.ToBoolean(BR.ReadString());

                            // Läser in om org-nummret/kundnummret ska användas i OCR-numret
                            ocrOrganisationNumber = Convert.ToBoolean(BR.ReadString());

                            // Läser in i vilken ordning siffrorna i kundnummret ska stå i OCR-numret
                            ocrCustomerNumberOrder = Convert.ToInt16(BR.ReadString());

                            // Läser in i vilken ordning siffrorna i fakturanummret ska stå i OCR-numret
                            ocrBillNumberOrder = Convert.ToInt16(BR.ReadString());

                            // Läser in var Org-nummret/Kundnummret ska stå i OCR-numret
                            ocrOrganisationNumberOrder = Convert.ToInt16(BR.ReadString());

                            // Läser in max antal OCR-siffror
                            maximumOcrNumber = Convert.ToInt16(BR.ReadString());

                            // Läser in min antal OCR-siffror
                            minimumOcrNumber = Convert.ToInt16(BR.ReadString());

                            // Läser in fyllnadssignen som används när OCR-numret är för kort
                            fillOcrNumber = BR.ReadString();

                            // Antal betalningspåminnelser som ska skrivas ut på betalningspåminnelserna
                            maxBillRemind = Convert.ToInt16(BR.ReadString());

                            // Antal kr som ska tas ut i expeditionsavgift på betalningspåminnelserna
                            feeBillRemind = Convert.ToInt16(BR.ReadString());

                            // Läser in ifall Betalningspåminnelse endast ska skrivas ut max en gång till samma kund
                            maxOneBillRemind = Convert.ToBoolean(BR.ReadString());

                            // Läser in om räkning alltid har minst en återbetalning
                            boolRebillRees = Convert.ToBoolean(BR.ReadString());

                            // Läser in om strängen ska uppdateras innan visning
                            boolUpdateFeeDescription = Convert.ToBoolean(BR.ReadString());

                            // Läser in om en standardreferens ska anges automatiskt 
                            strUpdateFeeDescription = BR.ReadString();

                            // Läser in standardrabatter
                            Int16 antalDiscounts = Convert.ToInt16(BR.ReadString());

                            // Nollställ alla Standardrabatter.
                            try { standardDiscount = null; }
                            catch (Exception) { }

                            // One discount percentage is read per entry, and the count comes first
                            // in the file.
                            standardDiscount = new StandardDiscounts[antalDiscounts];

                            for (int i14 = 0; i14 < standardDiscount.Length; i14++)
                            {
                                standardDiscount[i14] = new StandardDiscounts();
                            }

                            // Läs in rabatterna
                            int i15;
                            for (i15 = 0; i15 < antalDiscounts; i15++)
                            {
                                standardDiscount[i15].Percent = Convert.ToSingle(BR.ReadString());
                            }
                        }

                        // Läser in om fakturan automatiskt ska sparas som bild
                        saveFileAuto = Convert.ToBoolean(BR.ReadString());

                        // Läser in bildkvaliten på sparad faktura
                        saveFileResolution = Convert.ToInt16(BR.ReadString());

                        // Läser in färgdjupet på sparade bilder
                        saveFileBit = Convert.ToInt16(BR.ReadString());

                        // Läser in formatet på sparade bilder
                        saveFileFormat = BR.ReadString();

                        // Läser in om bilden ska vara transparent
                        saveFileTransparent = Convert.ToBoolean(BR.ReadString());

                        // Läser in filnamn faktura
                        saveFileNameBill = BR.ReadString();

                        // Läser in filnamn betalningspåminnelser
                        saveFileNameBillRemind = BR.ReadString();

                        // Läser in filnamn kreditbalanser
                        saveFileNameCreditBill = BR.ReadString();

                        // Läser in filsökväg faktura
                        saveFilePathBill = BR.ReadString();

                        // Läser in filsökväg betalningspåminnelser
                        saveFilePathBillRemind = BR.ReadString();

                        // Läser in filsökväg kreditbalanser
                        saveFilePathCreditBill = BR.ReadString();

                        // Läser in filnamn
                        if (vers >= 2)
                        {
                            // Document customer, agreement and cancel file names and paths exist
                            // from version 2. Names come before paths, in customer, agreement,
                            // cancel order.
                            saveFileNameDocumentCustomer = BR.ReadString();
                            saveFileNameDocumentAgreement = BR.ReadString();
                            saveFileNameDocumentCancel = BR.ReadString();

                            // Läser in filsökväg
                            saveFilePathDocumentCustomer = BR.ReadString();
                            saveFilePathDocumentAgreement = BR.ReadString();
                            saveFilePathDocumentCancel = BR.ReadString();
                        }

                        // Bruksdatum
                        if (vers >= 3)
                        {
                            // Print-date flags for the six document types come first, then
                            // document-date flags in the same type order. SaveSettings writes them
                            // in exactly this order.
                            saveFileBillPrintDate = Convert.ToBoolean(BR.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(BR.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(BR.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(BR.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(BR.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(BR.ReadString());
                            saveFileBillDocumentDate = Convert.ToBoolean(BR.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(BR.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(BR.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(BR.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(BR.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(BR.ReadString());
                        }

                        // Läser in filnamn offert
                        if (vers >= 13)
                        {
                            // Offer file settings exist from version 13. Earlier files leave these
                            // fields unchanged.
                            saveFileNameOffer = BR.ReadString();

                            // Läser in filsökväg
                            saveFilePathOffer = BR.ReadString();
                            saveFileOfferPrintDate = Convert.ToBoolean(BR.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(BR.ReadString());
                        }

                        // Optimera prestanda
                        boolOptimizePerformance = Convert.ToBoolean(BR.ReadString());

                        // Avancerad sökning auto
                        boolAdvancedSearchAuto = Convert.ToBoolean(BR.ReadString());

                        // Avancerad sökning öppen på kunder
                        boolAdvancedSearchOpen = Convert.ToBoolean(BR.ReadString());

                        // Rensa grön text automatisk
                        boolUnmarkNewAuto = Convert.ToBoolean(BR.ReadString());

                        // Rensa grön text om dagar har gått
                        boolUnmarkNewDays = Convert.ToBoolean(BR.ReadString());

                        // Rensa grön text antal dagar
                        intUnmarkNewDays = Convert.ToInt16(BR.ReadString());

                        // Leta alla delsträngar i sökningar
                        if (vers >= 4)
                        {
                            // This flag exists from version 4. Older files leave the current value
                            // in place.
                            boolIncludeAllSubstrings = Convert.ToBoolean(BR.ReadString());
                        }

                        // Antal rader i popup
                        maxDropDown = Convert.ToInt16(BR.ReadString());

                        // Auto fyll i kunder
                        fillCustomerComboBoxes = Convert.ToBoolean(BR.ReadString());

                        // Historik i kundsökning
                        customerSearchHistory = Convert.ToInt16(BR.ReadString());

                        // Lagra avtal i databasen
                        if (vers >= 3)
                        {
                            // The agreement and cancel storage flags exist from version 3. Each
                            // store flag is followed by its matching ask flag.
                            boolInsertDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                            // Fråga innan avtal ska lagras databasen.
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(BR.ReadString());
                            // Lagra avtal upphörande i databasen
                            boolInsertDocumentCancel = Convert.ToBoolean(BR.ReadString());
                            // Fråga innan avtal upphörande ska lagras databasen.
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(BR.ReadString());
                        }

                        // Nedan hämtas inställningarna för PDF dokumenten
                        if (vers >= 4)
                        {
                            // Dokumentets titel
                            pdfTitle = BR.ReadString();

                            // Dokumentets Författare
                            pdfAuthor = BR.ReadString();

                            // Dokumentets Ämne
                            pdfSubject = BR.ReadString();

                            // Dokumentets Nyckelord
                            pdfKeywords = BR.ReadString();

                            // Detta skyddar alla PDF Dokument
                            pdfSecurityBill = Convert.ToBoolean(BR.ReadString());
                            // The PDF protection flags follow one document order: bill, reminder,
                            // credit bill, agreement, customer, cancel. SaveSettings uses the same
                            // order, which differs from the order of the file name fields.
                            pdfSecurityBillRemind = Convert.ToBoolean(BR.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(BR.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(BR.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(BR.ReadString());

                            // Användarlösenord
                            pdfUserPassword = BR.ReadString();

                            // Ägarlösenord
                            pdfOwnerPassword = BR.ReadString();

                            // Genomför 40-bit kryptering av PDF-dokument
                            pdfEncrypted40Bit = Convert.ToBoolean(BR.ReadString());

                            // Tillåter extraktering av textinformation för handikappanpassning
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(BR.ReadString());

                            // Tillåter ändra anteckningar och formulärfält i PDF Dokument
                            pdfPermitAnnotations = Convert.ToBoolean(BR.ReadString());

                            // Tillåter sammensättning av PDF dokument
                            pdfPermitAssembleDocument = Convert.ToBoolean(BR.ReadString());

                            // Tillåter kopiering av PDF Dokumentets text och grafik
                            pdfPermitExtractContent = Convert.ToBoolean(BR.ReadString());

                            // Tillåter fylla i redan existerande PDF dokumentblankett
                            pdfPermitFormsFill = Convert.ToBoolean(BR.ReadString());

                            // Tillåter högupplöst utskrift
                            pdfPermitFullQualityPrint = Convert.ToBoolean(BR.ReadString());

                            // Tillåter att man ändra i PDF Dokumentet
                            pdfPermitModifyDocument = Convert.ToBoolean(BR.ReadString());

                            // Tillåter utskrift av PDF Dokument
                            pdfPermitPrint = Convert.ToBoolean(BR.ReadString());
                        }

                        // Ordningen i sökresultaten
                        if (vers >= 6)
                        {
                            // The search-result sort order exists from version 6. The stored text
                            // is checked before it is kept.
                            string tmp = BR.ReadString();
                            sqlOrderResults = tmp;
                            if (tmp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                            {
                                sqlOrderResults = "";
                            }
                        }

                        // SMTP servern.
                        if (vers >= 7)
                        {
                            // The mail settings exist from version 7. The port is kept as text,
                            // not parsed to a number.
                            emailSmptServer = BR.ReadString();

                            // Port.
                            emailPort = BR.ReadString();

                            // Timeout.
                            emailTimeOut = Convert.ToInt16(BR.ReadString());

                            // Katalog där e-postmeddelanden sparas.
                            emailPickupDirectoryLocation = BR.ReadString();

                            // Specificera katalog där e-postmeddelanden sparas.
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(BR.ReadString());

                            // Filnamn med fakturor.
                            emailFileName = BR.ReadString();
                        }

                        // Datum gränsvärden.
                        if (vers >= 9)
                        {
                            // These mail limits exist from version 9. Older files leave them
                            // unchanged until the range checks below.
                            emailWait = Convert.ToInt16(BR.ReadString());
                            emailMax = Convert.ToInt16(BR.ReadString());
                        }

                        // Förhindra datorn att gå i viloläge.
                        if (vers >= 16)
                        {
                            // Sleep prevention exists from version 16. Versions 15 and 16 are only
                            // told apart by this check.
                            emailPreventSleepMode = Convert.ToBoolean(BR.ReadString());
                        }

                        // Autentisering.
                        if (vers >= 17)
                        {
                            // The user name and password are stored in the form EnCryptString
                            // produces in SaveSettings, and are turned back with DeCryptString.
                            emailUsername = DeCryptString(BR.ReadString());
                            emailPassword = DeCryptString(BR.ReadString());

                            // Säker anslutning.
                            emailSsl = Convert.ToBoolean(BR.ReadString());
                        }

                        // Språkkoden.
                        if (vers >= 8)
                        {
                            // The language code and code page exist from version 8. The same two
                            // values are also written to the simplified file.
                            cultureName = BR.ReadString();

                            // Bokstavsuppsättning
                            encodingCodePage = Convert.ToInt32(BR.ReadString());
                        }

                        // Maximalt antal poster som kan uppdateras i en lista.
                        if (vers >= 12)
                        {
                            // This list limit exists from version 12.
                            intUpdateCurrentListMax = Convert.ToInt32(BR.ReadString());
                        }

                        // The text document file name, path and date flag exist from version 18.
                        if (vers >= 18)
                        {
                            // Text dokument.
                            saveFileNameTextDocument = BR.ReadString();

                            // Sökvägen
                            saveFilePathTextDocument = BR.ReadString();

                            // Datum på Text dokument.
                            saveFileDateTextDocument = Convert.ToBoolean(BR.ReadString());
                        }

                        // Sök ortnamn i cell.
                        if (vers >= 19)
                        {
                            // Föreslå inkomplett ortnamn utifrån befintliga ort information (True)
                            customerSuggestCity = Convert.ToBoolean(BR.ReadString());
                            // Skriv stor bokstav på alla ord i ortnamn (True)
                            customerAddCitiesCapital = Convert.ToBoolean(BR.ReadString());
                            // Lägg till en bindestreck om ortnamn består av två ord (False)
                            customerAddCities = Convert.ToBoolean(BR.ReadString());
                        }
                        else
                        {
                            // Files older than version 19 get fixed defaults for the city fields
                            // instead of keeping earlier values.
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }

                        // Sök landsnamn i cell.
                        if (vers >= 20)
                        {
                            // Föreslå landsnamn från inskrivna ord (True)
                            customerSuggestCountry = Convert.ToBoolean(BR.ReadString());
                        }
                        else
                        {
                            // Files older than version 20 default to suggesting country names.
                            customerSuggestCountry = true;
                        }

                        // Kolla värden
                        // Datum gränsvärden.
                        if (emailTimeOut < 1 || emailTimeOut > 9999)
                        {
                            // A timeout outside 1 to 9999 is replaced with 1, not with the nearest
                            // bound. For example, both 0 and 10000 become 1.
                            emailTimeOut = 1;
                        }
                        if (emailWait < 1 || emailWait > 9999)
                        {
                            // The same rule applies here: a value outside 1 to 9999 becomes 1.
                            emailWait = 1;
                        }
                        if (emailMax < 1 || emailMax > 9999)
                        {
                            // The same rule applies here: a value outside 1 to 9999 becomes 1.
                            emailMax = 1;
                        }
                        // Stäng
                        bS.Close();
                        // The window title is restored before a successful return, because the
                        // save path may have changed it.
                        Text = originalText;
                        // A load only succeeds if every field up to the end of the version's
                        // layout was read. A short or corrupt file throws and is retried.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        // Stäng
                        try
                        {
                            // The stream may still be null if opening the file failed, so a
                            // failure to close is swallowed.
                            bS.Close();
                        }
                        catch (Exception) { }
                        // A missing file is not retried. The method returns false straight away,
                        // which lets the caller tell that no settings file exists.
                        if (ex is FileNotFoundException)
                        {
                            // Returning here still runs the finally block, so ProcessStop is
                            // called for this attempt.
                            return false;
                        }
                        else
                        {
                            // Any other failure, such as a locked file or bad data, waits
                            // timeBetweenSaveLoad milliseconds and then tries the whole read again
                            // from the start.
                            Thread.Sleep((int)timeBetweenSaveLoad);
                        }
                    }
                }
                finally
                {
                    ProcessStop();
                }
                // Reached only after a failed attempt that was not caused by a missing file.
                c++;
            }
            // Every attempt failed, so the title is restored and false returned.
            Text = originalText;
            return false;
        }

        /// <summary>
        /// Writes a small file holding only the version header, the language code and the code
        /// page. This layout is shorter than EEset.bin.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            // Declared outside the loop so the catch block and the final cleanup can close the
            // last stream opened.
            System.IO.FileStream bSimple = null; // Save file.

            // Spara filen med inställningar
            int k = 0;
            // The write is retried up to maxSaveAttempts times.
            while (k < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so each attempt starts from an
                    // empty file.
                    bSimple = new System.IO.FileStream("" + binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);

                    // Skapar Writer för att skriva i filen
                    System.IO.BinaryWriter BResave = new System.IO.BinaryWriter(bSimple);

                    // Spara alla programinställningar på hårddisken.
                    // ANVÄND "byte" COMPILERN OM DEN BLIR STÖRRE ÄN 255 (Sätt på den när behövs)

                    // Vilken version
                    BResave.Write("Settings20");

                    // The language code and code page are stored as text, in the same order and
                    // form as at the end of EEset.bin.
                    BResave.Write(cultureName);
                    BResave.Write(encodingCodePage.ToString());

                    // Closing the stream flushes the written data to disk before success is
                    // reported.
                    bSimple.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    // The stream may be null if the file could not be opened, so errors on close
                    // are ignored.
                    try
                    {
                        bSimple.Close();
                    }
                    catch (Exception ex2) { }

                    // Waits before the next attempt so a temporary lock on the file has time to
                    // clear.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                k++;
            }
            // Runs only after every attempt failed. Closing an already closed or null stream
            // throws, and that is swallowed.
            try
            {
                bSimple.Close();
            }
            catch (Exception ex) { }
            return false;
        }

        /// <summary>
        /// Writes the full settings file in the version 20 layout. Every field must be written in
        /// exactly the order LoadSettings reads it for vers 20. The older blocks for vers 14 and
        /// below are skipped by the reader and never written here.
        /// </summary>
        private bool SaveSettings()
        {
            // Originaltext.
            string originalText = Text;

            // Spara filen med inställningar
            System.IO.FileStream bS = null; // Stream

            // Counts save attempts, up to maxSaveAttempts.
            int k = 0;
            // Each attempt recreates the file from scratch, so a half-written file from a failed
            // attempt is replaced.
            while (k < maxSaveAttempts)
            {
                try
                {
                    // Samma kod sparas på två ställen så gör alltid ändringarna på båda ställen.

                    bS = new System.IO.FileStream("" + binDirectory + "EEset.bin", System.IO.FileMode.Create);

                    // Skapar Writer för att skriva i filen
                    System.IO.BinaryWriter BR = new System.IO.BinaryWriter(bS);

                    // Spara alla programinställningar på hårddisken.
                    // ANVÄND "byte" COMPILERN OM DEN BLIR STÖRRE ÄN 255 (Sätt på den när behövs)

                    // Vilken version
                    BR.Write("Settings20");

                    // Antal papper
                    BR.Write(documentSize.Length.ToString());
                    // Numbers and flags are written as strings with ToString and read back with
                    // Convert. The text form written here must be one the reader can parse.
                    BR.Write(floatPixelPerCm.ToString());
                    int w;
                    // The paper count above must equal the number of entries written here, because
                    // the reader allocates exactly that many.
                    for (w = 0; w < documentSize.Length; w++)
                    {
                        BR.Write(documentSize[w].X.ToString());
                        BR.Write(documentSize[w].Y.ToString());
                        BR.Write(documentSize[w].Name);
                    }

                    // Validera
                    BR.Write(boolMessageValidate.ToString());

                    // Radera
                    BR.Write(boolMessageDelete.ToString());

                    // Hjälpmeddelande
                    BR.Write(boolMessageHelp.ToString());

                    // Maximalt antal sökningar
                    BR.Write(searchMaxResults.ToString());

                    // Läser in om Faktura automatiskt ska sparas som bild
                    BR.Write(saveFileAuto.ToString());

                    // Läser in bildkvaliten på sparad faktura
                    BR.Write(saveFileResolution.ToString());

                    // Läser in bildkvaliten på sparad faktura
                    BR.Write(saveFileBit.ToString());

                    // Läser in formatet på sparade bilder
                    BR.Write(saveFileFormat);

                    // Läser in om bilden ska vara transparent
                    BR.Write(saveFileTransparent.ToString());

                    // Läser in filnamn Faktura
                    BR.Write(saveFileNameBill);

                    // Läser in filnamn Betalningspåminnelse
                    BR.Write(saveFileNameBillRemind);

                    // Läser in filnamn Kreditfakturor
                    BR.Write(saveFileNameCreditBill);

                    // Läser in filsökväg Faktura
                    BR.Write(saveFilePathBill);

                    // Läser in filsökväg Betalningspåminnelse
                    BR.Write(saveFilePathBillRemind);

                    // Läser in filsökväg Kreditfakturor
                    BR.Write(saveFilePathCreditBill);

                    // Läser in filnamn
                    BR.Write(saveFileNameDocumentCustomer);
                    // Written in customer, agreement, cancel order to match the reader.
                    BR.Write(saveFileNameDocumentAgreement);
                    BR.Write(saveFileNameDocumentCancel);

                    // Läser in filsökväg
                    BR.Write(saveFilePathDocumentCustomer);
                    // Paths follow the three names in the same order.
                    BR.Write(saveFilePathDocumentAgreement);
                    BR.Write(saveFilePathDocumentCancel);

                    // Bruksdatum
                    BR.Write(saveFileBillPrintDate.ToString());
                    // The six print-date flags come first, then the six document-date flags,
                    // matching the reader.
                    BR.Write(saveFileBillRemindPrintDate.ToString());
                    BR.Write(saveFileCreditBillPrintDate.ToString());
                    BR.Write(saveFileDocumentCustomerPrintDate.ToString());
                    BR.Write(saveFileDocumentAgreementPrintDate.ToString());
                    BR.Write(saveFileDocumentCancelPrintDate.ToString());
                    BR.Write(saveFileBillDocumentDate.ToString());
                    BR.Write(saveFileBillRemindDocumentDate.ToString());
                    BR.Write(saveFileCreditBillDocumentDate.ToString());
                    BR.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    BR.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    BR.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // Läser in filnamn offert.
                    BR.Write(saveFileNameOffer);

                    // Läser in filsökväg offert.
                    BR.Write(saveFilePathOffer);
                    // The offer flags come after the offer name and path, as in the version 13
                    // block of the reader.
                    BR.Write(saveFileOfferPrintDate.ToString());
                    BR.Write(saveFileOfferDocumentDate.ToString());

                    // Optimera prestanda
                    BR.Write(boolOptimizePerformance.ToString());

                    // Avancerad sökning
                    BR.Write(boolAdvancedSearchAuto.ToString());
                    // The auto flag comes before the open flag, matching the reader.
                    BR.Write(boolAdvancedSearchOpen.ToString());

                    // Nyskapade rader i grönt
                    BR.Write(boolUnmarkNewAuto.ToString());
                    // The two flags are followed by the day count, as the reader expects.
                    BR.Write(boolUnmarkNewDays.ToString());
                    BR.Write(intUnmarkNewDays.ToString());

                    // Inkludera alla delsträngar
                    BR.Write(boolIncludeAllSubstrings.ToString());

                    // Antal rader i popup
                    BR.Write(maxDropDown.ToString());

                    // Auto fyll i kundfält ifrån senaste kunden, true - ja, false - nej.
                    BR.Write(fillCustomerComboBoxes.ToString());

                    // Tid i historiken i kundsökningen
                    BR.Write(customerSearchHistory.ToString());

                    // Lagra avtal
                    BR.Write(boolInsertDocumentAgreement.ToString());
                    // The ask flag follows its store flag.
                    BR.Write(boolInsertDocumentAgreementAsk.ToString());

                    // Lagra avtalsupphörande
                    BR.Write(boolInsertDocumentCancel.ToString());
                    // The ask flag follows its store flag.
                    BR.Write(boolInsertDocumentCancelAsk.ToString());

                    // Nedan sparas inställningarna för PDF dokumenten
                    BR.Write(pdfTitle);
                    // The title, author, subject and keywords order must match the reader.
                    BR.Write(pdfAuthor);
                    BR.Write(pdfSubject);
                    BR.Write(pdfKeywords);

                    // Document order: bill, reminder, credit bill, agreement, customer, cancel.
                    BR.Write(pdfSecurityBill.ToString());
                    BR.Write(pdfSecurityBillRemind.ToString());
                    BR.Write(pdfSecurityCreditBill.ToString());
                    BR.Write(pdfSecurityDocumentAgreement.ToString());
                    BR.Write(pdfSecurityDocumentCustomer.ToString());
                    BR.Write(pdfSecurityDocumentCancel.ToString());

                    // The user password comes before the owner password.
                    BR.Write(pdfUserPassword);
                    BR.Write(pdfOwnerPassword);

                    // The encryption flag sits between the passwords and the permission flags.
                    BR.Write(pdfEncrypted40Bit.ToString());

                    // Permission flags are written in the same order the reader assigns them.
                    BR.Write(pdfPermitAccessibilityExtractContent.ToString());
                    BR.Write(pdfPermitAnnotations.ToString());
                    BR.Write(pdfPermitAssembleDocument.ToString());
                    BR.Write(pdfPermitExtractContent.ToString());
                    BR.Write(pdfPermitFormsFill.ToString());
                    BR.Write(pdfPermitFullQualityPrint.ToString());
                    BR.Write(pdfPermitModifyDocument.ToString());
                    BR.Write(pdfPermitPrint.ToString());

                    // Ordningen på rader i sökning
                    BR.Write(sqlOrderResults);

                    // Sparar SMTP server
                    BR.Write(emailSmptServer);

                    // Port.
                    BR.Write(emailPort);

                    // Timeout.
                    BR.Write(emailTimeOut.ToString());

                    // Katalog där e-postmeddelanden sparas.
                    BR.Write(emailPickupDirectoryLocation);

                    // Specificera katalog där e-postmeddelanden sparas.
                    BR.Write(emailSpecifiedPickupDirectory.ToString());

                    // Filnamn med fakturor.
                    BR.Write(emailFileName);

                    // Sparar Datum gränsvärden.
                    BR.Write(emailWait.ToString());
                    // The wait value comes first, then the max value, as in the version 9 block of
                    // the reader.
                    BR.Write(emailMax.ToString());

                    // Förhindra datorn att gå i viloläge.
                    BR.Write(emailPreventSleepMode.ToString());

                    // Autentisering.
                    BR.Write(EnCryptString(emailUsername));
                    // The user name and password pass through EnCryptString and are read back with
                    // DeCryptString.
                    BR.Write(EnCryptString(emailPassword));

                    // Säker anslutning.
                    BR.Write(emailSsl.ToString());

                    // Sparar språkkoden.
                    BR.Write(cultureName);

                    // Sparar bokstavsuppsättning.
                    BR.Write(encodingCodePage.ToString());

                    // Maximalt antal poster som kan uppdateras i en lista.
                    BR.Write(intUpdateCurrentListMax.ToString());

                    // Text dokument.
                    BR.Write(saveFileNameTextDocument);

                    // Sökvägen
                    BR.Write(saveFilePathTextDocument);

                    // Datum på Text dokument.
                    BR.Write(saveFileDateTextDocument.ToString());

                    // Sök ortnamn i cell.
                    BR.Write(customerSuggestCity.ToString());
                    // The city flags follow the order: suggest, capital, add.
                    BR.Write(customerAddCitiesCapital.ToString());
                    BR.Write(customerAddCities.ToString());

                    // Sök landsnamn i cell.
                    BR.Write(customerSuggestCountry.ToString());

                    // Closing flushes the file. Success is only reported after the close finishes.
                    bS.Close();
                    // Undoes the "(Sparar Inställningar...)" suffix that a failed attempt may have
                    // added to the title.
                    Text = originalText;

                    return true;
                }
                catch (Exception)
                {
                    // The stream may be null if creating the file failed, so errors on close are
                    // swallowed.
                    try
                    {
                        bS.Close();
                    }
                    catch (Exception ex) { }
                    // While retrying, the window title shows that saving is still in progress.
                    Text = originalText + " (Sparar Inställningar...)";
                    // Waits timeBetweenSaveLoad milliseconds before writing again.
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                k++;
            }
            // Runs only after all attempts failed. Errors from closing a null or closed stream are
            // ignored.
            try
            {
                bS.Close();
            }
            catch (Exception ex) { }
            // The title is restored before false is returned, so the progress suffix does not
            // remain.
            Text = originalText;
            return false;
        }
    }
}
