/*
 * Reads and writes the form's preferences as a sequence of length-prefixed strings in EEset.bin,
 * and writes culture and code page alone to EEset_Simple.bin. Every value, numbers and booleans
 * included, is stored as text and parsed back with Convert. LoadSettings picks which sections to
 * read from the version number at the end of the leading tag, so older files with extra or missing
 * sections still line up. SaveSettings always writes the version-20 layout in the order
 * LoadSettings reads it, so changing one side without the other shifts every later field. Each
 * method retries a failed open, read or write up to its attempt limit, sleeping
 * timeBetweenSaveLoad between tries, and returns whether it succeeded.
 */
using System;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;
using ZXing.Datamatrix.Encoder;
using ZXing.QrCode.Internal;

namespace Ekonomi
{
    public partial class PrintCustomerLabels : Form
    {
        /// <summary>
        /// Check file existence and load preferences from EEset.bin
        /// </summary>
        private bool LoadSettings()
        {
            localIpAddress = GetInformationIpAddress();
            // The caption is captured before loading so it can be put back both on success and
            // after every attempt has failed.
            string title = this.Text;
            // ProcessStart runs once before the retries, while the finally block below calls
            // ProcessStop at the end of each attempt, including the attempts that return.
            this.ProcessStart();
            // Declared outside the loop so the catch block can reach it; on a later attempt it may
            // still refer to the previous attempt's stream, which is already closed.
            FileStream settingsFileStream = null;
            // Each attempt opens the file again and reads from its start, so a failure part way
            // through never resumes in the middle of the stream.
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++)
            {
                try
                {
                    // FileMode.Open throws FileNotFoundException when the file is absent, and the
                    // catch block turns that into an immediate false with no further attempts.
                    settingsFileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader settingsBinaryReader = new BinaryReader(settingsFileStream);
                    // The tag is written as "Settings20" by both save methods, and only its length
                    // and trailing digits are used here.
                    string versionString = (string)settingsBinaryReader.ReadString();
                    Int16 version = 0;
                    // Example: "Settings9" has length 9 and gives version 9 from index 8;
                    // "Settings20" has length 10 and gives 20 from indexes 8 and 9. Any other
                    // length leaves version at 0, which takes every old-format branch and skips
                    // every version-gated addition; a non-digit suffix makes Convert.ToInt16
                    // throw, and the attempt is retried.
                    if (versionString.Length == 9)
                    {
                        version = Convert.ToInt16(versionString.Substring(8, 1));
                    }
                    else if (versionString.Length == 10)
                    {
                        version = Convert.ToInt16(versionString.Substring(8, 2));
                    }
                    // Sections guarded by version <= 14 exist only in old files; SaveSettings no
                    // longer writes them. They still have to be consumed at this exact position,
                    // or every later string would be read into the wrong field.
                    if (version <= 14)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception ex)
                        {
                        }
                        // Old files always hold exactly five price group names with no count in
                        // front of them, so the array size is fixed here rather than read from the
                        // file.
                        this.priceGroup = new PriceGroup[5];
                        for (int i = 0; i < this.priceGroup.Length; i++)
                        {
                            this.priceGroup[i] = new PriceGroup();
                            this.priceGroup[i].Name = (string)settingsBinaryReader.ReadString();
                        }
                    }
                    // Counts are stored as text. A non-numeric count throws FormatException, and a
                    // negative one makes the array allocation throw; both failures send the
                    // attempt to the catch block and a retry.
                    Int16 documentSizeLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                    // Example: "37,8" becomes "37.8" and parses as 37.8 under the invariant
                    // culture; "37.8" parses the same way.
                    this.floatPixelPerCm = Convert.ToSingle(settingsBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        this.documentSize = null;
                    }
                    catch (Exception)
                    {
                    }
                    // The previous array is replaced by a new one, so sizes from an earlier load
                    // are discarded rather than merged.
                    this.documentSize = new DocumentSize[documentSizeLength];
                    for (int i = 0; i < this.documentSize.Length; i++)
                    {
                        // Every slot is filled before the read loop, so an attempt that fails part
                        // way still leaves objects with default values rather than null entries.
                        this.documentSize[i] = new DocumentSize();
                    }
                    for (int i = 0; i < documentSizeLength; i++)
                    {
                        this.documentSize[i].X = Convert.ToSingle(settingsBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].Y = Convert.ToSingle(settingsBinaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].Name = (string)settingsBinaryReader.ReadString();
                        // Both sides are clamped to the range 1..99. Example: a stored X of 120
                        // becomes 99 and a Y of 0.5 becomes 1; values already inside the range are
                        // kept unchanged.
                        if (this.documentSize[i].X > (double)99)
                        {
                            this.documentSize[i].X = 99;
                        }
                        if (this.documentSize[i].X < (double)1)
                        {
                            this.documentSize[i].X = 1;
                        }
                        if (this.documentSize[i].Y > (double)99)
                        {
                            this.documentSize[i].Y = 99;
                        }
                        if (this.documentSize[i].Y < (double)1)
                        {
                            this.documentSize[i].Y = 1;
                        }
                    }
                    if (version <= 14)
                    {
                        // Terms and units follow the document sizes only in old files, each as a
                        // count followed by that many records.
                        Int16 termsLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                        try
                        {
                            this.term = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.term = new Terms[termsLength];
                        for (int i = 0; i < this.term.Length; i++)
                        {
                            this.term[i] = new Terms();
                        }
                        for (int i = 0; i < termsLength; i++)
                        {
                            this.term[i].Name = (string)settingsBinaryReader.ReadString();
                            // Days is parsed as Int16, so a stored value outside -32768..32767
                            // throws OverflowException and the attempt is retried.
                            this.term[i].Days = Convert.ToInt16(settingsBinaryReader.ReadString());
                        }
                        if (version <= 14)
                        {
                            Int16 unitLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                            try
                            {
                                this.unit = null;
                            }
                            catch (Exception)
                            {
                            }
                            this.unit = new Units[unitLength];
                            for (int i = 0; i < this.unit.Length; i++)
                            {
                                this.unit[i] = new Units();
                            }
                            for (int i = 0; i < unitLength; i++)
                            {
                                this.unit[i].Name = (string)settingsBinaryReader.ReadString();
                                this.unit[i].Abbreviation = (string)settingsBinaryReader.ReadString();
                            }
                        }
                    }
                    // Currencies disappear from the layout one version earlier than the other old
                    // sections. The number of strings per currency depends on the version: 12
                    // before version 10, 14 for version 10, and 15 for versions 11 to 13.
                    if (version <= 13)
                    {
                        Int16 currencyLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                        try
                        {
                            this.currency = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.currency = new Currencies[currencyLength];
                        for (int i = 0; i < this.currency.Length; i++)
                        {
                            this.currency[i] = new Currencies();
                        }
                        for (int i = 0; i < currencyLength; i++)
                        {
                            this.currency[i].International = (string)settingsBinaryReader.ReadString();
                            this.currency[i].Name = (string)settingsBinaryReader.ReadString();
                            this.currency[i].Abbreviation = (string)settingsBinaryReader.ReadString();
                            this.currency[i].Suffix = Convert.ToBoolean(settingsBinaryReader.ReadString());
                            this.currency[i].Decimals = Convert.ToInt16(settingsBinaryReader.ReadString());
                            this.currency[i].Round = Convert.ToDouble(settingsBinaryReader.ReadString());
                            this.currency[i].Divider = Convert.ToBoolean(settingsBinaryReader.ReadString());
                            this.currency[i].StringDivider = (string)settingsBinaryReader.ReadString();
                            this.currency[i].UseInternational = Convert.ToBoolean(settingsBinaryReader.ReadString());
                            this.currency[i].UseAbbreviation = Convert.ToBoolean(settingsBinaryReader.ReadString());
                            this.currency[i].Ignore = Convert.ToDouble(settingsBinaryReader.ReadString());
                            this.currency[i].Redebit = Convert.ToDouble(settingsBinaryReader.ReadString());
                            // RoundUp and RoundDown exist only from version 10 on; in older files
                            // these fields keep whatever value they held before loading.
                            if (version >= 10)
                            {
                                this.currency[i].RoundUp = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                                this.currency[i].RoundDown = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                            }
                            if (version >= 11)
                            {
                                this.currency[i].Default = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                            }
                        }
                    }
                    if (version <= 14)
                    {
                        // VAT rates, countries and titles follow as three count-prefixed lists, in
                        // this order, only in old files.
                        Int16 vatLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                        try
                        {
                            this.vat = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.vat = new Vats[vatLength];
                        for (int i = 0; i < this.vat.Length; i++)
                        {
                            this.vat[i] = new Vats();
                        }
                        for (int i = 0; i < vatLength; i++)
                        {
                            this.vat[i].Name = (string)settingsBinaryReader.ReadString();
                            this.vat[i].Percentage = (float)Convert.ToSingle(settingsBinaryReader.ReadString());
                        }
                        if (version <= 14)
                        {
                            Int16 countryLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                            try
                            {
                                this.country = null;
                            }
                            catch (Exception)
                            {
                            }
                            this.country = new Countries[countryLength];
                            for (int i = 0; i < this.country.Length; i++)
                            {
                                this.country[i] = new Countries();
                            }
                            for (int i = 0; i < countryLength; i++)
                            {
                                this.country[i].Name = (string)settingsBinaryReader.ReadString();
                                this.country[i].Currency = (string)settingsBinaryReader.ReadString();
                            }
                            if (version <= 14)
                            {
                                // this.title is the Titles array field, while the unprefixed title
                                // is the form caption saved at the start; the this. prefix keeps
                                // the two apart.
                                Int16 titleLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                                try
                                {
                                    this.title = null;
                                }
                                catch (Exception)
                                {
                                }
                                this.title = new Titles[titleLength];
                                for (int i = 0; i < this.title.Length; i++)
                                {
                                    this.title[i] = new Titles();
                                }
                                for (int i = 0; i < titleLength; i++)
                                {
                                    this.title[i].Name = (string)settingsBinaryReader.ReadString();
                                }
                            }
                        }
                    }
                    // These three flags and the search limit are read in every version, directly
                    // after the old list sections or directly after the document sizes in newer
                    // files.
                    this.boolMessageValidate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.boolMessageDelete = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.boolMessageHelp = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.searchMaxResults = (Int16)Convert.ToInt16(settingsBinaryReader.ReadString());
                    if (version <= 14)
                    {
                        // The numbering, OCR, reminder and discount block is read only from old
                        // files. SaveSettings writes none of these fields, so after a save they
                        // are no longer on disk.
                        this.minimumOrderNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.separateOrderNumber = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.increamentOrderNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.minimumTicketNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.increamentTicketNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.minimumAgreementNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.increamentAgreementNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.minimumCustomerNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.increamentCustomerNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.generateCustomerNumber = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.minimumBillNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.increamentBillNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.minimumCreditBillNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.increamentCreditBillNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.minimumFeeNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.increamentFeeNumber = (int)Convert.ToInt32(settingsBinaryReader.ReadString());
                        this.ocrUse = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.ocrCustomerNumber = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.ocrBillNumber = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.ocrOrganisationNumber = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.ocrCustomerNumberOrder = (Int16)Convert.ToInt16(settingsBinaryReader.ReadString());
                        this.ocrBillNumberOrder = (Int16)Convert.ToInt16(settingsBinaryReader.ReadString());
                        this.ocrOrganisationNumberOrder = (Int16)Convert.ToInt16(settingsBinaryReader.ReadString());
                        this.maximumOcrNumber = (Int16)Convert.ToInt16(settingsBinaryReader.ReadString());
                        this.minimumOcrNumber = (Int16)Convert.ToInt16(settingsBinaryReader.ReadString());
                        this.fillOcrNumber = (string)settingsBinaryReader.ReadString();
                        this.maxBillRemind = Convert.ToInt16(settingsBinaryReader.ReadString());
                        this.feeBillRemind = Convert.ToInt16(settingsBinaryReader.ReadString());
                        this.maxOneBillRemind = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.boolRebillRees = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.boolUpdateFeeDescription = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.strUpdateFeeDescription = (string)settingsBinaryReader.ReadString();
                        // The discount count is followed by one percentage string per entry.
                        Int16 standardDiscountLength = Convert.ToInt16(settingsBinaryReader.ReadString());
                        try
                        {
                            this.standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.standardDiscount = new StandardDiscounts[standardDiscountLength];
                        for (int i = 0; i < this.standardDiscount.Length; i++)
                        {
                            this.standardDiscount[i] = new StandardDiscounts();
                        }
                        for (int i = 0; i < standardDiscountLength; i++)
                        {
                            this.standardDiscount[i].Percent = Convert.ToSingle(settingsBinaryReader.ReadString());
                        }
                    }
                    // The save-file block is present in every version, so it is read without a
                    // version check.
                    this.saveFileAuto = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.saveFileResolution = Convert.ToInt16(settingsBinaryReader.ReadString());
                    this.saveFileBit = Convert.ToInt16(settingsBinaryReader.ReadString());
                    this.saveFileFormat = (string)settingsBinaryReader.ReadString();
                    this.saveFileTransparent = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.saveFileNameBill = (string)settingsBinaryReader.ReadString();
                    this.saveFileNameBillRemind = (string)settingsBinaryReader.ReadString();
                    this.saveFileNameCreditBill = (string)settingsBinaryReader.ReadString();
                    this.saveFilePathBill = (string)settingsBinaryReader.ReadString();
                    this.saveFilePathBillRemind = (string)settingsBinaryReader.ReadString();
                    this.saveFilePathCreditBill = (string)settingsBinaryReader.ReadString();
                    if (version >= 2)
                    {
                        // Files older than version 2 lack these document names and paths, so the
                        // fields keep their values from before loading.
                        this.saveFileNameDocumentCustomer = (string)settingsBinaryReader.ReadString();
                        this.saveFileNameDocumentAgreement = (string)settingsBinaryReader.ReadString();
                        this.saveFileNameDocumentCancel = (string)settingsBinaryReader.ReadString();
                        this.saveFilePathDocumentCustomer = (string)settingsBinaryReader.ReadString();
                        this.saveFilePathDocumentAgreement = (string)settingsBinaryReader.ReadString();
                        this.saveFilePathDocumentCancel = (string)settingsBinaryReader.ReadString();
                    }
                    if (version >= 3)
                    {
                        // Twelve date flags follow from version 3 on: six print-date flags, then
                        // six document-date flags, in the same document order each time.
                        this.saveFileBillPrintDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileBillRemindPrintDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileCreditBillPrintDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileDocumentCustomerPrintDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileDocumentAgreementPrintDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileDocumentCancelPrintDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileBillDocumentDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileBillRemindDocumentDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileCreditBillDocumentDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileDocumentCancelDocumentDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    if (version >= 13)
                    {
                        // Offer file settings exist only from version 13 on.
                        this.saveFileNameOffer = (string)settingsBinaryReader.ReadString();
                        this.saveFilePathOffer = (string)settingsBinaryReader.ReadString();
                        this.saveFileOfferPrintDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.saveFileOfferDocumentDate = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    // These six values come next in every version.
                    this.boolOptimizePerformance = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.boolAdvancedSearchAuto = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.boolAdvancedSearchOpen = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.boolUnmarkNewAuto = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.boolUnmarkNewDays = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.intUnmarkNewDays = (Int16)Convert.ToInt16(settingsBinaryReader.ReadString());
                    if (version >= 4)
                    {
                        // From version 4 on; in older files this flag is left unchanged.
                        this.boolIncludeAllSubstrings = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    // Read in every version, directly after the version-4 flag when that flag is
                    // present.
                    this.maxDropDown = Convert.ToInt16(settingsBinaryReader.ReadString());
                    this.fillCustomerComboBoxes = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                    this.customerSearchHistory = Convert.ToInt16(settingsBinaryReader.ReadString());
                    if (version >= 3)
                    {
                        // The four insert flags are read from version 3 on, placed after the
                        // drop-down values rather than with the other version-3 fields.
                        this.boolInsertDocumentAgreement = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.boolInsertDocumentAgreementAsk = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.boolInsertDocumentCancel = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.boolInsertDocumentCancelAsk = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    if (version >= 4)
                    {
                        // From version 4 on: four PDF metadata strings, six security flags, two
                        // passwords and ten encryption and permission flags, 22 strings in all.
                        this.pdfTitle = (string)settingsBinaryReader.ReadString();
                        this.pdfAuthor = (string)settingsBinaryReader.ReadString();
                        this.pdfSubject = (string)settingsBinaryReader.ReadString();
                        this.pdfKeywords = (string)settingsBinaryReader.ReadString();
                        this.pdfSecurityBill = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfSecurityBillRemind = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfSecurityCreditBill = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfSecurityDocumentAgreement = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfSecurityDocumentCustomer = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfSecurityDocumentCancel = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfUserPassword = (string)settingsBinaryReader.ReadString();
                        this.pdfOwnerPassword = (string)settingsBinaryReader.ReadString();
                        this.pdfEncrypted40Bit = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitAnnotations = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitAssembleDocument = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitExtractContent = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitFormsFill = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitFullQualityPrint = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitModifyDocument = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        this.pdfPermitPrint = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    if (version >= 6)
                    {
                        string orderResults = (string)settingsBinaryReader.ReadString();
                        sqlOrderResults = orderResults;
                        // The comparison is case-sensitive: "ASC", "DESC" and "" are kept, and
                        // anything else, for example "asc", is replaced by "".
                        if (sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                        {
                            sqlOrderResults = "";
                        }
                    }
                    if (version >= 7)
                    {
                        // Port is kept as a string, while the timeout is parsed to Int16 and
                        // range-checked further down.
                        emailSmptServer = settingsBinaryReader.ReadString();
                        emailPort = settingsBinaryReader.ReadString();
                        emailTimeOut = Convert.ToInt16(settingsBinaryReader.ReadString());
                        emailPickupDirectoryLocation = settingsBinaryReader.ReadString();
                        emailSpecifiedPickupDirectory = Convert.ToBoolean(settingsBinaryReader.ReadString());
                        emailFileName = settingsBinaryReader.ReadString();
                    }
                    if (version >= 9)
                    {
                        // Files older than version 9 do not set these, so the clamp below works on
                        // whatever value the fields already held.
                        emailWait = Convert.ToInt16(settingsBinaryReader.ReadString());
                        emailMax = Convert.ToInt16(settingsBinaryReader.ReadString());
                    }
                    if (version >= 16)
                    {
                        emailPreventSleepMode = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    if (version >= 17)
                    {
                        // Username and password are stored as the output of EnCryptString in
                        // SaveSettings and passed through DeCryptString when read back.
                        emailUsername = DeCryptString(settingsBinaryReader.ReadString());
                        emailPassword = DeCryptString(settingsBinaryReader.ReadString());
                        emailSsl = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    if (version >= 8)
                    {
                        // Culture and code page are stored after the version-16 and version-17
                        // email fields even though they date from version 8. The read order
                        // follows the position in the file, which is the order SaveSettings writes
                        // them, not the version number.
                        cultureName = settingsBinaryReader.ReadString();
                        encodingCodePage = Convert.ToInt32(settingsBinaryReader.ReadString());
                    }
                    if (version >= 12)
                    {
                        intUpdateCurrentListMax = Convert.ToInt32(settingsBinaryReader.ReadString());
                    }
                    if (version >= 18)
                    {
                        saveFileNameTextDocument = (string)settingsBinaryReader.ReadString();
                        saveFilePathTextDocument = (string)settingsBinaryReader.ReadString();
                        saveFileDateTextDocument = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    if (version >= 19)
                    {
                        // Files older than version 19 get fixed defaults here instead of keeping
                        // previous values: city suggestion on, both city-adding options off.
                        customerSuggestCity = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        customerAddCitiesCapital = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                        customerAddCities = (bool)Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCity = true;
                        customerAddCitiesCapital = false;
                        customerAddCities = false;
                    }
                    if (version >= 20)
                    {
                        // Before version 20 country suggestion defaults to true.
                        customerSuggestCountry = Convert.ToBoolean(settingsBinaryReader.ReadString());
                    }
                    else
                    {
                        customerSuggestCountry = true;
                    }
                    // An out-of-range value is reset to 1, not to the nearer limit. Example: 0
                    // becomes 1, and 10000 also becomes 1 rather than 9999.
                    if (emailTimeOut < 1 || emailTimeOut > 9999)
                    {
                        emailTimeOut = 1;
                    }
                    if (emailWait < 1 || emailWait > 9999)
                    {
                        emailWait = 1;
                    }
                    if (emailMax < 1 || emailMax > 9999)
                    {
                        emailMax = 1;
                    }
                    // Closing the FileStream also ends the BinaryReader's use of it; the reader
                    // itself is not closed separately.
                    settingsFileStream.Close();
                    this.Text = title;
                    return true;
                }
                catch (Exception ex)
                {
                    // If the constructor threw on the first attempt, the stream is still null; the
                    // resulting exception from Close is swallowed here.
                    try
                    {
                        settingsFileStream.Close();
                    }
                    catch (Exception exClose)
                    {
                    }
                    // A missing file ends loading at once. Other failures, such as a locked file,
                    // a bad number or a file that ends early, wait and try again. Fields assigned
                    // before the failure keep their new values.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
                }
                finally
                {
                    // Runs on every exit from the try block, including the two return statements
                    // above.
                    this.ProcessStop();
                }
            }
            // Reached only after all attempts failed without a FileNotFoundException.
            this.Text = title;
            return false;
        }
        /// <summary>
        /// Save simplified preferences to EEset_Simple.bin
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            // Kept outside the loop so the catch block and the final cleanup can close it.
            FileStream settingsFileStream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    // FileMode.Create creates the file or truncates an existing one, so each
                    // attempt starts from an empty file.
                    settingsFileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter settingsBinaryWriter = new BinaryWriter(settingsFileStream);
                    // The same tag as the full settings file, but the layout after it holds only
                    // the culture name and the code page.
                    settingsBinaryWriter.Write("Settings20");
                    // BinaryWriter.Write throws ArgumentNullException for a null string, so a null
                    // cultureName makes every attempt fail and the method return false.
                    settingsBinaryWriter.Write(cultureName);
                    settingsBinaryWriter.Write(encodingCodePage.ToString());
                    // Closing the FileStream flushes its buffer, so the data is on disk before
                    // true is returned.
                    settingsFileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    // The stream may be null if the constructor threw; that exception from Close
                    // is swallowed.
                    try
                    {
                        settingsFileStream.Close();
                    }
                    catch (Exception exClose)
                    {
                    }
                    // The delay gives a process holding the file a chance to release it before the
                    // next attempt.
                    System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
                }
            }
            // After all attempts fail, the last stream is already closed or null; a second Close
            // does nothing or throws, and either outcome is ignored.
            try
            {
                settingsFileStream.Close();
            }
            catch (Exception exClose)
            {
            }
            return false;
        }

        /// <summary>
        /// Save preferences to EEset.bin
        /// </summary>
        private bool SaveSettings()
        {
            // The caption is captured so it can be restored after the retry loop has appended its
            // progress suffix.
            string title = this.Text;
            FileStream settingsFileStream = null;
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    // Truncates the existing settings file; a failure part way leaves a partial
                    // file, which the next attempt overwrites from the start.
                    settingsFileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter settingsBinaryWriter = new BinaryWriter(settingsFileStream);
                    // Tag "Settings20" gives version 20 in LoadSettings, which skips all the
                    // version <= 14 and version <= 13 lists, so none of them are written here.
                    settingsBinaryWriter.Write("Settings20");
                    // The count comes before the pixel value and the size records because
                    // LoadSettings needs it to size the array before reading them.
                    settingsBinaryWriter.Write(documentSize.Length.ToString());
                    // Numbers are written with ToString in the current culture. The decimal
                    // values are read back with either a decimal comma or a point, so a file
                    // written under one culture reads the same under another.
                    settingsBinaryWriter.Write(floatPixelPerCm.ToString());
                    // Each size is written as X, Y, Name, matching the three reads per entry in
                    // LoadSettings.
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        settingsBinaryWriter.Write(documentSize[i].X.ToString());
                        settingsBinaryWriter.Write(documentSize[i].Y.ToString());
                        settingsBinaryWriter.Write(documentSize[i].Name);
                    }
                    // From here on every Write matches one read in the version-20 path of
                    // LoadSettings, in the same order. A null string field or a null documentSize
                    // throws, and every attempt fails the same way.
                    settingsBinaryWriter.Write(boolMessageValidate.ToString());
                    settingsBinaryWriter.Write(boolMessageDelete.ToString());
                    settingsBinaryWriter.Write(boolMessageHelp.ToString());
                    settingsBinaryWriter.Write(searchMaxResults.ToString());
                    settingsBinaryWriter.Write(saveFileAuto.ToString());
                    settingsBinaryWriter.Write(saveFileResolution.ToString());
                    settingsBinaryWriter.Write(saveFileBit.ToString());
                    settingsBinaryWriter.Write(saveFileFormat);
                    settingsBinaryWriter.Write(saveFileTransparent.ToString());
                    settingsBinaryWriter.Write(saveFileNameBill);
                    settingsBinaryWriter.Write(saveFileNameBillRemind);
                    settingsBinaryWriter.Write(saveFileNameCreditBill);
                    settingsBinaryWriter.Write(saveFilePathBill);
                    settingsBinaryWriter.Write(saveFilePathBillRemind);
                    settingsBinaryWriter.Write(saveFilePathCreditBill);
                    settingsBinaryWriter.Write(saveFileNameDocumentCustomer);
                    settingsBinaryWriter.Write(saveFileNameDocumentAgreement);
                    settingsBinaryWriter.Write(saveFileNameDocumentCancel);
                    settingsBinaryWriter.Write(saveFilePathDocumentCustomer);
                    settingsBinaryWriter.Write(saveFilePathDocumentAgreement);
                    settingsBinaryWriter.Write(saveFilePathDocumentCancel);
                    // The six print-date flags come first and the six document-date flags second,
                    // the same grouping LoadSettings expects.
                    settingsBinaryWriter.Write(saveFileBillPrintDate.ToString());
                    settingsBinaryWriter.Write(saveFileBillRemindPrintDate.ToString());
                    settingsBinaryWriter.Write(saveFileCreditBillPrintDate.ToString());
                    settingsBinaryWriter.Write(saveFileDocumentCustomerPrintDate.ToString());
                    settingsBinaryWriter.Write(saveFileDocumentAgreementPrintDate.ToString());
                    settingsBinaryWriter.Write(saveFileDocumentCancelPrintDate.ToString());
                    settingsBinaryWriter.Write(saveFileBillDocumentDate.ToString());
                    settingsBinaryWriter.Write(saveFileBillRemindDocumentDate.ToString());
                    settingsBinaryWriter.Write(saveFileCreditBillDocumentDate.ToString());
                    settingsBinaryWriter.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    settingsBinaryWriter.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    settingsBinaryWriter.Write(saveFileDocumentCancelDocumentDate.ToString());
                    // Offer settings are written unconditionally, since version 20 satisfies the
                    // version-13 check when loading.
                    settingsBinaryWriter.Write(saveFileNameOffer);
                    settingsBinaryWriter.Write(saveFilePathOffer);
                    settingsBinaryWriter.Write(saveFileOfferPrintDate.ToString());
                    settingsBinaryWriter.Write(saveFileOfferDocumentDate.ToString());
                    settingsBinaryWriter.Write(boolOptimizePerformance.ToString());
                    settingsBinaryWriter.Write(boolAdvancedSearchAuto.ToString());
                    settingsBinaryWriter.Write(boolAdvancedSearchOpen.ToString());
                    settingsBinaryWriter.Write(boolUnmarkNewAuto.ToString());
                    settingsBinaryWriter.Write(boolUnmarkNewDays.ToString());
                    settingsBinaryWriter.Write(intUnmarkNewDays.ToString());
                    // Written right after the unmark values and before the drop-down values, where
                    // LoadSettings reads it for version 4 and above.
                    settingsBinaryWriter.Write(boolIncludeAllSubstrings.ToString());
                    settingsBinaryWriter.Write(maxDropDown.ToString());
                    settingsBinaryWriter.Write(fillCustomerComboBoxes.ToString());
                    settingsBinaryWriter.Write(customerSearchHistory.ToString());
                    settingsBinaryWriter.Write(boolInsertDocumentAgreement.ToString());
                    settingsBinaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
                    settingsBinaryWriter.Write(boolInsertDocumentCancel.ToString());
                    settingsBinaryWriter.Write(boolInsertDocumentCancelAsk.ToString());
                    settingsBinaryWriter.Write(pdfTitle);
                    settingsBinaryWriter.Write(pdfAuthor);
                    settingsBinaryWriter.Write(pdfSubject);
                    settingsBinaryWriter.Write(pdfKeywords);
                    settingsBinaryWriter.Write(pdfSecurityBill.ToString());
                    settingsBinaryWriter.Write(pdfSecurityBillRemind.ToString());
                    settingsBinaryWriter.Write(pdfSecurityCreditBill.ToString());
                    settingsBinaryWriter.Write(pdfSecurityDocumentAgreement.ToString());
                    settingsBinaryWriter.Write(pdfSecurityDocumentCustomer.ToString());
                    settingsBinaryWriter.Write(pdfSecurityDocumentCancel.ToString());
                    settingsBinaryWriter.Write(pdfUserPassword);
                    settingsBinaryWriter.Write(pdfOwnerPassword);
                    settingsBinaryWriter.Write(pdfEncrypted40Bit.ToString());
                    settingsBinaryWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
                    settingsBinaryWriter.Write(pdfPermitAnnotations.ToString());
                    settingsBinaryWriter.Write(pdfPermitAssembleDocument.ToString());
                    settingsBinaryWriter.Write(pdfPermitExtractContent.ToString());
                    settingsBinaryWriter.Write(pdfPermitFormsFill.ToString());
                    settingsBinaryWriter.Write(pdfPermitFullQualityPrint.ToString());
                    settingsBinaryWriter.Write(pdfPermitModifyDocument.ToString());
                    settingsBinaryWriter.Write(pdfPermitPrint.ToString());
                    // The order direction goes here, before the email block, matching the
                    // version-6 read.
                    settingsBinaryWriter.Write(sqlOrderResults);
                    settingsBinaryWriter.Write(emailSmptServer);
                    settingsBinaryWriter.Write(emailPort);
                    settingsBinaryWriter.Write(emailTimeOut.ToString());
                    settingsBinaryWriter.Write(emailPickupDirectoryLocation);
                    settingsBinaryWriter.Write(emailSpecifiedPickupDirectory.ToString());
                    settingsBinaryWriter.Write(emailFileName);
                    settingsBinaryWriter.Write(emailWait.ToString());
                    settingsBinaryWriter.Write(emailMax.ToString());
                    settingsBinaryWriter.Write(emailPreventSleepMode.ToString());
                    // Username and password are passed through EnCryptString so that LoadSettings
                    // can reverse them with DeCryptString.
                    settingsBinaryWriter.Write(EnCryptString(emailUsername));
                    settingsBinaryWriter.Write(EnCryptString(emailPassword));
                    settingsBinaryWriter.Write(emailSsl.ToString());
                    // Culture and code page follow the email block, matching where LoadSettings
                    // reads them.
                    settingsBinaryWriter.Write(cultureName);
                    settingsBinaryWriter.Write(encodingCodePage.ToString());
                    settingsBinaryWriter.Write(intUpdateCurrentListMax.ToString());
                    settingsBinaryWriter.Write(saveFileNameTextDocument);
                    settingsBinaryWriter.Write(saveFilePathTextDocument);
                    settingsBinaryWriter.Write(saveFileDateTextDocument.ToString());
                    // The version-19 city flags and the version-20 country flag are written last,
                    // so LoadSettings reads them rather than falling back to its defaults.
                    settingsBinaryWriter.Write(customerSuggestCity.ToString());
                    settingsBinaryWriter.Write(customerAddCitiesCapital.ToString());
                    settingsBinaryWriter.Write(customerAddCities.ToString());
                    settingsBinaryWriter.Write(customerSuggestCountry.ToString());
                    // Closing the FileStream flushes the buffered data before success is reported
                    // and the caption is restored.
                    settingsFileStream.Close();
                    this.Text = title;
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        settingsFileStream.Close();
                    }
                    catch (Exception exClose)
                    {
                    }
                    // While a retry is pending, the caption shows the saved title with a suffix
                    // appended, and it is restored on success or after the last attempt.
                    this.Text = title + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
                }
            }
            // After the final failed attempt the stream is already closed or null, so this Close
            // either does nothing or throws an exception that is ignored.
            try
            {
                settingsFileStream.Close();
            }
            catch (Exception exClose)
            {
            }
            // The original caption replaces the retry suffix before false is returned.
            this.Text = title;
            return false;
        }
    }
}
