/*
 * Saves the form's settings to binary files under binDirectory and reads them back. Every value is
 * stored as a length-prefixed string. LoadSettings opens EEset.bin and reads a layout version from
 * the leading header string. That version decides which blocks of values the file holds, so files
 * written in older layouts still load, and settings absent from a layout either keep their current
 * field values or get fixed defaults. SaveSettings writes the newest layout under the header
 * "Settings20", in the exact order LoadSettings reads for versions above 14.
 * SaveSimplifiedSettings writes only that header and the culture data to EEset_Simple.bin. Each
 * method retries after an exception up to a configured count, pausing timeBetweenSaveLoad between
 * attempts, and returns whether it succeeded.
 */
using System;
using System.Security.Principal;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Threading;
using System.IO;
using System.Management;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Xml.Serialization;
using System.Web;
using System.Net.Mail;

namespace Ekonomi
{
    public partial class EmailCompanyAddress : Form
    {
        //Lädda och använda inställningar
        private bool LoadSettings()
        {
            //Hämta och lägg in IP-adress
            localIpAddress = this.GetInformationIpAddress();
            // Captures the title text so it can be restored before returning true and again after
            // all attempts are used up.
            string formtext = this.Text;
            //Börja processen
            ProcessStart();
            // The stream is declared outside the loop so the catch block can close whatever the
            // failed attempt opened; the empty inner catch absorbs any error from that close,
            // including fs still being null because opening never succeeded.
            FileStream fs = null;
            int j = 0;
            // Each pass is one complete read of the file from its start. Any exception other than
            // FileNotFoundException pauses for timeBetweenSaveLoad and starts a new pass, so a
            // file briefly held by another process can still be read. After maxLoadAttempts failed
            // passes the method returns false. A corrupt file fails the same way on every pass,
            // and fields assigned before the failing read keep their new values.
            while (j < maxLoadAttempts)
            {
                try
                {
                    // FileMode.Open with read access makes a missing file raise
                    // FileNotFoundException, which the catch treats as final instead of retrying.
                    fs = new FileStream(this.binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader l = new BinaryReader(fs);
                    // The header is "Settings" followed by the layout version. "Settings20" has 10
                    // characters, so Substring(8, 2) gives 20; "Settings7" has 9, so Substring(8,
                    // 1) gives 7. Any other length leaves versionNumber at 0, and the file is then
                    // read as the oldest layout.
                    string versionNo = l.ReadString();
                    Int16 versionNumber = 0;
                    if ((versionNo.Length == 9))
                    {
                        versionNumber = Convert.ToInt16(versionNo.Substring(8, 1));
                    }
                    else if ((versionNo.Length == 10))
                    {
                        versionNumber = Convert.ToInt16(versionNo.Substring(8, 2));
                    }
                    //Prisgrupper
                    if (!(versionNumber > 14))
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                        // Files up to version 14 store exactly five price group names, read into a
                        // newly allocated array. Newer files have no such block, so priceGroup
                        // keeps its previous contents.
                        priceGroup = new EmailCompanyAddress.PriceGroup[5];
                        int o = 0;
                        while (o < priceGroup.Length)
                        {
                            priceGroup[o] = new EmailCompanyAddress.PriceGroup();
                            priceGroup[o].Name = l.ReadString();
                            ++o;
                        }
                    }
                    //Pappersstorlekar
                    short pDocumentSize = Convert.ToInt16(l.ReadString());
                    // The paper-size block comes first in every version: a count, the
                    // pixels-per-centimetre factor, then one X, Y and name per entry. Commas
                    // become dots before parsing with the invariant culture, so "37,8" and "37.8"
                    // both read as 37.8, whichever decimal separator the writing culture used.
                    floatPixelPerCm = Convert.ToSingle(l.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        documentSize = null;
                    }
                    catch (Exception)
                    {
                    }

                    // The array length comes straight from the stored count. Zero gives an empty
                    // array; a negative count throws, and the catch handles it like any other read
                    // failure.
                    documentSize = new DocumentSize[pDocumentSize];

                    // Every slot gets an object before the read loop, so each entry has something
                    // to assign into.
                    for (int h = 0; (h < documentSize.Length); h++)
                    {
                        documentSize[h] = new DocumentSize();
                    }
                    for (int i = 0; (i < pDocumentSize); i++)
                    {
                        // X and Y are parsed as single precision and widened to double before
                        // being stored.
                        double tempDocumentSizeX = Convert.ToSingle(l.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].X = tempDocumentSizeX;
                        double tempDocumentSizeY = Convert.ToSingle(l.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[i].Y = tempDocumentSizeY;
                        documentSize[i].Name = l.ReadString();
                        // Each axis is clamped to the range 1 to 99 after parsing. A stored X of
                        // 120 becomes 99 and 0.5 becomes 1, so out-of-range files still load.
                        if (documentSize[i].X > 99)
                        {
                            documentSize[i].X = 99;
                        }
                        if (documentSize[i].X < 1)
                        {
                            documentSize[i].X = 1;
                        }
                        if (documentSize[i].Y > 99)
                        {
                            documentSize[i].Y = 99;
                        }
                        if (documentSize[i].Y < 1)
                        {
                            documentSize[i].Y = 1;
                        }
                    }
                    // Terms, units, VAT rates, countries, titles, the number series, OCR,
                    // reminder, stub, heading and discount settings exist only in files of version
                    // 14 or lower. Newer files go straight from paper sizes to the message flags,
                    // and all of those fields keep their previous values.
                    if (versionNumber <= 14)
                    {
                        // Each list block is a count followed by exactly that many records. If the
                        // count or the record layout differs from what that version's writer
                        // produced, every later field is read from the wrong position.
                        Int16 pTerm = Convert.ToInt16(l.ReadString());
                        try
                        {
                            term = null;
                        }
                        catch (Exception)
                        {
                        }

                        term = new EmailCompanyAddress.Terms[pTerm];

                        for (int l2 = 0; (l2 < term.Length); l2++)
                        {
                            term[l2] = new EmailCompanyAddress.Terms();
                        }
                        for (int le = 0; (le < pTerm); le++)
                        {
                            term[le].Name = l.ReadString();
                            term[le].Days = Convert.ToInt16(l.ReadString());
                        }
                    }
                    if (versionNumber <= 14)
                    {
                        Int16 pUnit = Convert.ToInt16(l.ReadString());
                        try
                        {
                            unit = null;
                        }
                        catch (Exception)
                        {
                        }

                        unit = new EmailCompanyAddress.Units[pUnit];

                        for (int j2 = 0; (j2 < unit.Length); j2++)
                        {
                            unit[j2] = new EmailCompanyAddress.Units();
                        }
                        for (int a = 0; (a < pUnit); a++)
                        {
                            unit[a].Name = l.ReadString();
                            unit[a].Abbreviation = l.ReadString();
                        }
                    }
                    //Valutor
                    if (versionNumber <= 13)
                    {
                        // Currencies are stored only up to version 13, one version earlier than
                        // the other lists, so a version 14 file goes from units straight to VAT
                        // rates.
                        Int16 pCurrency = Convert.ToInt16(l.ReadString());
                        try
                        {
                            currency = null;
                        }
                        catch (Exception)
                        {
                        }

                        currency = new EmailCompanyAddress.Currencies[pCurrency];

                        for (int o2 = 0; (o2 < currency.Length); o2++)
                        {
                            currency[o2] = new EmailCompanyAddress.Currencies();
                        }
                        for (int i = 0; (i < pCurrency); i++)
                        {
                            currency[i].International = l.ReadString();
                            currency[i].Name = l.ReadString();
                            currency[i].Abbreviation = l.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(l.ReadString());
                            currency[i].Decimals = Convert.ToInt16(l.ReadString());
                            currency[i].Round = Convert.ToDouble(l.ReadString());
                            currency[i].Divider = Convert.ToBoolean(l.ReadString());
                            currency[i].StringDivider = l.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(l.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(l.ReadString());
                            currency[i].Ignore = Convert.ToDouble(l.ReadString());
                            currency[i].Redebit = Convert.ToDouble(l.ReadString());
                            // The currency record grows with the file version: 12 strings below
                            // version 10, 14 at version 10 once the rounding-direction flags
                            // appear, and 15 from version 11 with the default flag.
                            if (versionNumber >= 10)
                            {
                                currency[i].RoundUp = Convert.ToBoolean(l.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(l.ReadString());
                            }
                            if (versionNumber >= 11)
                            {
                                currency[i].Default = Convert.ToBoolean(l.ReadString());
                            }
                        }
                    }
                    //Momssatser
                    if (versionNumber <= 14)
                    {
                        Int16 pVat = Convert.ToInt16(l.ReadString());
                        try
                        {
                            vat = null;
                        }
                        catch (Exception)
                        {
                        }

                        vat = new EmailCompanyAddress.Vats[pVat];

                        for (int c = 0; (c < vat.Length); c++)
                        {
                            vat[c] = new EmailCompanyAddress.Vats();
                        }
                        for (int s = 0; (s < pVat); s++)
                        {
                            vat[s].Name = l.ReadString();
                            // Percentage is parsed with the current culture, like the other single
                            // and double values outside the paper-size block.
                            vat[s].Percentage = Convert.ToSingle(l.ReadString());
                        }
                    }
                    //Länder
                    if (versionNumber <= 14)
                    {
                        Int16 pCountry = Convert.ToInt16(l.ReadString());
                        try
                        {
                            country = null;
                        }
                        catch (Exception)
                        {
                        }

                        country = new EmailCompanyAddress.Countries[pCountry];

                        for (int b = 0; (b < country.Length); b++)
                        {
                            country[b] = new EmailCompanyAddress.Countries();
                        }
                        for (int t = 0; (t < pCountry); t++)
                        {
                            country[t].Name = l.ReadString();
                            country[t].Currency = l.ReadString();
                        }
                    }
                    //Titlar
                    if (versionNumber <= 14)
                    {
                        Int16 pTitle = Convert.ToInt16(l.ReadString());
                        try
                        {
                            title = null;
                        }
                        catch (Exception)
                        {
                        }

                        title = new EmailCompanyAddress.Titles[pTitle];

                        for (int i = 0; (i < title.Length); i++)
                        {
                            title[i] = new EmailCompanyAddress.Titles();
                        }
                        for (int ie = 0; (ie < pTitle); ie++)
                        {
                            title[ie].Name = l.ReadString();
                        }
                    }
                    //Förvalda meddelanden
                    boolMessageValidate = Convert.ToBoolean(l.ReadString());
                    // The three message flags and the search limit are read for every version.
                    // Booleans are stored as the text produced by bool.ToString and turned back
                    // with Convert.ToBoolean, so "True" and "False" round-trip.
                    boolMessageDelete = Convert.ToBoolean(l.ReadString());
                    boolMessageHelp = Convert.ToBoolean(l.ReadString());
                    //Sök
                    searchMaxResults = Convert.ToInt16(l.ReadString());
                    //Ordernr
                    if (versionNumber <= 14)
                    {
                        // Each number series is a starting minimum followed by an increment; the
                        // order series also carries a separate flag, and the customer series a
                        // generate flag.
                        minimumOrderNumber = Convert.ToInt32(l.ReadString());
                        separateOrderNumber = Convert.ToBoolean(l.ReadString());
                        increamentOrderNumber = Convert.ToInt32(l.ReadString());
                    }
                    //Ärendenr
                    if (versionNumber <= 14)
                    {
                        minimumTicketNumber = Convert.ToInt32(l.ReadString());
                        increamentTicketNumber = Convert.ToInt32(l.ReadString());
                    }
                    //Avtalsnr
                    if (versionNumber <= 14)
                    {
                        minimumAgreementNumber = Convert.ToInt32(l.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(l.ReadString());
                    }
                    //Kundnr
                    if (versionNumber <= 14)
                    {
                        minimumCustomerNumber = Convert.ToInt32(l.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(l.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(l.ReadString());
                    }
                    //Fakturanr
                    if (versionNumber <= 14)
                    {
                        minimumBillNumber = Convert.ToInt32(l.ReadString());
                        increamentBillNumber = Convert.ToInt32(l.ReadString());
                    }
                    //Kreditfakturanr
                    if (versionNumber <= 14)
                    {
                        minimumCreditBillNumber = Convert.ToInt32(l.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(l.ReadString());
                    }
                    //Avgiftsnr
                    if (versionNumber <= 14)
                    {
                        minimumFeeNumber = Convert.ToInt32(l.ReadString());
                        increamentFeeNumber = Convert.ToInt32(l.ReadString());
                    }
                    //OCR
                    if (versionNumber <= 14)
                    {
                        // The OCR block is ten strings in a fixed order: four flags, three order
                        // positions, the maximum and minimum lengths, and the fill value, which is
                        // kept as a string.
                        ocrUse = Convert.ToBoolean(l.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(l.ReadString());
                        ocrBillNumber = Convert.ToBoolean(l.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(l.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(l.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(l.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(l.ReadString());
                        maximumOcrNumber = Convert.ToInt16(l.ReadString());
                        minimumOcrNumber = Convert.ToInt16(l.ReadString());
                        fillOcrNumber = l.ReadString();
                    }
                    //Påminnelsefakturor
                    if (versionNumber <= 14)
                    {
                        // The reminder block reads a maximum count, a fee and a flag, in that
                        // order.
                        maxBillRemind = Convert.ToInt16(l.ReadString());
                        feeBillRemind = Convert.ToInt16(l.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(l.ReadString());
                    }
                    //Stubbfakturor
                    if (versionNumber <= 14)
                    {
                        boolRebillRees = Convert.ToBoolean(l.ReadString());
                    }
                    //Rubriker
                    if (versionNumber <= 14)
                    {
                        boolUpdateFeeDescription = Convert.ToBoolean(l.ReadString());
                        strUpdateFeeDescription = l.ReadString();
                    }
                    //Listor
                    if (versionNumber <= 14)
                    {
                        // The discount list holds only a percentage per entry, read as single
                        // precision with the current culture.
                        Int16 pStandardDiscount = Convert.ToInt16(l.ReadString());
                        try
                        {
                            standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }

                        standardDiscount = new EmailCompanyAddress.StandardDiscounts[pStandardDiscount];

                        for (int i = 0; (i < standardDiscount.Length); i++)
                        {
                            standardDiscount[i] = new EmailCompanyAddress.StandardDiscounts();
                        }
                        for (int ie = 0; (ie < pStandardDiscount); ie++)
                        {
                            standardDiscount[ie].Percent = Convert.ToSingle(l.ReadString());
                        }
                    }

                    //PDF
                    saveFileAuto = Convert.ToBoolean(l.ReadString());
                    // From here on, blocks are read in newer layouts too. Each block guarded by
                    // versionNumber >= n was added at version n. SaveSettings writes all of them,
                    // so any file it produces contains every block.
                    saveFileResolution = Convert.ToInt16(l.ReadString());
                    saveFileBit = Convert.ToInt16(l.ReadString());
                    saveFileFormat = l.ReadString();
                    saveFileTransparent = Convert.ToBoolean(l.ReadString());
                    //Filer
                    saveFileNameBill = l.ReadString();
                    saveFileNameBillRemind = l.ReadString();
                    saveFileNameCreditBill = l.ReadString();
                    saveFilePathBill = l.ReadString();
                    saveFilePathBillRemind = l.ReadString();
                    saveFilePathCreditBill = l.ReadString();
                    if (versionNumber >= 2)
                    {
                        // The customer, agreement and cancel document names and paths were added
                        // at version 2; older files leave these six fields as they were.
                        saveFileNameDocumentCustomer = l.ReadString();
                        saveFileNameDocumentAgreement = l.ReadString();
                        saveFileNameDocumentCancel = l.ReadString();
                        saveFilePathDocumentCustomer = l.ReadString();
                        saveFilePathDocumentAgreement = l.ReadString();
                        saveFilePathDocumentCancel = l.ReadString();
                    }
                    //Utskriftslogg
                    if (versionNumber >= 3)
                    {
                        // Version 3 added twelve flags in a fixed order: first the six print-date
                        // flags, then the six document-date flags.
                        saveFileBillPrintDate = Convert.ToBoolean(l.ReadString());
                        saveFileBillRemindPrintDate = Convert.ToBoolean(l.ReadString());
                        saveFileCreditBillPrintDate = Convert.ToBoolean(l.ReadString());
                        saveFileDocumentCustomerPrintDate = Convert.ToBoolean(l.ReadString());
                        saveFileDocumentAgreementPrintDate = Convert.ToBoolean(l.ReadString());
                        saveFileDocumentCancelPrintDate = Convert.ToBoolean(l.ReadString());
                        saveFileBillDocumentDate = Convert.ToBoolean(l.ReadString());
                        saveFileBillRemindDocumentDate = Convert.ToBoolean(l.ReadString());
                        saveFileCreditBillDocumentDate = Convert.ToBoolean(l.ReadString());
                        saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(l.ReadString());
                        saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(l.ReadString());
                        saveFileDocumentCancelDocumentDate = Convert.ToBoolean(l.ReadString());
                    }

                    //Offert
                    if (versionNumber >= 13)
                    {
                        // Offer file settings were added at version 13. They sit between the date
                        // flags and the performance flags, matching their place in SaveSettings.
                        saveFileNameOffer = l.ReadString();
                        saveFilePathOffer = l.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(l.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(l.ReadString());
                    }

                    //PÖVÖG
                    boolOptimizePerformance = Convert.ToBoolean(l.ReadString());
                    // The performance and advanced-search flags are present in every version.
                    boolAdvancedSearchAuto = Convert.ToBoolean(l.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(l.ReadString());
                    //Nytt
                    boolUnmarkNewAuto = Convert.ToBoolean(l.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(l.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(l.ReadString());
                    if (versionNumber >= 4)
                    {
                        // The substring flag appears from version 4, between the new-item settings
                        // and the drop-down limit.
                        boolIncludeAllSubstrings = Convert.ToBoolean(l.ReadString());
                    }
                    //Listrutor
                    maxDropDown = Convert.ToInt16(l.ReadString());
                    //Sök
                    fillCustomerComboBoxes = Convert.ToBoolean(l.ReadString());
                    // The drop-down limit and the two customer search values are read for all
                    // versions.
                    customerSearchHistory = Convert.ToInt16(l.ReadString());
                    //Problem
                    if (versionNumber >= 3)
                    {
                        // The agreement and cancel insert flags, each with its ask variant, were
                        // added at version 3.
                        boolInsertDocumentAgreement = Convert.ToBoolean(l.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(l.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(l.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(l.ReadString());
                    }
                    //PDF
                    if (versionNumber >= 4)
                    {
                        // Version 4 added PDF metadata, the six per-document security flags, both
                        // passwords and nine permission flags, in that order.
                        pdfTitle = l.ReadString();
                        pdfAuthor = l.ReadString();
                        pdfSubject = l.ReadString();
                        pdfKeywords = l.ReadString();

                        pdfSecurityBill = Convert.ToBoolean(l.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(l.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(l.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(l.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(l.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(l.ReadString());

                        pdfUserPassword = l.ReadString();
                        pdfOwnerPassword = l.ReadString();

                        pdfEncrypted40Bit = Convert.ToBoolean(l.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(l.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(l.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(l.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(l.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(l.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(l.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(l.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(l.ReadString());
                    }
                    //SQL
                    if (versionNumber >= 6)
                    {
                        string strSqlOrderResults = l.ReadString();
                        sqlOrderResults = strSqlOrderResults;
                        // Only "ASC", "DESC" or an empty string is kept. The comparison is
                        // case-sensitive, so "asc" or any other text becomes "".
                        if (!((strSqlOrderResults == "ASC") || (sqlOrderResults == "DESC") || (sqlOrderResults == "")))
                        {
                            sqlOrderResults = "";
                        }
                    }
                    //e-posthantering
                    if (versionNumber >= 7)
                    {
                        // Mail server settings start at version 7. The port is kept as a string
                        // and the timeout as a 16-bit number, range-checked further down.
                        emailSmptServer = l.ReadString();
                        emailPort = l.ReadString();
                        emailTimeOut = Convert.ToInt16(l.ReadString());
                        emailPickupDirectoryLocation = l.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(l.ReadString());
                        emailFileName = l.ReadString();
                    }
                    //e-posthantering (2)
                    if (versionNumber >= 9)
                    {
                        // Wait and max start at version 9. Older files leave their previous
                        // values, which the range checks below still correct.
                        emailWait = Convert.ToInt16(l.ReadString());
                        emailMax = Convert.ToInt16(l.ReadString());
                    }
                    if (versionNumber >= 16)
                    {
                        // The sleep-mode flag was added at version 16 and keeps its previous value
                        // for older files.
                        emailPreventSleepMode = Convert.ToBoolean(l.ReadString());
                    }
                    if (versionNumber >= 17)
                    {
                        // Username and password pass through DeCryptString here and EnCryptString
                        // in SaveSettings; the two must stay inverses or saved credentials will
                        // not read back.
                        emailUsername = DeCryptString(l.ReadString());
                        emailPassword = DeCryptString(l.ReadString());
                        emailSsl = Convert.ToBoolean(l.ReadString());
                    }
                    //Språk
                    if (versionNumber >= 8)
                    {
                        // Culture name and code page start at version 8. SaveSimplifiedSettings
                        // also writes them on their own.
                        cultureName = l.ReadString();
                        encodingCodePage = Convert.ToInt32(l.ReadString());
                    }
                    //UppdateraNuLista
                    if (versionNumber >= 12)
                    {
                        // The update-list maximum starts at version 12.
                        intUpdateCurrentListMax = Convert.ToInt32(l.ReadString());
                    }
                    //Textdokument
                    if (versionNumber >= 18)
                    {
                        // Text document name, path and date flag start at version 18.
                        saveFileNameTextDocument = l.ReadString();
                        saveFilePathTextDocument = l.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(l.ReadString());
                    }
                    if (versionNumber >= 19)
                    {
                        // Version 19 added the city suggestion flags.
                        customerSuggestCity = Convert.ToBoolean(l.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(l.ReadString());
                        customerAddCities = Convert.ToBoolean(l.ReadString());
                    }
                    else
                    {
                        // Older files get fixed defaults here instead of keeping previous values:
                        // suggestions on, both add options off.
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    //CustomerSuggestCountry
                    if (versionNumber >= 20)
                    {
                        // Version 20 added country suggestion; older files default it to on.
                        customerSuggestCountry = Convert.ToBoolean(l.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }

                    //Korrigera timeout om fel värde
                    Int16 currentTimeOut = emailTimeOut;
                    // Timeout, wait and max are each checked against 1 to 9999, and any value
                    // outside that range is reset to 1 rather than clamped to the nearer bound, so
                    // both 0 and 10000 become 1. The checks run after every read, so they also
                    // cover values left over from files that lack these fields.
                    if ((currentTimeOut < 1) || (currentTimeOut > 9999))
                    {
                        emailTimeOut = 1;
                    }
                    //Korrigera wait om fel värde
                    Int16 currentWait = emailWait;
                    if ((currentWait < 1) || (currentWait > 9999))
                    {
                        emailWait = 1;
                    }
                    //Korrigera max om fel värde
                    Int16 currentMax = emailMax;
                    if ((currentMax < 1) || (currentMax > 9999))
                    {
                        emailMax = 1;
                    }
                    // The stream is closed before returning true; the finally block still runs
                    // ProcessStop for this attempt.
                    fs.Close();
                    //Rensa statusrad
                    this.Text = formtext;
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        // On failure the stream from this attempt is closed so the next attempt
                        // can reopen the file.
                        fs.Close();
                    }
                    catch (Exception)
                    {

                    }
                    if (ex is FileNotFoundException)
                    {
                        // A missing file ends loading at once with false, with no further attempts
                        // and no title restore; the finally block still runs first.
                        return false;
                    }
                    // Any other exception, including a parse or format error, pauses before the
                    // next full attempt.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                finally
                {
                    // ProcessStop runs at the end of every attempt, whether it returned or failed,
                    // while ProcessStart runs once before the loop.
                    ProcessStop();
                }
                ++j;
            }
            //Rensa statusrad
            this.Text = formtext;
            // Reached only when every attempt threw something other than FileNotFoundException.
            return false;
        }

        //Spara förenklade inställningar
        private bool SaveSimplifiedSettings()
        {
            FileStream fs = null;
            int j = 0;
            // Each attempt recreates the file. FileMode.Create truncates an existing
            // EEset_Simple.bin, so a failed attempt's partial output is overwritten by the next
            // one.
            while (j < maxSaveAttempts)
            {
                try
                {
                    fs = new FileStream(this.binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter l = new BinaryWriter(fs);
                    // This file uses the same header as the full settings file, followed only by
                    // the culture name and the code page as text.
                    l.Write("Settings20");
                    //Kulturinfo
                    l.Write(cultureName);
                    l.Write(encodingCodePage.ToString());
                    // Closing the stream here pushes the written data to the file before the
                    // method reports success.
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception)
                    {

                    }
                    // After a failure the method waits timeBetweenSaveLoad and tries again until
                    // maxSaveAttempts passes have run.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ++j;
            }
            try
            {
                // After the last failed attempt the stream is closed once more; the empty catch
                // covers a null or already closed stream.
                fs.Close();
            }
            catch (Exception)
            {

            }
            return false;
        }

        //Spara använda inställningar
        private bool SaveSettings()
        {
            // The title is captured so the retry message added in the catch can be removed on
            // every exit.
            string formtext = this.Text;
            FileStream fs = null;
            int j = 0;
            while (j < maxSaveAttempts)
            {
                try
                {
                    // Each attempt truncates EEset.bin and writes the full current layout from the
                    // start.
                    fs = new FileStream(this.binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter l = new BinaryWriter(fs);
                    // This header must match the highest version LoadSettings checks; here it is
                    // 20. Every block the loader reads for versions above 14 follows in the same
                    // order. A new setting must be appended here and in LoadSettings behind a new
                    // version check, with this header raised to match.
                    l.Write("Settings20");
                    //Pappersstorlekar
                    l.Write(documentSize.Length.ToString());
                    l.Write(floatPixelPerCm.ToString());
                    for (int i = 0; (i < documentSize.Length); i++)
                    {
                        l.Write(documentSize[i].X.ToString());
                        l.Write(documentSize[i].Y.ToString());
                        l.Write(documentSize[i].Name);
                    }
                    //Förvalda meddelanden
                    l.Write(boolMessageValidate.ToString());
                    // The order of these writes is the file format. Moving or dropping one write
                    // shifts every later value LoadSettings reads.
                    l.Write(boolMessageDelete.ToString());
                    l.Write(boolMessageHelp.ToString());
                    //Sök
                    l.Write(searchMaxResults.ToString());
                    //PDF
                    l.Write(saveFileAuto.ToString());
                    l.Write(saveFileResolution.ToString());
                    l.Write(saveFileBit.ToString());
                    l.Write(saveFileFormat);
                    l.Write(saveFileTransparent.ToString());
                    //Filer
                    l.Write(saveFileNameBill);
                    l.Write(saveFileNameBillRemind);
                    l.Write(saveFileNameCreditBill);
                    l.Write(saveFilePathBill);
                    l.Write(saveFilePathBillRemind);
                    l.Write(saveFilePathCreditBill);
                    // The six document name and path fields are always written, so a file saved
                    // here satisfies the loader's version 2 block.
                    l.Write(saveFileNameDocumentCustomer);
                    l.Write(saveFileNameDocumentAgreement);
                    l.Write(saveFileNameDocumentCancel);
                    l.Write(saveFilePathDocumentCustomer);
                    l.Write(saveFilePathDocumentAgreement);
                    l.Write(saveFilePathDocumentCancel);
                    //Utskriftslogg
                    l.Write(saveFileBillPrintDate.ToString());
                    l.Write(saveFileBillRemindPrintDate.ToString());
                    l.Write(saveFileCreditBillPrintDate.ToString());
                    l.Write(saveFileDocumentCustomerPrintDate.ToString());
                    l.Write(saveFileDocumentAgreementPrintDate.ToString());
                    l.Write(saveFileDocumentCancelPrintDate.ToString());
                    l.Write(saveFileBillDocumentDate.ToString());
                    l.Write(saveFileBillRemindDocumentDate.ToString());
                    l.Write(saveFileCreditBillDocumentDate.ToString());
                    l.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    l.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    l.Write(saveFileDocumentCancelDocumentDate.ToString());

                    //Offert
                    l.Write(saveFileNameOffer);
                    // Offer settings follow the date flags, matching the loader's version 13
                    // block.
                    l.Write(saveFilePathOffer);
                    l.Write(saveFileOfferPrintDate.ToString());
                    l.Write(saveFileOfferDocumentDate.ToString());

                    //PÖVÖG
                    l.Write(boolOptimizePerformance.ToString());
                    l.Write(boolAdvancedSearchAuto.ToString());
                    l.Write(boolAdvancedSearchOpen.ToString());
                    //Nytt
                    l.Write(boolUnmarkNewAuto.ToString());
                    l.Write(boolUnmarkNewDays.ToString());
                    l.Write(intUnmarkNewDays.ToString());
                    // The substring flag goes after the new-item settings and before the drop-down
                    // limit, where the loader reads it for version 4 and later.
                    l.Write(boolIncludeAllSubstrings.ToString());
                    //Listrutor
                    l.Write(maxDropDown.ToString());
                    //Sök
                    l.Write(fillCustomerComboBoxes.ToString());
                    l.Write(customerSearchHistory.ToString());
                    //Problem
                    l.Write(boolInsertDocumentAgreement.ToString());
                    // The four insert flags are written in pairs, each flag followed by its ask
                    // variant, matching the loader.
                    l.Write(boolInsertDocumentAgreementAsk.ToString());
                    l.Write(boolInsertDocumentCancel.ToString());
                    l.Write(boolInsertDocumentCancelAsk.ToString());
                    //PDF
                    l.Write(pdfTitle);
                    l.Write(pdfAuthor);
                    l.Write(pdfSubject);
                    l.Write(pdfKeywords);

                    l.Write(pdfSecurityBill.ToString());
                    l.Write(pdfSecurityBillRemind.ToString());
                    l.Write(pdfSecurityCreditBill.ToString());
                    l.Write(pdfSecurityDocumentAgreement.ToString());
                    l.Write(pdfSecurityDocumentCustomer.ToString());
                    l.Write(pdfSecurityDocumentCancel.ToString());

                    // The PDF passwords are written as they are, unlike the mail credentials
                    // further down.
                    l.Write(pdfUserPassword);
                    l.Write(pdfOwnerPassword);

                    l.Write(pdfEncrypted40Bit.ToString());
                    l.Write(pdfPermitAccessibilityExtractContent.ToString());
                    l.Write(pdfPermitAnnotations.ToString());
                    l.Write(pdfPermitAssembleDocument.ToString());
                    l.Write(pdfPermitExtractContent.ToString());
                    l.Write(pdfPermitFormsFill.ToString());
                    l.Write(pdfPermitFullQualityPrint.ToString());
                    l.Write(pdfPermitModifyDocument.ToString());
                    l.Write(pdfPermitPrint.ToString());
                    //SQL
                    l.Write(sqlOrderResults);
                    //e-posthantering
                    l.Write(emailSmptServer);
                    // The port is written as stored, a string, and the timeout as its number text,
                    // matching the loader's parsing.
                    l.Write(emailPort);
                    l.Write(emailTimeOut.ToString());
                    l.Write(emailPickupDirectoryLocation);
                    l.Write(emailSpecifiedPickupDirectory.ToString());
                    l.Write(emailFileName);
                    //e-posthantering (2)
                    l.Write(emailWait.ToString());
                    l.Write(emailMax.ToString());
                    l.Write(emailPreventSleepMode.ToString());
                    // Username and password go through EnCryptString; LoadSettings reverses this
                    // with DeCryptString.
                    l.Write(EnCryptString(emailUsername));
                    l.Write(EnCryptString(emailPassword));
                    l.Write(emailSsl.ToString());
                    //Språk
                    l.Write(cultureName);
                    // The culture name and code page written here are the same pair
                    // SaveSimplifiedSettings writes to its own file.
                    l.Write(encodingCodePage.ToString());
                    //UppdateraNuLista
                    l.Write(intUpdateCurrentListMax.ToString());
                    //Textdokument
                    l.Write(saveFileNameTextDocument);
                    l.Write(saveFilePathTextDocument);
                    l.Write(saveFileDateTextDocument.ToString());
                    //Autokomplettering av postorter
                    l.Write(customerSuggestCity.ToString());
                    // The three city flags are always written, so a file saved here never falls
                    // back to the loader's pre-19 defaults.
                    l.Write(customerAddCitiesCapital.ToString());
                    l.Write(customerAddCities.ToString());
                    //CustomerSuggestCountry
                    l.Write(customerSuggestCountry.ToString());
                    // On success the stream is closed and the title restored before returning
                    // true.
                    fs.Close();
                    this.Text = formtext;
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception)
                    {

                    }
                    // While retrying, the title shows the original text with a saving notice
                    // appended. It is reset to the captured text on success and after the last
                    // attempt.
                    this.Text = formtext + " (Sparar Inställningar...)";
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ++j;
            }
            try
            {
                // After the last failed attempt the stream is closed once more; the empty catch
                // covers a null or already closed stream.
                fs.Close();
            }
            catch (Exception)
            {

            }
            this.Text = formtext;
            // Returning false means that all maxSaveAttempts passes threw; EEset.bin may then hold
            // a truncated or partial layout.
            return false;
        }
    }
}
