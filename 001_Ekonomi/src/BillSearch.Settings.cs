/*
 * Reads and writes the form's settings file EEset.bin. Every value in the file, numbers and
 * booleans included, is a length-prefixed string from BinaryWriter, and the file opens with a
 * header whose trailing digits give the format version. LoadSettings parses that version to decide
 * which blocks to read, so older files still load, and it fills the form's fields in the fixed
 * order SaveSettings writes them. SaveSettings always writes the version-20 header and never
 * writes the blocks LoadSettings reads only for versions up to 14 or 13, so files it produces skip
 * those blocks on load. SaveSimplifiedSettings writes a separate small file with only the culture
 * name and code page. All three methods retry a failed attempt up to a configured count, pausing
 * between tries, and report success as a bool.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Management;
using System.Net.NetworkInformation;
using System.Drawing.Drawing2D;
using System.Net.Sockets;
using System.Threading;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using BarcodeLib;
using System.DirectoryServices;
using System.Data.OleDb;
using System.Media;

namespace Ekonomi
{
    public partial class BillSearch : Form
    {
        /// <summary>
        /// Returns true once every field present for the file's version has been read. Returns
        /// false at once if EEset.bin does not exist, and false after maxLoadAttempts failed
        /// passes, or straight away when that count is zero or less. Any other exception, such as
        /// text that does not parse, ends the current pass, and the next pass reads the file again
        /// from its start. Fields assigned before the failure keep those values until they are read
        /// again.
        /// </summary>
        private bool LoadSettings()
        {
            // Runs before the file is opened, so the address is fetched whatever the outcome of
            // the load.
            localIpAddress = GetInformationIpAddress();
            string setDisplayTitle = this.Text;
            // Paired with ProcessStop in the finally block of the loop below.
            ProcessStart();

            // Open binary file
            FileStream fileStream = null;
            BinaryReader binaryReader;

            int intAttempt = 0;
            while (intAttempt < maxLoadAttempts)
            {
                try
                {
                    try
                    {
                        // Open file for reading
                        fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                        // ReadString expects each value to carry the length prefix that
                        // BinaryWriter.Write(string) puts before it. Every read below must
                        // therefore match a write one for one and in the same position; no value
                        // carries a tag, so its position alone identifies it.
                        binaryReader = new BinaryReader(fileStream);
                        // The header string is the first value in the file; its trailing digits
                        // give the format version that the rest of the method branches on.
                        string strLoadSettings = binaryReader.ReadString();
                        short shrLoadSettings = 0;
                        // Only the length and the characters from index 8 on are used. "Settings9"
                        // has 9 characters and yields 9 from index 8; "Settings20", the header
                        // SaveSettings writes, has 10 characters and yields 20 from indices 8 and
                        // 9. A non-digit there makes Convert.ToInt16 throw, which sends the pass
                        // to the retry handler. A header of any other length leaves the version at
                        // 0, which takes every <= branch and skips every >= branch.
                        if (strLoadSettings.Length == 9)
                        {
                            shrLoadSettings = Convert.ToInt16(strLoadSettings.Substring(8, 1));
                        }
                        else if (strLoadSettings.Length == 10)
                        {
                            shrLoadSettings = Convert.ToInt16(strLoadSettings.Substring(8, 2));
                        }
                        // Price groups exist only in files of version 14 or lower. They have no
                        // stored count: exactly five names are read, and the previous array is
                        // replaced.
                        if (shrLoadSettings <= 14)
                        {
                            // Read price groups
                            try
                            {
                                priceGroup = null;
                            }
                            catch (Exception)
                            {
                            }
                            // The five entries are created before their names are read, so a read
                            // failure partway through leaves a partly named array.
                            priceGroup = new PriceGroup[5];
                            for (int o = 0; o < priceGroup.Length; o++)
                            {
                                priceGroup[o] = new PriceGroup();
                                priceGroup[o].Name = binaryReader.ReadString();
                            }
                        }

                        // Read document size, page size
                        short shrSetDocumentSize = Convert.ToInt16(binaryReader.ReadString());
                        // Read float pixelPerCm
                        floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        // Read page size
                        try
                        {
                            documentSize = null;
                        }
                        catch (Exception)
                        {
                        }
                        // The length comes from the count read above. A count of 0 gives an empty
                        // array and skips both loops. A negative count makes the allocation throw,
                        // which ends the pass like any other failure.
                        documentSize = new DocumentSize[shrSetDocumentSize];
                        for (int c = 0; c < documentSize.Length; c++)
                        {
                            documentSize[c] = new DocumentSize();
                        }
                        for (int p = 0; p < shrSetDocumentSize; p++)
                        {
                            // Floats are stored as text; they are read with either a decimal comma or a
                            // decimal point, so a file written under one culture reads the same under
                            // another.
                            float setX = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[p].X = setX;
                            float setY = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[p].Y = setY;
                            documentSize[p].Name = binaryReader.ReadString();
                            // Each dimension is clamped into 1..99 after parsing. A stored X of
                            // 120 becomes 99, and a stored Y of 0.5 becomes 1.
                            if (documentSize[p].X > 99)
                            {
                                documentSize[p].X = 99;
                            }
                            if (documentSize[p].X < 1)
                            {
                                documentSize[p].X = 1;
                            }
                            if (documentSize[p].Y > 99)
                            {
                                documentSize[p].Y = 99;
                            }
                            if (documentSize[p].Y < 1)
                            {
                                documentSize[p].Y = 1;
                            }
                        }
                        // Terms, and nested inside them units, are stored only in files of version
                        // 14 or lower. Each list is a count followed by that many records; a term
                        // is a name and a whole number of days.
                        if (shrLoadSettings <= 14)
                        {
                            // Read terms
                            short shrSetTerm = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                term = null;
                            }
                            catch (Exception)
                            {
                            }
                            term = new Terms[shrSetTerm];
                            for (int c = 0; c < term.Length; c++)
                            {
                                term[c] = new Terms();
                            }
                            for (int t = 0; t < shrSetTerm; t++)
                            {
                                term[t].Name = binaryReader.ReadString();
                                term[t].Days = Convert.ToInt16(binaryReader.ReadString());
                            }
                            // Units sit directly after the terms in the file, each as a name
                            // followed by an abbreviation.
                            if (shrLoadSettings <= 14)
                            {
                                // Read units
                                short shrSetUnit = Convert.ToInt16(binaryReader.ReadString());
                                try
                                {
                                    unit = null;
                                }
                                catch (Exception)
                                {
                                }
                                unit = new Units[shrSetUnit];
                                for (int c = 0; c < unit.Length; c++)
                                {
                                    unit[c] = new Units();
                                }
                                for (int u = 0; u < shrSetUnit; u++)
                                {
                                    unit[u].Name = binaryReader.ReadString();
                                    unit[u].Abbreviation = binaryReader.ReadString();
                                }
                            }
                        }
                        // Currencies appear only up to version 13, one version earlier than the
                        // other old blocks, so a version-14 file goes straight from units to VAT.
                        // A record holds 12 strings for versions below 10. Versions 10 to 13 add
                        // RoundUp and RoundDown, and versions 11 to 13 also add Default, giving 14
                        // and 15 strings.
                        if (shrLoadSettings <= 13)
                        {
                            // Read currencys
                            short shrSetCurrency = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                currency = null;
                            }
                            catch (Exception)
                            {
                            }
                            currency = new Currencies[shrSetCurrency];
                            for (int c = 0; c < currency.Length; c++)
                            {
                                currency[c] = new Currencies();
                            }
                            for (int c = 0; c < shrSetCurrency; c++)
                            {
                                currency[c].International = binaryReader.ReadString();
                                currency[c].Name = binaryReader.ReadString();
                                currency[c].Abbreviation = binaryReader.ReadString();
                                currency[c].Suffix = Convert.ToBoolean(binaryReader.ReadString());
                                currency[c].Decimals = Convert.ToInt16(binaryReader.ReadString());
                                currency[c].Round = Convert.ToDouble(binaryReader.ReadString());
                                currency[c].Divider = Convert.ToBoolean(binaryReader.ReadString());
                                currency[c].StringDivider = binaryReader.ReadString();
                                currency[c].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
                                currency[c].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
                                currency[c].Ignore = Convert.ToDouble(binaryReader.ReadString());
                                currency[c].Redebit = Convert.ToDouble(binaryReader.ReadString());
                                if (shrLoadSettings >= 10)
                                {
                                    currency[c].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
                                    currency[c].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
                                }
                                // For versions below 11, Default is not read and keeps whatever a
                                // new Currencies object starts with.
                                if (shrLoadSettings >= 11)
                                {
                                    currency[c].Default = Convert.ToBoolean(binaryReader.ReadString());
                                }
                            }
                        }
                        // VAT rates, countries and titles follow for version 14 or lower, each
                        // list read as a count followed by its records. A VAT record is a name and
                        // a percentage, a country is a name and a currency string, and a title is
                        // a name only.
                        if (shrLoadSettings <= 14)
                        {
                            // Read vat
                            short shrSetVat = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                vat = null;
                            }
                            catch (Exception)
                            {
                            }
                            vat = new Vats[shrSetVat];
                            for (int c = 0; c < vat.Length; c++)
                            {
                                vat[c] = new Vats();
                            }
                            for (int v = 0; v < shrSetVat; v++)
                            {
                                vat[v].Name = binaryReader.ReadString();
                                vat[v].Percentage = Convert.ToSingle(binaryReader.ReadString());
                            }
                            if (shrLoadSettings <= 14)
                            {
                                // Read countries
                                short shrSetCountry = Convert.ToInt16(binaryReader.ReadString());
                                try
                                {
                                    country = null;
                                }
                                catch (Exception)
                                {
                                }
                                country = new Countries[shrSetCountry];
                                for (int c = 0; c < country.Length; c++)
                                {
                                    country[c] = new Countries();
                                }
                                for (int s = 0; s < shrSetCountry; s++)
                                {
                                    country[s].Name = binaryReader.ReadString();
                                    country[s].Currency = binaryReader.ReadString();
                                }
                                // Titles are the last of the nested lists; after them the reader
                                // returns to the values every version stores.
                                if (shrLoadSettings <= 14)
                                {
                                    // Read titles
                                    short shrSetTitle = Convert.ToInt16(binaryReader.ReadString());
                                    try
                                    {
                                        title = null;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    title = new Titles[shrSetTitle];
                                    for (int c = 0; c < title.Length; c++)
                                    {
                                        title[c] = new Titles();
                                    }
                                    for (int u = 0; u < shrSetTitle; u++)
                                    {
                                        title[u].Name = binaryReader.ReadString();
                                    }
                                }
                            }
                        }

                        // Read boolValidateMessage
                        boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
                        // Read boolDeleteMessage
                        boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
                        // Read boolHelpMessage
                        boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
                        // Read searchMaxResults
                        searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
                        // Numbering, OCR, reminder and fee settings form one fixed run of 32
                        // strings for version 14 or lower. A count and that many discount
                        // percentages follow.
                        if (shrLoadSettings <= 14)
                        {
                            minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                            separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
                            increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
                            minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                            increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
                            minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                            increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
                            minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                            increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
                            generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                            minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
                            minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                            increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
                            ocrUse = Convert.ToBoolean(binaryReader.ReadString());
                            ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
                            ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
                            ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
                            ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                            ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                            ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
                            maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                            minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
                            fillOcrNumber = binaryReader.ReadString();
                            maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
                            feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                            boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
                            boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
                            strUpdateFeeDescription = binaryReader.ReadString();
                            short shrSetStandardDiscount = Convert.ToInt16(binaryReader.ReadString());
                            try
                            {
                                standardDiscount = null;
                            }
                            catch (Exception)
                            {
                            }
                            // The new array is sized from the count read just above, and each
                            // entry receives one percentage string.
                            standardDiscount = new StandardDiscounts[shrSetStandardDiscount];
                            for (int c = 0; c < standardDiscount.Length; c++)
                            {
                                standardDiscount[c] = new StandardDiscounts();
                            }
                            for (int r = 0; r < shrSetStandardDiscount; r++)
                            {
                                standardDiscount[r].Percent = Convert.ToSingle(binaryReader.ReadString());
                            }
                        }
                        // Read save file at each creation of each document
                        saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
                        // Read resolution
                        saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
                        // Read bit depth resolution
                        saveFileBit = Convert.ToInt16(binaryReader.ReadString());
                        // Read file format
                        saveFileFormat = binaryReader.ReadString();
                        // Read transparency
                        saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
                        // Read last save file name for each document
                        saveFileNameBill = binaryReader.ReadString();
                        saveFileNameBillRemind = binaryReader.ReadString();
                        saveFileNameCreditBill = binaryReader.ReadString();
                        // Read last save file path for each document
                        saveFilePathBill = binaryReader.ReadString();
                        saveFilePathBillRemind = binaryReader.ReadString();
                        saveFilePathCreditBill = binaryReader.ReadString();
                        // Names and paths for customer, agreement and cancel documents are present
                        // from version 2. Older files leave these six fields unchanged.
                        if (shrLoadSettings >= 2)
                        {
                            // Read last save file name for each document, 2010-03-15
                            saveFileNameDocumentCustomer = binaryReader.ReadString();
                            saveFileNameDocumentAgreement = binaryReader.ReadString();
                            saveFileNameDocumentCancel = binaryReader.ReadString();
                            // Read last save file path for each document, 2010-03-15
                            saveFilePathDocumentCustomer = binaryReader.ReadString();
                            saveFilePathDocumentAgreement = binaryReader.ReadString();
                            saveFilePathDocumentCancel = binaryReader.ReadString();
                        }
                        // The two six-value runs below both start at version 3 and are stored back
                        // to back. The print-date flags come first, then the document-date flags,
                        // each in the order bill, bill reminder, credit bill, customer, agreement,
                        // cancel.
                        if (shrLoadSettings >= 3)
                        {
                            // Read if date and time should be printed on documents from save file, 2012-02-23
                            saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        if (shrLoadSettings >= 3)
                        {
                            // Read if date should be added to documents from save file, 2012-02-23
                            saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // The offer values are present from version 13 on. A version-13 file
                        // therefore holds both these values and the currency block.
                        if (shrLoadSettings >= 13)
                        {
                            // Read last save file name for offers, 2013-01-13
                            saveFileNameOffer = binaryReader.ReadString();
                            // Read last save file path for offers, 2013-01-13
                            saveFilePathOffer = binaryReader.ReadString();
                            // Read if date and time should be printed on offers from save file
                            saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
                            // Read if date should be added to offers from save file
                            saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
                        }

                        // Read optimize performance, 2010-04-07
                        boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
                        // Read if advanced search should be automatically selected in search forms, 2010-04-07
                        boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
                        // Read if advanced search should be open if automatically selected, 2010-04-07
                        boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
                        // Read if new should be automatically unmarked, 2010-04-07
                        boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
                        // Read if new should be automatically unmarked if certain amount days ago, 2010-04-07
                        boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
                        // Read the days after which new should be automatically unmarked, 2010-04-07
                        intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
                        // Read only from version 4, although it sits among values every version
                        // stores. In the file it lies between intUnmarkNewDays and maxDropDown.
                        if (shrLoadSettings >= 4)
                        {
                            // Read if all substrings of the companyName should be indexed or only the firstWord, 2010-07-18
                            boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Read max amount of rows visible in dropDowns
                        maxDropDown = Convert.ToInt16(binaryReader.ReadString());
                        // Read if all comboBoxes in forms should be filled with following information at initiation, 2010-07-18
                        fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
                        // Read the amount of searches to be remembered, 2010-07-18
                        customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
                        // Four flags from version 3, stored in the order agreement, agreement-ask,
                        // cancel, cancel-ask.
                        if (shrLoadSettings >= 3)
                        {
                            // Read if agreements/cancels should be automatically inserted, 2012-03-17
                            boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
                            boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Twenty-one strings from version 4: four metadata strings, six
                        // per-document flags, two password strings, the 40-bit flag and eight
                        // permission flags.
                        if (shrLoadSettings >= 4)
                        {
                            // Read pdfSecurity, 2012-09-15
                            pdfTitle = binaryReader.ReadString();
                            pdfAuthor = binaryReader.ReadString();
                            pdfSubject = binaryReader.ReadString();
                            pdfKeywords = binaryReader.ReadString();
                            pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
                            pdfUserPassword = binaryReader.ReadString();
                            pdfOwnerPassword = binaryReader.ReadString();
                            pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Present from version 6. Older files leave sqlOrderResults as it was, and
                        // it is not validated on that path.
                        if (shrLoadSettings >= 6)
                        {
                            // Read sqlOrderResults, 2013-09-26
                            string strSqlOrderResults = binaryReader.ReadString();
                            sqlOrderResults = strSqlOrderResults;
                            // The comparison is ordinal, so only exactly "ASC", "DESC" or the
                            // empty string survive. Anything else, including "asc", is replaced by
                            // the empty string.
                            if (sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
                            {
                                sqlOrderResults = "";
                            }
                        }
                        // Six email values from version 7. The timeout is parsed as a short here
                        // and range-checked at the end of the method.
                        if (shrLoadSettings >= 7)
                        {
                            // Read email, 2013-12-06
                            emailSmptServer = binaryReader.ReadString();
                            emailPort = binaryReader.ReadString();
                            emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
                            emailPickupDirectoryLocation = binaryReader.ReadString();
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
                            emailFileName = binaryReader.ReadString();
                        }
                        // From version 9. In older files emailWait and emailMax keep their
                        // previous values, which the final validation still forces into 1..9999.
                        if (shrLoadSettings >= 9)
                        {
                            // Read email wait and max, 2014-06-12
                            emailWait = Convert.ToInt16(binaryReader.ReadString());
                            emailMax = Convert.ToInt16(binaryReader.ReadString());
                        }
                        // File order does not follow version order here: the version-16 and
                        // version-17 email values come before the version-8 culture values, which
                        // is where SaveSettings writes them.
                        if (shrLoadSettings >= 16)
                        {
                            // Read emailPreventSleepMode, 2016-10-05
                            emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Username and password go through DeCryptString here and through
                        // EnCryptString in SaveSettings. The two must stay inverses of each other
                        // for these values to round-trip.
                        if (shrLoadSettings >= 17)
                        {
                            // Read emailUsername and emailPassword, 2018-08-16
                            emailUsername = DeCryptString(binaryReader.ReadString());
                            emailPassword = DeCryptString(binaryReader.ReadString());
                            emailSsl = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // SaveSimplifiedSettings writes the same pair into its own file.
                        if (shrLoadSettings >= 8)
                        {
                            // Read cultureName and encodingCodePage, 2014-06-25
                            cultureName = binaryReader.ReadString();
                            encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
                        }
                        if (shrLoadSettings >= 12)
                        {
                            // Read intUpdateCurrentListMax, 2017-06-28
                            intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
                        }
                        // File name, path and date flag for the text document are present from
                        // version 18.
                        if (shrLoadSettings >= 18)
                        {
                            // Read filname and path for text document
                            saveFileNameTextDocument = binaryReader.ReadString();
                            saveFilePathTextDocument = binaryReader.ReadString();
                            saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        // Files older than version 19 hold none of these three flags, so fixed
                        // values are assigned instead of keeping the old ones.
                        if (shrLoadSettings >= 19)
                        {
                            customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
                            customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
                            customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        else
                        {
                            // City suggestion defaults to on, and both add-city options default to
                            // off.
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }
                        // Country suggestion is the newest value: it is read from version 20 and
                        // set to true for every older file.
                        if (shrLoadSettings >= 20)
                        {
                            customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
                        }
                        else
                        {
                            customerSuggestCountry = true;
                        }

                        // Validate settings
                        short shrLoadTest = emailTimeOut;
                        // The three email counts are all checked this way. Any value below 1 or
                        // above 9999 becomes 1 rather than the nearest bound, so 0 and 10000 both
                        // end up as 1.
                        if (shrLoadTest < 1 || shrLoadTest > 9999)
                        {
                            emailTimeOut = 1;
                        }
                        shrLoadTest = emailWait;
                        if (shrLoadTest < 1 || shrLoadTest > 9999)
                        {
                            emailWait = 1;
                        }
                        shrLoadTest = emailMax;
                        if (shrLoadTest < 1 || shrLoadTest > 9999)
                        {
                            emailMax = 1;
                        }

                        // close the file
                        fileStream.Close();

                        // Reassigns the window caption captured at entry.
                        this.Text = setDisplayTitle;

                        // On success, the finally block still runs ProcessStop before the method
                        // returns.
                        return true;

                    }
                    catch (Exception ex)
                    {
                        // Close file
                        try
                        {
                            // fileStream is null if the constructor threw on the first pass, or it
                            // may be the already closed stream of an earlier pass. Any exception
                            // from Close is ignored.
                            fileStream.Close();
                        }
                        catch (Exception)
                        {
                        }
                        // A missing file is not retried: the method returns false at once, and the
                        // settings fields are left untouched.
                        if (ex is FileNotFoundException)
                        {
                            return false;
                        }
                        // Any other failure, such as a file held open elsewhere or a value that
                        // does not parse, pauses for timeBetweenSaveLoad before the next pass.
                        Thread.Sleep(timeBetweenSaveLoad);
                    }
                }
                finally
                {
                    // Runs on every exit from a pass: after a success, after the missing-file
                    // return and after a caught failure.
                    ProcessStop();
                }
                intAttempt = intAttempt + 1;
            }
            // Reached only when every pass failed with something other than a missing file, or
            // when no pass ran.
            this.Text = setDisplayTitle;
            return false;
        }

        /// <summary>
        /// Overwrites EEset_Simple.bin, since FileMode.Create truncates an existing file. It writes
        /// three strings: the same version-20 header as SaveSettings, the culture name and the code
        /// page. Up to maxSaveAttempts passes are made with a pause after each failure. The method
        /// returns false if none succeeds, or at once when that count is zero or less.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fileStream = null;
            int intAttempt = 0;
            while (intAttempt < maxSaveAttempts)
            {
                try
                {
                    // Open file for binary writing
                    fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    // The same string encoding as the main file, so a reader of this file sees the
                    // header, then the culture, then the code page.
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);

                    // Write heading
                    binaryWriter.Write("Settings20");
                    // Write culture
                    binaryWriter.Write(cultureName);
                    // Write encodingCodePage
                    int intEncodingCodePage = encodingCodePage;
                    // Like every number in these files, the code page is stored as decimal text;
                    // for example, 1252 is written as "1252".
                    binaryWriter.Write(intEncodingCodePage.ToString());

                    // Close the file
                    fileStream.Close();

                    return true;
                }
                catch (Exception)
                {
                    // Closing may fail if the constructor threw and fileStream is still null; that
                    // exception is swallowed so the retry can go ahead.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Waits timeBetweenSaveLoad before the next pass.
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                intAttempt = intAttempt + 1;
            }
            // On this path every pass has already failed. A last Close is attempted, and any error
            // from it, including a null stream, is ignored.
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
        /// Overwrites EEset.bin with the complete settings in exactly the order LoadSettings reads
        /// a version-20 file. Groups LoadSettings reads only for versions 14 or below, and
        /// currencies for 13 or below, are not written. Returns true on the first successful pass
        /// and false after maxSaveAttempts failures. While retrying, the window caption carries a
        /// progress suffix, which is removed before the method returns.
        /// </summary>
        private bool SaveSettings()
        {
            BinaryWriter binaryWriter;
            int index;
            FileStream fileStream;
            // Captured once, so every caption change below is made relative to the caption at
            // entry.
            string setDisplayTitle = this.Text;
            fileStream = null;
            int intAttempt = 0;
            while (intAttempt < maxSaveAttempts)
            {
                try
                {
                    // Open file for binary writing
                    fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    // Every value below is written as a length-prefixed string, which LoadSettings
                    // reads back with ReadString in the same sequence.
                    binaryWriter = new BinaryWriter(fileStream);

                    // Write heading
                    binaryWriter.Write("Settings20");

                    // Write documentSize
                    int intValue = documentSize.Length;
                    // The size count comes before pixelPerCm and the size records, where
                    // LoadSettings expects it.
                    binaryWriter.Write(intValue.ToString());

                    // Write pixelPerCm
                    float setPixelPerCm = floatPixelPerCm;
                    // Stored in current-culture text. LoadSettings reads it back with either a
                    // decimal comma or a decimal point.
                    binaryWriter.Write(setPixelPerCm.ToString());

                    // Loop through all retrieved page sizes
                    for (index = 0; index < documentSize.Length; index++)
                    {
                        double setX = documentSize[index].X;
                        // X and Y are widened to double and written with the current culture, so a
                        // decimal comma may appear. LoadSettings accepts either separator and
                        // clamps each value into 1..99.
                        binaryWriter.Write(setX.ToString());
                        double setY = documentSize[index].Y;
                        binaryWriter.Write(setY.ToString());
                        binaryWriter.Write(documentSize[index].Name);
                    }

                    // Write boolMessageValidate
                    bool boolMessage = boolMessageValidate;
                    // Each bool is written through ToString as "True" or "False", which
                    // Convert.ToBoolean parses back on load.
                    binaryWriter.Write(boolMessage.ToString());

                    // Write boolMessageDelete
                    boolMessage = boolMessageDelete;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write boolMessageHelp
                    boolMessage = boolMessageHelp;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write searchMaxResults
                    short shrNumber = searchMaxResults;
                    // Numbers are written as decimal text; LoadSettings reads searchMaxResults
                    // back with Convert.ToInt16.
                    binaryWriter.Write(shrNumber.ToString());

                    // Write save files at each creation of each document
                    boolMessage = saveFileAuto;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write resolution
                    shrNumber = saveFileResolution;
                    binaryWriter.Write(shrNumber.ToString());

                    // Write bit depth resolution
                    shrNumber = saveFileBit;
                    binaryWriter.Write(shrNumber.ToString());

                    // Write file format
                    binaryWriter.Write(saveFileFormat);

                    // Write transparency
                    boolMessage = saveFileTransparent;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write last save files name for each document
                    binaryWriter.Write(saveFileNameBill);
                    binaryWriter.Write(saveFileNameBillRemind);
                    binaryWriter.Write(saveFileNameCreditBill);
                    // The three paths follow all three names rather than alternating with them,
                    // matching the read order.
                    binaryWriter.Write(saveFilePathBill);
                    binaryWriter.Write(saveFilePathBillRemind);
                    binaryWriter.Write(saveFilePathCreditBill);
                    // These six strings are the block LoadSettings reads from version 2 on.
                    binaryWriter.Write(saveFileNameDocumentCustomer);
                    binaryWriter.Write(saveFileNameDocumentAgreement);
                    binaryWriter.Write(saveFileNameDocumentCancel);
                    binaryWriter.Write(saveFilePathDocumentCustomer);
                    binaryWriter.Write(saveFilePathDocumentAgreement);
                    binaryWriter.Write(saveFilePathDocumentCancel);

                    // Write if date and time should be printed on bills from save file, 2012-02-23
                    boolMessage = saveFileBillPrintDate;
                    // Twelve flags in a row, six print-date flags then six document-date flags,
                    // matching the two version-3 blocks in LoadSettings.
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileBillRemindPrintDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileCreditBillPrintDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileDocumentCustomerPrintDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileDocumentAgreementPrintDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileDocumentCancelPrintDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileBillDocumentDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileBillRemindDocumentDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileCreditBillDocumentDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileDocumentCustomerDocumentDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileDocumentAgreementDocumentDate;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = saveFileDocumentCancelDocumentDate;
                    binaryWriter.Write(boolMessage.ToString());
                    // Write last save files name for each document, 2013-01-13
                    binaryWriter.Write(saveFileNameOffer);
                    // Write last save files name for each document, 2013-01-13
                    binaryWriter.Write(saveFilePathOffer);
                    // Write if date and time should be printed on bills from save file, 2013-01-13
                    boolMessage = saveFileOfferPrintDate;
                    binaryWriter.Write(boolMessage.ToString());
                    // Write if date should be added to offers from save file, 2013-01-13
                    boolMessage = saveFileOfferDocumentDate;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write optimize performance, 2010-04-07
                    boolMessage = boolOptimizePerformance;
                    // LoadSettings reads these six values without a version check, so their
                    // position after the offer block must not move.
                    binaryWriter.Write(boolMessage.ToString());
                    // Write if advanced search should be automatically selected in search forms, 2010-04-07
                    boolMessage = boolAdvancedSearchAuto;
                    binaryWriter.Write(boolMessage.ToString());
                    // Write if advanced search should be open if automatically selected, 2010-04-07
                    boolMessage = boolAdvancedSearchOpen;
                    binaryWriter.Write(boolMessage.ToString());
                    // Write if new should be automatically unmarked, 2010-04-07
                    boolMessage = boolUnmarkNewAuto;
                    binaryWriter.Write(boolMessage.ToString());
                    // Write if new should be automatically unmarked if certain amount days ago, 2010-04-07
                    boolMessage = boolUnmarkNewDays;
                    binaryWriter.Write(boolMessage.ToString());
                    // Write the days after which new should be automatically unmarked, 2010-04-07
                    shrNumber = intUnmarkNewDays;
                    binaryWriter.Write(shrNumber.ToString());
                    // Write if all substrings of the companyName should be indexed or only the firstWord, 2010-07-18
                    boolMessage = boolIncludeAllSubstrings;
                    // LoadSettings reads this from version 4, between intUnmarkNewDays and
                    // maxDropDown, exactly where it is written here.
                    binaryWriter.Write(boolMessage.ToString());
                    // Write max amount of rows visible in dropDowns
                    shrNumber = maxDropDown;
                    binaryWriter.Write(shrNumber.ToString());
                    // Write if all comboBoxes in forms should be filled with following information at initiation, 2010-07-18
                    boolMessage = fillCustomerComboBoxes;
                    binaryWriter.Write(boolMessage.ToString());
                    // Write the amount of searches to be remembered, 2010-07-18
                    intValue = customerSearchHistory;
                    // Stored as text from an int; LoadSettings parses it back with
                    // Convert.ToInt16.
                    binaryWriter.Write(intValue.ToString());

                    // Write if agreements/cancels should be automatically inserted, 2012-03-17
                    boolMessage = boolInsertDocumentAgreement;
                    // The four insert flags go in the order agreement, agreement-ask, cancel,
                    // cancel-ask, as the version-3 block in LoadSettings reads them.
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = boolInsertDocumentAgreementAsk;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = boolInsertDocumentCancel;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = boolInsertDocumentCancelAsk;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write pdfSecurity, 2012-09-15
                    binaryWriter.Write(pdfTitle);
                    binaryWriter.Write(pdfAuthor);
                    binaryWriter.Write(pdfSubject);
                    binaryWriter.Write(pdfKeywords);
                    boolMessage = pdfSecurityBill;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfSecurityBillRemind;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfSecurityCreditBill;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfSecurityDocumentAgreement;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfSecurityDocumentCustomer;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfSecurityDocumentCancel;
                    binaryWriter.Write(boolMessage.ToString());
                    binaryWriter.Write(pdfUserPassword);
                    binaryWriter.Write(pdfOwnerPassword);
                    boolMessage = pdfEncrypted40Bit;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitAccessibilityExtractContent;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitAnnotations;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitAssembleDocument;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitExtractContent;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitFormsFill;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitFullQualityPrint;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitModifyDocument;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = pdfPermitPrint;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write sqlOrderResults
                    string strSqlOrderResults = sqlOrderResults;
                    // Written as it stands; on load, anything other than "ASC", "DESC" or the
                    // empty string is replaced by the empty string.
                    binaryWriter.Write(strSqlOrderResults);

                    // Write email, 2013-12-06
                    binaryWriter.Write(emailSmptServer);
                    binaryWriter.Write(emailPort);
                    shrNumber = emailTimeOut;
                    binaryWriter.Write(shrNumber.ToString());
                    binaryWriter.Write(emailPickupDirectoryLocation);
                    boolMessage = emailSpecifiedPickupDirectory;
                    binaryWriter.Write(boolMessage.ToString());
                    binaryWriter.Write(emailFileName);

                    // emailWait and emailMax follow the email file name directly, matching the
                    // version-9 block in LoadSettings.
                    shrNumber = emailWait;
                    binaryWriter.Write(shrNumber.ToString());
                    shrNumber = emailMax;
                    binaryWriter.Write(shrNumber.ToString());

                    // Write emailPreventSleepMode, 2016-10-05
                    boolMessage = emailPreventSleepMode;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write emailUsername and emailPassword, 2018-08-16
                    binaryWriter.Write(EnCryptString(emailUsername));
                    binaryWriter.Write(EnCryptString(emailPassword));
                    boolMessage = emailSsl;
                    binaryWriter.Write(boolMessage.ToString());

                    // Write cultureName and encodingCodePage, 2014-06-25
                    binaryWriter.Write(cultureName);
                    // Culture and code page come after the email credentials here. LoadSettings
                    // reads them in the same place, even though its branch for them tests for
                    // version 8.
                    int intEncodingCodePage = encodingCodePage;
                    binaryWriter.Write(intEncodingCodePage.ToString());

                    // Write intUpdateCurrentListMax, 2017-06-28
                    int intUpdateCurrentListMax2 = intUpdateCurrentListMax;
                    binaryWriter.Write(intUpdateCurrentListMax2.ToString());

                    // Write filname and path for text document
                    binaryWriter.Write(saveFileNameTextDocument);
                    binaryWriter.Write(saveFilePathTextDocument);
                    boolMessage = saveFileDateTextDocument;
                    binaryWriter.Write(boolMessage.ToString());

                    // These four flags are the version-19 and version-20 values, which
                    // LoadSettings reads last. Any value written after them needs a new header
                    // version and a matching >= branch at the end of LoadSettings.
                    boolMessage = customerSuggestCity;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = customerAddCitiesCapital;
                    binaryWriter.Write(boolMessage.ToString());
                    boolMessage = customerAddCities;
                    binaryWriter.Write(boolMessage.ToString());

                    boolMessage = customerSuggestCountry;
                    binaryWriter.Write(boolMessage.ToString());

                    // Close the file
                    fileStream.Close();

                    // Restores the caption captured at entry, removing any suffix a failed pass
                    // added.
                    this.Text = setDisplayTitle;

                    return true;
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
                    // The suffix is shown only after a pass has failed, while the method waits to
                    // try again. It is built from the caption captured at entry, so repeated
                    // failures do not stack it.
                    this.Text = setDisplayTitle + " (Sparar Inställningar...)";
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                intAttempt = intAttempt + 1;
            }
            // All passes failed here. A final Close is attempted and its errors, including a null
            // stream, are ignored.
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            // Removes the retry suffix before reporting failure.
            this.Text = setDisplayTitle;
            return false;
        }
    }
}
