using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class TicketTitle : Form
    {
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadSettings()
        {
            // The local IP address is refreshed on every load attempt sequence, even when the
            // settings file turns out to be missing.
            this.localIpAddress = TicketTitle.GetInformationIpAddress();
            // The caption is saved here so it can be put back on both the success and failure
            // paths.
            string text = this.Text;
            this.ProcessStart();
            FileStream fileStream = null;
            int i = 0;
            while (i < TicketTitle.maxLoadAttempts)
            {
                bool result;
                try
                {
                    // FileMode.Open fails with FileNotFoundException when the settings file is
                    // absent; the catch below turns that into an immediate false, with no retry.
                    fileStream = new FileStream(TicketTitle.binDirectory + "EEset.bin", FileMode.Open);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    // The first string is the version header, e.g. "Settings20". Its trailing
                    // digits pick which sections follow, so every read below must stay in the same
                    // order as the writes in SaveSettings.
                    string text2 = binaryReader.ReadString();
                    short num = 0;
                    // A 9-character header holds a one-digit version at index 8 ("Settings9" gives
                    // 9). A 10-character header holds two digits ("Settings20" gives 20). Any
                    // other length leaves num at 0, which is read as the oldest layout.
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
                    // Files at version 14 or below hold five price group names before the document
                    // sizes. Version 15 and later files leave out this block, so reading it for
                    // them would shift every later field.
                    if (num <= 14)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                        this.priceGroup = new TicketTitle.PriceGroup[5];
                        for (int j = 0; j < this.priceGroup.Length; j++)
                        {
                            this.priceGroup[j] = new TicketTitle.PriceGroup();
                            this.priceGroup[j].Name = binaryReader.ReadString();
                        }
                    }
                    // The count comes before floatPixelPerCm, and the size records follow. This
                    // matches the order SaveSettings writes: count, pixel ratio, then X, Y and
                    // Name for each record.
                    short num2 = Convert.ToInt16(binaryReader.ReadString());
                    TicketTitle.floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString());
                    try
                    {
                        this.documentSize = null;
                    }
                    catch (Exception)
                    {
                    }
                    // The array length comes straight from the stored count. A count of 0 gives an
                    // empty array, and a negative count throws. That throw lands in the retry
                    // handler, not the not-found exit.
                    this.documentSize = new TicketTitle.DocumentSize[num2];
                    for (int j = 0; j < this.documentSize.Length; j++)
                    {
                        this.documentSize[j] = new TicketTitle.DocumentSize();
                    }
                    for (int j = 0; j < num2; j++)
                    {
                        // Each value is parsed as a float and then widened to double, so the
                        // stored text is limited to float precision.
                        double num3 = Convert.ToSingle(binaryReader.ReadString());
                        this.documentSize[j].X = num3;
                        double num4 = Convert.ToSingle(binaryReader.ReadString());
                        this.documentSize[j].Y = num4;
                        this.documentSize[j].Name = binaryReader.ReadString();
                        // X and Y are clamped to the range 1..99. A stored 0.5 becomes 1.0 and a
                        // stored 150 becomes 99.0, so a damaged or hand-edited file cannot give a
                        // zero or huge document size.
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
                    // Terms, units, VATs, countries, titles, number series and standard discounts
                    // exist only in files at version 14 or below. SaveSettings writes none of
                    // them, so current files skip these blocks.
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
                    // The currency block is read only for files at version 13 or below.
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
                            this.currency[j].Round = Convert.ToDouble(binaryReader.ReadString());
                            this.currency[j].Divider = Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[j].StringDivider = binaryReader.ReadString();
                            this.currency[j].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[j].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
                            this.currency[j].Ignore = Convert.ToDouble(binaryReader.ReadString());
                            this.currency[j].Redebit = Convert.ToDouble(binaryReader.ReadString());
                            // Within each currency record, RoundUp and RoundDown exist from
                            // version 10 and Default from version 11. For older files these fields
                            // keep whatever values they already held.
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
                    // These message flags and searchMaxResults are present in every version and
                    // come right after the size records or the legacy blocks.
                    TicketTitle.boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
                    // The legacy number-series, reference and reminder settings sit between
                    // searchMaxResults and saveFileAuto only in files at version 14 or below.
                    if (num <= 14)
                    {
                        TicketTitle.minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                        TicketTitle.ocrUse = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.fillOcrNumber = binaryReader.ReadString();
                        TicketTitle.maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.strUpdateFeeDescription = binaryReader.ReadString();
                        // The discount count is followed by one percentage per entry, and the
                        // array is sized from that count.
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
                    // The file-export block is read for every version. Fields added in later
                    // versions follow in the order of the version checks below.
                    TicketTitle.saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
                    TicketTitle.saveFileBit = Convert.ToInt16(binaryReader.ReadString());
                    TicketTitle.saveFileFormat = binaryReader.ReadString();
                    TicketTitle.saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.saveFileNameBill = binaryReader.ReadString();
                    TicketTitle.saveFileNameBillRemind = binaryReader.ReadString();
                    TicketTitle.saveFileNameCreditBill = binaryReader.ReadString();
                    TicketTitle.saveFilePathBill = binaryReader.ReadString();
                    TicketTitle.saveFilePathBillRemind = binaryReader.ReadString();
                    TicketTitle.saveFilePathCreditBill = binaryReader.ReadString();
                    // Each versioned block is read only when the header is at least that version.
                    // For older files the matching fields keep their current values instead of
                    // being reset.
                    if (num >= 2)
                    {
                        TicketTitle.saveFileNameDocumentCustomer = binaryReader.ReadString();
                        TicketTitle.saveFileNameDocumentAgreement = binaryReader.ReadString();
                        TicketTitle.saveFileNameDocumentCancel = binaryReader.ReadString();
                        TicketTitle.saveFilePathDocumentCustomer = binaryReader.ReadString();
                        TicketTitle.saveFilePathDocumentAgreement = binaryReader.ReadString();
                        TicketTitle.saveFilePathDocumentCancel = binaryReader.ReadString();
                    }
                    if (num >= 3)
                    {
                        TicketTitle.saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num >= 13)
                    {
                        TicketTitle.saveFileNameOffer = binaryReader.ReadString();
                        TicketTitle.saveFilePathOffer = binaryReader.ReadString();
                        TicketTitle.saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    TicketTitle.boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
                    if (num >= 4)
                    {
                        TicketTitle.boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    TicketTitle.maxDropDown = Convert.ToInt16(binaryReader.ReadString());
                    TicketTitle.fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
                    TicketTitle.customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
                    // Reading the insert-document flags here at version 3 or later, after
                    // customerSearchHistory, matches the position SaveSettings writes them in.
                    // Moving this block next to the other version 3 fields would misalign the
                    // stream.
                    if (num >= 3)
                    {
                        TicketTitle.boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num >= 4)
                    {
                        TicketTitle.pdfTitle = binaryReader.ReadString();
                        TicketTitle.pdfAuthor = binaryReader.ReadString();
                        TicketTitle.pdfSubject = binaryReader.ReadString();
                        TicketTitle.pdfKeywords = binaryReader.ReadString();
                        TicketTitle.pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfUserPassword = binaryReader.ReadString();
                        TicketTitle.pdfOwnerPassword = binaryReader.ReadString();
                        TicketTitle.pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num >= 6)
                    {
                        // Only "ASC", "DESC" or an empty string is kept. Any other stored text is
                        // replaced with an empty string.
                        string text3 = binaryReader.ReadString();
                        TicketTitle.sqlOrderResults = text3;
                        if (text3 != "ASC" && TicketTitle.sqlOrderResults != "DESC" && TicketTitle.sqlOrderResults != "")
                        {
                            TicketTitle.sqlOrderResults = "";
                        }
                    }
                    if (num >= 7)
                    {
                        TicketTitle.emailSmptServer = binaryReader.ReadString();
                        TicketTitle.emailPort = binaryReader.ReadString();
                        TicketTitle.emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.emailPickupDirectoryLocation = binaryReader.ReadString();
                        TicketTitle.emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.emailFileName = binaryReader.ReadString();
                    }
                    // The e-mail fields are read in the order 7, 9, 16, 17, and then 8 and 12
                    // follow. The order follows the write sequence, not the version number, so
                    // keep it as is when adding fields.
                    if (num >= 9)
                    {
                        TicketTitle.emailWait = Convert.ToInt16(binaryReader.ReadString());
                        TicketTitle.emailMax = Convert.ToInt16(binaryReader.ReadString());
                    }
                    if (num >= 16)
                    {
                        TicketTitle.emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num >= 17)
                    {
                        // The user name and password are stored through EnCryptString and read
                        // back through DeCryptString, so both methods must stay inverse to each
                        // other.
                        TicketTitle.emailUsername = TicketTitle.DeCryptString(binaryReader.ReadString());
                        TicketTitle.emailPassword = TicketTitle.DeCryptString(binaryReader.ReadString());
                        TicketTitle.emailSsl = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    if (num >= 8)
                    {
                        TicketTitle.cultureName = binaryReader.ReadString();
                        TicketTitle.encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
                    }
                    if (num >= 12)
                    {
                        TicketTitle.intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
                    }
                    if (num >= 18)
                    {
                        TicketTitle.saveFileNameTextDocument = binaryReader.ReadString();
                        TicketTitle.saveFilePathTextDocument = binaryReader.ReadString();
                        TicketTitle.saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    // Files older than version 19 get fixed defaults for the city suggestion
                    // flags: suggest on, add capital off, add cities off.
                    if (num >= 19)
                    {
                        TicketTitle.customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
                        TicketTitle.customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    else
                    {
                        TicketTitle.customerSuggestCity = true;
                        TicketTitle.customerAddCitiesCapital = false;
                        TicketTitle.customerAddCities = false;
                    }
                    // Files older than version 20 default customerSuggestCountry to true.
                    if (num >= 20)
                    {
                        TicketTitle.customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
                    }
                    else
                    {
                        TicketTitle.customerSuggestCountry = true;
                    }
                    // The three e-mail counters are checked for every version. A value outside
                    // 1..9999, or a field never read, is reset to 1. For example, a timeout of 0
                    // becomes 1.
                    short num12 = TicketTitle.emailTimeOut;
                    if (num12 < 1 || num12 > 9999)
                    {
                        TicketTitle.emailTimeOut = 1;
                    }
                    short num13 = TicketTitle.emailWait;
                    if (num13 < 1 || num13 > 9999)
                    {
                        TicketTitle.emailWait = 1;
                    }
                    short num14 = TicketTitle.emailMax;
                    if (num14 < 1 || num14 > 9999)
                    {
                        TicketTitle.emailMax = 1;
                    }
                    // The stream is closed before returning. The BinaryReader is not disposed
                    // separately, and closing the stream releases the file handle.
                    fileStream.Close();
                    // This restores the form caption captured before loading.
                    base.Text = text;
                    result = true;
                    return result;
                }
                catch (Exception ex)
                {
                    // fileStream can still be null here if the constructor threw, so Close is
                    // wrapped in its own try and that exception is ignored.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (ex is FileNotFoundException)
                    {
                        result = false;
                        return result;
                    }
                    // Any error other than a missing file, such as a locked file or bad parse
                    // data, waits timeBetweenSaveLoad milliseconds and retries. After
                    // maxLoadAttempts failures the method returns false.
                    Thread.Sleep((int)TicketTitle.timeBetweenSaveLoad);
                }
                finally
                {
                    // ProcessStop runs after every attempt, including the successful return and
                    // the not-found return, while ProcessStart was called only once before the
                    // loop.
                    this.ProcessStop();
                }
                i++;
            }
            base.Text = text;
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSimplifiedSettings()
        {
            FileStream fileStream = null;
            int i = 0;
            while (i < TicketTitle.maxSaveAttempts)
            {
                bool result;
                try
                {
                    // The simplified file holds only the version header, culture name and code
                    // page, in that order. FileMode.Create truncates any earlier file.
                    fileStream = new FileStream(TicketTitle.binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // The header uses the same version text as the full settings file.
                    binaryWriter.Write("Settings20");
                    binaryWriter.Write(TicketTitle.cultureName);
                    // The code page is stored as text, like every value in these files.
                    binaryWriter.Write(TicketTitle.encodingCodePage.ToString());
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
                    // A failed write, for example a locked file, waits and retries up to
                    // maxSaveAttempts times before the method returns false.
                    Thread.Sleep((int)TicketTitle.timeBetweenSaveLoad);
                }
                i++;
            }
            // After the last failed attempt the stream is closed again. Close is wrapped because
            // fileStream may be null or already closed.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveSettings()
        {
            string text = this.Text;
            FileStream fileStream = null;
            int i = 0;
            while (i < TicketTitle.maxSaveAttempts)
            {
                bool result;
                try
                {
                    // FileMode.Create truncates the existing settings file, so a failure partway
                    // through the writes leaves a shortened file. The retry then rewrites it from
                    // the start.
                    fileStream = new FileStream(TicketTitle.binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // The version is always written as 20, and each later field is written
                    // unconditionally. LoadSettings reads a file at version 20 or above with every
                    // versioned block enabled, so the write order must match that read order
                    // exactly.
                    binaryWriter.Write("Settings20");
                    // The count is written before floatPixelPerCm, matching the read order in
                    // LoadSettings.
                    binaryWriter.Write(this.documentSize.Length.ToString());
                    // Values are stored with ToString and parsed back with Convert. Both use the
                    // current culture, so a file written under one decimal separator may not parse
                    // under another.
                    binaryWriter.Write(TicketTitle.floatPixelPerCm.ToString());
                    for (int j = 0; j < this.documentSize.Length; j++)
                    {
                        binaryWriter.Write(this.documentSize[j].X.ToString());
                        binaryWriter.Write(this.documentSize[j].Y.ToString());
                        binaryWriter.Write(this.documentSize[j].Name);
                    }
                    binaryWriter.Write(TicketTitle.boolMessageValidate.ToString());
                    binaryWriter.Write(TicketTitle.boolMessageDelete.ToString());
                    binaryWriter.Write(TicketTitle.boolMessageHelp.ToString());
                    binaryWriter.Write(TicketTitle.searchMaxResults.ToString());
                    binaryWriter.Write(TicketTitle.saveFileAuto.ToString());
                    binaryWriter.Write(TicketTitle.saveFileResolution.ToString());
                    binaryWriter.Write(TicketTitle.saveFileBit.ToString());
                    binaryWriter.Write(TicketTitle.saveFileFormat);
                    binaryWriter.Write(TicketTitle.saveFileTransparent.ToString());
                    binaryWriter.Write(TicketTitle.saveFileNameBill);
                    binaryWriter.Write(TicketTitle.saveFileNameBillRemind);
                    binaryWriter.Write(TicketTitle.saveFileNameCreditBill);
                    binaryWriter.Write(TicketTitle.saveFilePathBill);
                    binaryWriter.Write(TicketTitle.saveFilePathBillRemind);
                    binaryWriter.Write(TicketTitle.saveFilePathCreditBill);
                    binaryWriter.Write(TicketTitle.saveFileNameDocumentCustomer);
                    binaryWriter.Write(TicketTitle.saveFileNameDocumentAgreement);
                    binaryWriter.Write(TicketTitle.saveFileNameDocumentCancel);
                    binaryWriter.Write(TicketTitle.saveFilePathDocumentCustomer);
                    binaryWriter.Write(TicketTitle.saveFilePathDocumentAgreement);
                    binaryWriter.Write(TicketTitle.saveFilePathDocumentCancel);
                    binaryWriter.Write(TicketTitle.saveFileBillPrintDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileBillRemindPrintDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileCreditBillPrintDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileDocumentCustomerPrintDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileDocumentAgreementPrintDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileDocumentCancelPrintDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileBillDocumentDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileBillRemindDocumentDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileCreditBillDocumentDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileDocumentCustomerDocumentDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileDocumentAgreementDocumentDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileDocumentCancelDocumentDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileNameOffer);
                    binaryWriter.Write(TicketTitle.saveFilePathOffer);
                    binaryWriter.Write(TicketTitle.saveFileOfferPrintDate.ToString());
                    binaryWriter.Write(TicketTitle.saveFileOfferDocumentDate.ToString());
                    binaryWriter.Write(TicketTitle.boolOptimizePerformance.ToString());
                    binaryWriter.Write(TicketTitle.boolAdvancedSearchAuto.ToString());
                    binaryWriter.Write(TicketTitle.boolAdvancedSearchOpen.ToString());
                    binaryWriter.Write(TicketTitle.boolUnmarkNewAuto.ToString());
                    binaryWriter.Write(TicketTitle.boolUnmarkNewDays.ToString());
                    binaryWriter.Write(TicketTitle.intUnmarkNewDays.ToString());
                    // This position matches the version 4 read of boolIncludeAllSubstrings, which
                    // sits between intUnmarkNewDays and maxDropDown.
                    binaryWriter.Write(TicketTitle.boolIncludeAllSubstrings.ToString());
                    binaryWriter.Write(TicketTitle.maxDropDown.ToString());
                    binaryWriter.Write(TicketTitle.fillCustomerComboBoxes.ToString());
                    binaryWriter.Write(TicketTitle.customerSearchHistory.ToString());
                    binaryWriter.Write(TicketTitle.boolInsertDocumentAgreement.ToString());
                    binaryWriter.Write(TicketTitle.boolInsertDocumentAgreementAsk.ToString());
                    binaryWriter.Write(TicketTitle.boolInsertDocumentCancel.ToString());
                    binaryWriter.Write(TicketTitle.boolInsertDocumentCancelAsk.ToString());
                    binaryWriter.Write(TicketTitle.pdfTitle);
                    binaryWriter.Write(TicketTitle.pdfAuthor);
                    binaryWriter.Write(TicketTitle.pdfSubject);
                    binaryWriter.Write(TicketTitle.pdfKeywords);
                    binaryWriter.Write(TicketTitle.pdfSecurityBill.ToString());
                    binaryWriter.Write(TicketTitle.pdfSecurityBillRemind.ToString());
                    binaryWriter.Write(TicketTitle.pdfSecurityCreditBill.ToString());
                    binaryWriter.Write(TicketTitle.pdfSecurityDocumentAgreement.ToString());
                    binaryWriter.Write(TicketTitle.pdfSecurityDocumentCustomer.ToString());
                    binaryWriter.Write(TicketTitle.pdfSecurityDocumentCancel.ToString());
                    binaryWriter.Write(TicketTitle.pdfUserPassword);
                    binaryWriter.Write(TicketTitle.pdfOwnerPassword);
                    binaryWriter.Write(TicketTitle.pdfEncrypted40Bit.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitAccessibilityExtractContent.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitAnnotations.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitAssembleDocument.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitExtractContent.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitFormsFill.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitFullQualityPrint.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitModifyDocument.ToString());
                    binaryWriter.Write(TicketTitle.pdfPermitPrint.ToString());
                    // sqlOrderResults is written as a string. A null value would make
                    // BinaryWriter.Write throw and send this attempt into the retry path.
                    binaryWriter.Write(TicketTitle.sqlOrderResults);
                    binaryWriter.Write(TicketTitle.emailSmptServer);
                    binaryWriter.Write(TicketTitle.emailPort);
                    binaryWriter.Write(TicketTitle.emailTimeOut.ToString());
                    binaryWriter.Write(TicketTitle.emailPickupDirectoryLocation);
                    binaryWriter.Write(TicketTitle.emailSpecifiedPickupDirectory.ToString());
                    binaryWriter.Write(TicketTitle.emailFileName);
                    binaryWriter.Write(TicketTitle.emailWait.ToString());
                    binaryWriter.Write(TicketTitle.emailMax.ToString());
                    binaryWriter.Write(TicketTitle.emailPreventSleepMode.ToString());
                    // Credentials are passed through EnCryptString before writing, and
                    // LoadSettings decodes them with DeCryptString.
                    binaryWriter.Write(TicketTitle.EnCryptString(TicketTitle.emailUsername));
                    binaryWriter.Write(TicketTitle.EnCryptString(TicketTitle.emailPassword));
                    binaryWriter.Write(TicketTitle.emailSsl.ToString());
                    binaryWriter.Write(TicketTitle.cultureName);
                    binaryWriter.Write(TicketTitle.encodingCodePage.ToString());
                    binaryWriter.Write(TicketTitle.intUpdateCurrentListMax.ToString());
                    binaryWriter.Write(TicketTitle.saveFileNameTextDocument);
                    binaryWriter.Write(TicketTitle.saveFilePathTextDocument);
                    binaryWriter.Write(TicketTitle.saveFileDateTextDocument.ToString());
                    binaryWriter.Write(TicketTitle.customerSuggestCity.ToString());
                    binaryWriter.Write(TicketTitle.customerAddCitiesCapital.ToString());
                    binaryWriter.Write(TicketTitle.customerAddCities.ToString());
                    // This is the last field of the version 20 layout. A new field must be
                    // appended after it, with the header version raised and a matching version
                    // check added at the end of LoadSettings.
                    binaryWriter.Write(TicketTitle.customerSuggestCountry.ToString());
                    fileStream.Close();
                    base.Text = text;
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
                    // While retrying, the caption shows a saving notice. It is restored on success
                    // and after the final failure.
                    base.Text = text + " (Sparar Inställningar...)";
                    Thread.Sleep((int)TicketTitle.timeBetweenSaveLoad);
                }
                i++;
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            // The original caption is restored once all attempts have failed.
            base.Text = text;
            return false;
        }
    }
}
