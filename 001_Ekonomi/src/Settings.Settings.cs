/*
 * Loads and saves the application settings as binary files in binDirectory, with every value
 * stored as a length-prefixed string through BinaryWriter.Write(string). Numbers and booleans go
 * through ToString and are parsed back with Convert. LoadSettings reads EEset.bin and uses the
 * version number in its leading tag to decide which blocks the file contains. SaveSettings always
 * writes the version 20 layout to a temporary file and then swaps that file in.
 * SaveSimplifiedSettings writes only the culture and code page to a separate small file. All three
 * share the form's fields, retry failed attempts with a pause of timeBetweenSaveLoad between them,
 * and report the outcome as true or false instead of throwing.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Threading;
using System.Management;
using System.Net.Mail;
using System.Net.Sockets;
using System.Drawing.Printing;
using System.Drawing.Imaging;
using System.IO.Compression;
using ZXing.Common;

namespace Ekonomi
{
    public partial class Settings : System.Windows.Forms.Form
    {
        // Laddar in dom sparade inställningarna
        private bool LoadSettings()
        {
            // Gets the local IP address and calls ProcessStart once, before any attempt. The title
            // is kept so it can be restored after a successful read or after every attempt has
            // failed. The loop repeats the whole read up to maxLoadAttempts times and returns true
            // on the first read that completes.
            localIpAddress = GetInformationIpAddress();
            string StrOrginalText = this.Text;
            ProcessStart();
            // FS is declared outside the try so the catch can close a stream that opened before a
            // later read failed.
            FileStream FS = null;
            for (int X = 0; X < maxLoadAttempts; X++)
            {
                try
                {
                    // Kontrollerar att program-filen finns
                    FS = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader BR = new BinaryReader(FS);
                    // The first string is the format tag, such as "Settings20" as written by
                    // SaveSettings, and the digits after its eight-character prefix give the
                    // version.
                    string StrSetting = BR.ReadString();
                    short ShortVersion = 0;
                    // For the 10-character tag "Settings20", Substring(8, 2) gives "20", so
                    // ShortVersion is 20. For the 9-character tag "Settings9", Substring(8, 1)
                    // gives 9. Any other tag length leaves ShortVersion at 0, so every "<= 14"
                    // block below is read.
                    if (StrSetting.Length == 9)
                        ShortVersion = Convert.ToInt16(StrSetting.Substring(8, 1));
                    else if (StrSetting.Length == 10)
                        ShortVersion = Convert.ToInt16(StrSetting.Substring(8, 2));
                    // Each block below is read only for the versions whose files contain it, so
                    // the reads must follow that version's write order exactly; one extra or
                    // missing read shifts every later field. Price group names exist only up to
                    // version 14 and always as five entries.
                    if (ShortVersion <= 14)
                    {
                        try { priceGroup = null; }
                        catch (Exception) { }
                        priceGroup = new PriceGroup[5];
                        for (int Y = 0; Y < priceGroup.Length; Y++)
                        {
                            priceGroup[Y] = new PriceGroup();
                            priceGroup[Y].Name = BR.ReadString();
                        }
                    }
                    // The size count and the scale come before the per-size entries, in the same
                    // order SaveSettings writes them.
                    short ShortArrayLength = Convert.ToInt16(BR.ReadString());
                    // The value was written with the current culture's ToString, so a decimal
                    // comma is turned into a point before parsing with the invariant culture:
                    // "2,5" becomes "2.5" and parses to 2.5f.
                    floatPixelPerCm = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try { documentSize = null; }
                    catch (Exception) { }
                    // The array is sized from the stored count, and every element is created
                    // before the fill loop assigns its fields.
                    documentSize = new DocumentSize[ShortArrayLength];
                    for (int Y = 0; Y < documentSize.Length; Y++)
                        documentSize[Y] = new DocumentSize();
                    for (int Y = 0; Y < ShortArrayLength; Y++)
                    {
                        documentSize[Y].X = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[Y].Y = Convert.ToSingle(BR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        documentSize[Y].Name = BR.ReadString();
                        // Both dimensions are clamped to 1..99, so a stored X of 120 becomes 99
                        // and a stored X of 0.5 becomes 1.
                        if (documentSize[Y].X > 99) documentSize[Y].X = 99;
                        if (documentSize[Y].X < 1) documentSize[Y].X = 1;
                        if (documentSize[Y].Y > 99) documentSize[Y].Y = 99;
                        if (documentSize[Y].Y < 1) documentSize[Y].Y = 1;
                    }
                    // Terms, units, vats, countries and titles exist only up to version 14, so for
                    // newer files these arrays keep whatever they already held. The nested "<= 14"
                    // checks repeat the outer condition, so within that range each group is read
                    // as one run.
                    if (ShortVersion <= 14)
                    {
                        short ShortArrayLength2 = Convert.ToInt16(BR.ReadString());
                        try { term = null; }
                        catch (Exception) { }
                        term = new Terms[ShortArrayLength2];
                        for (int Y = 0; Y < term.Length; Y++)
                            term[Y] = new Terms();
                        for (int Y = 0; Y < ShortArrayLength2; Y++)
                        {
                            term[Y].Name = BR.ReadString();
                            term[Y].Days = Convert.ToInt16(BR.ReadString());
                        }
                        if (ShortVersion <= 14)
                        {
                            short ShortArrayLength3 = Convert.ToInt16(BR.ReadString());
                            try { unit = null; }
                            catch (Exception) { }
                            unit = new Units[ShortArrayLength3];
                            for (int Y = 0; Y < unit.Length; Y++)
                                unit[Y] = new Units();
                            for (int Y = 0; Y < ShortArrayLength3; Y++)
                            {
                                unit[Y].Name = BR.ReadString();
                                unit[Y].Abbreviation = BR.ReadString();
                            }
                        }
                    }
                    // Currencies are present only up to version 13. Within that range RoundUp and
                    // RoundDown appear from version 10 and Default from version 11, so a version
                    // 12 file has all three fields and a version 9 file has none of them.
                    if (ShortVersion <= 13)
                    {
                        short ShortArrayLength4 = Convert.ToInt16(BR.ReadString());
                        try { currency = null; }
                        catch (Exception) { }
                        currency = new Currencies[ShortArrayLength4];
                        for (int Y = 0; Y < currency.Length; Y++)
                            currency[Y] = new Currencies();
                        for (int Y = 0; Y < ShortArrayLength4; Y++)
                        {
                            currency[Y].International = BR.ReadString();
                            currency[Y].Name = BR.ReadString();
                            currency[Y].Abbreviation = BR.ReadString();
                            // Booleans were written with bool.ToString as "True" or "False", which
                            // Convert.ToBoolean parses back.
                            currency[Y].Suffix = Convert.ToBoolean(BR.ReadString());
                            currency[Y].Decimals = Convert.ToInt16(BR.ReadString());
                            currency[Y].Round = Convert.ToDouble(BR.ReadString());
                            currency[Y].Divider = Convert.ToBoolean(BR.ReadString());
                            currency[Y].StringDivider = BR.ReadString();
                            currency[Y].UseInternational = Convert.ToBoolean(BR.ReadString());
                            currency[Y].UseAbbreviation = Convert.ToBoolean(BR.ReadString());
                            currency[Y].Ignore = Convert.ToDouble(BR.ReadString());
                            currency[Y].Redebit = Convert.ToDouble(BR.ReadString());
                            if (ShortVersion >= 10)
                            {
                                currency[Y].RoundUp = Convert.ToBoolean(BR.ReadString());
                                currency[Y].RoundDown = Convert.ToBoolean(BR.ReadString());
                            }
                            if (ShortVersion >= 11) { currency[Y].Default = Convert.ToBoolean(BR.ReadString()); }
                        }
                    }
                    if (ShortVersion <= 14)
                    {
                        short ShortArrayLength5 = Convert.ToInt16(BR.ReadString());
                        try { vat = null; }
                        catch (Exception) { }
                        vat = new Vats[ShortArrayLength5];
                        for (int Y = 0; Y < vat.Length; Y++)
                            vat[Y] = new Vats();
                        for (int Y = 0; Y < ShortArrayLength5; Y++)
                        {
                            vat[Y].Name = BR.ReadString();
                            vat[Y].Percentage = Convert.ToSingle(BR.ReadString());
                        }
                        if (ShortVersion <= 14)
                        {
                            short ShortArrayLength6 = Convert.ToInt16(BR.ReadString());
                            try { country = null; }
                            catch (Exception) { }
                            country = new Countries[ShortArrayLength6];
                            for (int Y = 0; Y < country.Length; Y++)
                                country[Y] = new Countries();
                            for (int Y = 0; Y < ShortArrayLength6; Y++)
                            {
                                country[Y].Name = BR.ReadString();
                                country[Y].Currency = BR.ReadString();
                            }
                            if (ShortVersion <= 14)
                            {
                                short ShortArrayLength7 = Convert.ToInt16(BR.ReadString());
                                try { title = null; }
                                catch (Exception) { }
                                title = new Titles[ShortArrayLength7];
                                for (int Y = 0; Y < title.Length; Y++)
                                    title[Y] = new Titles();
                                for (int Y = 0; Y < ShortArrayLength7; Y++)
                                {
                                    title[Y].Name = BR.ReadString();
                                }
                            }
                        }
                    }
                    // The message flags and searchMaxResults are present in every version, so they
                    // are read without a version check.
                    boolMessageValidate = Convert.ToBoolean(BR.ReadString());
                    boolMessageDelete = Convert.ToBoolean(BR.ReadString());
                    boolMessageHelp = Convert.ToBoolean(BR.ReadString());
                    searchMaxResults = Convert.ToInt16(BR.ReadString());
                    // Number series, OCR settings, reminders and standard discounts exist only up
                    // to version 14. SaveSettings does not write them, so when a current file is
                    // loaded these fields keep their existing values.
                    if (ShortVersion <= 14)
                    {
                        minimumOrderNumber = Convert.ToInt32(BR.ReadString());
                        separateOrderNumber = Convert.ToBoolean(BR.ReadString());
                        increamentOrderNumber = Convert.ToInt32(BR.ReadString());
                        minimumTicketNumber = Convert.ToInt32(BR.ReadString());
                        increamentTicketNumber = Convert.ToInt32(BR.ReadString());
                        minimumAgreementNumber = Convert.ToInt32(BR.ReadString());
                        increamentAgreementNumber = Convert.ToInt32(BR.ReadString());
                        minimumCustomerNumber = Convert.ToInt32(BR.ReadString());
                        increamentCustomerNumber = Convert.ToInt32(BR.ReadString());
                        generateCustomerNumber = Convert.ToBoolean(BR.ReadString());
                        minimumBillNumber = Convert.ToInt32(BR.ReadString());
                        increamentBillNumber = Convert.ToInt32(BR.ReadString());
                        minimumCreditBillNumber = Convert.ToInt32(BR.ReadString());
                        increamentCreditBillNumber = Convert.ToInt32(BR.ReadString());
                        minimumFeeNumber = Convert.ToInt32(BR.ReadString());
                        increamentFeeNumber = Convert.ToInt32(BR.ReadString());
                        ocrUse = Convert.ToBoolean(BR.ReadString());
                        ocrCustomerNumber = Convert.ToBoolean(BR.ReadString());
                        ocrBillNumber = Convert.ToBoolean(BR.ReadString());
                        ocrOrganisationNumber = Convert.ToBoolean(BR.ReadString());
                        ocrCustomerNumberOrder = Convert.ToInt16(BR.ReadString());
                        ocrBillNumberOrder = Convert.ToInt16(BR.ReadString());
                        ocrOrganisationNumberOrder = Convert.ToInt16(BR.ReadString());
                        maximumOcrNumber = Convert.ToInt16(BR.ReadString());
                        minimumOcrNumber = Convert.ToInt16(BR.ReadString());
                        fillOcrNumber = BR.ReadString();
                        maxBillRemind = Convert.ToInt16(BR.ReadString());
                        feeBillRemind = Convert.ToInt16(BR.ReadString());
                        maxOneBillRemind = Convert.ToBoolean(BR.ReadString());
                        boolRebillRees = Convert.ToBoolean(BR.ReadString());
                        boolUpdateFeeDescription = Convert.ToBoolean(BR.ReadString());
                        strUpdateFeeDescription = BR.ReadString();
                        // The discount count comes first, followed by one percentage per entry.
                        short ShortArrayLength8 = Convert.ToInt16(BR.ReadString());
                        try { standardDiscount = null; }
                        catch (Exception) { }
                        standardDiscount = new StandardDiscounts[ShortArrayLength8];
                        for (int Y = 0; Y < standardDiscount.Length; Y++) standardDiscount[Y] = new StandardDiscounts();
                        for (int Y = 0; Y < ShortArrayLength8; Y++) standardDiscount[Y].Percent = Convert.ToSingle(BR.ReadString());
                    }
                    // The base image-save settings are read for every version. The fields added in
                    // versions 2, 3 and 13 follow in that order.
                    saveFileAuto = Convert.ToBoolean(BR.ReadString());
                    saveFileResolution = Convert.ToInt16(BR.ReadString());
                    saveFileBit = Convert.ToInt16(BR.ReadString());
                    saveFileFormat = BR.ReadString();
                    saveFileTransparent = Convert.ToBoolean(BR.ReadString());
                    saveFileNameBill = BR.ReadString();
                    saveFileNameBillRemind = BR.ReadString();
                    saveFileNameCreditBill = BR.ReadString();
                    saveFilePathBill = BR.ReadString();
                    saveFilePathBillRemind = BR.ReadString();
                    saveFilePathCreditBill = BR.ReadString();
                    if (ShortVersion >= 2)
                    {
                        saveFileNameDocumentCustomer = BR.ReadString();
                        saveFileNameDocumentAgreement = BR.ReadString();
                        saveFileNameDocumentCancel = BR.ReadString();
                        saveFilePathDocumentCustomer = BR.ReadString();
                        saveFilePathDocumentAgreement = BR.ReadString();
                        saveFilePathDocumentCancel = BR.ReadString();
                    }
                    if (ShortVersion >= 3)
                    {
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
                    // Offer file settings appear from version 13.
                    if (ShortVersion >= 13)
                    {
                        saveFileNameOffer = BR.ReadString();
                        saveFilePathOffer = BR.ReadString();
                        saveFileOfferPrintDate = Convert.ToBoolean(BR.ReadString());
                        saveFileOfferDocumentDate = Convert.ToBoolean(BR.ReadString());
                    }
                    boolOptimizePerformance = Convert.ToBoolean(BR.ReadString());
                    boolAdvancedSearchAuto = Convert.ToBoolean(BR.ReadString());
                    boolAdvancedSearchOpen = Convert.ToBoolean(BR.ReadString());
                    boolUnmarkNewAuto = Convert.ToBoolean(BR.ReadString());
                    boolUnmarkNewDays = Convert.ToBoolean(BR.ReadString());
                    intUnmarkNewDays = Convert.ToInt16(BR.ReadString());
                    // boolIncludeAllSubstrings appears from version 4 and sits between
                    // intUnmarkNewDays and maxDropDown, matching its position in SaveSettings.
                    if (ShortVersion >= 4)
                    {
                        boolIncludeAllSubstrings = Convert.ToBoolean(BR.ReadString());
                    }
                    maxDropDown = Convert.ToInt16(BR.ReadString());
                    fillCustomerComboBoxes = Convert.ToBoolean(BR.ReadString());
                    customerSearchHistory = Convert.ToInt16(BR.ReadString());
                    if (ShortVersion >= 3)
                    {
                        boolInsertDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentAgreementAsk = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentCancel = Convert.ToBoolean(BR.ReadString());
                        boolInsertDocumentCancelAsk = Convert.ToBoolean(BR.ReadString());
                    }
                    if (ShortVersion >= 4)
                    {
                        pdfTitle = BR.ReadString();
                        pdfAuthor = BR.ReadString();
                        pdfSubject = BR.ReadString();
                        pdfKeywords = BR.ReadString();
                        pdfSecurityBill = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityBillRemind = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityCreditBill = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentAgreement = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentCustomer = Convert.ToBoolean(BR.ReadString());
                        pdfSecurityDocumentCancel = Convert.ToBoolean(BR.ReadString());
                        pdfUserPassword = BR.ReadString();
                        pdfOwnerPassword = BR.ReadString();
                        pdfEncrypted40Bit = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAccessibilityExtractContent = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAnnotations = Convert.ToBoolean(BR.ReadString());
                        pdfPermitAssembleDocument = Convert.ToBoolean(BR.ReadString());
                        pdfPermitExtractContent = Convert.ToBoolean(BR.ReadString());
                        pdfPermitFormsFill = Convert.ToBoolean(BR.ReadString());
                        pdfPermitFullQualityPrint = Convert.ToBoolean(BR.ReadString());
                        pdfPermitModifyDocument = Convert.ToBoolean(BR.ReadString());
                        pdfPermitPrint = Convert.ToBoolean(BR.ReadString());
                    }
                    // Only "ASC", "DESC" or an empty string is kept, so a stored "asc" or "ASC;"
                    // becomes "".
                    if (ShortVersion >= 6)
                    {
                        string StrSqlOrderResults = BR.ReadString();
                        sqlOrderResults = StrSqlOrderResults;
                        if (StrSqlOrderResults != "ASC" && StrSqlOrderResults != "DESC" && StrSqlOrderResults != "")
                            sqlOrderResults = "";
                    }
                    // The email block grows by version: server through file name from 7, wait and
                    // max from 9, the sleep-mode flag from 16, and credentials and SSL from 17.
                    // The checks follow the write order, not numeric order, which is why the
                    // version 8 and 12 blocks come after the version 17 one.
                    if (ShortVersion >= 7)
                    {
                        emailSmptServer = BR.ReadString();
                        emailPort = BR.ReadString();
                        emailTimeOut = Convert.ToInt16(BR.ReadString());
                        emailPickupDirectoryLocation = BR.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(BR.ReadString());
                        emailFileName = BR.ReadString();
                    }
                    if (ShortVersion >= 9)
                    {
                        emailWait = Convert.ToInt16(BR.ReadString());
                        emailMax = Convert.ToInt16(BR.ReadString());
                    }
                    if (ShortVersion >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(BR.ReadString());
                    }
                    if (ShortVersion >= 17)
                    {
                        // Credentials are stored through EnCryptString in SaveSettings and are
                        // passed back through DeCryptString here.
                        emailUsername = DeCryptString(BR.ReadString());
                        emailPassword = DeCryptString(BR.ReadString());
                        emailSsl = Convert.ToBoolean(BR.ReadString());
                    }
                    // The culture name and code page appear from version 8. They are the same two
                    // values SaveSimplifiedSettings writes to its own file.
                    if (ShortVersion >= 8)
                    {
                        cultureName = BR.ReadString();
                        encodingCodePage = Convert.ToInt32(BR.ReadString());
                    }
                    if (ShortVersion >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(BR.ReadString());
                    }
                    // Text document file settings appear from version 18.
                    if (ShortVersion >= 18)
                    {
                        saveFileNameTextDocument = BR.ReadString();
                        saveFilePathTextDocument = BR.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(BR.ReadString());
                    }
                    // Files older than version 19 lack the city suggestion fields, so fixed
                    // defaults are set: suggestion on and both add options off.
                    if (ShortVersion >= 19)
                    {
                        customerSuggestCity = Convert.ToBoolean(BR.ReadString());
                        customerAddCitiesCapital = Convert.ToBoolean(BR.ReadString());
                        customerAddCities = Convert.ToBoolean(BR.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    // Country suggestion appears from version 20. Older files get true.
                    if (ShortVersion >= 20) { customerSuggestCountry = Convert.ToBoolean(BR.ReadString()); }
                    else { customerSuggestCountry = true; }
                    // Out-of-range values, including ones an older file never set, are forced to
                    // 1. For example, an emailWait of 0 or 10000 becomes 1.
                    if (emailTimeOut < 1 || emailTimeOut > 9999) { emailTimeOut = 1; }
                    if (emailWait < 1 || emailWait > 9999) { emailWait = 1; }
                    if (emailMax < 1 || emailMax > 9999) { emailMax = 1; }
                    // The stream is closed and the original title restored before reporting
                    // success.
                    FS.Close();
                    this.Text = StrOrginalText;
                    return true;
                }
                catch (Exception E)
                {
                    // The inner try keeps a failing close from leaving the catch, including when
                    // FS is still null because the open itself threw.
                    try { FS.Close(); }
                    catch (Exception) { }
                    // A missing file ends the load at once with false. Any other failure, such as
                    // a locked file, text that will not convert or a file that ends early, is
                    // retried after a pause.
                    if (E is FileNotFoundException) return false;
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
                finally
                {
                    // ProcessStop runs after every attempt, including the ones that return from
                    // inside the try or the catch.
                    ProcessStop();
                }
            }
            // Reached only when all maxLoadAttempts attempts failed with errors other than a
            // missing file.
            this.Text = StrOrginalText;
            return false;
        }

        // Sparar inställningarna i en förslad förenkalding utan arrays och listor
        private bool SaveSimplifiedSettings()
        {
            // Sparar inställningarna
            int X = 0;
            // Writes only the format tag, culture name and code page to EEset_Simple.bin, separate
            // from EEset.bin. FileMode.Create creates or truncates the file on each attempt, and
            // the writes go straight into it rather than through a temporary file.
            FileStream FS = null;
            while (X < maxSaveAttempts)
            {
                try
                {
                    FS = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter BW = new BinaryWriter(FS);
                    // This is the same tag SaveSettings writes, so the version can be read from it
                    // the same way LoadSettings does.
                    BW.Write("Settings20");
                    BW.Write(cultureName);
                    // The code page is stored as text, like every other value in these files.
                    BW.Write(encodingCodePage.ToString());
                    FS.Close();

                    return true;
                }
                catch (Exception) { }
                // Reached only after a failed attempt. The close is guarded because FS may be null
                // or already closed; the method then waits and counts the attempt.
                try { FS.Close(); }
                catch (Exception) { }
                Thread.Sleep((int)timeBetweenSaveLoad);
                X++;
            }
            // After maxSaveAttempts failures, the last stream is closed once more and false is
            // returned.
            try { FS.Close(); }
            catch (Exception) { }
            return false;
        }

        // Sparar inställningarna i ett dokument
        private bool SaveSettings()
        {
            // The title is kept so the saving notice added during retries can be removed. Each
            // attempt rewrites the whole temporary file from the start.
            string StrOrginalText = this.Text;
            FileStream FS = null;
            for (int X = 0; X < maxSaveAttempts; X++)
            {
                try
                {
                    // The settings are written to a temporary file first and only replace the
                    // existing file once every write has succeeded.
                    FS = new FileStream(binDirectory + "EEset.bin.tmp", FileMode.Create);
                    BinaryWriter BW = new BinaryWriter(FS);
                    // LoadSettings parses this tag as version 20. Every field below must be read
                    // in the same order under version checks that a version 20 file passes, so
                    // adding a field needs a new tag version and a matching read at the same
                    // position.
                    BW.Write("Settings20");
                    // The count comes first, then the scale, then three strings per size. This is
                    // the order LoadSettings reads after skipping its version 14 price group
                    // block.
                    BW.Write(documentSize.Length.ToString());
                    // ToString uses the current culture. LoadSettings swaps a comma for a point
                    // before parsing, so "2,5" written here loads as 2.5.
                    BW.Write(floatPixelPerCm.ToString());
                    for (int Y = 0; Y < documentSize.Length; Y++)
                    {
                        BW.Write(documentSize[Y].X.ToString());
                        BW.Write(documentSize[Y].Y.ToString());
                        BW.Write(documentSize[Y].Name);
                    }
                    // Meddelanden
                    BW.Write(boolMessageValidate.ToString());
                    BW.Write(boolMessageDelete.ToString());
                    BW.Write(boolMessageHelp.ToString());
                    // Övrigt
                    BW.Write(searchMaxResults.ToString());
                    // Spara som bildfil
                    BW.Write(saveFileAuto.ToString());
                    BW.Write(saveFileResolution.ToString());
                    BW.Write(saveFileBit.ToString());
                    BW.Write(saveFileFormat);
                    BW.Write(saveFileTransparent.ToString());
                    BW.Write(saveFileNameBill);
                    BW.Write(saveFileNameBillRemind);
                    BW.Write(saveFileNameCreditBill);
                    BW.Write(saveFilePathBill);
                    BW.Write(saveFilePathBillRemind);
                    BW.Write(saveFilePathCreditBill);
                    BW.Write(saveFileNameDocumentCustomer);
                    BW.Write(saveFileNameDocumentAgreement);
                    BW.Write(saveFileNameDocumentCancel);
                    BW.Write(saveFilePathDocumentCustomer);
                    BW.Write(saveFilePathDocumentAgreement);
                    BW.Write(saveFilePathDocumentCancel);
                    BW.Write(saveFileBillPrintDate.ToString());
                    BW.Write(saveFileBillRemindPrintDate.ToString());
                    BW.Write(saveFileCreditBillPrintDate.ToString());
                    BW.Write(saveFileDocumentCustomerPrintDate.ToString());
                    BW.Write(saveFileDocumentAgreementPrintDate.ToString());
                    BW.Write(saveFileDocumentCancelPrintDate.ToString());
                    BW.Write(saveFileBillDocumentDate.ToString());
                    BW.Write(saveFileBillRemindDocumentDate.ToString());
                    BW.Write(saveFileCreditBillDocumentDate.ToString());
                    BW.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    BW.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    BW.Write(saveFileDocumentCancelDocumentDate.ToString());
                    // Offer fields are read back only from version 13, which this tag satisfies.
                    BW.Write(saveFileNameOffer);
                    BW.Write(saveFilePathOffer);
                    BW.Write(saveFileOfferPrintDate.ToString());
                    BW.Write(saveFileOfferDocumentDate.ToString());
                    // Bläddra i
                    BW.Write(boolOptimizePerformance.ToString());
                    BW.Write(boolAdvancedSearchAuto.ToString());
                    BW.Write(boolAdvancedSearchOpen.ToString());
                    BW.Write(boolUnmarkNewAuto.ToString());
                    BW.Write(boolUnmarkNewDays.ToString());
                    BW.Write(intUnmarkNewDays.ToString());
                    BW.Write(boolIncludeAllSubstrings.ToString());
                    BW.Write(maxDropDown.ToString());
                    BW.Write(fillCustomerComboBoxes.ToString());
                    BW.Write(customerSearchHistory.ToString());
                    BW.Write(boolInsertDocumentAgreement.ToString());
                    BW.Write(boolInsertDocumentAgreementAsk.ToString());
                    BW.Write(boolInsertDocumentCancel.ToString());
                    BW.Write(boolInsertDocumentCancelAsk.ToString());
                    // Pdf
                    BW.Write(pdfTitle);
                    BW.Write(pdfAuthor);
                    BW.Write(pdfSubject);
                    BW.Write(pdfKeywords);
                    BW.Write(pdfSecurityBill.ToString());
                    BW.Write(pdfSecurityBillRemind.ToString());
                    BW.Write(pdfSecurityCreditBill.ToString());
                    BW.Write(pdfSecurityDocumentAgreement.ToString());
                    BW.Write(pdfSecurityDocumentCustomer.ToString());
                    BW.Write(pdfSecurityDocumentCancel.ToString());
                    BW.Write(pdfUserPassword);
                    BW.Write(pdfOwnerPassword);
                    BW.Write(pdfEncrypted40Bit.ToString());
                    BW.Write(pdfPermitAccessibilityExtractContent.ToString());
                    BW.Write(pdfPermitAnnotations.ToString());
                    BW.Write(pdfPermitAssembleDocument.ToString());
                    BW.Write(pdfPermitExtractContent.ToString());
                    BW.Write(pdfPermitFormsFill.ToString());
                    BW.Write(pdfPermitFullQualityPrint.ToString());
                    BW.Write(pdfPermitModifyDocument.ToString());
                    BW.Write(pdfPermitPrint.ToString());
                    // Sql
                    BW.Write(sqlOrderResults);
                    // email
                    BW.Write(emailSmptServer);
                    BW.Write(emailPort);
                    BW.Write(emailTimeOut.ToString());
                    BW.Write(emailPickupDirectoryLocation);
                    BW.Write(emailSpecifiedPickupDirectory.ToString());
                    BW.Write(emailFileName);
                    BW.Write(emailWait.ToString());
                    BW.Write(emailMax.ToString());
                    BW.Write(emailPreventSleepMode.ToString());
                    // Username and password pass through EnCryptString here and are reversed by
                    // DeCryptString in LoadSettings.
                    BW.Write(EnCryptString(emailUsername));
                    BW.Write(EnCryptString(emailPassword));
                    BW.Write(emailSsl.ToString());
                    // Programspråk
                    BW.Write(cultureName);
                    BW.Write(encodingCodePage.ToString());
                    BW.Write(intUpdateCurrentListMax.ToString());
                    // Textfil
                    BW.Write(saveFileNameTextDocument);
                    BW.Write(saveFilePathTextDocument);
                    BW.Write(saveFileDateTextDocument.ToString());
                    // customerSuggest
                    BW.Write(customerSuggestCity.ToString());
                    BW.Write(customerAddCitiesCapital.ToString());
                    BW.Write(customerAddCities.ToString());
                    // This is the last field, and LoadSettings reads it only from version 20.
                    BW.Write(customerSuggestCountry.ToString());

                    // The stream must be closed before the temporary file is moved or swapped in,
                    // because an open handle would block both operations.
                    FS.Close();
                    // When EEset.bin exists, File.Replace swaps the temporary file into its place,
                    // and null means no backup copy is kept. On a first save, File.Move is used
                    // because File.Replace needs an existing destination. Either way, the
                    // temporary file no longer exists afterwards.
                    if (File.Exists(binDirectory + "EEset.bin"))
                        File.Replace(binDirectory + "EEset.bin.tmp", binDirectory + "EEset.bin", null);
                    else
                        File.Move(binDirectory + "EEset.bin.tmp", binDirectory + "EEset.bin");
                    this.Text = StrOrginalText;
                    return true;
                }
                catch (Exception) { }
                try
                {
                    // The close after a failed attempt is guarded. FileMode.Create on the next
                    // attempt overwrites any partial temporary file.
                    FS.Close();
                }
                catch (Exception) { }
                // The notice is appended to the original title, not to the current one, so
                // repeated retries never stack it.
                this.Text = StrOrginalText + " (Sparar Inställningar...)";
                Thread.Sleep((int)timeBetweenSaveLoad);
            }
            try
            {
                // After the last failed attempt, the stream is closed once more, again guarded
                // against null or an earlier close.
                FS.Close();
            }
            catch (Exception) { }
            // All attempts failed. The original title is put back and false is returned, and the
            // existing settings file is left as it was.
            this.Text = StrOrginalText;
            return false;
        }
    }
}
