using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Bill : Form
    {
        /// <summary>
        /// Reads EEset.bin in binDirectory into the form's setting fields. It returns true when a
        /// full pass through the file succeeds. It returns false at once if the file does not
        /// exist, so a first run shows no error and keeps the current values. It also returns false
        /// after maxLoadAttempts failed attempts, each followed by a pause of timeBetweenSaveLoad.
        /// Fields read before a failing field keep their newly read values, so a file that fails
        /// part-way can leave the settings half updated. The local IP address is fetched before any
        /// file access, so it is set even when loading fails. The window text is saved first and
        /// put back on every exit path.
        /// </summary>
        private bool LoadSettings()
        {
            // Hämta den lokala ip adressen
            localIpAddress = GetInformationIpAddress();

            // Hanterad ström
            System.IO.FileStream FileObj = null;

            // Binärläsare
            System.IO.BinaryReader BinObj;

            // Lagra fönstrets text
            string stringStoreText = this.Text;

            // Påbörja LockObject
            ProcessStart();

            // Försök läsa inställningarna flera gånger
            for (int intAttempt = 0; intAttempt < maxLoadAttempts; intAttempt++)
            {
                try
                {
                    // Försök öppna en ström till inställningsfilen
                    FileObj = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    // Skapa en binärläsare
                    BinObj = new System.IO.BinaryReader(FileObj);

                    // Das Objekt typ (sträng)
                    string stringFileVersion = BinObj.ReadString();

                    // Antal tecken i strängen
                    int intFileVersionLenght = 0;

                    // Kontrollera antal tecken
                    if (stringFileVersion.Length == 9)
                    {
                        // 9 tecken
                        intFileVersionLenght = Convert.ToInt16(stringFileVersion.Substring(8, 1));
                    }
                    else if (stringFileVersion.Length == 10)
                    {
                        // 10 tecken
                        intFileVersionLenght = Convert.ToInt16(stringFileVersion.Substring(8, 2));
                    }

                    // Äldre version än version 15
                    if (intFileVersionLenght <= 14)
                    {
                        // "never mind" minnesallokering
                        try { priceGroup = null; }
                        // Fel
                        catch (Exception) { }

                        // Priskategori, skapa matris
                        priceGroup = new PriceGroup[5];

                        // Slinga pristyp
                        for (int intLoop2 = 0; intLoop2 < priceGroup.Length; intLoop2++)
                        {
                            // Instansiera klass pristyp
                            priceGroup[intLoop2] = new PriceGroup();

                            // Namn, läs värden
                            priceGroup[intLoop2].Name = BinObj.ReadString();
                        }
                    }

                    // Antal pappersstorlekar
                    short shortPaperSize = Convert.ToInt16(BinObj.ReadString());

                    // Antal pixlar per centimeter
                    floatPixelPerCm = Convert.ToSingle(BinObj.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    // "never mind" minnesallokering
                    try
                    {
                        // Sätt objekt till null
                        documentSize = null;
                    }
                    // Fel
                    catch (Exception)
                    {
                    }

                    // Pappersstorlek, skapa matris
                    documentSize = new DocumentSize[shortPaperSize];

                    // Slinga antal pappersstorlekar
                    for (int intLoop = 0; intLoop < documentSize.Length; intLoop++)
                    {
                        // Instansiera klass pappersstorlek
                        documentSize[intLoop] = new DocumentSize();
                    }

                    // Slinga återställning
                    for (int intLoop = 0; intLoop < shortPaperSize; intLoop++)
                    {
                        // X, läs värden
                        documentSize[intLoop].X = Convert.ToSingle(BinObj.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                        // Y, läs värden
                        documentSize[intLoop].Y = Convert.ToSingle(BinObj.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                        // Namn, läs värden
                        documentSize[intLoop].Name = BinObj.ReadString();

                        // X större än 99cm?
                        if (documentSize[intLoop].X > 99)
                        {
                            // Ta bort felaktig inmatning
                            documentSize[intLoop].X = 99;
                        }

                        // X mindre än 1cm?
                        if (documentSize[intLoop].X < 1)
                        {
                            // Ta bort felaktig inmatning
                            documentSize[intLoop].X = 1;
                        }

                        // Y större än 99cm?
                        if (documentSize[intLoop].Y > 99)
                        {
                            // Ta bort felaktig inmatning
                            documentSize[intLoop].Y = 99;
                        }

                        // Y mindre än 1cm?
                        if (documentSize[intLoop].Y < 1)
                        {
                            // Ta bort felaktig inmatning
                            documentSize[intLoop].Y = 1;
                        }
                    }

                    // Äldre version än version 15
                    if (intFileVersionLenght <= 14)
                    {
                        // Antal betalningsvillkor
                        short shortTerms = Convert.ToInt16(BinObj.ReadString());

                        // "never mind" minnesallokering
                        try { term = null; }
                        // Fel
                        catch (Exception) { }

                        // Villkor, skapa matris
                        term = new Terms[shortTerms];

                        // Slinga villkor
                        for (int intLoop = 0; intLoop < term.Length; intLoop++)
                        {
                            // Instansiera klass villkor
                            term[intLoop] = new Terms();
                        }

                        // Slinga återställning
                        for (int intLoop = 0; intLoop < shortTerms; intLoop++)
                        {
                            // Namn, läs värden
                            term[intLoop].Name = BinObj.ReadString();

                            // Dagar, läs värden
                            term[intLoop].Days = Convert.ToInt16(BinObj.ReadString());
                        }

                        // Äldre version än version 15
                        if (intFileVersionLenght <= 14)
                        {
                            // Antal enheter
                            short shortUnits = Convert.ToInt16(BinObj.ReadString());

                            // "never mind" minnesallokering
                            try { unit = null; }
                            // Fel
                            catch (Exception) { }

                            // Enheter, skapa matris
                            unit = new Units[shortUnits];

                            // Slinga enheter
                            for (int intLoop = 0; intLoop < unit.Length; intLoop++)
                            {
                                // Instansiera klass enheter
                                unit[intLoop] = new Units();
                            }

                            // Slinga återställning
                            for (int intLoop = 0; intLoop < shortUnits; intLoop++)
                            {
                                // Namn, läs värden
                                unit[intLoop].Name = BinObj.ReadString();

                                // Förkortning, läs värden
                                unit[intLoop].Abbreviation = BinObj.ReadString();
                            }
                        }
                    }

                    // Äldre version än version 14
                    if (intFileVersionLenght <= 13)
                    {
                        // Antal valutor
                        short shortCurrency = Convert.ToInt16(BinObj.ReadString());

                        // "never mind" minnesallokering
                        try { currency = null; }
                        // Fel
                        catch (Exception) { }

                        // Valuta, skapa matris
                        currency = new Currencies[shortCurrency];

                        // Slinga valuta
                        for (int intLoop = 0; intLoop < currency.Length; intLoop++)
                        {
                            // Instansiera klass valuta
                            currency[intLoop] = new Currencies();
                        }

                        // Slinga återställning
                        for (int intLoop = 0; intLoop < shortCurrency; intLoop++)
                        {
                            // International, läs värden
                            currency[intLoop].International = BinObj.ReadString();

                            // Namn, läs värden
                            currency[intLoop].Name = BinObj.ReadString();

                            // Förkortning, läs värden
                            currency[intLoop].Abbreviation = BinObj.ReadString();

                            // Suffix, läs värden
                            currency[intLoop].Suffix = Convert.ToBoolean(BinObj.ReadString());

                            // Decimaler, läs värden
                            currency[intLoop].Decimals = Convert.ToInt16(BinObj.ReadString());

                            // Avrundning, läs värden
                            currency[intLoop].Round = Convert.ToDouble(BinObj.ReadString());

                            // Divider, läs värden
                            currency[intLoop].Divider = Convert.ToBoolean(BinObj.ReadString());

                            // StringDivider, läs värden
                            currency[intLoop].StringDivider = BinObj.ReadString();

                            // UseInternational, läs värden
                            currency[intLoop].UseInternational = Convert.ToBoolean(BinObj.ReadString());

                            // UseAbbreviation, läs värden
                            currency[intLoop].UseAbbreviation = Convert.ToBoolean(BinObj.ReadString());

                            // Ignore, läs värden
                            currency[intLoop].Ignore = Convert.ToDouble(BinObj.ReadString());

                            // Redebit, läs värden
                            currency[intLoop].Redebit = Convert.ToDouble(BinObj.ReadString());

                            // Version 10 eller högre
                            if (intFileVersionLenght >= 10)
                            {
                                // RoundUp, läs värden
                                currency[intLoop].RoundUp = Convert.ToBoolean(BinObj.ReadString());

                                // RoundDown, läs värden
                                currency[intLoop].RoundDown = Convert.ToBoolean(BinObj.ReadString());
                            }

                            // Version 11 eller högre
                            if (intFileVersionLenght >= 11)
                            {
                                // Default, läs värden
                                currency[intLoop].Default = Convert.ToBoolean(BinObj.ReadString());
                            }
                        }
                    }

                    // Äldre version än version 15
                    if (intFileVersionLenght <= 14)
                    {
                        // Antal moms
                        short shortVat = Convert.ToInt16(BinObj.ReadString());

                        // "never mind" minnesallokering
                        try { vat = null; }
                        // Fel
                        catch (Exception) { }

                        // Moms, skapa matris
                        vat = new Vats[shortVat];

                        // Slinga moms
                        for (int intLoop = 0; intLoop < vat.Length; intLoop++)
                        {
                            // Instansiera klass moms
                            vat[intLoop] = new Vats();
                        }

                        // Slinga återställning
                        for (int intLoop = 0; intLoop < shortVat; intLoop++)
                        {
                            // Namn, läs värden
                            vat[intLoop].Name = BinObj.ReadString();

                            // Procent, läs värden
                            vat[intLoop].Percentage = Convert.ToSingle(BinObj.ReadString());
                        }

                        // Äldre version än version 15
                        if (intFileVersionLenght <= 14)
                        {
                            // Antal land
                            short shortCountries = Convert.ToInt16(BinObj.ReadString());

                            // "never mind" minnesallokering
                            try { country = null; }
                            // Fel
                            catch (Exception) { }

                            // Land, skapa matris
                            country = new Countries[shortCountries];

                            // Slinga land
                            for (int intLoop = 0; intLoop < country.Length; intLoop++)
                            {
                                // Instansiera klass land
                                country[intLoop] = new Countries();
                            }

                            // Slinga återställning
                            for (int intLoop = 0; intLoop < shortCountries; intLoop++)
                            {
                                // Namn, läs värden
                                country[intLoop].Name = BinObj.ReadString();

                                // Valuta, läs värden
                                country[intLoop].Currency = BinObj.ReadString();
                            }

                            // Äldre version än version 15
                            if (intFileVersionLenght <= 14)
                            {
                                // Antal titlar
                                short shortTitles = Convert.ToInt16(BinObj.ReadString());

                                // "never mind" minnesallokering
                                try { title = null; }
                                // Fel
                                catch (Exception) { }

                                // Titlar, skapa matris
                                title = new Titles[shortTitles];

                                // Slinga titlar
                                for (int intLoop = 0; intLoop < title.Length; intLoop++)
                                {
                                    // Instansiera klass titlar
                                    title[intLoop] = new Titles();
                                }

                                // Slinga återställning
                                for (int intLoop = 0; intLoop < shortTitles; intLoop++)
                                {
                                    // Namn, läs värden
                                    title[intLoop].Name = BinObj.ReadString();
                                }
                            }
                        }
                    }

                    // Meddelandehantering, läs värden
                    boolMessageValidate = Convert.ToBoolean(BinObj.ReadString());

                    // Meddelande radera, läs värden
                    boolMessageDelete = Convert.ToBoolean(BinObj.ReadString());

                    // Meddelande hjälp, läs värden
                    boolMessageHelp = Convert.ToBoolean(BinObj.ReadString());

                    // Sökresultat max, läs värden
                    searchMaxResults = Convert.ToInt16(BinObj.ReadString());

                    // Äldre version än version 15
                    if (intFileVersionLenght <= 14)
                    {
                        // Minsta ordernummer tillåten, läs värden
                        minimumOrderNumber = Convert.ToInt32(BinObj.ReadString());

                        // Separera ordernummer, läs värden
                        separateOrderNumber = Convert.ToBoolean(BinObj.ReadString());

                        // Ordernummer ökning, läs värden
                        increamentOrderNumber = Convert.ToInt32(BinObj.ReadString());

                        // Minsta biljettnumret tillåten, läs värden
                        minimumTicketNumber = Convert.ToInt32(BinObj.ReadString());

                        // Biljettnumber ökning, läs värden
                        increamentTicketNumber = Convert.ToInt32(BinObj.ReadString());

                        // Minsta avtalsnummer tillåten, läs värden
                        minimumAgreementNumber = Convert.ToInt32(BinObj.ReadString());

                        // Avtalsnummer ökning, läs värden
                        increamentAgreementNumber = Convert.ToInt32(BinObj.ReadString());

                        // Minsta kundnummer tillåten, läs värden
                        minimumCustomerNumber = Convert.ToInt32(BinObj.ReadString());

                        // Kundnummer ökning, läs värden
                        increamentCustomerNumber = Convert.ToInt32(BinObj.ReadString());

                        // Använd automatiskt kundnummer, läs värden
                        generateCustomerNumber = Convert.ToBoolean(BinObj.ReadString());

                        // Minsta fakturanummer tillåten, läs värden
                        minimumBillNumber = Convert.ToInt32(BinObj.ReadString());

                        // Fakturanummer ökning, läs värden
                        increamentBillNumber = Convert.ToInt32(BinObj.ReadString());

                        // Minsta kreditfakturanummer tillåten, läs värden
                        minimumCreditBillNumber = Convert.ToInt32(BinObj.ReadString());

                        // Kreditfakturanummer ökning, läs värden
                        increamentCreditBillNumber = Convert.ToInt32(BinObj.ReadString());

                        // Minsta avgiftsnummer tillåten, läs värden
                        minimumFeeNumber = Convert.ToInt32(BinObj.ReadString());

                        // Avgiftsnummer ökning, läs värden
                        increamentFeeNumber = Convert.ToInt32(BinObj.ReadString());

                        // Använd OCR, läs värden
                        ocrUse = Convert.ToBoolean(BinObj.ReadString());

                        // Använd kundnummer OCR, läs värden
                        ocrCustomerNumber = Convert.ToBoolean(BinObj.ReadString());

                        // Använd fakturanummer OCR, läs värden
                        ocrBillNumber = Convert.ToBoolean(BinObj.ReadString());

                        // Använd organisationsnummer OCR, läs värden
                        ocrOrganisationNumber = Convert.ToBoolean(BinObj.ReadString());

                        // Ordning kundnummer OCR, läs värden
                        ocrCustomerNumberOrder = Convert.ToInt16(BinObj.ReadString());

                        // Ordning fakturanummer OCR, läs värden
                        ocrBillNumberOrder = Convert.ToInt16(BinObj.ReadString());

                        // Ordning organisationsnummer OCR, läs värden
                        ocrOrganisationNumberOrder = Convert.ToInt16(BinObj.ReadString());

                        // Max antal i OCR, läs värden
                        maximumOcrNumber = Convert.ToInt16(BinObj.ReadString());

                        // Min antal i OCR, läs värden
                        minimumOcrNumber = Convert.ToInt16(BinObj.ReadString());

                        // Fyll OCR, läs värden
                        fillOcrNumber = BinObj.ReadString();

                        // Max antal påminnelser, läs värden
                        maxBillRemind = Convert.ToInt16(BinObj.ReadString());

                        // Avgift förra påminnelse, läs värden
                        feeBillRemind = Convert.ToInt16(BinObj.ReadString());

                        // Maximalt ett påminnelse, läs värden
                        maxOneBillRemind = Convert.ToBoolean(BinObj.ReadString());

                        // Rabattberäkning, läs värden
                        boolRebillRees = Convert.ToBoolean(BinObj.ReadString());

                        // Uppdatera avgiftstext, läs värden
                        boolUpdateFeeDescription = Convert.ToBoolean(BinObj.ReadString());

                        // Avgiftstext, läs värden
                        strUpdateFeeDescription = BinObj.ReadString();

                        // Rabatt standard
                        short shortStandardDiscount = Convert.ToInt16(BinObj.ReadString());

                        // "never mind" minnesallokering
                        try { standardDiscount = null; }
                        // Fel
                        catch (Exception) { }

                        // Rabattstandard, skapa matris
                        standardDiscount = new StandardDiscounts[shortStandardDiscount];

                        // Slinga rabatt standard
                        for (int intLoop = 0; intLoop < standardDiscount.Length; intLoop++)
                        {
                            // Instansiera klass rabatt standard
                            standardDiscount[intLoop] = new StandardDiscounts();
                        }

                        // Slinga återställning
                        for (int intLoop = 0; intLoop < shortStandardDiscount; intLoop++)
                        {
                            // Procent, läs värden
                            standardDiscount[intLoop].Percent = Convert.ToSingle(BinObj.ReadString());
                        }
                    }

                    // Spara dokument automatiskt, läs värden
                    saveFileAuto = Convert.ToBoolean(BinObj.ReadString());

                    // Spara dokumentupplösning, läs värden
                    saveFileResolution = Convert.ToInt16(BinObj.ReadString());

                    // Spara dokument bitnivå, läs värden
                    saveFileBit = Convert.ToInt16(BinObj.ReadString());

                    // Format, läs värden
                    saveFileFormat = BinObj.ReadString();

                    // Spara dokument transparant, läs värden
                    saveFileTransparent = Convert.ToBoolean(BinObj.ReadString());

                    // Faktura namn, läs värden
                    saveFileNameBill = BinObj.ReadString();

                    // Fakturapåminnelse namn, läs värden
                    saveFileNameBillRemind = BinObj.ReadString();

                    // Kreditfaktura namn, läs värden
                    saveFileNameCreditBill = BinObj.ReadString();

                    // Faktura sökväg, läs värden
                    saveFilePathBill = BinObj.ReadString();

                    // Fakturapåminnelse sökväg, läs värden
                    saveFilePathBillRemind = BinObj.ReadString();

                    // Kreditfaktura sökväg, läs värden
                    saveFilePathCreditBill = BinObj.ReadString();

                    // Version 2 eller högre?
                    if (intFileVersionLenght >= 2)
                    {
                        // Kundregister namn, läs värden
                        saveFileNameDocumentCustomer = BinObj.ReadString();

                        // Hyresavtal namn, läs värden
                        saveFileNameDocumentAgreement = BinObj.ReadString();

                        // Uppsägning namn, läs värden
                        saveFileNameDocumentCancel = BinObj.ReadString();

                        // Kundregister sökväg, läs värden
                        saveFilePathDocumentCustomer = BinObj.ReadString();

                        // Hyresavtal sökväg, läs värden
                        saveFilePathDocumentAgreement = BinObj.ReadString();

                        // Uppsägning sökväg, läs värden
                        saveFilePathDocumentCancel = BinObj.ReadString();
                    }

                    // Version 3 eller högre?
                    if (intFileVersionLenght >= 3)
                    {
                        // Spara faktura utskriftsdatum, läs värden
                        saveFileBillPrintDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara fakturapåminnelse utskriftsdatum, läs värden
                        saveFileBillRemindPrintDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara kreditfaktura utskriftsdatum, läs värden
                        saveFileCreditBillPrintDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara kundregister utskriftsdatum, läs värden
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara hyresavtal utskriftsdatum, läs värden
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara uppsägning utskriftsdatum, läs värden
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara faktura komponentdatum, läs värden
                        saveFileBillDocumentDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara fakturapåminnelse komponentdatum, läs värden
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara kreditfaktura komponentdatum, läs värden
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara kundregister komponentdatum, läs värden
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara hyresavtal komponentdatum, läs värden
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara uppsägning komponentdatum, läs värden
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Version 13 eller högre?
                    if (intFileVersionLenght >= 13)
                    {
                        // Offert namn, läs värden
                        saveFileNameOffer = BinObj.ReadString();

                        // Offert sökväg, läs värden
                        saveFilePathOffer = BinObj.ReadString();

                        // Spara offert utskriftsdatum, läs värden
                        saveFileOfferPrintDate = Convert.ToBoolean(BinObj.ReadString());

                        // Spara offert komponentdatum, läs värden
                        saveFileOfferDocumentDate = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Optimera prestanda, läs värden
                    boolOptimizePerformance = Convert.ToBoolean(BinObj.ReadString());

                    // Avancerad sökning automatisk, läs värden
                    boolAdvancedSearchAuto = Convert.ToBoolean(BinObj.ReadString());

                    // Visa avancerad sökning i sökresultat, läs värden
                    boolAdvancedSearchOpen = Convert.ToBoolean(BinObj.ReadString());

                    // Ta bort nya automatisk, läs värden
                    boolUnmarkNewAuto = Convert.ToBoolean(BinObj.ReadString());

                    // Ta bort nya dagar automatisk, läs värden
                    boolUnmarkNewDays = Convert.ToBoolean(BinObj.ReadString());

                    // Ta bort nya dagar, läs värden
                    intUnmarkNewDays = Convert.ToInt16(BinObj.ReadString());

                    // Version 4 eller högre?
                    if (intFileVersionLenght >= 4)
                    {
                        // Ta med sökningar som finns inuti sökt text, läs värden
                        boolIncludeAllSubstrings = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Fyll ComboBox max antal på kundnamn, läs värden
                    maxDropDown = Convert.ToInt16(BinObj.ReadString());

                    // Hämta senast ändrade kunder, läs värden
                    fillCustomerComboBoxes = Convert.ToBoolean(BinObj.ReadString());

                    // Max antal kunder i historik, läs värden
                    customerSearchHistory = Convert.ToInt16(BinObj.ReadString());

                    // Version 3 eller högre?
                    if (intFileVersionLenght >= 3)
                    {
                        // Infoga hyresavtal i uppsägning, läs värden
                        boolInsertDocumentAgreement = Convert.ToBoolean(BinObj.ReadString());

                        // Fråga vid infoga hyresavtal i uppsägning, läs värden
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(BinObj.ReadString());

                        // Infoga uppsägning i hyresavtal, läs värden
                        boolInsertDocumentCancel = Convert.ToBoolean(BinObj.ReadString());

                        // Fråga vid infoga uppsägning i hyresavtal, läs värden
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Version 4 eller högre?
                    if (intFileVersionLenght >= 4)
                    {
                        // Pdf titel, läs värden
                        pdfTitle = BinObj.ReadString();

                        // Pdf upphovsman, läs värden
                        pdfAuthor = BinObj.ReadString();

                        // Pdf ämne, läs värden
                        pdfSubject = BinObj.ReadString();

                        // Pdf nyckelord, läs värden
                        pdfKeywords = BinObj.ReadString();

                        // Kryptera Pdf-fakturor, läs värden
                        pdfSecurityBill = Convert.ToBoolean(BinObj.ReadString());

                        // Kryptera Pdf-fakturapåminnelser, läs värden
                        pdfSecurityBillRemind = Convert.ToBoolean(BinObj.ReadString());

                        // Kryptera Pdf-kreditfakturor, läs värden
                        pdfSecurityCreditBill = Convert.ToBoolean(BinObj.ReadString());

                        // Kryptera Pdf-hyresavtal, läs värden
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(BinObj.ReadString());

                        // Kryptera Pdf-kundregister, läs värden
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(BinObj.ReadString());

                        // Kryptera Pdf-uppsägning, läs värden
                        pdfSecurityDocumentCancel = Convert.ToBoolean(BinObj.ReadString());

                        // Användare lösenord, läs värden
                        pdfUserPassword = BinObj.ReadString();

                        // Ägare lösenord, läs värden
                        pdfOwnerPassword = BinObj.ReadString();

                        // Kryptering 40Bit, läs värden
                        pdfEncrypted40Bit = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt kopiera text, bilder med skärmläsare, läs värden
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt utskrift kommetarer, läs värden
                        pdfPermitAnnotations = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt setsättning dokumentet, läs värden
                        pdfPermitAssembleDocument = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt kopiera text, bilder, läs värden
                        pdfPermitExtractContent = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt fylla i texter, läs värden
                        pdfPermitFormsFill = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt utskrift hög kvalitet, läs värden
                        pdfPermitFullQualityPrint = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt ändring dokumentet, läs värden
                        pdfPermitModifyDocument = Convert.ToBoolean(BinObj.ReadString());

                        // Tillåt utskrift dokumentet, läs värden
                        pdfPermitPrint = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Version 6 eller högre?
                    if (intFileVersionLenght >= 6)
                    {
                        // Sökresultat SQL sorterings tillstånd
                        string sortOrderResults = BinObj.ReadString();

                        // Sortering finns i listan?
                        if (sortOrderResults == "ASC" || sortOrderResults == "DESC" || sortOrderResults == "")
                        {
                            // Sätt valt alternativ till sorteringstillståndet
                            sqlOrderResults = sortOrderResults;
                        }
                        else
                        {
                            // Sätt valt alternativ till ingen
                            sqlOrderResults = "";
                        }
                    }

                    // Version 7 eller högre?
                    if (intFileVersionLenght >= 7)
                    {
                        // E-postserver, läs värden
                        emailSmptServer = BinObj.ReadString();

                        // E-postserver port, läs värden
                        emailPort = BinObj.ReadString();

                        // E-postserver timeout, läs värden
                        emailTimeOut = Convert.ToInt16(BinObj.ReadString());

                        // Upphämtningskatalog, läs värden
                        emailPickupDirectoryLocation = BinObj.ReadString();

                        // Använd upphämtningskatalog, läs värden
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(BinObj.ReadString());

                        // E-post filnamn, läs värden
                        emailFileName = BinObj.ReadString();
                    }

                    // Version 9 eller högre?
                    if (intFileVersionLenght >= 9)
                    {
                        // Vänta x sekunder mellan varje e-postmeddelande, läs värden
                        emailWait = Convert.ToInt16(BinObj.ReadString());

                        // Maximalt x e-postmeddelanden varje session, läs värden
                        emailMax = Convert.ToInt16(BinObj.ReadString());
                    }

                    // Version 16 eller högre?
                    if (intFileVersionLenght >= 16)
                    {
                        // Hindra datorn från att gå i viloläge när e-postmeddelanden skickas, läs värden
                        emailPreventSleepMode = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Version 17 eller högre?
                    if (intFileVersionLenght >= 17)
                    {
                        // E-postkonto användarnamn, läs värden
                        emailUsername = DeCryptString(BinObj.ReadString());

                        // E-postkonto lösenord, läs värden
                        emailPassword = DeCryptString(BinObj.ReadString());

                        // Ssl anslutning, läs värden
                        emailSsl = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Version 8 eller högre?
                    if (intFileVersionLenght >= 8)
                    {
                        // Språkkultur, läs värden
                        cultureName = BinObj.ReadString();

                        // Teckenkodning, läs värden
                        encodingCodePage = Convert.ToInt32(BinObj.ReadString());
                    }

                    // Version 12 eller högre?
                    if (intFileVersionLenght >= 12)
                    {
                        // Maximalt uppdaterade kunder i sökresultatet, läs värden
                        intUpdateCurrentListMax = Convert.ToInt32(BinObj.ReadString());
                    }

                    // Version 18 eller högre?
                    if (intFileVersionLenght >= 18)
                    {
                        // Textdokument namn, läs värden
                        saveFileNameTextDocument = BinObj.ReadString();

                        // Textdokument sökväg, läs värden
                        saveFilePathTextDocument = BinObj.ReadString();

                        // Spara textdokument, läs värden
                        saveFileDateTextDocument = Convert.ToBoolean(BinObj.ReadString());
                    }

                    // Version 19 eller högre?
                    if (intFileVersionLenght >= 19)
                    {
                        // Förslagsvis ortsnamn automatiskt, läs värden
                        customerSuggestCity = Convert.ToBoolean(BinObj.ReadString());

                        // Förslagsvis genom ortsnamn med Versaler, läs värden
                        customerAddCitiesCapital = Convert.ToBoolean(BinObj.ReadString());

                        // Förslagsvis automatiskt ortsnamn, läs värden
                        customerAddCities = Convert.ToBoolean(BinObj.ReadString());
                    }
                    else
                    {
                        // Förslagsvis ortsnamn, inställning från gamla versioner
                        customerSuggestCity = true;

                        // Förslagsvis genom ortsnamn med Versaler, inställning från gamla versioner
                        customerAddCitiesCapital = false;

                        // Förslagsvis automatiskt ortsnamn, inställning från gamla versioner
                        customerAddCities = false;
                    }

                    // Version 20 eller högre?
                    if (intFileVersionLenght >= 20)
                    {
                        // Förslagsvis land automatiskt, läs värden
                        customerSuggestCountry = Convert.ToBoolean(BinObj.ReadString());
                    }
                    else
                    {
                        // Förslagsvis land, inställning från gamla versioner
                        customerSuggestCountry = true;
                    }

                    // E-postserver timeout utanför tillåtet intervall?
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
                        // Sätt värdet till standardinställning
                        emailTimeOut = 1;
                    }

                    // Vänta x sekunder mellan varje e-postmeddelande utanför tillåtet intervall?
                    if (emailWait < 1 || emailWait > 9999)
                    {
                        // Sätt värdet till standardinställning
                        emailWait = 1;
                    }

                    // Maximalt x e-postmeddelanden varje session utanför tillåtet intervall?
                    if (emailMax < 1 || emailMax > 9999)
                    {
                        // Sätt värdet till standardinställning
                        emailMax = 1;
                    }

                    // Stäng strömmen
                    FileObj.Close();

                    // Återställ fönstrets text
                    this.Text = stringStoreText;

                    // Resultat blev sant
                    return true;
                }
                // Något gick fel
                catch (Exception Ex)
                {
                    // Fel
                    try
                    {
                        // Stäng strömmen
                        FileObj.Close();
                    }
                    // Fel
                    catch (Exception) { }

                    // Om filen hittas inte, rapportera inte fel
                    if (Ex is System.IO.FileNotFoundException)
                    {
                        // För att hindra från att visa fel meddelande
                        return false;
                    }

                    // Wait
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                // Avsluta tråd på exit, eller om resultat uppnåtts
                finally
                {
                    // Avsluta LockObject
                    ProcessStop();
                }
            }

            // Återställ fönstrets text
            this.Text = stringStoreText;

            // Resultat blev falskt
            return false;
        }

        /// <summary>
        /// Writes only the culture name and the encoding code page to EEset_Simple.bin, separate
        /// from the full settings file. It retries up to maxSaveAttempts times with a pause of
        /// timeBetweenSaveLoad after each failure. It returns true on the first complete write and
        /// false if every attempt fails. Unlike SaveSettings, it does not change the window title
        /// while retrying.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            // Hanterad ström
            System.IO.FileStream FileObj = null;

            // Försök skriva filen flera gånger
            for (int intLoop = 0; intLoop < maxSaveAttempts; intLoop++)
            {
                // FileMode.Create replaces any earlier EEset_Simple.bin. The file holds only the
                // tag "Settings20", the culture name and the code page written as text, in that
                // order, so any reader must take exactly these three strings.
                try
                {
                    // Försök skapa en ström till inställningsfilen
                    FileObj = new System.IO.FileStream(binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);

                    // Skapa en binärskrivare
                    System.IO.BinaryWriter BinObj = new System.IO.BinaryWriter(FileObj);

                    // Dataobjekt typ (sträng)
                    BinObj.Write("Settings20");

                    // Språkkultur, skriv värden
                    BinObj.Write(cultureName);

                    // Teckenkodning, skriv värden
                    BinObj.Write(encodingCodePage.ToString());

                    // Stäng strömmen
                    FileObj.Close();

                    // Resultat blev sant
                    return true;
                }
                // Något gick fel
                catch (Exception)
                {
                    // Fel
                    try
                    {
                        // Stäng strömmen
                        FileObj.Close();
                    }
                    // Fel
                    catch (Exception) { }

                    // Wait
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // Fel
            try
            {
                // Stäng strömmen
                FileObj.Close();
            }
            // Fel
            catch (Exception) { }

            // Resultat blev falskt
            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin and returns true on the first complete write.
        /// It tries up to maxSaveAttempts times. After each failure it adds " (Sparar
        /// Inställningar...)" to the window title and waits timeBetweenSaveLoad before trying
        /// again. The original title is restored whether the method succeeds or gives up, and it
        /// returns false after the last attempt.
        /// </summary>
        private bool SaveSettings()
        {
            // Lagra fönstrets text
            string stringStoreText = this.Text;

            // Hanterad ström
            System.IO.FileStream FileObj = null;

            // Försök skriva filen flera gånger
            for (int intAttempt = 0; intAttempt < maxSaveAttempts; intAttempt++)
            {
                // The write order here is the file format and must stay identical to the read
                // order in LoadSettings for version 20. The tag "Settings20" must have exactly 10
                // characters so the reader can parse "20" from it. Adding a field means writing a
                // new tag such as "Settings21" and reading the field in LoadSettings only under
                // ">= 21"; otherwise older files would be misread. FileMode.Create truncates an
                // existing file, so a failure part-way leaves a shortened file until a later
                // attempt succeeds. Numbers and booleans are written as text through ToString and
                // parsed back with Convert. The paper-size count goes first because the reader
                // sizes its array from it before reading X, Y and Name for each entry. The e-mail
                // user name and password pass through EnCryptString, and the reader applies
                // DeCryptString to them. The PDF passwords are written as they are held.
                try
                {
                    // Försök skapa en ström till inställningsfilen
                    FileObj = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Create);

                    // Skapa en binärskrivare
                    System.IO.BinaryWriter BinObj = new System.IO.BinaryWriter(FileObj);

                    // Dataobjekt typ (sträng)
                    BinObj.Write("Settings20");

                    // Antal pappersstorlekar, skriv värden
                    BinObj.Write(documentSize.Length.ToString());

                    // Antal pixlar per centimeter, skriv värden
                    BinObj.Write(floatPixelPerCm.ToString());

                    // Slinga pappersstorlekar
                    for (int intLoop = 0; intLoop < documentSize.Length; intLoop++)
                    {
                        // X, skriv värden
                        BinObj.Write(documentSize[intLoop].X.ToString());

                        // Y, skriv värden
                        BinObj.Write(documentSize[intLoop].Y.ToString());

                        // Namn, skriv värden
                        BinObj.Write(documentSize[intLoop].Name);
                    }

                    // Meddelandehantering, skriv värden
                    BinObj.Write(boolMessageValidate.ToString());

                    // Meddelande radera, skriv värden
                    BinObj.Write(boolMessageDelete.ToString());

                    // Meddelande hjälp, skriv värden
                    BinObj.Write(boolMessageHelp.ToString());

                    // Sökresultat max, skriv värden
                    BinObj.Write(searchMaxResults.ToString());

                    // Spara dokument automatiskt, skriv värden
                    BinObj.Write(saveFileAuto.ToString());

                    // Spara dokumentupplösning, skriv värden
                    BinObj.Write(saveFileResolution.ToString());

                    // Spara dokument bitnivå, skriv värden
                    BinObj.Write(saveFileBit.ToString());

                    // Format, skriv värden
                    BinObj.Write(saveFileFormat);

                    // Spara dokument transparant, skriv värden
                    BinObj.Write(saveFileTransparent.ToString());

                    // Faktura namn, skriv värden
                    BinObj.Write(saveFileNameBill);

                    // Fakturapåminnelse namn, skriv värden
                    BinObj.Write(saveFileNameBillRemind);

                    // Kreditfaktura namn, skriv värden
                    BinObj.Write(saveFileNameCreditBill);

                    // Faktura sökväg, skriv värden
                    BinObj.Write(saveFilePathBill);

                    // Fakturapåminnelse sökväg, skriv värden
                    BinObj.Write(saveFilePathBillRemind);

                    // Kreditfaktura sökväg, skriv värden
                    BinObj.Write(saveFilePathCreditBill);

                    // Kundregister namn, skriv värden
                    BinObj.Write(saveFileNameDocumentCustomer);

                    // Hyresavtal namn, skriv värden
                    BinObj.Write(saveFileNameDocumentAgreement);

                    // Uppsägning namn, skriv värden
                    BinObj.Write(saveFileNameDocumentCancel);

                    // Kundregister sökväg, skriv värden
                    BinObj.Write(saveFilePathDocumentCustomer);

                    // Hyresavtal sökväg, skriv värden
                    BinObj.Write(saveFilePathDocumentAgreement);

                    // Uppsägning sökväg, skriv värden
                    BinObj.Write(saveFilePathDocumentCancel);

                    // Spara faktura utskriftsdatum, skriv värden
                    BinObj.Write(saveFileBillPrintDate.ToString());

                    // Spara fakturapåminnelse utskriftsdatum, skriv värden
                    BinObj.Write(saveFileBillRemindPrintDate.ToString());

                    // Spara kreditfaktura utskriftsdatum, skriv värden
                    BinObj.Write(saveFileCreditBillPrintDate.ToString());

                    // Spara kundregister utskriftsdatum, skriv värden
                    BinObj.Write(saveFileDocumentCustomerPrintDate.ToString());

                    // Spara hyresavtal utskriftsdatum, skriv värden
                    BinObj.Write(saveFileDocumentAgreementPrintDate.ToString());

                    // Spara uppsägning utskriftsdatum, skriv värden
                    BinObj.Write(saveFileDocumentCancelPrintDate.ToString());

                    // Spara faktura komponentdatum, skriv värden
                    BinObj.Write(saveFileBillDocumentDate.ToString());

                    // Spara fakturapåminnelse komponentdatum, skriv värden
                    BinObj.Write(saveFileBillRemindDocumentDate.ToString());

                    // Spara kreditfaktura komponentdatum, skriv värden
                    BinObj.Write(saveFileCreditBillDocumentDate.ToString());

                    // Spara kundregister komponentdatum, skriv värden
                    BinObj.Write(saveFileDocumentCustomerDocumentDate.ToString());

                    // Spara hyresavtal komponentdatum, skriv värden
                    BinObj.Write(saveFileDocumentAgreementDocumentDate.ToString());

                    // Spara uppsägning komponentdatum, skriv värden
                    BinObj.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // Offert namn, skriv värden
                    BinObj.Write(saveFileNameOffer);

                    // Offert sökväg, skriv värden
                    BinObj.Write(saveFilePathOffer);

                    // Spara offert utskriftsdatum, skriv värden
                    BinObj.Write(saveFileOfferPrintDate.ToString());

                    // Spara offert komponentdatum, skriv värden
                    BinObj.Write(saveFileOfferDocumentDate.ToString());

                    // Optimera prestanda, skriv värden
                    BinObj.Write(boolOptimizePerformance.ToString());

                    // Avancerad sökning automatisk, skriv värden
                    BinObj.Write(boolAdvancedSearchAuto.ToString());

                    // Visa avancerad sökning i sökresultat, skriv värden
                    BinObj.Write(boolAdvancedSearchOpen.ToString());

                    // Ta bort nya automatisk, skriv värden
                    BinObj.Write(boolUnmarkNewAuto.ToString());

                    // Ta bort nya dagar automatisk, skriv värden
                    BinObj.Write(boolUnmarkNewDays.ToString());

                    // Ta bort nya dagar, skriv värden
                    BinObj.Write(intUnmarkNewDays.ToString());

                    // Ta med sökningar som finns inuti sökt text, skriv värden
                    BinObj.Write(boolIncludeAllSubstrings.ToString());

                    // Fyll ComboBox max antal på kundnamn, skriv värden
                    BinObj.Write(maxDropDown.ToString());

                    // Hämta senast ändrade kunder, skriv värden
                    BinObj.Write(fillCustomerComboBoxes.ToString());

                    // Max antal kunder i historik, skriv värden
                    BinObj.Write(customerSearchHistory.ToString());

                    // Infoga hyresavtal i uppsägning, skriv värden
                    BinObj.Write(boolInsertDocumentAgreement.ToString());

                    // Fråga vid infoga hyresavtal i uppsägning, skriv värden
                    BinObj.Write(boolInsertDocumentAgreementAsk.ToString());

                    // Infoga uppsägning i hyresavtal, skriv värden
                    BinObj.Write(boolInsertDocumentCancel.ToString());

                    // Fråga vid infoga uppsägning i hyresavtal, skriv värden
                    BinObj.Write(boolInsertDocumentCancelAsk.ToString());

                    // Pdf titel, skriv värden
                    BinObj.Write(pdfTitle);

                    // Pdf upphovsman, skriv värden
                    BinObj.Write(pdfAuthor);

                    // Pdf ämne, skriv värden
                    BinObj.Write(pdfSubject);

                    // Pdf nyckelord, skriv värden
                    BinObj.Write(pdfKeywords);

                    // Kryptera Pdf-fakturor, skriv värden
                    BinObj.Write(pdfSecurityBill.ToString());

                    // Kryptera Pdf-fakturapåminnelser, skriv värden
                    BinObj.Write(pdfSecurityBillRemind.ToString());

                    // Kryptera Pdf-kreditfakturor, skriv värden
                    BinObj.Write(pdfSecurityCreditBill.ToString());

                    // Kryptera Pdf-hyresavtal, skriv värden
                    BinObj.Write(pdfSecurityDocumentAgreement.ToString());

                    // Kryptera Pdf-kundregister, skriv värden
                    BinObj.Write(pdfSecurityDocumentCustomer.ToString());

                    // Kryptera Pdf-uppsägning, skriv värden
                    BinObj.Write(pdfSecurityDocumentCancel.ToString());

                    // Användare lösenord, skriv värden
                    BinObj.Write(pdfUserPassword);

                    // Ägare lösenord, skriv värden
                    BinObj.Write(pdfOwnerPassword);

                    // Kryptering 40Bit, skriv värden
                    BinObj.Write(pdfEncrypted40Bit.ToString());

                    // Tillåt kopiera text, bilder med skärmläsare, skriv värden
                    BinObj.Write(pdfPermitAccessibilityExtractContent.ToString());

                    // Tillåt utskrift kommetarer, skriv värden
                    BinObj.Write(pdfPermitAnnotations.ToString());

                    // Tillåt setsättning dokumentet, skriv värden
                    BinObj.Write(pdfPermitAssembleDocument.ToString());

                    // Tillåt kopiera text, bilder, skriv värden
                    BinObj.Write(pdfPermitExtractContent.ToString());

                    // Tillåt fylla i texter, skriv värden
                    BinObj.Write(pdfPermitFormsFill.ToString());

                    // Tillåt utskrift hög kvalitet, skriv värden
                    BinObj.Write(pdfPermitFullQualityPrint.ToString());

                    // Tillåt ändring dokumentet, skriv värden
                    BinObj.Write(pdfPermitModifyDocument.ToString());

                    // Tillåt utskrift dokumentet, skriv värden
                    BinObj.Write(pdfPermitPrint.ToString());

                    // Sökresultat SQL sorterings tillstånd
                    BinObj.Write(sqlOrderResults);

                    // E-postserver, skriv värden
                    BinObj.Write(emailSmptServer);

                    // E-postserver port, skriv värden
                    BinObj.Write(emailPort);

                    // E-postserver timeout, skriv värden
                    BinObj.Write(emailTimeOut.ToString());

                    // Upphämtningskatalog, skriv värden
                    BinObj.Write(emailPickupDirectoryLocation);

                    // Använd upphämtningskatalog, skriv värden
                    BinObj.Write(emailSpecifiedPickupDirectory.ToString());

                    // E-post filnamn, skriv värden
                    BinObj.Write(emailFileName);

                    // Vänta x sekunder mellan varje e-postmeddelande, skriv värden
                    BinObj.Write(emailWait.ToString());

                    // Maximalt x e-postmeddelanden varje session, skriv värden
                    BinObj.Write(emailMax.ToString());

                    // Hindra datorn från att gå i viloläge när e-postmeddelanden skickas, skriv värden
                    BinObj.Write(emailPreventSleepMode.ToString());

                    // E-postkonto användarnamn, skriv värden
                    BinObj.Write(EnCryptString(emailUsername));

                    // E-postkonto lösenord, skriv värden
                    BinObj.Write(EnCryptString(emailPassword));

                    // Ssl anslutning, skriv värden
                    BinObj.Write(emailSsl.ToString());

                    // Språkkultur, skriv värden
                    BinObj.Write(cultureName);

                    // Teckenkodning, skriv värden
                    BinObj.Write(encodingCodePage.ToString());

                    // Maximalt antal uppdaterade kunder i sökresultatet, skriv värden
                    BinObj.Write(intUpdateCurrentListMax.ToString());

                    // Textdokument namn, skriv värden
                    BinObj.Write(saveFileNameTextDocument);

                    // Textdokument sökväg, skriv värden
                    BinObj.Write(saveFilePathTextDocument);

                    // Spara textdokument, skriv värden
                    BinObj.Write(saveFileDateTextDocument.ToString());

                    // Förslagsvis ortsnamn automatiskt, skriv värden
                    BinObj.Write(customerSuggestCity.ToString());

                    // Förslagsvis genom ortsnamn med Versaler, skriv värden
                    BinObj.Write(customerAddCitiesCapital.ToString());

                    // Förslagsvis automatiskt ortsnamn, skriv värden
                    BinObj.Write(customerAddCities.ToString());

                    // Förslagsvis land automatiskt, skriv värden
                    BinObj.Write(customerSuggestCountry.ToString());

                    // Stäng strömmen
                    FileObj.Close();

                    // Återställ fönstrets text
                    this.Text = stringStoreText;

                    // Resultat blev sant
                    return true;
                }
                // Något gick fel
                catch (Exception)
                {
                    // Fel
                    try
                    {
                        // Stäng strömmen
                        FileObj.Close();
                    }
                    // Fel
                    catch (Exception) { }

                    // Informera om att det sparas
                    this.Text = stringStoreText + " (Sparar Inställningar...)";

                    // Wait
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // Fel
            try
            {
                // Stäng strömmen
                FileObj.Close();
            }
            // Fel
            catch (Exception) { }

            // Återställ fönstrets text
            this.Text = stringStoreText;

            // Resultat blev falskt
            return false;
        }
    }
}
