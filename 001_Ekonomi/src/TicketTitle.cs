/*
 * Loads and saves the program's settings as a run of length-prefixed strings in binary files under
 * binDirectory, retrying when a file cannot be used. LoadSettings reads a header whose trailing
 * digits give a format version, then reads each section only when that version holds it, turning
 * the strings back into booleans and numbers and clamping a few ranges. SaveSettings always writes
 * the version 20 layout, in the order LoadSettings reads it. SaveSimplifiedSettings writes a
 * second small file with only the header, culture name and code page. The retry loops share the
 * attempt limits and the timeBetweenSaveLoad pause.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketTitle : Form
    {
        /// <summary>
        /// Returns true once a full pass over EEset.bin succeeds. Returns false at once if the file
        /// does not exist, and false after maxLoadAttempts failed passes for any other exception,
        /// pausing timeBetweenSaveLoad milliseconds between passes. Fields assigned before a
        /// failing read keep their new values, and settings whose section the file's version lacks
        /// keep the value they had before the call.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettings()
        {
            // Runs before any file access, so localIpAddress is set even when loading later
            // returns false.
            this.localIpAddress = this.GetInformationIpAddress();
            // The title is captured before ProcessStart and written back on both the success path
            // and the give-up path.
            string text = this.Text;
            this.ProcessStart();
            // Declared outside the loop so the catch block can close it. It stays null until the
            // first open succeeds, and a Close on null only throws into the empty catch below.
            FileStream fileStream = null;
            int i = 0;
            // Each pass rereads the whole file from the start, so a retry never continues from a
            // half-read stream.
            while (i < this.maxLoadAttempts)
            {
                bool result;
                try
                {
                    // FileMode.Open with read access: a missing file raises FileNotFoundException,
                    // which the catch turns into an immediate false without retrying.
                    fileStream = new FileStream(this.binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The header is the first string in the stream, and the format version comes
                    // from its characters after index 8.
                    string text2 = binaryReader.ReadString();
                    // num is the format version. A header of any length other than 9 or 10 leaves
                    // it at 0, which makes every section guarded by a version of 14 or below be
                    // read, as in the oldest layout.
                    short num = 0;
                    // Example: a nine-character header ending in 9 gives version 9 from its last
                    // character, while the ten-character "Settings20" gives 20 from its last two.
                    // A non-digit there makes Convert.ToInt16 throw, and the pass goes to the
                    // retry path.
                    if (text2.Length == 9)
                    {
                        num = Convert.ToInt16(text2.Substring(8, 1));
                    }
                    else
                    {
                        if (text2.Length == 10)
                        {
                            num = Convert.ToInt16(text2.Substring(8, 2));
                        }
                    }
                    // Files of version 14 or below begin with price group names. Later versions
                    // have no such section, and priceGroup then keeps whatever it held before the
                    // call.
                    if (num <= 14)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                        // The array size is fixed at five, not read from the file, so an old file
                        // must hold exactly five names here.
                        this.priceGroup = new TicketTitle.PriceGroup[5];
                        for (int j = 0; j < this.priceGroup.Length; j++)
                        {
                            this.priceGroup[j] = new TicketTitle.PriceGroup();
                            this.priceGroup[j].Name = binaryReader.ReadString();
                        }
                    }
                    // The document size count is stored as text and sizes the array below. A
                    // negative count makes the array allocation throw, which sends the pass to the
                    // retry path.
                    short num2 = Convert.ToInt16(binaryReader.ReadString());
                    // A comma is swapped for a point and the text is parsed with the invariant
                    // culture, so "37,8" and "37.8" both give 37.8.
                    this.floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                    try
                    {
                        this.documentSize = null;
                    }
                    catch (Exception)
                    {
                    }
                    // Each read replaces documentSize with a new array of num2 entries, so the
                    // count in the file fully decides how many sizes exist after loading.
                    this.documentSize = new TicketTitle.DocumentSize[num2];
                    for (int j = 0; j < this.documentSize.Length; j++)
                    {
                        this.documentSize[j] = new TicketTitle.DocumentSize();
                    }
                    for (int j = 0; j < num2; j++)
                    {
                        // Each size entry is X, Y and Name in that order. X and Y are parsed as
                        // single precision and then widened to double.
                        double num3 = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[j].X = num3;
                        double num4 = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[j].Y = num4;
                        this.documentSize[j].Name = binaryReader.ReadString();
                        // Both dimensions are clamped to the range 1 to 99. For example, a stored
                        // X of 120 becomes 99 and 0,5 becomes 1, while 21 stays 21.
                        if (this.documentSize[j].X > 99.0)
                        {
                            this.documentSize[j].X = 99.0;
                        }
                        if (this.documentSize[j].X < 1.0)
                        {
                            this.documentSize[j].X = 1.0;
                        }
                        if (this.documentSize[j].Y > 99.0)
                        {
                            this.documentSize[j].Y = 99.0;
                        }
                        if (this.documentSize[j].Y < 1.0)
                        {
                            this.documentSize[j].Y = 1.0;
                        }
                    }
                    // Terms follow in files of version 14 or below: a count, then a name and a day
                    // count for each term.
                    if (num <= 14)
                    {
                        short num5 = Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.term = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.term = new TicketTitle.Terms[num5];
                        for (int j = 0; j < this.term.Length; j++)
                        {
                            this.term[j] = new TicketTitle.Terms();
                        }
                        for (int j = 0; j < num5; j++)
                        {
                            this.term[j].Name = binaryReader.ReadString();
                            this.term[j].Days = Convert.ToInt16(binaryReader.ReadString());
                        }
                        // Units follow terms in the same layout, each as a name and an
                        // abbreviation.
                        if (num <= 14)
                        {
                            short num6 = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                this.unit = null;
                            }
                            catch (Exception)
                            {
                            }
                            this.unit = new TicketTitle.Units[num6];
                            for (int j = 0; j < this.unit.Length; j++)
                            {
                                this.unit[j] = new TicketTitle.Units();
                            }
                            for (int j = 0; j < num6; j++)
                            {
                                this.unit[j].Name = binaryReader.ReadString();
                                this.unit[j].Abbreviation = binaryReader.ReadString();
                            }
                        }
                    }
                    // Currency records exist only up to version 13. Each holds twelve fields, plus
                    // RoundUp and RoundDown from version 10 and Default from version 11, so a
                    // version 13 file carries fifteen strings per currency.
                    if (num <= 13)
                    {
                        short num7 = Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.currency = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.currency = new TicketTitle.Currencies[num7];
                        for (int j = 0; j < this.currency.Length; j++)
                        {
                            this.currency[j] = new TicketTitle.Currencies();
                        }
                        for (int j = 0; j < num7; j++)
                        {
                            this.currency[j].International = binaryReader.ReadString();
                            this.currency[j].Name = binaryReader.ReadString();
                            this.currency[j].Abbreviation = binaryReader.ReadString();
                            this.currency[j].Suffix = Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[j].Decimals = Convert.ToInt16(binaryReader.ReadString());
                            // Round, Ignore and Redebit are parsed with the current culture,
                            // unlike the comma-tolerant parses above, so their decimal separator
                            // must match the machine's culture or the pass fails and retries.
                            this.currency[j].Round = Convert.ToDouble(binaryReader.ReadString());
                            this.currency[j].Divider = Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[j].StringDivider = binaryReader.ReadString();
                            this.currency[j].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[j].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[j].Ignore = Convert.ToDouble(binaryReader.ReadString());
                            this.currency[j].Redebit = Convert.ToDouble(binaryReader.ReadString());
                            if (num >= 10)
                            {
                                this.currency[j].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
                                this.currency[j].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
                            }
                            if (num >= 11)
                            {
                                this.currency[j].Default = Convert.ToBoolean(binaryReader.ReadString());
                            }
                        }
                    }
                    // VAT rates, countries and titles follow for version 14 or below, each as a
                    // count and then its records. Percentage is parsed with the current culture.
                    if (num <= 14)
                    {
                        short num8 = Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.vat = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.vat = new TicketTitle.Vats[num8];
                        for (int j = 0; j < this.vat.Length; j++)
                        {
                            this.vat[j] = new TicketTitle.Vats();
                        }
                        for (int j = 0; j < num8; j++)
                        {
                            this.vat[j].Name = binaryReader.ReadString();
                            this.vat[j].Percentage = Convert.ToSingle(binaryReader.ReadString());
                        }
                        if (num <= 14)
                        {
                            short num9 = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                this.country = null;
                            }
                            catch (Exception)
                            {
                            }
                            this.country = new TicketTitle.Countries[num9];
                            for (int j = 0; j < this.country.Length; j++)
                            {
                                this.country[j] = new TicketTitle.Countries();
                            }
                            for (int j = 0; j < num9; j++)
                            {
                                this.country[j].Name = binaryReader.ReadString();
                                this.country[j].Currency = binaryReader.ReadString();
                            }
                            // Titles carry only a name each.
                            if (num <= 14)
                            {
                                short num10 = Convert.ToInt16(binaryReader.ReadString());
                                try
                                {
                                    this.title = null;
                                }
                                catch (Exception)
                                {
                                }
                                this.title = new TicketTitle.Titles[num10];
                                for (int j = 0; j < this.title.Length; j++)
                                {
                                    this.title[j] = new TicketTitle.Titles();
                                }
                                for (int j = 0; j < num10; j++)
                                {
                                    this.title[j].Name = binaryReader.ReadString();
                                }
                            }
                        }
                    }
                    // These four flags and the search limit are read for every version, straight
                    // after the sections above.
                    this.boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
                    this.boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
                    this.boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
                    this.searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
                    // Numbering, OCR, reminder and standard discount settings exist only in files
                    // of version 14 or below. Newer files go straight from searchMaxResults to the
                    // save-file options.
                    if (num <= 14)
                    {
                        this.minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
                        this.increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                        this.minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                        this.ocrUse = Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
                        this.ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        this.ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        this.ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        this.maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        this.minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        this.fillOcrNumber = binaryReader.ReadString();
                        this.maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        this.feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        this.maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                        this.boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
                        this.boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
                        this.strUpdateFeeDescription = binaryReader.ReadString();
                        // The standard discount count comes last in this old block, followed by
                        // one percentage for each discount, parsed with the current culture.
                        short num11 = Convert.ToInt16(binaryReader.ReadString());
                        try
                        {
                            this.standardDiscount = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.standardDiscount = new TicketTitle.StandardDiscounts[num11];
                        for (int j = 0; j < this.standardDiscount.Length; j++)
                        {
                            this.standardDiscount[j] = new TicketTitle.StandardDiscounts();
                        }
                        for (int j = 0; j < num11; j++)
                        {
                            this.standardDiscount[j].Percent = Convert.ToSingle(binaryReader.ReadString());
                        }
                    }
                    // The save-file options, like the flags read at 336 to 348, are read for every
                    // version.
                    this.saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
                    this.saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
                    this.saveFileBit = Convert.ToInt16(binaryReader.ReadString());
                    this.saveFileFormat = binaryReader.ReadString();
                    this.saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
                    this.saveFileNameBill = binaryReader.ReadString();
                    this.saveFileNameBillRemind = binaryReader.ReadString();
                    this.saveFileNameCreditBill = binaryReader.ReadString();
                    this.saveFilePathBill = binaryReader.ReadString();
                    this.saveFilePathBillRemind = binaryReader.ReadString();
                    this.saveFilePathCreditBill = binaryReader.ReadString();
                    // A block guarded by num >= n exists only in files of version n or higher, and
                    // it sits at a fixed position in the stream. Its place in this read order, not
                    // its version number, decides where it is read, and SaveSettings writes the
                    // blocks in this same order.
                    if (num >= 2)
                    {
                        this.saveFileNameDocumentCustomer = binaryReader.ReadString();
                        this.saveFileNameDocumentAgreement = binaryReader.ReadString();
                        this.saveFileNameDocumentCancel = binaryReader.ReadString();
                        this.saveFilePathDocumentCustomer = binaryReader.ReadString();
                        this.saveFilePathDocumentAgreement = binaryReader.ReadString();
                        this.saveFilePathDocumentCancel = binaryReader.ReadString();
                    }
                    // From version 3 there are twelve flags: a print-date flag and then a
                    // document-date flag for each of the six document kinds.
                    if (num >= 3)
                    {
                        this.saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Offer file settings exist only from version 13, yet they are read here,
                    // ahead of blocks from versions 4 and up.
                    if (num >= 13)
                    {
                        this.saveFileNameOffer = binaryReader.ReadString();
                        this.saveFilePathOffer = binaryReader.ReadString();
                        this.saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        this.saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    this.boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
                    this.boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
                    this.boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
                    this.boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
                    this.boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
                    this.intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
                    // This version 4 flag sits between intUnmarkNewDays and maxDropDown in the
                    // stream.
                    if (num >= 4)
                    {
                        this.boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    this.maxDropDown = Convert.ToInt16(binaryReader.ReadString());
                    this.fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
                    this.customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
                    // A second version 3 block is read here, after customerSearchHistory. This is
                    // separate from the one at 314 because of its position in the file.
                    if (num >= 3)
                    {
                        this.boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                        this.boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
                        this.boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                        this.boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // The PDF metadata, security flags, passwords and permission flags exist from
                    // version 4.
                    if (num >= 4)
                    {
                        this.pdfTitle = binaryReader.ReadString();
                        this.pdfAuthor = binaryReader.ReadString();
                        this.pdfSubject = binaryReader.ReadString();
                        this.pdfKeywords = binaryReader.ReadString();
                        this.pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                        // The PDF passwords are stored as plain strings, whereas the email
                        // credentials further down go through DeCryptString.
                        this.pdfUserPassword = binaryReader.ReadString();
                        this.pdfOwnerPassword = binaryReader.ReadString();
                        this.pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
                        this.pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Only "ASC", "DESC" or an empty string is kept. The comparison is ordinal, so
                    // a stored "asc" in lowercase is also cleared to an empty string.
                    if (num >= 6)
                    {
                        string text3 = binaryReader.ReadString();
                        this.sqlOrderResults = text3;
                        if (text3 != "ASC" && this.sqlOrderResults != "DESC" && this.sqlOrderResults != "")
                        {
                            this.sqlOrderResults = "";
                        }
                    }
                    // Email server settings from version 7. The port stays a string, and the
                    // timeout is range-checked after all reads.
                    if (num >= 7)
                    {
                        this.emailSmptServer = binaryReader.ReadString();
                        this.emailPort = binaryReader.ReadString();
                        this.emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
                        this.emailPickupDirectoryLocation = binaryReader.ReadString();
                        this.emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
                        this.emailFileName = binaryReader.ReadString();
                    }
                    // Wait and max exist from version 9.
                    if (num >= 9)
                    {
                        this.emailWait = Convert.ToInt16(binaryReader.ReadString());
                        this.emailMax = Convert.ToInt16(binaryReader.ReadString());
                    }
                    // The version 16 and 17 blocks come before the version 8 block, again
                    // following the write order rather than the version order.
                    if (num >= 16)
                    {
                        this.emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // SaveSettings stores the username and password through EnCryptString, and
                    // they come back here through DeCryptString, so the two must reverse each
                    // other for the credentials to round trip.
                    if (num >= 17)
                    {
                        this.emailUsername = this.DeCryptString(binaryReader.ReadString());
                        this.emailPassword = this.DeCryptString(binaryReader.ReadString());
                        this.emailSsl = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // The culture name and code page come from version 8. SaveSimplifiedSettings
                    // also writes them to its own file.
                    if (num >= 8)
                    {
                        this.cultureName = binaryReader.ReadString();
                        this.encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
                    }
                    if (num >= 12)
                    {
                        this.intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
                    }
                    if (num >= 18)
                    {
                        this.saveFileNameTextDocument = binaryReader.ReadString();
                        this.saveFilePathTextDocument = binaryReader.ReadString();
                        this.saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Files older than version 19 get fixed defaults for the three city options
                    // instead of keeping earlier values. Only these and the country option below
                    // are reset this way.
                    if (num >= 19)
                    {
                        this.customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
                        this.customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
                        this.customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    else
                    {
                        this.customerSuggestCity = true;
                        this.customerAddCitiesCapital = false;
                        this.customerAddCities = false;
                    }
                    // Before version 20 the country suggestion defaults to on.
                    if (num >= 20)
                    {
                        this.customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    else
                    {
                        this.customerSuggestCountry = true;
                    }
                    // The timeout, wait and max are forced to 1 when outside 1 to 9999. This also
                    // applies to values left over from before the call when the file is too old to
                    // hold them. Example: a stored timeout of 0 or 12000 becomes 1, while 30 is
                    // kept.
                    short num12 = this.emailTimeOut;
                    if (num12 < 1 || num12 > 9999)
                    {
                        this.emailTimeOut = 1;
                    }
                    short num13 = this.emailWait;
                    if (num13 < 1 || num13 > 9999)
                    {
                        this.emailWait = 1;
                    }
                    short num14 = this.emailMax;
                    if (num14 < 1 || num14 > 9999)
                    {
                        this.emailMax = 1;
                    }
                    // The stream is closed before returning true. The finally block still runs
                    // ProcessStop afterwards.
                    fileStream.Close();
                    base.Text = text;
                    result = true;
                    return result;
                }
                catch (Exception ex)
                {
                    // fileStream may be null here if the open failed on the first pass, or it may
                    // be a stream already closed by an earlier pass. Any error from Close is
                    // swallowed.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Only a missing file ends the loop early. End-of-stream, format, overflow and
                    // sharing errors are retried after the pause.
                    if (ex is FileNotFoundException)
                    {
                        result = false;
                        return result;
                    }
                    // timeBetweenSaveLoad is truncated to whole milliseconds for Thread.Sleep.
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                finally
                {
                    // Runs after every pass, whether that pass returns true, returns false or
                    // falls through to another attempt.
                    this.ProcessStop();
                }
                i++;
            }
            // Reached only when every attempt threw something other than FileNotFoundException.
            base.Text = text;
            return false;
        }
        /// <summary>
        /// Writes EEset_Simple.bin with the same "Settings20" header, followed only by cultureName
        /// and the code page as text. It returns true on the first complete write and false when
        /// all maxSaveAttempts attempts throw, pausing timeBetweenSaveLoad between them. It neither
        /// changes the form title nor calls ProcessStart or ProcessStop.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings()
        {
            FileStream fileStream = null;
            int i = 0;
            while (i < this.maxSaveAttempts)
            {
                bool result;
                try
                {
                    // FileMode.Create truncates an existing file or creates a new one, so each
                    // retry starts again from an empty file.
                    fileStream = new FileStream(this.binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    binaryWriter.Write("Settings20");
                    // A null cultureName makes BinaryWriter.Write throw, which sends every attempt
                    // down the retry path and ends in false.
                    binaryWriter.Write(this.cultureName);
                    // The code page is stored as text, in the same way as every other number in
                    // these files.
                    binaryWriter.Write(this.encodingCodePage.ToString());
                    fileStream.Close();
                    result = true;
                    return result;
                }
                catch (Exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                i++;
            }
            // fileStream holds the last stream opened, or null if no open succeeded. Any error
            // from this Close is swallowed.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }
        /// <summary>
        /// Writes EEset.bin in the version 20 layout: header, document sizes, then every setting as
        /// text, in exactly the order LoadSettings reads a version 20 file. Sections that
        /// LoadSettings reads only for versions 14 or below are not written, so price groups,
        /// terms, units, currencies, VAT, countries, titles, numbering, OCR, reminder and discount
        /// values are not part of the saved file. It retries up to maxSaveAttempts times.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings()
        {
            // The title is saved so the status suffix shown between retries can be removed
            // afterwards.
            string text = this.Text;
            FileStream fileStream = null;
            int i = 0;
            while (i < this.maxSaveAttempts)
            {
                bool result;
                try
                {
                    // FileMode.Create truncates the file first. If an attempt fails partway, the
                    // file on disk holds only what was written so far until a later attempt
                    // rewrites it.
                    fileStream = new FileStream(this.binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // This must stay a ten-character header ending in the version digits.
                    // LoadSettings takes the version from the characters after index 8 and chooses
                    // every conditional block from it, so a header ending in 20 makes it skip all
                    // the old-only sections.
                    binaryWriter.Write("Settings20");
                    // The count is written before floatPixelPerCm, matching LoadSettings, which
                    // reads num2 and then the pixel-per-centimetre value.
                    binaryWriter.Write(this.documentSize.Length.ToString());
                    // Values are stored with ToString in the current culture. The decimal values
                    // are read back with either a decimal comma or a point, so a file written
                    // under one decimal separator reads the same under another.
                    binaryWriter.Write(this.floatPixelPerCm.ToString());
                    for (int j = 0; j < this.documentSize.Length; j++)
                    {
                        // X and Y are written with the current culture's ToString. LoadSettings
                        // accepts either a comma or a point here, but reads them back at single
                        // precision.
                        binaryWriter.Write(this.documentSize[j].X.ToString());
                        binaryWriter.Write(this.documentSize[j].Y.ToString());
                        binaryWriter.Write(this.documentSize[j].Name);
                    }
                    // From here on, each value must sit at the same position that LoadSettings
                    // reads it from. Adding or moving one write without the matching read shifts
                    // every later field.
                    binaryWriter.Write(this.boolMessageValidate.ToString());
                    binaryWriter.Write(this.boolMessageDelete.ToString());
                    binaryWriter.Write(this.boolMessageHelp.ToString());
                    binaryWriter.Write(this.searchMaxResults.ToString());
                    binaryWriter.Write(this.saveFileAuto.ToString());
                    binaryWriter.Write(this.saveFileResolution.ToString());
                    binaryWriter.Write(this.saveFileBit.ToString());
                    binaryWriter.Write(this.saveFileFormat);
                    binaryWriter.Write(this.saveFileTransparent.ToString());
                    binaryWriter.Write(this.saveFileNameBill);
                    binaryWriter.Write(this.saveFileNameBillRemind);
                    binaryWriter.Write(this.saveFileNameCreditBill);
                    binaryWriter.Write(this.saveFilePathBill);
                    binaryWriter.Write(this.saveFilePathBillRemind);
                    binaryWriter.Write(this.saveFilePathCreditBill);
                    // These six fields form the version 2 block, written right after the credit
                    // bill path, where LoadSettings expects them.
                    binaryWriter.Write(this.saveFileNameDocumentCustomer);
                    binaryWriter.Write(this.saveFileNameDocumentAgreement);
                    binaryWriter.Write(this.saveFileNameDocumentCancel);
                    binaryWriter.Write(this.saveFilePathDocumentCustomer);
                    binaryWriter.Write(this.saveFilePathDocumentAgreement);
                    binaryWriter.Write(this.saveFilePathDocumentCancel);
                    binaryWriter.Write(this.saveFileBillPrintDate.ToString());
                    binaryWriter.Write(this.saveFileBillRemindPrintDate.ToString());
                    binaryWriter.Write(this.saveFileCreditBillPrintDate.ToString());
                    binaryWriter.Write(this.saveFileDocumentCustomerPrintDate.ToString());
                    binaryWriter.Write(this.saveFileDocumentAgreementPrintDate.ToString());
                    binaryWriter.Write(this.saveFileDocumentCancelPrintDate.ToString());
                    binaryWriter.Write(this.saveFileBillDocumentDate.ToString());
                    binaryWriter.Write(this.saveFileBillRemindDocumentDate.ToString());
                    binaryWriter.Write(this.saveFileCreditBillDocumentDate.ToString());
                    binaryWriter.Write(this.saveFileDocumentCustomerDocumentDate.ToString());
                    binaryWriter.Write(this.saveFileDocumentAgreementDocumentDate.ToString());
                    binaryWriter.Write(this.saveFileDocumentCancelDocumentDate.ToString());
                    // The offer fields, which LoadSettings reads for version 13 and up, go here,
                    // before the version 4 and later blocks.
                    binaryWriter.Write(this.saveFileNameOffer);
                    binaryWriter.Write(this.saveFilePathOffer);
                    binaryWriter.Write(this.saveFileOfferPrintDate.ToString());
                    binaryWriter.Write(this.saveFileOfferDocumentDate.ToString());
                    binaryWriter.Write(this.boolOptimizePerformance.ToString());
                    binaryWriter.Write(this.boolAdvancedSearchAuto.ToString());
                    binaryWriter.Write(this.boolAdvancedSearchOpen.ToString());
                    binaryWriter.Write(this.boolUnmarkNewAuto.ToString());
                    binaryWriter.Write(this.boolUnmarkNewDays.ToString());
                    binaryWriter.Write(this.intUnmarkNewDays.ToString());
                    // Written between intUnmarkNewDays and maxDropDown, the position LoadSettings
                    // reads it from for version 4 and later.
                    binaryWriter.Write(this.boolIncludeAllSubstrings.ToString());
                    binaryWriter.Write(this.maxDropDown.ToString());
                    binaryWriter.Write(this.fillCustomerComboBoxes.ToString());
                    binaryWriter.Write(this.customerSearchHistory.ToString());
                    binaryWriter.Write(this.boolInsertDocumentAgreement.ToString());
                    binaryWriter.Write(this.boolInsertDocumentAgreementAsk.ToString());
                    binaryWriter.Write(this.boolInsertDocumentCancel.ToString());
                    binaryWriter.Write(this.boolInsertDocumentCancelAsk.ToString());
                    binaryWriter.Write(this.pdfTitle);
                    binaryWriter.Write(this.pdfAuthor);
                    binaryWriter.Write(this.pdfSubject);
                    binaryWriter.Write(this.pdfKeywords);
                    binaryWriter.Write(this.pdfSecurityBill.ToString());
                    binaryWriter.Write(this.pdfSecurityBillRemind.ToString());
                    binaryWriter.Write(this.pdfSecurityCreditBill.ToString());
                    binaryWriter.Write(this.pdfSecurityDocumentAgreement.ToString());
                    binaryWriter.Write(this.pdfSecurityDocumentCustomer.ToString());
                    binaryWriter.Write(this.pdfSecurityDocumentCancel.ToString());
                    binaryWriter.Write(this.pdfUserPassword);
                    binaryWriter.Write(this.pdfOwnerPassword);
                    binaryWriter.Write(this.pdfEncrypted40Bit.ToString());
                    binaryWriter.Write(this.pdfPermitAccessibilityExtractContent.ToString());
                    binaryWriter.Write(this.pdfPermitAnnotations.ToString());
                    binaryWriter.Write(this.pdfPermitAssembleDocument.ToString());
                    binaryWriter.Write(this.pdfPermitExtractContent.ToString());
                    binaryWriter.Write(this.pdfPermitFormsFill.ToString());
                    binaryWriter.Write(this.pdfPermitFullQualityPrint.ToString());
                    binaryWriter.Write(this.pdfPermitModifyDocument.ToString());
                    binaryWriter.Write(this.pdfPermitPrint.ToString());
                    // Written without checking. LoadSettings clears anything other than ASC, DESC
                    // or empty when it reads the value back.
                    binaryWriter.Write(this.sqlOrderResults);
                    binaryWriter.Write(this.emailSmptServer);
                    binaryWriter.Write(this.emailPort);
                    // The timeout, wait and max are saved unchecked. The 1 to 9999 range is
                    // enforced only when loading.
                    binaryWriter.Write(this.emailTimeOut.ToString());
                    binaryWriter.Write(this.emailPickupDirectoryLocation);
                    binaryWriter.Write(this.emailSpecifiedPickupDirectory.ToString());
                    binaryWriter.Write(this.emailFileName);
                    binaryWriter.Write(this.emailWait.ToString());
                    binaryWriter.Write(this.emailMax.ToString());
                    binaryWriter.Write(this.emailPreventSleepMode.ToString());
                    // The credentials pass through EnCryptString, while the PDF passwords above
                    // are written as they are.
                    binaryWriter.Write(this.EnCryptString(this.emailUsername));
                    binaryWriter.Write(this.EnCryptString(this.emailPassword));
                    binaryWriter.Write(this.emailSsl.ToString());
                    // The same two values also go into EEset_Simple.bin through
                    // SaveSimplifiedSettings.
                    binaryWriter.Write(this.cultureName);
                    binaryWriter.Write(this.encodingCodePage.ToString());
                    binaryWriter.Write(this.intUpdateCurrentListMax.ToString());
                    binaryWriter.Write(this.saveFileNameTextDocument);
                    binaryWriter.Write(this.saveFilePathTextDocument);
                    binaryWriter.Write(this.saveFileDateTextDocument.ToString());
                    // The last four values are the city and country options that LoadSettings
                    // reads from version 19 and version 20 files.
                    binaryWriter.Write(this.customerSuggestCity.ToString());
                    binaryWriter.Write(this.customerAddCitiesCapital.ToString());
                    binaryWriter.Write(this.customerAddCities.ToString());
                    binaryWriter.Write(this.customerSuggestCountry.ToString());
                    // The stream is closed only after the final write, and the original title is
                    // restored before reporting success.
                    fileStream.Close();
                    base.Text = text;
                    result = true;
                    return result;
                }
                catch (Exception)
                {
                    // Closes whatever the failed attempt opened. Errors from Close, including a
                    // null stream, are swallowed.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // The suffix stays on the title during the pause and is replaced by the saved
                    // title on success or after the last attempt.
                    base.Text = text + " (Sparar Inställningar...)";
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                i++;
            }
            // A final Close on the last stream opened, in case the loop ended with it still open.
            // Any error is swallowed.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            // Reached only after all maxSaveAttempts attempts threw, and the title is restored
            // before false is returned.
            base.Text = text;
            return false;
        }
    }
}
