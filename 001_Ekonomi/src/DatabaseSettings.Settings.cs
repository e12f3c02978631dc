/*
 * Keeps the settings of the DatabaseSettings form in two binary files under binDirectory.
 * LoadSettings reads the full file and SaveSettings writes it; a second, small file holds only the
 * culture name and the encoding code page. Every value goes through BinaryReader and BinaryWriter
 * as a length-prefixed string, numbers and booleans included, so reader and writer must list the
 * fields in exactly the same order. The first string is a version marker: LoadSettings uses the
 * number in it to skip sections that a given layout lacks, while both writers always emit the
 * layout-20 format. All three methods retry failed file access a configured number of times, pause
 * for timeBetweenSaveLoad between attempts, and report the outcome as a bool.
 */
using System;
using System.IO;
using System.Management;
using System.Windows.Forms;
using System.Threading;
using System.Net.Mail;
using System.Runtime.InteropServices;


namespace Ekonomi {
public partial class DatabaseSettings : Form {
    /// <summary>
    /// Fills the form's fields from EEset.bin and returns true once every field for the file's
    /// layout has been read; the return value is marshalled as a one-byte bool. A missing file ends
    /// the call at once with false. Any other failure closes the stream, waits and starts over from
    /// the first field, and the method returns false after maxLoadAttempts attempts. Such failures
    /// include a locked file, text that Convert cannot parse or a negative record count. Fields
    /// assigned before a failing read keep the values they got in that attempt.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    private bool LoadSettings()
        {
        // The local address is refreshed on every call, before the file is touched and whether or
        // not it can be read.
        localIpAddress = GetInformationIpAddress();
        // The window title is captured so it can be put back on both the success path and the
        // final failure path.
        string text = this.Text;
        ProcessStart();
        // Declared outside the loop so the catch blocks can close the stream of the current
        // attempt. It is still null if the constructor fails on the first attempt; the Close in
        // the catch then throws into its own empty catch.
        FileStream tempFileStream = null;
        // Each attempt reopens the file and reads from its first byte, so nothing from a failed
        // attempt is resumed.
        for(int intAttempt = 0;intAttempt < maxLoadAttempts;intAttempt++)
            {
            // This try exists for its finally, which calls ProcessStop at the end of every
            // attempt. It does so whether the attempt returns true, returns false for a missing
            // file, or falls through to the pause and the next attempt.
            try
                {
                try
                    {
                    // This constructor opens the file with FileShare.Read. If another handle has
                    // the file open for writing, it throws an IOException, which takes the retry
                    // path rather than the missing-file path.
                    tempFileStream = new FileStream(binDirectory + "EEset.bin",FileMode.Open, FileAccess.Read);
                    BinaryReader myBinaryReader = new BinaryReader(tempFileStream);
                    // The marker is "Settings" followed by the layout number, as SaveSettings
                    // writes it.
                    string strReadVersion = myBinaryReader.ReadString();
                    short versionNr = 0;
                            // The number starts at index 8, right after the eight letters of
                            // "Settings". For "Settings9" (length 9), Substring(8,1) gives "9";
                            // for "Settings20" (length 10), Substring(8,2) gives "20". Any other
                            // length leaves versionNr at 0, so every "<= 14" section below is read
                            // and every ">= n" section is skipped.
                            if(strReadVersion.Length == 9)            
                                {
                                versionNr = System.Convert.ToInt16(strReadVersion.Substring(8,1));
                                }
                            else if(strReadVersion.Length == 10)            
                                {
                                versionNr = System.Convert.ToInt16(strReadVersion.Substring(8,2));
                                }
                            // Prisgrupper
                            if(versionNr <= 14)
                                {
                                try
                                    {
                                    priceGroup = null;
                                    }
                                catch(Exception)
                                    {
                                    }
                                // Layouts up to 14 store exactly five price-group names. Newer
                                // files have no such section, so priceGroup keeps whatever it held
                                // before the call.
                                priceGroup = new PriceGroup[5];
                                for(int j = 0;j < priceGroup.Length;j++)
                                    {
                                    priceGroup[j] = new PriceGroup();
                                    priceGroup[j].Name = myBinaryReader.ReadString();
                                    }
                                }
                    // The document-size count and the pixel density come first in every layout.
                    // The count goes through Convert.ToInt16, so a value above 32767 throws and
                    // the attempt is retried; a negative count makes the array allocation below
                    // throw.
                    short readSize = Convert.ToInt16(myBinaryReader.ReadString());
                    // For example "37,8" becomes "37.8" and parses to 37.8 whatever the current
                    // culture is.
                    floatPixelPerCm = Convert.ToSingle(myBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                        {
                        documentSize = null;
                        }
                    catch(Exception)
                        {
                        }
                    // The previous array is replaced by a new one of exactly readSize fresh
                    // entries, so no old sizes survive a reload. A count of 0 gives an empty array
                    // and the read loop does nothing.
                    documentSize = new DocumentSize[readSize];
                    for(int j = 0;j < documentSize.Length;j++)
                            {
                            documentSize[j] = new DocumentSize();
                            }
                    for(int intCounter = 0;intCounter < readSize;intCounter++)                
                        {
                        // Each dimension is parsed as a float and then widened to double, so it
                        // carries only float precision once it is back in memory.
                        double doubleX = Convert.ToSingle(myBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[intCounter].X = doubleX;
                        double doubleY = Convert.ToSingle(myBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[intCounter].Y = doubleY;
                        documentSize[intCounter].Name = myBinaryReader.ReadString();
                        // Both dimensions are clamped to 1 through 99 after reading: X = 150
                        // becomes 99, Y = 0.5 becomes 1, and 21 stays 21. The name is taken as
                        // read.
                        if(documentSize[intCounter].X > 99)
                                {
                            documentSize[intCounter].X = 99;
                            }
                        if(documentSize[intCounter].X < 1)
                                {
                            documentSize[intCounter].X = 1;
                            }
                        if(documentSize[intCounter].Y > 99)
                                {
                            documentSize[intCounter].Y = 99;
                            }
                        if(documentSize[intCounter].Y < 1)
                                {
                            documentSize[intCounter].Y = 1;
                            }
                        }
                    // Layouts up to 14 carry payment terms and units here. From layout 15 these
                    // sections are absent from the file, and the term and unit arrays are left
                    // untouched.
                    if(versionNr <= 14)
                    {
                        // Record counts are themselves stored as strings and parsed with
                        // Convert.ToInt16 under the current culture, like the other integers in
                        // this method.
                        short termCount = Convert.ToInt16(myBinaryReader.ReadString());
                        try
                            {
                            term = null;
                            }
                        catch(Exception)
                            {
                            }
                        term = new Terms[termCount];
                        for(int j = 0;j < term.Length;j++)
                                {
                            term[j] = new Terms();
                            }
                        for(int i2 = 0;i2 < termCount;i2++)                    
                            {
                            term[i2].Name = myBinaryReader.ReadString();
                            // Days is parsed as a 16-bit integer: "30" gives 30, while "30,5"
                            // throws and restarts the attempt.
                            term[i2].Days = Convert.ToInt16(myBinaryReader.ReadString());
                            }
                        {
                            // The inner braces only scope unitCount; units are still read only for
                            // layouts up to 14.
                            short unitCount = Convert.ToInt16(myBinaryReader.ReadString());
                            try
                                    {
                                unit = null;
                                }
                            catch(Exception)
                                    {
                                }
                            unit = new Units[unitCount];
                            for(int j = 0;j < unit.Length;j++)
                                    {
                                unit[j] = new Units();
                                }
                            for(int i3 = 0;i3 < unitCount;i3++)                        
                                {
                                unit[i3].Name = myBinaryReader.ReadString();
                                unit[i3].Abbreviation = myBinaryReader.ReadString();
                                }
                        }
                    }
                    // Currencies appear in the file only up to layout 13, and their sub-fields
                    // depend on the version too. A layout-13 file carries RoundUp, RoundDown and
                    // Default. A layout-10 file has the rounding pair but not Default, and a
                    // layout-9 file has neither.
                    if(versionNr <= 13)
                        {
                        short currencyCount = Convert.ToInt16(myBinaryReader.ReadString());
                        try
                                {
                                currency = null;
                            }
                        catch(Exception)
                                {
                            }
                        currency = new Currencies[currencyCount];
                        for(int j = 0;j < currency.Length;j++)
                                {
                            currency[j] = new Currencies();
                            }
                        for(int i = 0;i < currencyCount;i++)                    
                            {
                            currency[i].International = myBinaryReader.ReadString();
                            currency[i].Name = myBinaryReader.ReadString();
                            currency[i].Abbreviation = myBinaryReader.ReadString();
                            currency[i].Suffix = Convert.ToBoolean(myBinaryReader.ReadString());
                            currency[i].Decimals = Convert.ToInt16(myBinaryReader.ReadString());
                            currency[i].Round = Convert.ToDouble(myBinaryReader.ReadString());
                            currency[i].Divider = Convert.ToBoolean(myBinaryReader.ReadString());
                            currency[i].StringDivider = myBinaryReader.ReadString();
                            currency[i].UseInternational = Convert.ToBoolean(myBinaryReader.ReadString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(myBinaryReader.ReadString());
                            currency[i].Ignore = Convert.ToDouble(myBinaryReader.ReadString());
                            currency[i].Redebit = Convert.ToDouble(myBinaryReader.ReadString());
                            // Avrundning
                            if(versionNr >= 10)
                                {
                                currency[i].RoundUp = Convert.ToBoolean(myBinaryReader.ReadString());
                                currency[i].RoundDown = Convert.ToBoolean(myBinaryReader.ReadString());
                                }
                            // Standard
                            if(versionNr >= 11)
                                    {
                                currency[i].Default = Convert.ToBoolean(myBinaryReader.ReadString());
                                }
                        }
                    }
                    // VAT rates, countries and titles form one nested block, read in that order
                    // and only for layouts up to 14.
                    if(versionNr <= 14)
                    {
                        short vatCount = Convert.ToInt16(myBinaryReader.ReadString());
                        try
                                {
                                vat = null;
                            }
                        catch(Exception)
                                {
                            }
                        vat = new Vats[vatCount];
                        for(int j = 0;j < vat.Length;j++)
                                {
                            vat[j] = new Vats();
                            }
                        for(int i = 0;i < vatCount;i++)                    
                            {
                            vat[i].Name = myBinaryReader.ReadString();
                            // Percentage uses the current culture's decimal separator, unlike the
                            // document sizes.
                            vat[i].Percentage = Convert.ToSingle(myBinaryReader.ReadString());
                            }
                        {
                            short countryCount = Convert.ToInt16(myBinaryReader.ReadString());
                            try
                                    {
                                country = null;
                                }
                            catch(Exception)
                                    {
                                }
                            country = new Countries[countryCount];
                            for(int j = 0;j < country.Length;j++)
                                    {
                                country[j] = new Countries();
                                }
                            for(int i = 0;i < countryCount;i++)                        
                                {
                                country[i].Name = myBinaryReader.ReadString();
                                country[i].Currency = myBinaryReader.ReadString();
                                }
                            {
                                    short titleCount = Convert.ToInt16(myBinaryReader.ReadString());
                                try
                                        {
                                        title = null;
                                    }
                                catch(Exception)
                                        {
                                    }
                                title = new Titles[titleCount];
                                for(int j = 0;j < title.Length;j++)
                                        {
                                    title[j] = new Titles();
                                    }
                                for(int i = 0;i < titleCount;i++)                            
                                    {
                                    title[i].Name = myBinaryReader.ReadString();
                                    }
                            }
                        }
                    }
                            // From here on, fields are present in every layout unless a version
                            // test guards them. Each boolean must be text Convert.ToBoolean
                            // accepts, such as the "True" or "False" that bool.ToString produces;
                            // anything else throws and restarts the attempt.
                            boolMessageValidate = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolMessageDelete = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolMessageHelp = Convert.ToBoolean(myBinaryReader.ReadString());
                    searchMaxResults = Convert.ToInt16(myBinaryReader.ReadString());
                    // Numbering ranges, OCR options, reminder settings and standard discounts are
                    // read only from layouts up to 14. SaveSettings does not write them, so after
                    // a save they are absent from the file and these fields keep their in-memory
                    // values on the next load.
                    if(versionNr <= 14)
                        {
                        minimumOrderNumber = Convert.ToInt32(myBinaryReader.ReadString());
                    separateOrderNumber = Convert.ToBoolean(myBinaryReader.ReadString());
                        increamentOrderNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        minimumTicketNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        increamentTicketNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(myBinaryReader.ReadString());
                    generateCustomerNumber = Convert.ToBoolean(myBinaryReader.ReadString());
                        minimumBillNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        increamentBillNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        minimumFeeNumber = Convert.ToInt32(myBinaryReader.ReadString());
                        increamentFeeNumber = Convert.ToInt32(myBinaryReader.ReadString());
                    ocrUse = Convert.ToBoolean(myBinaryReader.ReadString());
                    ocrCustomerNumber = Convert.ToBoolean(myBinaryReader.ReadString());
                    ocrBillNumber = Convert.ToBoolean(myBinaryReader.ReadString());
                    ocrOrganisationNumber = Convert.ToBoolean(myBinaryReader.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(myBinaryReader.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(myBinaryReader.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(myBinaryReader.ReadString());
                        maximumOcrNumber = Convert.ToInt16(myBinaryReader.ReadString());
                        minimumOcrNumber = Convert.ToInt16(myBinaryReader.ReadString());
                    // The fill value is kept as raw text and not parsed.
                    fillOcrNumber = myBinaryReader.ReadString();
                        maxBillRemind = Convert.ToInt16(myBinaryReader.ReadString());
                        feeBillRemind = Convert.ToInt16(myBinaryReader.ReadString());
                    maxOneBillRemind = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolRebillRees = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolUpdateFeeDescription = Convert.ToBoolean(myBinaryReader.ReadString());
                    strUpdateFeeDescription = myBinaryReader.ReadString();
                        {
                            short discountCount = Convert.ToInt16(myBinaryReader.ReadString());
                            try
                                    {
                                standardDiscount = null;
                                }
                            catch(Exception)
                                    {
                                }
                            standardDiscount = new StandardDiscounts[discountCount];
                            for(int j = 0;j < standardDiscount.Length;j++)
                                    {
                                standardDiscount[j] = new StandardDiscounts();
                                }
                            for(int i = 0;i < discountCount;i++)                        
                                {
                                // Each standard discount is a single percentage parsed as a float
                                // under the current culture.
                                standardDiscount[i].Percent = Convert.ToSingle(myBinaryReader.ReadString());
                                }
                        }
                    }
                    // The file-output settings common to every layout come first; the
                    // document-related names and paths follow only from layout 2.
                    saveFileAuto = Convert.ToBoolean(myBinaryReader.ReadString());
                        saveFileResolution = Convert.ToInt16(myBinaryReader.ReadString());
                        saveFileBit = Convert.ToInt16(myBinaryReader.ReadString());
                    saveFileFormat = myBinaryReader.ReadString();
                    saveFileTransparent = Convert.ToBoolean(myBinaryReader.ReadString());
                    saveFileNameBill =  myBinaryReader.ReadString();
                    saveFileNameBillRemind = myBinaryReader.ReadString();
                    saveFileNameCreditBill = myBinaryReader.ReadString();
                    saveFilePathBill = myBinaryReader.ReadString();
                    saveFilePathBillRemind = myBinaryReader.ReadString();
                    saveFilePathCreditBill = myBinaryReader.ReadString();
                    // Layout-1 files lack these six strings, so the matching fields keep their
                    // earlier values.
                    if(versionNr >= 2)
                        {
                            saveFileNameDocumentCustomer = myBinaryReader.ReadString();
                            saveFileNameDocumentAgreement = myBinaryReader.ReadString();
                            saveFileNameDocumentCancel = myBinaryReader.ReadString();
                            saveFilePathDocumentCustomer = myBinaryReader.ReadString();
                            saveFilePathDocumentAgreement = myBinaryReader.ReadString();
                            saveFilePathDocumentCancel = myBinaryReader.ReadString();
                        }
                    // Layout 3 adds a print-date flag and a document-date flag for each of six
                    // document kinds: twelve booleans in fixed order.
                    if(versionNr >= 3)
                        {
                            saveFileBillPrintDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileBillDocumentDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(myBinaryReader.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    // Offert
                    if(versionNr >= 13)
                        {
                    // The offer name, path and its two date flags are present from layout 13.
                    saveFileNameOffer = myBinaryReader.ReadString();
                    saveFilePathOffer = myBinaryReader.ReadString();
                    saveFileOfferPrintDate = Convert.ToBoolean(myBinaryReader.ReadString());
                    saveFileOfferDocumentDate = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                        boolOptimizePerformance = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(myBinaryReader.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(myBinaryReader.ReadString());
                        intUnmarkNewDays = Convert.ToInt16(myBinaryReader.ReadString());
                    // Innehåller en del av (ny sedan V.4)
                    if(versionNr >= 4)
                        {
                    boolIncludeAllSubstrings = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                        // Read in every layout, between the layout-4 flag and the layout-3
                        // document-insert flags, so this position must not move in the writer.
                        maxDropDown = Convert.ToInt16(myBinaryReader.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(myBinaryReader.ReadString());
                        customerSearchHistory = Convert.ToInt16(myBinaryReader.ReadString());
                    // These layout-3 fields sit after the dropdown settings even though other
                    // layout-3 fields came earlier. Position in the stream, not the version
                    // number, decides the read order.
                    if(versionNr >= 3)
                        {
                        boolInsertDocumentAgreement = Convert.ToBoolean(myBinaryReader.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(myBinaryReader.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(myBinaryReader.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    // PDF-inställningar (nya sedan V.4)
                    if(versionNr >= 4)
                        {
                            // PDF metadata, security flags and permission flags are present from
                            // layout 4, in this fixed order.
                            pdfTitle = myBinaryReader.ReadString();
                            pdfAuthor = myBinaryReader.ReadString();
                            pdfSubject = myBinaryReader.ReadString();
                            pdfKeywords = myBinaryReader.ReadString();
                            pdfSecurityBill = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfUserPassword = myBinaryReader.ReadString();
                            pdfOwnerPassword = myBinaryReader.ReadString();
                            pdfEncrypted40Bit = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(myBinaryReader.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    // Only "ASC", "DESC" or an empty string are kept, compared case-sensitively:
                    // "asc" or "DESC;" is replaced by "". Files older than layout 6 leave the
                    // field unchanged.
                    if(versionNr >= 6)
                                {
                        this.sqlOrderResults = myBinaryReader.ReadString();
                        if(this.sqlOrderResults != "ASC" && this.sqlOrderResults != "DESC" && this.sqlOrderResults != "")
                                    {
                            this.sqlOrderResults = "";
                            }
                        }
                    if(versionNr >= 7)
                        {
                        // The port is kept as text, while the timeout is parsed as a 16-bit
                        // integer.
                        emailSmptServer = myBinaryReader.ReadString();
                        emailPort = myBinaryReader.ReadString();
                        emailTimeOut = Convert.ToInt16(myBinaryReader.ReadString());
                        emailPickupDirectoryLocation = myBinaryReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(myBinaryReader.ReadString());
                        emailFileName = myBinaryReader.ReadString();
                        }
                    if(versionNr >= 9)
                        {
                        emailWait = Convert.ToInt16(myBinaryReader.ReadString());
                        emailMax = Convert.ToInt16(myBinaryReader.ReadString());
                        }
                    if(versionNr >= 16)
                        {
                        emailPreventSleepMode = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    if(versionNr >= 17)
                        {
                        // The username and password are stored as EnCryptString output and passed
                        // through DeCryptString on load. The two methods have to stay inverse to
                        // each other for these values to come back unchanged.
                        emailUsername = DeCryptString(myBinaryReader.ReadString());
                        emailPassword = DeCryptString(myBinaryReader.ReadString());
                        emailSsl = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    if(versionNr >= 8)
                        {
                        // The culture name and code page are gated at layout 8 but sit after the
                        // layout-9, 16 and 17 fields, because the stream order follows the writer.
                        cultureName = myBinaryReader.ReadString();
                        encodingCodePage = Convert.ToInt32(myBinaryReader.ReadString());
                        }
                    if(versionNr >= 12)
                        {
                        intUpdateCurrentListMax = Convert.ToInt32(myBinaryReader.ReadString());
                        }
                    if(versionNr >= 18)
                        {
                        saveFileNameTextDocument = myBinaryReader.ReadString();
                        saveFilePathTextDocument = myBinaryReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    // Files older than layout 19 get these defaults: city suggestion on, both
                    // city-adding options off.
                    if(versionNr >= 19)
                        {
                        customerSuggestCity = Convert.ToBoolean(myBinaryReader.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(myBinaryReader.ReadString());
                        customerAddCities = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    else
                        {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                        }
                    // Without the layout-20 flag, country suggestion defaults to on.
                    if(versionNr >= 20)
                        {
                        customerSuggestCountry = Convert.ToBoolean(myBinaryReader.ReadString());
                        }
                    else
                        {
                        customerSuggestCountry = true;
                        }
                    // The three e-mail counters are forced into 1 through 9999: 0 or 10000 becomes
                    // 1, while 30 stays 30. The check runs for every layout, so values that an
                    // older file did not supply are checked as well.
                    if(emailTimeOut < 1 || emailTimeOut > 9999)
                        {
                        emailTimeOut = 1;
                        }
                    if(emailWait < 1 || emailWait > 9999)
                        {
                        emailWait = 1;
                        }
                    if(emailMax < 1 || emailMax > 9999)
                        {
                        emailMax = 1;
                        }


                    // Every field the layout calls for has been read. The stream is closed and the
                    // title restored before success is reported, and the finally still runs
                    // ProcessStop.
                    tempFileStream.Close();
                    this.Text = text;
                    return true;
                    }
                catch(FileNotFoundException)
                        {
                    // A missing file is not retried: Close is attempted, any error from it
                    // (including a null stream) is ignored, and false is returned straight away.
                    try
                                {
                        tempFileStream.Close();
                        }
                    catch(Exception)
                                {
                        }
                    return false;
                    }
                catch(Exception)
                        {
                    // Any other error closes the stream and falls through to the pause below; the
                    // next attempt then reads from the start of the file again.
                    try
                                {
                        tempFileStream.Close();
                        }
                    catch(Exception)
                                {
                        }
                    }
                // Reached only after a caught error other than a missing file, since the other
                // paths return before this point.
                Thread.Sleep(timeBetweenSaveLoad);
                }
            finally
                {
                ProcessStop();
                }
            }
        // Every attempt failed: the title is restored and failure is reported.
        this.Text = text;
        return false;
        }

        /// <summary>
        /// Writes the small EEset_Simple.bin, holding the version marker, the culture name and the
        /// code page as text; FileMode.Create replaces any existing file. It retries up to
        /// maxSaveAttempts times, pausing after each failure, and returns false only when every
        /// attempt failed.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings()
            {
        BinaryWriter myBinaryWriter;
        FileStream tempFileStream = null;
        for(int intCounter = 0;intCounter < this.maxSaveAttempts;intCounter++)
            {
            try
                {
                tempFileStream = new FileStream(binDirectory + "EEset_Simple.bin",FileMode.Create);
                myBinaryWriter = new BinaryWriter(tempFileStream);
                // The marker is the same one SaveSettings writes to the full file.
                myBinaryWriter.Write("Settings20");
                // A null cultureName makes BinaryWriter.Write throw ArgumentNullException, which
                // counts as a failed attempt.
                string strCulture = this.cultureName;
                myBinaryWriter.Write(strCulture);
                int intEncodingCodePage = this.encodingCodePage;
                // The code page is written as a string, like every number in these files.
                myBinaryWriter.Write(intEncodingCodePage.ToString());
                tempFileStream.Close();
                return true;
                }
            catch(Exception)
                    {
                try
                            {
                    tempFileStream.Close();
                    }
                catch(Exception)
                            {
                    }
                }
            // Reached only after a failed attempt, since a successful one returns inside the try.
            Thread.Sleep(timeBetweenSaveLoad);
            }
        // After the last failure the stream is closed once more. Closing an already closed
        // FileStream does not throw, and a null stream throws into the empty catch.
        try
                {
            tempFileStream.Close();
            }
        catch(Exception)
                {
            }
        return false;
        }
        
        /// <summary>
        /// Writes every field of the layout-20 format to EEset.bin, in the order LoadSettings reads
        /// when versionNr is 20. Sections that LoadSettings reads only for layouts up to 14 are not
        /// written: price groups, terms, units, currencies, VAT, countries, titles, numbering, OCR
        /// and reminder options. Each failed attempt shows a saving notice in the window title,
        /// waits and tries again, up to maxSaveAttempts. The original title is restored on both
        /// outcomes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings()
            {
        string text = this.Text;
        FileStream tempFileStream = null;
        for(int intCounter = 0;intCounter < this.maxSaveAttempts;intCounter++)
            {
            try
                {
                    // FileMode.Create truncates an existing file before writing, so an attempt
                    // that fails partway leaves a shortened file until a later attempt succeeds.
                    tempFileStream = new FileStream(binDirectory + "EEset.bin",FileMode.Create);
                    BinaryWriter myBinaryWriter = new BinaryWriter(tempFileStream);
                    // The marker must name the newest layout LoadSettings handles. A new field
                    // needs a higher number here and a matching version test around its read.
                    myBinaryWriter.Write("Settings20");
                    // Count first, then density, then the sizes, mirroring the read order. Any
                    // other order would make LoadSettings parse the density as the count.
                    myBinaryWriter.Write(documentSize.Length.ToString());
                    myBinaryWriter.Write(floatPixelPerCm.ToString());
                    for(int j = 0;j < documentSize.Length;j++)
                            {
                        // Numbers and booleans are written with ToString and read back with
                        // Convert; the pixel density and the sizes with either decimal separator.
                        string toSave = this.documentSize[j].X.ToString();
                        myBinaryWriter.Write(toSave);
                        toSave = this.documentSize[j].Y.ToString();
                        myBinaryWriter.Write(toSave);
                        toSave = this.documentSize[j].Name;
                        myBinaryWriter.Write(toSave);
                        }
                    // Every string field written below must be non-null, because
                    // BinaryWriter.Write(string) throws ArgumentNullException for null. That fails
                    // the attempt, and repeated failures make the method return false.
                    myBinaryWriter.Write(this.boolMessageValidate.ToString());
                    myBinaryWriter.Write(this.boolMessageDelete.ToString());
                    myBinaryWriter.Write(this.boolMessageHelp.ToString());
                    myBinaryWriter.Write(this.searchMaxResults.ToString());
                    myBinaryWriter.Write(this.saveFileAuto.ToString());
                    myBinaryWriter.Write(this.saveFileResolution.ToString());
                    myBinaryWriter.Write(this.saveFileBit.ToString());
                    myBinaryWriter.Write(this.saveFileFormat);
                    myBinaryWriter.Write(this.saveFileTransparent.ToString());
                    myBinaryWriter.Write(this.saveFileNameBill);
                    myBinaryWriter.Write(this.saveFileNameBillRemind);
                    myBinaryWriter.Write(this.saveFileNameCreditBill);
                    myBinaryWriter.Write(this.saveFilePathBill);
                    myBinaryWriter.Write(this.saveFilePathBillRemind);
                    myBinaryWriter.Write(this.saveFilePathCreditBill);
                    myBinaryWriter.Write(this.saveFileNameDocumentCustomer);
                    myBinaryWriter.Write(this.saveFileNameDocumentAgreement);
                    myBinaryWriter.Write(this.saveFileNameDocumentCancel);
                    myBinaryWriter.Write(this.saveFilePathDocumentCustomer);
                    myBinaryWriter.Write(this.saveFilePathDocumentAgreement);
                    myBinaryWriter.Write(this.saveFilePathDocumentCancel);
                    myBinaryWriter.Write(this.saveFileBillPrintDate.ToString());
                    myBinaryWriter.Write(this.saveFileBillRemindPrintDate.ToString());
                    myBinaryWriter.Write(this.saveFileCreditBillPrintDate.ToString());
                    myBinaryWriter.Write(this.saveFileDocumentCustomerPrintDate.ToString());
                    myBinaryWriter.Write(this.saveFileDocumentAgreementPrintDate.ToString());
                    myBinaryWriter.Write(this.saveFileDocumentCancelPrintDate.ToString());
                    myBinaryWriter.Write(this.saveFileBillDocumentDate.ToString());
                    myBinaryWriter.Write(this.saveFileBillRemindDocumentDate.ToString());
                    myBinaryWriter.Write(this.saveFileCreditBillDocumentDate.ToString());
                    myBinaryWriter.Write(this.saveFileDocumentCustomerDocumentDate.ToString());
                    myBinaryWriter.Write(this.saveFileDocumentAgreementDocumentDate.ToString());
                    myBinaryWriter.Write(this.saveFileDocumentCancelDocumentDate.ToString());
                    myBinaryWriter.Write(this.saveFileNameOffer);
                    myBinaryWriter.Write(this.saveFilePathOffer);
                    myBinaryWriter.Write(this.saveFileOfferPrintDate.ToString());
                    myBinaryWriter.Write(this.saveFileOfferDocumentDate.ToString());
                    myBinaryWriter.Write(this.boolOptimizePerformance.ToString());
                    myBinaryWriter.Write(this.boolAdvancedSearchAuto.ToString());
                    myBinaryWriter.Write(this.boolAdvancedSearchOpen.ToString());
                    myBinaryWriter.Write(this.boolUnmarkNewAuto.ToString());
                    myBinaryWriter.Write(this.boolUnmarkNewDays.ToString());
                    myBinaryWriter.Write(this.intUnmarkNewDays.ToString());
                    myBinaryWriter.Write(this.boolIncludeAllSubstrings.ToString());
                    myBinaryWriter.Write(this.maxDropDown.ToString());
                    myBinaryWriter.Write(this.fillCustomerComboBoxes.ToString());
                    myBinaryWriter.Write(this.customerSearchHistory.ToString());
                    myBinaryWriter.Write(this.boolInsertDocumentAgreement.ToString());
                    myBinaryWriter.Write(this.boolInsertDocumentAgreementAsk.ToString());
                    myBinaryWriter.Write(this.boolInsertDocumentCancel.ToString());
                    myBinaryWriter.Write(this.boolInsertDocumentCancelAsk.ToString());
                    myBinaryWriter.Write(this.pdfTitle);
                    myBinaryWriter.Write(this.pdfAuthor);
                    myBinaryWriter.Write(this.pdfSubject);
                    myBinaryWriter.Write(this.pdfKeywords);
                    myBinaryWriter.Write(this.pdfSecurityBill.ToString());
                    myBinaryWriter.Write(this.pdfSecurityBillRemind.ToString());
                    myBinaryWriter.Write(this.pdfSecurityCreditBill.ToString());
                    myBinaryWriter.Write(this.pdfSecurityDocumentAgreement.ToString());
                    myBinaryWriter.Write(this.pdfSecurityDocumentCustomer.ToString());
                    myBinaryWriter.Write(this.pdfSecurityDocumentCancel.ToString());
                    myBinaryWriter.Write(this.pdfUserPassword);
                    myBinaryWriter.Write(this.pdfOwnerPassword);
                    myBinaryWriter.Write(this.pdfEncrypted40Bit.ToString());
                    myBinaryWriter.Write(this.pdfPermitAccessibilityExtractContent.ToString());
                    myBinaryWriter.Write(this.pdfPermitAnnotations.ToString());
                    myBinaryWriter.Write(this.pdfPermitAssembleDocument.ToString());
                    myBinaryWriter.Write(this.pdfPermitExtractContent.ToString());
                    myBinaryWriter.Write(this.pdfPermitFormsFill.ToString());
                    myBinaryWriter.Write(this.pdfPermitFullQualityPrint.ToString());
                    myBinaryWriter.Write(this.pdfPermitModifyDocument.ToString());
                    myBinaryWriter.Write(this.pdfPermitPrint.ToString());
                    // sqlOrderResults is written as held; LoadSettings resets anything other than
                    // "ASC", "DESC" or "" when it reads the value back.
                    myBinaryWriter.Write(this.sqlOrderResults);
                    // From here the order follows LoadSettings' version blocks 7, 9, 16 and 17 in
                    // sequence, then 8, 12, 18, 19 and 20.
                    myBinaryWriter.Write(this.emailSmptServer);
                    myBinaryWriter.Write(this.emailPort);
                    myBinaryWriter.Write(this.emailTimeOut.ToString());
                    myBinaryWriter.Write(this.emailPickupDirectoryLocation);
                    myBinaryWriter.Write(this.emailSpecifiedPickupDirectory.ToString());
                    myBinaryWriter.Write(this.emailFileName);
                    myBinaryWriter.Write(this.emailWait.ToString());
                    myBinaryWriter.Write(this.emailMax.ToString());
                    myBinaryWriter.Write(this.emailPreventSleepMode.ToString());
                    // The credentials pass through EnCryptString so that LoadSettings can recover
                    // them with DeCryptString.
                    myBinaryWriter.Write(EnCryptString(this.emailUsername));
                    myBinaryWriter.Write(EnCryptString(this.emailPassword));
                    myBinaryWriter.Write(this.emailSsl.ToString());
                    string strCulture = this.cultureName;
                    myBinaryWriter.Write(strCulture);
                    int intEncodingCodePage = this.encodingCodePage;
                    myBinaryWriter.Write(intEncodingCodePage.ToString());
                    int intUpdateCurrentListMax = this.intUpdateCurrentListMax;
                    myBinaryWriter.Write(intUpdateCurrentListMax.ToString());
                    myBinaryWriter.Write(this.saveFileNameTextDocument);
                    myBinaryWriter.Write(this.saveFilePathTextDocument);
                    bool boolSaveFileDateTextDocument = this.saveFileDateTextDocument;
                    myBinaryWriter.Write(boolSaveFileDateTextDocument.ToString());
                    bool boolCustomerSuggestCity = this.customerSuggestCity;
                    myBinaryWriter.Write(boolCustomerSuggestCity.ToString());
                    bool boolCustomerAddCitiesCapital = this.customerAddCitiesCapital;
                    myBinaryWriter.Write(boolCustomerAddCitiesCapital.ToString());
                    bool boolCustomerAddCities = this.customerAddCities;
                    myBinaryWriter.Write(boolCustomerAddCities.ToString());
                    bool boolCustomerSuggestCountry = this.customerSuggestCountry;
                    myBinaryWriter.Write(boolCustomerSuggestCountry.ToString());
                    // Closing the FileStream writes out everything BinaryWriter handed to it; only
                    // then is success reported.
                    tempFileStream.Close();
                    this.Text = text;
                    return true;
                }
            catch(System.Exception)
                        {
                try
                            {
                    tempFileStream.Close();
                    }
                catch(Exception)
                            {
                    }
                }
            // The notice appears after each failed attempt and stays up during the pause. The next
            // success or the final failure restores the captured title.
            this.Text = text + " (Sparar Inställningar...)";
            Thread.Sleep(timeBetweenSaveLoad);
            }
        // The final close covers the last attempt's stream; errors from it, including a null
        // stream when no file could be created, are ignored.
        try
                {
            tempFileStream.Close();
            }
        catch(Exception)
                {
            }
        this.Text = text;
        return false;
        }
}
}
