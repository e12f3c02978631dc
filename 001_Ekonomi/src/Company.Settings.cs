/*
 * Reads and writes the form's user settings as a binary file in binDirectory. Every value, numbers
 * and booleans included, is stored as a length-prefixed string by BinaryWriter.Write and parsed
 * back with Convert after BinaryReader.ReadString. LoadSettings reads the version string first and
 * uses its number to decide which blocks the file holds, so the field order in SaveSettings, which
 * always writes version 20, must match the order LoadSettings reads for that version.
 * SaveSimplifiedSettings writes a separate small file holding only the version, culture name and
 * code page. All three methods retry after an exception up to a configured number of attempts,
 * closing the stream and sleeping timeBetweenSaveLoad between attempts, and report success as a
 * Boolean.
 */
using System;
using System.IO;
using System.IO.Compression;


///
/// Filen innehåller metoder för Företag.
///

namespace Ekonomi
{
    public partial class Company : System.Windows.Forms.Form
    {
        /// <summary>
        /// Läser in statiska inställningar från fil
        /// </summary>
        /// <returns>Returnerar true om inställningar lästs in, annars false</returns>
        private Boolean LoadSettings()
        {
            //Hämtar lokala ip:n och sparar i variabel
            localIpAddress = GetInformationIpAddress();

            //Sparar gamla rubriken
            String old = this.Text;

            //Meddelar det finns en process
            ProcessStart();

            //Prövar flera gånger
            FileStream binFile = null;
            // Each pass opens the file anew and ends in one of three ways: it returns true, it
            // returns false at once when the file does not exist, or it falls through to the next
            // pass after any other error. ProcessStart ran once before the loop, while the finally
            // block calls ProcessStop at the end of every pass, including the passes that return.
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++)
            {
                // Any exception from opening or parsing lands in the catch below. Fields assigned
                // before the failing read have already replaced their old values, and nothing here
                // rolls them back.
                try
                {
                    //Öppnar binär fil
                    binFile = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Open, System.IO.FileAccess.Read);

                    //Öppnar tillhörande läsare med ström
                    System.IO.BinaryReader sr = new System.IO.BinaryReader(binFile);

                    //Läser värden
                    String ver = sr.ReadString();
                    // Stays 0 when the version string has neither 9 nor 10 characters, so such a
                    // file is read with the oldest layout: every vr <= 14 block is read and every
                    // vr >= 2 block is skipped.
                    short vr = 0;
                    // The version number is taken from index 8 onward, after an eight-character
                    // prefix. For "Settings20" (10 characters) Substring(8, 2) gives "20"; for
                    // "Settings9" (9 characters) Substring(8, 1) gives "9". A non-digit there
                    // makes Convert.ToInt16 throw, which is handled like any other read failure
                    // and leads to a retry.
                    if (ver.Length == 9)
                        vr = Convert.ToInt16(ver.Substring(8, 1));
                    else if (ver.Length == 10)
                        vr = Convert.ToInt16(ver.Substring(8, 2));

                    // Only files with version 14 or lower begin with price group names.
                    // SaveSettings writes version 20 and no price groups, so for its files this
                    // block is skipped and priceGroup keeps whatever it held before.
                    if (vr <= 14)
                    {
                        //Typer av prissättningar

                        try
                        {
                            //Möjliggör uppdatering
                            priceGroup = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierungsprocess
                        priceGroup = new PriceGroup[5];

                        //Läser värden
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            // The array length is fixed at five, so exactly five names are
                            // consumed here whatever the file holds.
                            priceGroup[i] = new PriceGroup();
                            priceGroup[i].Name = sr.ReadString();
                        }
                    }

                    // Number of page sizes, which sets the array length below. A negative count
                    // makes the array allocation throw, and the pass then counts as a failed read.
                    short siDS = Convert.ToInt16(sr.ReadString());

                    //Avstånd i cm per pixel
                    floatPixelPerCm = Convert.ToSingle(sr.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                    try
                    {
                        //Möjliggör uppdatering av sidstorlekar
                        documentSize = null;
                    }
                    catch (Exception)
                    { }
                    // Every element is constructed in its own loop before any value is read, so no
                    // entry is null even if a read in the filling loop throws.
                    documentSize = new DocumentSize[siDS];

                    //Typer av sidstorlekar
                    for (int i = 0; i < documentSize.Length; i++)
                        documentSize[i] = new DocumentSize();
                    //Läser sidstorlekar
                    for (int i = 0; i < siDS; i++)
                    {
                        //Bredd som flyttal
                        double dtW = Convert.ToSingle(sr.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // Width and height are parsed as Single and then widened to double.
                        // SaveSettings writes them with the current culture's ToString, so the
                        // comma is replaced with a dot before parsing with the invariant culture,
                        // as for floatPixelPerCm above: a value saved as "21,5" reads back as
                        // 21.5.
                        documentSize[i].X = dtW;

                        //Höjd som flyttal
                        double dtH = Convert.ToSingle(sr.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // Height is read only after width and before the name, so each page size
                        // consumes exactly three strings in that order.
                        documentSize[i].Y = dtH;

                        //Namn på sidstorlek
                        documentSize[i].Name = sr.ReadString();

                        //Kontrollerar sidstorleken för dokumentbredden
                        if (documentSize[i].X > 99)
                            documentSize[i].X = 99;
                        // Width is clamped to the range 1 to 99 after reading, so a stored 150
                        // becomes 99 and 0.5 becomes 1. The clamp runs after Name is read, so it
                        // does not change how many strings are consumed.
                        if (documentSize[i].X < 1)
                            documentSize[i].X = 1;

                        //Kontrollerar sidstorleken för dokumentshöjden
                        if (documentSize[i].Y > 99)
                            documentSize[i].Y = 99;
                        // Height gets the same 1 to 99 clamp as width.
                        if (documentSize[i].Y < 1)
                            documentSize[i].Y = 1;
                    }


                    // Terms, and right after them units, are present only in files with version 14
                    // or lower.
                    if (vr <= 14)
                    {
                        //Nödvändiga villkor

                        short term_Number = Convert.ToInt16(sr.ReadString());

                        try
                        {
                            //Möjliggör uppdatering
                            term = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierungsprocess
                        term = new Terms[term_Number];

                        //Typer av villkor
                        for (int i = 0; i < term.Length; i++)
                            term[i] = new Terms();

                        //Läser värden
                        for (int i = 0; i < term_Number; i++)
                        {
                            // Each term consumes two strings, name and then day count, and Days
                            // must parse as a 16-bit integer.
                            term[i].Name = sr.ReadString();
                            term[i].Days = Convert.ToInt16(sr.ReadString());
                        }

                        //Mängdenheter

                        if (vr <= 14)
                        {
                            // The unit count comes directly after the last term, so a wrong term
                            // count shifts every later read.
                            short siU = Convert.ToInt16(sr.ReadString());

                            try
                            {
                                //Möjliggör uppdatering
                                unit = null;
                            }
                            catch (Exception)
                            { }

                            //Nyinitierungsprocess
                            unit = new Units[siU];

                            //Typer av mängdenheter
                            for (int i = 0; i < unit.Length; i++)
                            {
                                unit[i] = new Units();
                            }

                            //Läser värden
                            for (int i = 0; i < siU; i++)
                            {
                                // Each unit consumes a name and then an abbreviation.
                                unit[i].Name = sr.ReadString();
                                unit[i].Abbreviation = sr.ReadString();
                            }
                        }
                    }

                    // Currencies are present only up to version 13, one version earlier than the
                    // other old blocks, so a version 14 file goes straight from units to VAT
                    // rates.
                    if (vr <= 13)
                    {
                        //Valutor

                        short switch_number = Convert.ToInt16(sr.ReadString());

                        try
                        {
                            //Möjliggör uppdatering
                            currency = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierungsprocess
                        currency = new Currencies[switch_number];

                        //Typer av valutor
                        for (int i = 0; i < currency.Length; i++)
                            currency[i] = new Currencies();

                        //Läser värden
                        for (int i = 0; i < switch_number; i++)
                        {
                            // Each currency record starts with twelve strings in this fixed order.
                            // Booleans must be "True" or "False" text, and the double values are
                            // parsed with the current culture because no culture is passed here.
                            currency[i].International = sr.ReadString();
                            currency[i].Name = sr.ReadString();
                            currency[i].Abbreviation = sr.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(sr.ReadString());
                            currency[i].Decimals = Convert.ToInt16(sr.ReadString());
                            currency[i].Round = Convert.ToDouble(sr.ReadString());
                            currency[i].Divider = Convert.ToBoolean(sr.ReadString());
                            currency[i].StringDivider = sr.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(sr.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(sr.ReadString());
                            currency[i].Ignore = Convert.ToDouble(sr.ReadString());
                            currency[i].Redebit = Convert.ToDouble(sr.ReadString());
                            // Version 10 and later add two rounding flags per record, so a version
                            // 9 record is twelve strings and a version 10 record is fourteen.
                            if (vr >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(sr.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(sr.ReadString());
                            }
                            // Version 11 and later add the Default flag, so versions 11 to 13 read
                            // fifteen strings per currency.
                            if (vr >= 11)
                                currency[i].Default = Convert.ToBoolean(sr.ReadString());
                        }
                    }

                    // VAT rates and countries are present only in files with version 14 or lower,
                    // so a version 20 file skips both.
                    if (vr <= 14)
                    {
                        //Momsar

                        short sw_V = Convert.ToInt16(sr.ReadString());
                        try
                        {
                            //Möjliggör uppdatering
                            vat = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitieringsprocess
                        vat = new Vats[sw_V];

                        //Initierar momsar
                        for (int i = 0; i < vat.Length; i++)
                            vat[i] = new Vats();

                        //Läser värden
                        for (int i = 0; i < sw_V; i++)
                        {
                            // Each VAT entry is a name followed by a percentage parsed with
                            // Convert.ToSingle.
                            vat[i].Name = sr.ReadString();
                            vat[i].Percentage = Convert.ToSingle(sr.ReadString());
                        }

                        //Länder

                        if (vr <= 14)
                        {
                            // The country count follows the last VAT entry, and each country then
                            // supplies a name and a currency string.
                            short switch_countries = Convert.ToInt16(sr.ReadString());

                            try
                            {
                                //Möjliggör uppdatering
                                country = null;
                            }
                            catch (Exception)
                            { }

                            //Nyinitierungsprocess
                            country = new Countries[switch_countries];

                            //Initierar länderna
                            for (int i = 0; i < country.Length; i++)
                                country[i] = new Countries();

                            //Läser värden
                            for (int i = 0; i < switch_countries; i++)
                            {
                                country[i].Name = sr.ReadString();
                                country[i].Currency = sr.ReadString();
                            }
                        }
                    }

                    // Titles are present only in files with version 14 or lower and consist of a
                    // count followed by that many names.
                    if (vr <= 14)
                    {
                        //Titlar

                        short switch_titles = Convert.ToInt16(sr.ReadString());

                        try
                        {
                            //Möjliggör uppdatering
                            title = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierar
                        title = new Titles[switch_titles];

                        //Initierar titlarna
                        for (int i = 0; i < title.Length; i++)
                            title[i] = new Titles();

                        //Läser värden
                        for (int i = 0; i < switch_titles; i++)
                            title[i].Name = sr.ReadString();
                    }

                    //Statiska meddelanden
                    boolMessageValidate = Convert.ToBoolean(sr.ReadString());
                    // The three message flags and searchMaxResults are read in every version. In a
                    // version 20 file they sit directly after the page sizes, because every block
                    // between them is skipped.
                    boolMessageDelete = Convert.ToBoolean(sr.ReadString());
                    boolMessageHelp = Convert.ToBoolean(sr.ReadString());

                    //Maximal träffmängd vid sökning
                    searchMaxResults = Convert.ToInt16(sr.ReadString());

                    // OCR numbering, reminder settings and standard discounts form one block that
                    // exists only in files with version 14 or lower. SaveSettings writes none of
                    // these fields, so after a version 20 file is loaded they keep their earlier
                    // values.
                    if (vr <= 14)
                    {
                        //OCR-inställningar

                        minimumOrderNumber = Convert.ToInt32(sr.ReadString());
                        separateOrderNumber = Convert.ToBoolean(sr.ReadString());
                        increamentOrderNumber = Convert.ToInt32(sr.ReadString());
                        minimumTicketNumber = Convert.ToInt32(sr.ReadString());
                        increamentTicketNumber = Convert.ToInt32(sr.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(sr.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(sr.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(sr.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(sr.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(sr.ReadString());
                        minimumBillNumber = Convert.ToInt32(sr.ReadString());
                        increamentBillNumber = Convert.ToInt32(sr.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(sr.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(sr.ReadString());
                        minimumFeeNumber = Convert.ToInt32(sr.ReadString());
                        increamentFeeNumber = Convert.ToInt32(sr.ReadString());
                        ocrUse = Convert.ToBoolean(sr.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(sr.ReadString());
                        ocrBillNumber = Convert.ToBoolean(sr.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(sr.ReadString());
                        // The three order positions and the two OCR length limits are parsed as
                        // 16-bit integers, unlike the 32-bit minimum and increment values above.
                        ocrCustomerNumberOrder = Convert.ToInt16(sr.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(sr.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(sr.ReadString());
                        maximumOcrNumber = Convert.ToInt16(sr.ReadString());
                        minimumOcrNumber = Convert.ToInt16(sr.ReadString());
                        fillOcrNumber = sr.ReadString();

                        //Påminnelseinställningar
                        maxBillRemind = Convert.ToInt16(sr.ReadString());
                        feeBillRemind = Convert.ToInt16(sr.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(sr.ReadString());
                        boolRebillRees = Convert.ToBoolean(sr.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(sr.ReadString());
                        strUpdateFeeDescription = sr.ReadString();
                        //standardrabatter
                        short siSD = Convert.ToInt16(sr.ReadString());
                        // The discount count comes right after the reminder strings, and each
                        // discount then supplies one percentage.
                        try
                        {
                            //Möjliggör uppdatering
                            standardDiscount = null;
                        }
                        catch (Exception)
                        { }

                        //Nyinitierar
                        standardDiscount = new StandardDiscounts[siSD];

                        //Initierar standardrabatter
                        for (int i = 0; i < standardDiscount.Length; i++)
                            standardDiscount[i] = new StandardDiscounts();

                        //Läser värden
                        for (int i = 0; i < siSD; i++)
                            standardDiscount[i].Percent = Convert.ToSingle(sr.ReadString());
                    }

                    //Sparar automatisk bild av utskrivna dokument
                    saveFileAuto = Convert.ToBoolean(sr.ReadString());
                    // The image saving settings are read in every version; in a version 20 file
                    // they follow searchMaxResults directly.
                    saveFileResolution = Convert.ToInt16(sr.ReadString());
                    saveFileBit = Convert.ToInt16(sr.ReadString());
                    saveFileFormat = sr.ReadString();
                    saveFileTransparent = Convert.ToBoolean(sr.ReadString());

                    //Sökväg & filnamn för sparade bilder
                    saveFileNameBill = sr.ReadString();
                    saveFileNameBillRemind = sr.ReadString();
                    saveFileNameCreditBill = sr.ReadString();
                    saveFilePathBill = sr.ReadString();
                    saveFilePathBillRemind = sr.ReadString();
                    saveFilePathCreditBill = sr.ReadString();

                    // Customer, agreement and cancel document names and paths start with version
                    // 2. A file with vr 0 or 1 has none of them, and the fields keep their earlier
                    // values.
                    if (vr >= 2)
                    {
                        saveFileNameDocumentCustomer = sr.ReadString();
                        saveFileNameDocumentAgreement = sr.ReadString();
                        saveFileNameDocumentCancel = sr.ReadString();
                        saveFilePathDocumentCustomer = sr.ReadString();
                        saveFilePathDocumentAgreement = sr.ReadString();
                        saveFilePathDocumentCancel = sr.ReadString();
                    }

                    //Inställning som skriver ut datum i dokument
                    if (vr >= 3)
                    {
                        // Version 3 adds twelve flags: six print-date flags followed by six
                        // document-date flags, in the same document order that SaveSettings
                        // writes.
                        saveFileBillPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(sr.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(sr.ReadString());
                    }

                    //Nya inställningar för offerter för sparade bilder
                    if (vr >= 13)
                    {
                        //Sökväg & filnamn för sparade bilder
                        saveFileNameOffer = sr.ReadString();
                        // Offer name, path and the two date flags start with version 13.
                        saveFilePathOffer = sr.ReadString();

                        //Inställning som skriver ut datum i dokument
                        saveFileOfferPrintDate = Convert.ToBoolean(sr.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(sr.ReadString());
                    }

                    //Optimering av prestanda
                    boolOptimizePerformance = Convert.ToBoolean(sr.ReadString());

                    //Avancerade sökningar denna session
                    boolAdvancedSearchAuto = Convert.ToBoolean(sr.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(sr.ReadString());

                    //Avmarkering av markerade objekt för visuell markering för ny information av objekt
                    boolUnmarkNewAuto = Convert.ToBoolean(sr.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(sr.ReadString());
                    // The day count for unmarking is parsed as a 16-bit integer.
                    intUnmarkNewDays = Convert.ToInt16(sr.ReadString());

                    //Fulltext
                    if (vr >= 4)
                        boolIncludeAllSubstrings = Convert.ToBoolean(sr.ReadString());

                    //Max rullgardin
                    maxDropDown = Convert.ToInt16(sr.ReadString());

                    //Fyll kundväljar-comboboxarna
                    fillCustomerComboBoxes = Convert.ToBoolean(sr.ReadString());

                    //Kundsökningshistoria
                    customerSearchHistory = Convert.ToInt16(sr.ReadString());

                    //Automatiskt besvarande av avtalsdokument
                    if (vr >= 3)
                    {
                        // These four flags share the version 3 condition with the date flags but
                        // are read much later, after customerSearchHistory, because that is where
                        // they sit in the file.
                        boolInsertDocumentAgreement = Convert.ToBoolean(sr.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(sr.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(sr.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(sr.ReadString());
                    }

                    //Pdf-inställningar
                    if (vr >= 4)
                    {
                        //Dokumentegenskaper
                        pdfTitle = sr.ReadString();
                        // PDF settings start with version 4 and take twenty-one strings: four
                        // property strings, six security flags, two password strings and nine
                        // permission flags.
                        pdfAuthor = sr.ReadString();
                        pdfSubject = sr.ReadString();
                        pdfKeywords = sr.ReadString();

                        //Säkerhet
                        pdfSecurityBill = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(sr.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(sr.ReadString());
                        pdfUserPassword = sr.ReadString();
                        pdfOwnerPassword = sr.ReadString();

                        //Behörigheter
                        pdfEncrypted40Bit = Convert.ToBoolean(sr.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(sr.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(sr.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(sr.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(sr.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(sr.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(sr.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(sr.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(sr.ReadString());
                    }

                    // The sort direction is accepted only as "ASC", "DESC" or an empty string. Any
                    // other text, lowercase "asc" included, is replaced with an empty string.
                    if (vr >= 6)
                    {
                        //Resultatsortering i databasen, som parameter till SQL order by
                        String ob = sr.ReadString();
                        sqlOrderResults = ob;

                        //Kollar så inställningen är korrekt
                        if (ob != "ASC" && ob != "DESC" && ob != "")
                            sqlOrderResults = "";
                    }

                    // Mail server settings start with version 7. The port stays text, while the
                    // timeout is parsed as a 16-bit integer and range-checked near the end of the
                    // method.
                    if (vr >= 7)
                    {
                        //E-post, meddelandeinställningar
                        emailSmptServer = sr.ReadString();
                        emailPort = sr.ReadString();
                        emailTimeOut = Convert.ToInt16(sr.ReadString());
                        emailPickupDirectoryLocation = sr.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(sr.ReadString());
                        emailFileName = sr.ReadString();
                    }

                    // Send-pause settings start with version 9 and are range-checked at the end
                    // together with the timeout.
                    if (vr >= 9)
                    {
                        //E-post, inställningar i pausering av avsändning av meddelanden
                        emailWait = Convert.ToInt16(sr.ReadString());
                        emailMax = Convert.ToInt16(sr.ReadString());
                    }

                    // Version 16 adds this single flag.
                    if (vr >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(sr.ReadString());
                    }

                    //E-post, inloggning och SSL-krypteringsinställning
                    if (vr >= 17)
                    {
                        // Credentials start with version 17 and pass through DeCryptString, the
                        // counterpart of EnCryptString in SaveSettings. A version 20 file only
                        // reads back the values that were saved if the two functions undo each
                        // other.
                        emailUsername = DeCryptString(sr.ReadString());
                        emailPassword = DeCryptString(sr.ReadString());
                        emailSsl = Convert.ToBoolean(sr.ReadString());
                    }

                    // Culture and code page start with version 8, yet in the file they come after
                    // the version 16 and 17 e-mail fields. The reading order follows the file
                    // layout, not the version numbers.
                    if (vr >= 8)
                    {
                        //Vilken språkfil som används
                        cultureName = sr.ReadString();
                        encodingCodePage = Convert.ToInt32(sr.ReadString());
                    }

                    // Version 12 adds the list length, which is stored after the culture settings.
                    if (vr >= 12)
                        //Antal poster som visas i lista efter uppdatering av objektet
                        intUpdateCurrentListMax = Convert.ToInt32(sr.ReadString());

                    //Textdokumentssparande
                    if (vr >= 18)
                    {
                        // Text document saving starts with version 18 and takes a name, a path and
                        // a date flag.
                        saveFileNameTextDocument = sr.ReadString();
                        saveFilePathTextDocument = sr.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(sr.ReadString());
                    }

                    //Lägger till alla orter som finns i databasen som förslag, kontrolleras i textbox samt defaultvärde
                    if (vr >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(sr.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(sr.ReadString());
                        customerAddCities = Convert.ToBoolean(sr.ReadString());
                    }
                    else
                    {
                        // Files older than version 19 have no city fields, so fixed defaults are
                        // set here instead of keeping earlier values: suggestion on and both
                        // additions off. Likewise, country suggestion defaults to on below version
                        // 20.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }

                    //Lägger till alla länder som finns i databasen som förslag, kontrolleras i textbox samt defaultvärde
                    if (vr >= 20)
                        customerSuggestCountry = Convert.ToBoolean(sr.ReadString());
                    else
                        customerSuggestCountry = true;

                    //Kontrollerar parameter
                    short newTimeout = emailTimeOut;
                    // The timeout is forced to 1 when it lies outside 1 to 9999, so 0 or 10000
                    // become 1 while 30 stays. For files before version 7 the value checked is
                    // whatever emailTimeOut held before the call.
                    if (newTimeout < 1 || newTimeout > 9999)
                        emailTimeOut = 1;

                    //Kontrollerar parameter
                    short newWait = emailWait;
                    // The same range rule applies to the wait value; before version 9 it is the
                    // value held before loading.
                    if (newWait < 1 || newWait > 9999)
                        emailWait = 1;

                    //Kontrollerar parameter
                    short newMax = emailMax;
                    // The same range rule applies to the maximum.
                    if (newMax < 1 || newMax > 9999)
                        emailMax = 1;

                    //Stänger filströmmen
                    binFile.Close();

                    //Ändrar rubriken tillbaka
                    this.Text = old;

                    //Returnerar rätt värde
                    return true;
                }
                catch (System.Exception exc)
                {
                    //Stänger filenEn
                    try
                    {
                        // binFile is null when the FileStream constructor itself threw, so Close
                        // raises an exception here and the empty catch absorbs it. On a later pass
                        // binFile may still refer to the stream closed in an earlier pass.
                        binFile.Close();
                    }
                    catch (System.Exception)
                    { }

                    //Kollar felmeddelanedt
                    if (exc is System.IO.FileNotFoundException)
                        return false;
                    else
                        //Pausar lite
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    //Stänger processen
                    ProcessStop();
                }
            }

            //Ändrar rubriken tillbaka
            this.Text = old;

            //Returnerar rätt
            return false;
        }

        /// <summary>
        /// Sparar ned förenklade inställningar binärt
        /// </summary>
        /// <returns>Returnerar true om inställningar sparats, annars false</returns>
        private Boolean SaveSimplifiedSettings()
        {
            //Skapar en filström
            FileStream binFile = null;

            //Sätter igång att vänta
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                // FileMode.Create replaces an existing EEset_Simple.bin, so a failed pass can
                // leave a partly written file that the next pass overwrites from the start.
                try
                {
                    //Skapar binär fil
                    binFile = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);

                    //Öppnar binär skrivare
                    BinaryWriter bw = new BinaryWriter(binFile);

                    //Sparar inställningsversion
                    bw.Write("Settings20");

                    //Sparar cultureName
                    bw.Write(cultureName);

                    //Sparar encodingCodePage
                    int temps = encodingCodePage;
                    // The code page is written as its decimal text, like every number in these
                    // files.
                    bw.Write(temps.ToString());


                    // Closing binFile flushes what was written and releases the file before the
                    // method returns true.
                    binFile.Close();

                    //Returnerar
                    return true;
                }
                catch (System.Exception)
                {
                    //Stänger den andra filen också
                    try
                    {
                        // Close may run on null when the constructor failed, and the empty catch
                        // absorbs that.
                        binFile.Close();
                    }
                    catch (System.Exception)
                    { }

                    //Sover lite
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            //Stänger den andra filen
            try
            {
                // After the last failed pass the stream was already closed in the catch, so this
                // call either has no further effect or throws on null and is absorbed.
                binFile.Close();
            }
            catch (System.Exception)
            { }

            // Reached only when every one of the maxSaveAttempts passes threw.
            return false;
        }

        /// <summary>
        /// Sparar undan inställningar som kan ändras av användaren (icke hårdkodade nödvändighetsvillkor)
        /// </summary>
        /// <returns>Returnerar true om inställningar sparats, annars false</returns>
        private Boolean SaveSettings()
        {
            //Kollar rubriken
            String old = this.Text;

            //Skapar en filström
            FileStream binFile = null;

            //Pausar och sätter igång att vänta
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                // Uses the same retry pattern as the simplified save, but a failed pass also adds
                // a saving notice to the form title until the method ends.
                try
                {
                    //Skapar binär fil
                    binFile = new FileStream(binDirectory + "EEset.bin", FileMode.Create);

                    //Öppnar tillhörande binär skrivare med ström
                    BinaryWriter bw = new BinaryWriter(binFile);

                    //Sparar inställningsversion
                    bw.Write("Settings20");

                    //Sparar sidstorlekarna för dokument som kan skrivas ut
                    int b1 = documentSize.Length;
                    // From here on, the write order is the version 20 layout that LoadSettings
                    // expects: the page size count, then the pixel scale, then each size, with
                    // every number written as culture-dependent text.
                    bw.Write(b1.ToString());

                    //Avstånd i cm per pixel
                    float fl = floatPixelPerCm;
                    // Written with the current culture, so a comma can appear as the decimal
                    // separator; LoadSettings turns it back into a dot before parsing.
                    bw.Write(fl.ToString());

                    //Sparar sidstorlekarna
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        // Each size is written as three strings, width, height and name, the same
                        // triplet LoadSettings reads. The 1 to 99 clamp is applied only when
                        // loading.
                        double d1 = documentSize[i].X;
                        bw.Write(d1.ToString());

                        d1 = documentSize[i].Y;
                        bw.Write(d1.ToString());

                        bw.Write(documentSize[i].Name);
                    }

                    //Sparar statiska användningsmeddelanden
                    bool b5 = boolMessageValidate;
                    // Booleans are stored as the "True" or "False" text from ToString, which
                    // Convert.ToBoolean accepts on load.
                    bw.Write(b5.ToString());
                    b5 = boolMessageDelete;
                    bw.Write(b5.ToString());
                    b5 = boolMessageHelp;
                    bw.Write(b5.ToString());

                    //Sparar maximal träffmängd vid sökning
                    short s1 = searchMaxResults;
                    bw.Write(s1.ToString());

                    //Sparar inställningar för automatisk bild av utskrivna dokument
                    b5 = saveFileAuto;
                    bw.Write(b5.ToString());

                    s1 = saveFileResolution;
                    bw.Write(s1.ToString());

                    s1 = saveFileBit;
                    bw.Write(s1.ToString());

                    bw.Write(saveFileFormat);

                    b5 = saveFileTransparent;
                    bw.Write(b5.ToString());

                    //Sökväg & filnamn för sparade bilder
                    bw.Write(saveFileNameBill);
                    bw.Write(saveFileNameBillRemind);
                    bw.Write(saveFileNameCreditBill);
                    bw.Write(saveFilePathBill);
                    bw.Write(saveFilePathBillRemind);
                    bw.Write(saveFilePathCreditBill);

                    //Sparar sökvägar och filnamn för dokument
                    bw.Write(saveFileNameDocumentCustomer);
                    // Written without a version test because files written here carry version 20,
                    // which includes the version 2 fields.
                    bw.Write(saveFileNameDocumentAgreement);
                    bw.Write(saveFileNameDocumentCancel);
                    bw.Write(saveFilePathDocumentCustomer);
                    bw.Write(saveFilePathDocumentAgreement);
                    bw.Write(saveFilePathDocumentCancel);

                    //Inställning som skriver ut datum i dokument
                    b5 = saveFileBillPrintDate;
                    // Six print-date flags are followed by six document-date flags, the order
                    // LoadSettings reads under vr >= 3.
                    bw.Write(b5.ToString());
                    b5 = saveFileBillRemindPrintDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileCreditBillPrintDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileDocumentCustomerPrintDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileDocumentAgreementPrintDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileDocumentCancelPrintDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileBillDocumentDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileBillRemindDocumentDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileCreditBillDocumentDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileDocumentCustomerDocumentDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileDocumentAgreementDocumentDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileDocumentCancelDocumentDate;
                    bw.Write(b5.ToString());

                    //Nya inställningar för offerter för sparade bilder
                    //Sökväg & filnamn för sparade bilder
                    bw.Write(saveFileNameOffer);
                    // The offer fields sit between the date flags and the performance flag,
                    // matching their version 13 slot in LoadSettings.
                    bw.Write(saveFilePathOffer);

                    //Inställning som skriver ut datum i dokument
                    b5 = saveFileOfferPrintDate;
                    bw.Write(b5.ToString());
                    b5 = saveFileOfferDocumentDate;
                    bw.Write(b5.ToString());

                    //Informerar om prestandaoptimering finns aktiverad och sparar statusen
                    b5 = boolOptimizePerformance;
                    bw.Write(b5.ToString());

                    //Sparar inställningar för avancerad sökning
                    b5 = boolAdvancedSearchAuto;
                    bw.Write(b5.ToString());
                    b5 = boolAdvancedSearchOpen;
                    bw.Write(b5.ToString());

                    //Sparar inställningar för markeringsframhävning av ny information
                    b5 = boolUnmarkNewAuto;
                    bw.Write(b5.ToString());
                    b5 = boolUnmarkNewDays;
                    bw.Write(b5.ToString());
                    s1 = intUnmarkNewDays;
                    bw.Write(s1.ToString());

                    //Fulltext
                    b5 = boolIncludeAllSubstrings;
                    // The fulltext flag goes between the unmark day count and maxDropDown, the
                    // slot LoadSettings reads under vr >= 4.
                    bw.Write(b5.ToString());

                    //Max rullgardin
                    s1 = maxDropDown;
                    bw.Write(s1.ToString());

                    //Fyll kundväljar-comboboxarna
                    b5 = fillCustomerComboBoxes;
                    bw.Write(b5.ToString());

                    //Sparar inställning för hur många sökningar som skall visas i rullgardinsmenyn (Historik)
                    int s2 = customerSearchHistory;
                    // Copied to an int before writing, but LoadSettings parses it with
                    // Convert.ToInt16, so the value must fit in a 16-bit integer to load back.
                    bw.Write(s2.ToString());

                    //Sparar inställningar för automatiken när avtalsdokument besvaras
                    b5 = boolInsertDocumentAgreement;
                    // The four answer-automation flags come after the search history, matching
                    // their late position in LoadSettings.
                    bw.Write(b5.ToString());

                    b5 = boolInsertDocumentAgreementAsk;
                    bw.Write(b5.ToString());

                    b5 = boolInsertDocumentCancel;
                    bw.Write(b5.ToString());

                    b5 = boolInsertDocumentCancelAsk;
                    bw.Write(b5.ToString());

                    //Sparar pdf-inställningar

                    //Dokumentegenskaper
                    bw.Write(pdfTitle);
                    bw.Write(pdfAuthor);
                    bw.Write(pdfSubject);
                    bw.Write(pdfKeywords);

                    //Säkerhet
                    b5 = pdfSecurityBill;
                    // Six security flags are followed by two password strings and nine permission
                    // flags; the total of twenty-one PDF strings must match what LoadSettings
                    // reads.
                    bw.Write(b5.ToString());
                    b5 = pdfSecurityBillRemind;
                    bw.Write(b5.ToString());
                    b5 = pdfSecurityCreditBill;
                    bw.Write(b5.ToString());
                    b5 = pdfSecurityDocumentAgreement;
                    bw.Write(b5.ToString());
                    b5 = pdfSecurityDocumentCustomer;
                    bw.Write(b5.ToString());
                    b5 = pdfSecurityDocumentCancel;
                    bw.Write(b5.ToString());
                    bw.Write(pdfUserPassword);
                    bw.Write(pdfOwnerPassword);

                    //Behörigheter
                    b5 = pdfEncrypted40Bit;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitAccessibilityExtractContent;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitAnnotations;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitAssembleDocument;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitExtractContent;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitFormsFill;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitFullQualityPrint;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitModifyDocument;
                    bw.Write(b5.ToString());
                    b5 = pdfPermitPrint;
                    bw.Write(b5.ToString());

                    //Sparar resultatsorteringen från databasen, som parameter till SQL order by
                    bw.Write(sqlOrderResults);

                    //E-post, sparar meddelandeinställningar
                    bw.Write(emailSmptServer);
                    // The port is written as text and the timeout as the text of a short, in the
                    // version 7 order that LoadSettings reads.
                    bw.Write(emailPort);
                    s1 = emailTimeOut;
                    bw.Write(s1.ToString());
                    bw.Write(emailPickupDirectoryLocation);
                    b5 = emailSpecifiedPickupDirectory;
                    bw.Write(b5.ToString());
                    bw.Write(emailFileName);

                    //E-post, inställningar i pausering av avsändning av meddelanden
                    s1 = emailWait;
                    // Wait, maximum and the version 16 sleep flag follow directly, in that order.
                    bw.Write(s1.ToString());
                    s1 = emailMax;
                    bw.Write(s1.ToString());
                    b5 = emailPreventSleepMode;
                    bw.Write(b5.ToString());

                    //E-post, inloggning och SSL-krypteringsinställning
                    bw.Write(EnCryptString(emailUsername));
                    // Username and password go through EnCryptString before writing, and
                    // LoadSettings passes them through DeCryptString.
                    bw.Write(EnCryptString(emailPassword));
                    b5 = emailSsl;
                    bw.Write(b5.ToString());

                    //Vilken språkfil som används
                    bw.Write(cultureName);
                    // Culture and code page come after the whole e-mail block, the slot
                    // LoadSettings reads under vr >= 8.
                    int back = encodingCodePage;
                    bw.Write(back.ToString());

                    //Sparar antal poster som visas i lista efter uppdatering av objektet
                    s2 = intUpdateCurrentListMax;
                    // Written from an int variable; LoadSettings parses it back with
                    // Convert.ToInt32.
                    bw.Write(s2.ToString());

                    //Sparar inställningar för textdokumentsparande
                    bw.Write(saveFileNameTextDocument);
                    bw.Write(saveFilePathTextDocument);

                    b5 = saveFileDateTextDocument;
                    // The text document date flag closes the version 18 group.
                    bw.Write(b5.ToString());

                    //Sparar inställningar för förslag i textbox
                    b5 = customerSuggestCity;
                    // The three city flags and the country flag end the file. LoadSettings reads
                    // them only when the version is at least 19 and 20, which the "Settings20"
                    // header written here satisfies.
                    bw.Write(b5.ToString());

                    b5 = customerAddCitiesCapital;
                    bw.Write(b5.ToString());

                    b5 = customerAddCities;
                    bw.Write(b5.ToString());

                    b5 = customerSuggestCountry;
                    bw.Write(b5.ToString());

                    //Stänger filströmmen
                    binFile.Close();

                    //Ändrar rubriken tillbaka
                    this.Text = old;

                    //Returnerar rätt värde
                    return true;
                }
                catch (System.Exception)
                {
                    //Stänger de andra filen också
                    try
                    {
                        // Close is wrapped in its own try because binFile may be null or may still
                        // refer to an earlier, already closed stream.
                        binFile.Close();
                    }
                    catch (System.Exception)
                    { }

                    // The title shows a saving notice while the method retries; it is set back to
                    // old after a later success or after the last attempt.
                    this.Text = old + " (Sparar Inställningar...)";

                    //Sover lite
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            //Stänger de andra filen också
            try
            {
                // An extra close after every attempt has failed; an exception from a null binFile
                // is absorbed.
                binFile.Close();
            }
            catch (System.Exception)
            { }

            //Ändrar rubriken tillbaka
            this.Text = old;

            //Returnerar rätt värde
            return false;
        }
    }
}
