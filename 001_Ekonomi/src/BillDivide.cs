/*
 * Reads and writes the form's settings as length-prefixed strings in binary files under
 * binDirectory. LoadSettings opens EEset.bin and reads a version tag. It then reads every value in
 * file order, using the version number to decide which blocks are present, filling defaults for
 * fields an older file lacks and clamping a few ranges. SaveSettings writes the newest layout,
 * tagged Settings20, in exactly the order the version-20 path of LoadSettings reads it, so a field
 * added to one must be added at the same position in the other. SaveSimplifiedSettings writes only
 * the tag, culture name and code page to a separate file. All three methods retry on most
 * failures, sleeping timeBetweenSaveLoad between attempts, and report the outcome as a bool.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillDivide : Form
    {
        /// <summary>
        /// Returns true once the whole file has been read. Returns false at once when the file does
        /// not exist, and false after maxLoadAttempts failed attempts for any other error. Every
        /// value, numeric or boolean, is stored as a string and converted here, so a value that
        /// does not parse throws and the attempt is abandoned. The next attempt reopens the file
        /// and reads from its start; fields assigned before the failure keep those values until
        /// they are overwritten.
        /// </summary>
        private bool LoadSettings()
        {
            // Variables
            localIpAddress = GetInformationIpAddress();
            // Keeps the current caption so it can be put back when loading ends, either on success
            // or after the last failed attempt.
            string tempText = Text;

            // Save in processlist
            ProcessStart();

            // Load
            FileStream file = null;
            // Each pass opens the file afresh. Only a FileNotFoundException ends the loop early
            // with false; any other error waits and the loop tries again.
            for (int counter = 0; counter < maxLoadAttempts; counter += 1)
            {
                // The outer try exists for its finally block, so ProcessStop runs at the end of
                // each attempt, including an attempt that returns from inside the inner block.
                try
                {
                    try
                    {
                        // Move
                        file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                        // BinaryReader.ReadString reads the length-prefixed strings that
                        // BinaryWriter.Write(string) produces in SaveSettings, so reads here must
                        // match those writes one for one and in the same order.
                        BinaryReader loadFile = new BinaryReader(file);

                        // Version
                        string verstring = loadFile.ReadString();
                        // The version is the number starting at index 8 of the tag. "Settings9"
                        // (length 9) yields the single digit 9, and "Settings20" (length 10)
                        // yields the two digits 20. The text before index 8 is not checked, and a
                        // tag of any other length leaves version at 0, which takes every
                        // below-version branch.
                        short version = 0;
                        // A non-numeric character at index 8 makes Convert.ToInt16 throw a
                        // FormatException, which counts as a failed attempt and is retried.
                        if (verstring.Length == 9) version = Convert.ToInt16(verstring.Substring(8, 1));
                        else if (verstring.Length == 10) version = Convert.ToInt16(verstring.Substring(8, 2));

                        #region GetSetting Below Version 14
                        // Files of version 14 and older start with five price group names. Newer
                        // files go straight to the document size row count, and for them
                        // priceGroup is not touched by this method.
                        if (version <= 14)
                        {
                            // Price groups
                            try
                            {
                                priceGroup = null;
                            }
                            catch
                            {
                            }
                            // The count of five is fixed here, not read from the file, so exactly
                            // five names are consumed from the stream.
                            priceGroup = new PriceGroup[5];
                            for (int counter2 = 0; counter2 < priceGroup.Length; counter2 += 1)
                            {
                                priceGroup[counter2] = new PriceGroup();
                                priceGroup[counter2].Name = loadFile.ReadString();
                            }
                        }
                        #endregion

                        // Rows
                        short rows = Convert.ToInt16(loadFile.ReadString());

                        // An A5 cm is
                        floatPixelPerCm = Convert.ToSingle(loadFile.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

                        // Document sizes
                        try
                        {
                            documentSize = null;
                        }
                        catch
                        {
                        }
                        // The array is sized from the row count read above. A count of zero leaves
                        // an empty array, and the loops below then read nothing. A negative count
                        // makes the allocation throw, and the attempt is retried.
                        documentSize = new DocumentSize[rows];
                        for (int counter2 = 0; counter2 < documentSize.Length; counter2 += 1)
                        {
                            documentSize[counter2] = new DocumentSize();
                        }
                        for (int counter2 = 0; counter2 < rows; counter2 += 1)
                        {
                            // Each coordinate is parsed as a float with the invariant culture
                            // after a comma is turned into a point, then widened to double. For
                            // example, "12,5" becomes "12.5" and then 12.5.
                            double x = Convert.ToSingle(loadFile.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture); documentSize[counter2].X = x;
                            double y = Convert.ToSingle(loadFile.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture); documentSize[counter2].Y = y;
                            // The name follows its two coordinates, so each document size takes
                            // three strings from the file.
                            documentSize[counter2].Name = loadFile.ReadString();

                            // Range
                            if (documentSize[counter2].X > 99)   documentSize[counter2].X = 99;
                            // Values below 1 become 1 and values above 99 become 99. For example,
                            // an X of 0.5 becomes 1 and a Y of 150 becomes 99, so every loaded
                            // size lies in 1 to 99.
                            if (documentSize[counter2].X < 1) documentSize[counter2].X = 1;
                            if (documentSize[counter2].Y > 99)   documentSize[counter2].Y = 99;
                            if (documentSize[counter2].Y < 1) documentSize[counter2].Y = 1;
                        }

                        #region GetSetting Below Version 14
                        // For version 14 and older, the file next holds a term count followed by
                        // name and day pairs, then a unit count followed by name and abbreviation
                        // pairs.
                        if (version <= 14)
                        {
                            // Terms
                            short termrows = Convert.ToInt16(loadFile.ReadString());
                            try
                            {
                                term = null;
                            }
                            catch
                            {
                            }
                            term = new Terms[termrows];
                            for (int counter2 = 0; counter2 < term.Length; counter2 += 1)
                            {
                                term[counter2] = new Terms();
                            }
                            for (int counter2 = 0; counter2 < termrows; counter2 += 1)
                            {
                                term[counter2].Name = loadFile.ReadString();
                                // Days is parsed as Int16, so a stored day count outside the short
                                // range throws and the attempt is retried.
                                term[counter2].Days = Convert.ToInt16(loadFile.ReadString());
                            }

                            if (version <= 14)
                            {
                                // Units
                                short unitrows = Convert.ToInt16(loadFile.ReadString());
                                try
                                {
                                    unit = null;
                                }
                                catch
                                {
                                }
                                // Units are allocated first and then filled in a second loop, the
                                // same two-step pattern used for every list in this method.
                                unit = new Units[unitrows];
                                for (int counter2 = 0; counter2 < unit.Length; counter2 += 1)
                                {
                                    unit[counter2] = new Units();
                                }
                                for (int counter2 = 0; counter2 < unitrows; counter2 += 1)
                                {
                                    unit[counter2].Name = loadFile.ReadString();
                                    // Each unit consumes two strings, its name followed by its
                                    // abbreviation.
                                    unit[counter2].Abbreviation = loadFile.ReadString();
                                }
                            }
                        }
                        #endregion

                        #region GetSetting Below Version 13
                        // Currencies are stored only in files of version 13 and older, so a
                        // version 14 file goes from units straight to vats. The do-while(false)
                        // wrapper runs its body exactly once.
                        if (version <= 13)
                        {
                            // Currency
                            do
                            {
                                // Important to read out in the same order as in saved file
                                short currencyrows = Convert.ToInt16(loadFile.ReadString());
                                try
                                {
                                    currency = null;
                                }
                                catch
                                {
                                }
                                // Each currency record is a fixed run of twelve strings. From
                                // version 10 two rounding flags are appended, and from version 11
                                // a default flag, so the number of strings per record depends on
                                // the file version.
                                currency = new Currencies[currencyrows];
                                for (int counter2 = 0; counter2 < currency.Length; counter2 += 1)
                                {
                                    currency[counter2] = new Currencies();
                                }
                                for (int counter2 = 0; counter2 < currencyrows; counter2 += 1)
                                {
                                    currency[counter2].International = loadFile.ReadString();
                                    currency[counter2].Name = loadFile.ReadString();
                                    currency[counter2].Abbreviation = loadFile.ReadString();
                                    currency[counter2].Suffix = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].Decimals = Convert.ToInt16(loadFile.ReadString());
                                    currency[counter2].Round = Convert.ToDouble(loadFile.ReadString());
                                    currency[counter2].Divider = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].StringDivider = loadFile.ReadString();
                                    currency[counter2].UseInternational = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].UseAbbreviation = Convert.ToBoolean(loadFile.ReadString());
                                    currency[counter2].Ignore = Convert.ToDouble(loadFile.ReadString());
                                    currency[counter2].Redebit = Convert.ToDouble(loadFile.ReadString());
                                    // Files of version 10 to 13 carry RoundUp and RoundDown after
                                    // Redebit. Older files leave those properties at whatever the
                                    // new Currencies object starts with.
                                    if (version >= 10)
                                    {
                                        currency[counter2].RoundUp = Convert.ToBoolean(loadFile.ReadString());
                                        currency[counter2].RoundDown = Convert.ToBoolean(loadFile.ReadString());
                                    }
                                    // Only files of version 11 to 13 carry the Default flag, as
                                    // the last string of each currency record.
                                    if (version >= 11)
                                    {
                                        currency[counter2].Default = Convert.ToBoolean(loadFile.ReadString());
                                    }
                                }
                            }
                            while (false);
                        }
                        #endregion

                        #region GetSetting Below Version 14
                        // For version 14 and older, the file next holds vats (name and
                        // percentage), countries (name and currency) and titles (name only). Each
                        // list is preceded by its own row count.
                        if (version <= 14)
                        {
                            // Vats
                            short vatrows = Convert.ToInt16(loadFile.ReadString());
                            try
                            {
                                vat = null;
                            }
                            catch
                            {
                            }
                            vat = new Vats[vatrows];
                            for (int counter2 = 0; counter2 < vat.Length; counter2 += 1)
                            {
                                vat[counter2] = new Vats();
                            }
                            for (int counter2 = 0; counter2 < vatrows; counter2 += 1)
                            {
                                vat[counter2].Name = loadFile.ReadString();
                                // Percentage is parsed with Convert.ToSingle and the current
                                // culture.
                                vat[counter2].Percentage = Convert.ToSingle(loadFile.ReadString());
                            }

                            if (version <= 14)
                            {
                                // Countries
                                short countryrows = Convert.ToInt16(loadFile.ReadString());
                                try
                                {
                                    country = null;
                                }
                                catch
                                {
                                }
                                country = new Countries[countryrows];
                                for (int counter2 = 0; counter2 < country.Length; counter2 += 1)
                                {
                                    country[counter2] = new Countries();
                                }
                                for (int counter2 = 0; counter2 < countryrows; counter2 += 1)
                                {
                                    country[counter2].Name = loadFile.ReadString();
                                    // The country's currency is kept as the stored string.
                                    country[counter2].Currency = loadFile.ReadString();
                                }

                                if (version <= 14)
                                {
                                    // Titles
                                    short titlerows = Convert.ToInt16(loadFile.ReadString());
                                    try
                                    {
                                        title = null;
                                    }
                                    catch
                                    {
                                    }
                                    title = new Titles[titlerows];
                                    for (int counter2 = 0; counter2 < title.Length; counter2 += 1)
                                    {
                                        title[counter2] = new Titles();
                                    }
                                    for (int counter2 = 0; counter2 < titlerows; counter2 += 1)
                                    {
                                        title[counter2].Name = loadFile.ReadString();
                                    }
                                }
                            }
                        }
                        #endregion

                        // Messages
                        boolMessageValidate = Convert.ToBoolean(loadFile.ReadString());
                        // The three message flags and the search limit are read for every version.
                        // In a version-20 file they follow directly after the last document size.
                        boolMessageDelete = Convert.ToBoolean(loadFile.ReadString());
                        boolMessageHelp = Convert.ToBoolean(loadFile.ReadString());

                        // Searchresults
                        searchMaxResults = Convert.ToInt16(loadFile.ReadString());

                        #region GetSetting Below Version 14
                        // For version 14 and older, the file holds the number series settings
                        // here: minimum and increment for orders, tickets, agreements, customers,
                        // bills, credit bills and fees. These are followed by the OCR, reminder
                        // and standard discount settings. SaveSettings writes none of these, so a
                        // file saved in the current layout skips this whole block.
                        if (version <= 14)
                        {
                            // Ordernumber
                            minimumOrderNumber = Convert.ToInt32(loadFile.ReadString());
                            separateOrderNumber = Convert.ToBoolean(loadFile.ReadString());
                            increamentOrderNumber = Convert.ToInt32(loadFile.ReadString());

                            // Ticketnumber
                            minimumTicketNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentTicketNumber = Convert.ToInt32(loadFile.ReadString());

                            // Agreementnumber
                            minimumAgreementNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentAgreementNumber = Convert.ToInt32(loadFile.ReadString());

                            // Customernumber
                            minimumCustomerNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentCustomerNumber = Convert.ToInt32(loadFile.ReadString());
                            generateCustomerNumber = Convert.ToBoolean(loadFile.ReadString());

                            // Billnumber
                            minimumBillNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentBillNumber = Convert.ToInt32(loadFile.ReadString());

                            minimumCreditBillNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentCreditBillNumber = Convert.ToInt32(loadFile.ReadString());

                            // Feenumber
                            minimumFeeNumber = Convert.ToInt32(loadFile.ReadString());
                            increamentFeeNumber = Convert.ToInt32(loadFile.ReadString());

                            // The OCR settings are three on/off flags, then three Int16 order
                            // values, then maximum and minimum Int16 values, then the fill string.
                            ocrUse = Convert.ToBoolean(loadFile.ReadString());
                            ocrCustomerNumber = Convert.ToBoolean(loadFile.ReadString());
                            ocrBillNumber = Convert.ToBoolean(loadFile.ReadString());
                            ocrOrganisationNumber = Convert.ToBoolean(loadFile.ReadString());
                            ocrCustomerNumberOrder = Convert.ToInt16(loadFile.ReadString());
                            ocrBillNumberOrder = Convert.ToInt16(loadFile.ReadString());
                            ocrOrganisationNumberOrder = Convert.ToInt16(loadFile.ReadString());
                            maximumOcrNumber = Convert.ToInt16(loadFile.ReadString());
                            minimumOcrNumber = Convert.ToInt16(loadFile.ReadString());
                            fillOcrNumber = loadFile.ReadString();
                            // Reminder settings follow the OCR fill string: two Int16 values,
                            // three flags and the fee description text.
                            maxBillRemind = Convert.ToInt16(loadFile.ReadString());
                            feeBillRemind = Convert.ToInt16(loadFile.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(loadFile.ReadString());
                            boolRebillRees = Convert.ToBoolean(loadFile.ReadString());
                            boolUpdateFeeDescription = Convert.ToBoolean(loadFile.ReadString());
                            strUpdateFeeDescription = loadFile.ReadString();

                            // Standard discount
                            short standardDiscountRows = Convert.ToInt16(loadFile.ReadString());
                            try
                            {
                                standardDiscount = null;
                            }
                            catch
                            {
                            }
                            // The discount count precedes one percentage per entry. A count of
                            // zero leaves an empty array.
                            standardDiscount = new StandardDiscounts[standardDiscountRows];
                            for (int counter2 = 0; counter2 < standardDiscount.Length; counter2 += 1)
                            {
                                standardDiscount[counter2] = new StandardDiscounts();
                            }
                            for (int counter2 = 0; counter2 < standardDiscountRows; counter2 += 1)
                            {
                                // Percent is parsed with the current culture, like the vat
                                // percentage.
                                standardDiscount[counter2].Percent = Convert.ToSingle(loadFile.ReadString());
                            }
                        }
                        #endregion

                        // Auto Save Format
                        saveFileAuto = Convert.ToBoolean(loadFile.ReadString());

                        // Save File Resolution: 1 pt = 1/72 inch
                        saveFileResolution = Convert.ToInt16(loadFile.ReadString());
                        // Bit depth and format follow the resolution, each as its own string, with
                        // the transparency flag last.
                        saveFileBit = Convert.ToInt16(loadFile.ReadString());
                        saveFileFormat = loadFile.ReadString();
                        saveFileTransparent = Convert.ToBoolean(loadFile.ReadString());

                        // Save File Name
                        saveFileNameBill = loadFile.ReadString();
                        saveFileNameBillRemind = loadFile.ReadString();
                        saveFileNameCreditBill = loadFile.ReadString();

                        // Save File Path
                        saveFilePathBill = loadFile.ReadString();
                        saveFilePathBillRemind = loadFile.ReadString();
                        saveFilePathCreditBill = loadFile.ReadString();

                        // From here the version checks follow the position of fields in the file,
                        // not ascending version order. Each block is read only when the file is
                        // new enough to contain it, and an older file leaves those fields as they
                        // were.
                        if (version >= 2)
                        {
                            // Save File Name
                            saveFileNameDocumentCustomer = loadFile.ReadString();
                            saveFileNameDocumentAgreement = loadFile.ReadString();
                            saveFileNameDocumentCancel = loadFile.ReadString();

                            // Save File Path
                            saveFilePathDocumentCustomer = loadFile.ReadString();
                            saveFilePathDocumentAgreement = loadFile.ReadString();
                            saveFilePathDocumentCancel = loadFile.ReadString();
                        }

                        // Version 3 and later carry six print-date flags, then six document-date
                        // flags. Both groups are in the order bill, reminder, credit bill,
                        // customer, agreement, cancel.
                        if (version >= 3)
                        {
                            // Insert Date
                            saveFileBillPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(loadFile.ReadString());

                            saveFileBillDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // Offer file name, path and date flags are present only from version 13.
                        // In the file they sit after the version 3 date flags.
                        if (version >= 13)
                        {
                            // Save file name and path
                            saveFileNameOffer = loadFile.ReadString();
                            saveFilePathOffer = loadFile.ReadString();

                            // Insert Date
                            saveFileOfferPrintDate = Convert.ToBoolean(loadFile.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // Search on/off
                        boolOptimizePerformance = Convert.ToBoolean(loadFile.ReadString());
                        boolAdvancedSearchAuto = Convert.ToBoolean(loadFile.ReadString());
                        boolAdvancedSearchOpen = Convert.ToBoolean(loadFile.ReadString());

                        // Mark new texts
                        boolUnmarkNewAuto = Convert.ToBoolean(loadFile.ReadString());
                        boolUnmarkNewDays = Convert.ToBoolean(loadFile.ReadString());
                        // The day count is parsed as Int16, like the other counters in this block.
                        intUnmarkNewDays = Convert.ToInt16(loadFile.ReadString());

                        // Include all substrings in search
                        if (version >= 4)
                        {
                            // This single flag exists from version 4. It sits between the unmark
                            // block and the drop-down limit.
                            boolIncludeAllSubstrings = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // Max itemes shown
                        maxDropDown = Convert.ToInt16(loadFile.ReadString());

                        // Fill comboboxes
                        fillCustomerComboBoxes = Convert.ToBoolean(loadFile.ReadString());

                        // Search history
                        customerSearchHistory = Convert.ToInt16(loadFile.ReadString());

                        // The insert-document flags are read from version 3, but they come after
                        // the customer search history in the file.
                        if (version >= 3)
                        {
                            // Insert Date
                            boolInsertDocumentAgreement = Convert.ToBoolean(loadFile.ReadString());
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(loadFile.ReadString());

                            boolInsertDocumentCancel = Convert.ToBoolean(loadFile.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // PDF Security Settings
                        if (version >= 4)
                        {
                            // From version 4 the PDF block holds four metadata strings, six
                            // per-document security flags, two password strings, the 40-bit flag
                            // and eight permission flags, in that order.
                            pdfTitle = loadFile.ReadString();
                            pdfAuthor = loadFile.ReadString();
                            pdfSubject = loadFile.ReadString();
                            pdfKeywords = loadFile.ReadString();
                            pdfSecurityBill = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(loadFile.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(loadFile.ReadString());
                            pdfUserPassword = loadFile.ReadString();
                            pdfOwnerPassword = loadFile.ReadString();
                            pdfEncrypted40Bit = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(loadFile.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // DB Sort Direction
                        if (version >= 6)
                        {
                            // The value is read from version 6 on.
                            string value = loadFile.ReadString();
                            sqlOrderResults = value;
                            // The comparison is ordinal and case-sensitive. "ASC", "DESC" and the
                            // empty string are kept, and anything else, such as "asc", becomes the
                            // empty string.
                            if (value != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") sqlOrderResults = "";
                        }

                        // From version 7 the file holds the e-mail server and port as strings, the
                        // timeout as Int16, then the pickup directory, its flag and the file name.
                        if (version >= 7)
                        {
                            // E-post-inställningar
                            emailSmptServer = loadFile.ReadString();
                            emailPort = loadFile.ReadString();
                            emailTimeOut = Convert.ToInt16(loadFile.ReadString());
                            emailPickupDirectoryLocation = loadFile.ReadString();
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(loadFile.ReadString());
                            emailFileName = loadFile.ReadString();
                        }

                        // Files older than version 9 do not read these two counters, so they keep
                        // their previous values until the range check below.
                        if (version >= 9)
                        {
                            emailWait = Convert.ToInt16(loadFile.ReadString());
                            emailMax = Convert.ToInt16(loadFile.ReadString());
                        }

                        // The sleep-mode flag is present from version 16.
                        if (version >= 16)
                        {
                            emailPreventSleepMode = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // From version 17 the user name and password pass through DeCryptString,
                        // the counterpart of the EnCryptString calls in SaveSettings, before the
                        // SSL flag is read.
                        if (version >= 17)
                        {
                            emailUsername = DeCryptString(loadFile.ReadString());
                            emailPassword = DeCryptString(loadFile.ReadString());
                            emailSsl = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // Culture and code page are read from version 8 on. In the file they come
                        // after the version 16 and 17 e-mail fields, because that is where
                        // SaveSettings writes them.
                        if (version >= 8)
                        {
                            cultureName = loadFile.ReadString();
                            encodingCodePage = Convert.ToInt32(loadFile.ReadString());
                        }

                        // The list maximum is read from version 12 on and parsed as Int32.
                        if (version >= 12)
                        {
                            intUpdateCurrentListMax = Convert.ToInt32(loadFile.ReadString());
                        }

                        // The text document name, path and date flag are read from version 18 on.
                        if (version >= 18)
                        {
                            saveFileNameTextDocument = loadFile.ReadString();
                            saveFilePathTextDocument = loadFile.ReadString();
                            saveFileDateTextDocument = Convert.ToBoolean(loadFile.ReadString());
                        }

                        // From version 19 the three city flags come from the file.
                        if (version >= 19)
                        {
                            customerSuggestCity = Convert.ToBoolean(loadFile.ReadString());
                            customerAddCitiesCapital = Convert.ToBoolean(loadFile.ReadString());
                            customerAddCities = Convert.ToBoolean(loadFile.ReadString());
                        }
                        else
                        {
                            // A file older than version 19 gets fixed defaults: city suggestion on
                            // and both add-city flags off.
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }

                        // From version 20 the country suggestion flag comes from the file.
                        if (version >= 20)
                        {
                            customerSuggestCountry = Convert.ToBoolean(loadFile.ReadString());
                        }
                        else
                        {
                            // A file older than version 20 turns country suggestion on by default.
                            customerSuggestCountry = true;
                        }

                        // Reset, if wrong
                        if (emailTimeOut < 1 || emailTimeOut > 9999) emailTimeOut = 1;
                        // Each of the three e-mail counters is reset to 1 when it is outside
                        // 1..9999, not clamped to the nearer bound. For example, 0 becomes 1 and
                        // 10000 also becomes 1.
                        if (emailWait < 1 || emailWait > 9999) emailWait = 1;
                        if (emailMax < 1 || emailMax > 9999) emailMax = 1;

                        file.Close();
                        // Puts back the caption saved at the start before reporting success.
                        Text = tempText;
                        return true;
                    }
                    catch (Exception error)
                    {
                        // Closing is wrapped in its own try because, when the FileStream
                        // constructor threw on the first attempt, file is still null. The
                        // exception from Close is swallowed so the handling below still runs.
                        try
                        {
                            file.Close();
                        }
                        catch
                        {
                        }
                        // A missing file is not retried: the method returns false at once, and the
                        // finally block still calls ProcessStop. Any other exception, including a
                        // parse error or reading past the end of a short file, leads to a wait
                        // before the next attempt.
                        if (error is FileNotFoundException)
                        {
                            return false;
                        }
                        else
                        {
                            // timeBetweenSaveLoad is cast to int because Thread.Sleep takes whole
                            // milliseconds.
                            System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                        }
                    }
                }
                finally
                {
                    // Runs when each attempt ends, whether that attempt returned a result or is
                    // about to retry.
                    ProcessStop();
                }
            }
            // Reached only after every attempt failed with an error other than a missing file.
            // When maxLoadAttempts is zero or less, the loop does not run and false is returned
            // directly.
            Text = tempText;
            return false;
        }

        /// <summary>
        /// Writes EEset_Simple.bin with the same version tag as the full file, followed by the
        /// culture name and the code page. FileMode.Create replaces any existing file. Returns true
        /// after the first successful write, or false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream file = null;
            for (int counter = 0; counter < maxSaveAttempts; counter += 1)
            {
                try
                {
                    // Move
                    file = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter saveFile = new BinaryWriter(file);
                    // The tag comes first, then the culture name, then the code page converted to
                    // a string, the same string-only encoding the full file uses.
                    saveFile.Write("Settings20");

                    // Culture
                    saveFile.Write(cultureName);
                    // Codepage
                    saveFile.Write(encodingCodePage.ToString());

                    file.Close();
                    // Success returns right away; the close above has already released the file.
                    return true;
                }
                catch
                {
                    // Absorbs a failure to close, for example when file is still null because the
                    // constructor threw.
                    try
                    {
                        file.Close();
                    }
                    catch
                    {
                    }
                    // Waits before the next attempt so a file held by something else has time to
                    // be released.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // After the loop, one more close is tried. At that point file holds the stream of the
            // last attempt, or null if no stream was ever opened, and the empty catch covers both
            // cases.
            try
            {
                file.Close();
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Writes the full settings to EEset.bin in the version-20 layout, replacing any existing
        /// file. It writes none of the blocks LoadSettings reads only for version 14 and older, so
        /// each write here matches a read on the version-20 path, in the same order. Returns true
        /// on the first complete write, or false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveSettings()
        {
            // Move
            // Version
            FileStream file = null;
            // Keeps the caption so the saving notice set during retries can be removed afterwards.
            string tempText = Text;
            for (int counter = 0; counter < maxSaveAttempts; counter += 1)
            {
                try
                {
                    file = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter saveFile = new BinaryWriter(file);
                    // LoadSettings takes the version from this tag starting at index 8, so
                    // "Settings20" yields 20. A new version needs a new tag here and a matching
                    // version check in LoadSettings at the same file position.
                    saveFile.Write("Settings20");

                    // Document sizes
                    saveFile.Write(documentSize.Length.ToString());
                    // The row count is written before floatPixelPerCm, the order LoadSettings
                    // reads them in, and the sizes themselves follow after both.
                    saveFile.Write(floatPixelPerCm.ToString());
                    for (int counter2 = 0; counter2 < documentSize.Length; counter2 += 1)
                    {
                        // These numbers are written with ToString in the current culture; LoadSettings
                        // reads them with either a decimal comma or a decimal point, so a change of
                        // culture between saving and loading reads them the same.
                        saveFile.Write(documentSize[counter2].X.ToString());
                        saveFile.Write(documentSize[counter2].Y.ToString());
                        saveFile.Write(documentSize[counter2].Name);
                    }

                    // Messages
                    saveFile.Write(boolMessageValidate.ToString());
                    saveFile.Write(boolMessageDelete.ToString());
                    saveFile.Write(boolMessageHelp.ToString());

                    // Searchresults
                    saveFile.Write(searchMaxResults.ToString());

                    // Auto Save Format
                    saveFile.Write(saveFileAuto.ToString());

                    // Save File Resolution: 1 pt = 1/72 inch
                    saveFile.Write(saveFileResolution.ToString());
                    saveFile.Write(saveFileBit.ToString());
                    // The format is already a string and is written as is.
                    saveFile.Write(saveFileFormat);
                    saveFile.Write(saveFileTransparent.ToString());

                    // Save File Name
                    saveFile.Write(saveFileNameBill);
                    saveFile.Write(saveFileNameBillRemind);
                    saveFile.Write(saveFileNameCreditBill);

                    // Save File Path
                    saveFile.Write(saveFilePathBill);
                    saveFile.Write(saveFilePathBillRemind);
                    saveFile.Write(saveFilePathCreditBill);

                    // Save File Name
                    saveFile.Write(saveFileNameDocumentCustomer);
                    saveFile.Write(saveFileNameDocumentAgreement);
                    saveFile.Write(saveFileNameDocumentCancel);

                    // Save File Path
                    saveFile.Write(saveFilePathDocumentCustomer);
                    saveFile.Write(saveFilePathDocumentAgreement);
                    saveFile.Write(saveFilePathDocumentCancel);

                    // Insert Date
                    saveFile.Write(saveFileBillPrintDate.ToString());
                    saveFile.Write(saveFileBillRemindPrintDate.ToString());
                    saveFile.Write(saveFileCreditBillPrintDate.ToString());
                    saveFile.Write(saveFileDocumentCustomerPrintDate.ToString());
                    saveFile.Write(saveFileDocumentAgreementPrintDate.ToString());
                    saveFile.Write(saveFileDocumentCancelPrintDate.ToString());

                    saveFile.Write(saveFileBillDocumentDate.ToString());
                    saveFile.Write(saveFileBillRemindDocumentDate.ToString());
                    saveFile.Write(saveFileCreditBillDocumentDate.ToString());
                    saveFile.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    saveFile.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    saveFile.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // Save file name and path
                    saveFile.Write(saveFileNameOffer);
                    saveFile.Write(saveFilePathOffer);

                    // Insert Date
                    saveFile.Write(saveFileOfferPrintDate.ToString());
                    saveFile.Write(saveFileOfferDocumentDate.ToString());

                    // Search on/off
                    saveFile.Write(boolOptimizePerformance.ToString());
                    saveFile.Write(boolAdvancedSearchAuto.ToString());
                    saveFile.Write(boolAdvancedSearchOpen.ToString());

                    // Mark new texts
                    saveFile.Write(boolUnmarkNewAuto.ToString());
                    saveFile.Write(boolUnmarkNewDays.ToString());
                    saveFile.Write(intUnmarkNewDays.ToString());

                    // Written unconditionally. LoadSettings reads it only for version 4 and later,
                    // which includes this file's version 20.
                    saveFile.Write(boolIncludeAllSubstrings.ToString());

                    // Max itemes shown
                    saveFile.Write(maxDropDown.ToString());

                    // Fill comboboxes
                    saveFile.Write(fillCustomerComboBoxes.ToString());

                    // Search history
                    saveFile.Write(customerSearchHistory.ToString());

                    // Insert Date
                    saveFile.Write(boolInsertDocumentAgreement.ToString());
                    saveFile.Write(boolInsertDocumentAgreementAsk.ToString());

                    saveFile.Write(boolInsertDocumentCancel.ToString());
                    saveFile.Write(boolInsertDocumentCancelAsk.ToString());

                    // PDF
                    saveFile.Write(pdfTitle);
                    saveFile.Write(pdfAuthor);
                    saveFile.Write(pdfSubject);
                    saveFile.Write(pdfKeywords);
                    saveFile.Write(pdfSecurityBill.ToString());
                    saveFile.Write(pdfSecurityBillRemind.ToString());
                    saveFile.Write(pdfSecurityCreditBill.ToString());
                    saveFile.Write(pdfSecurityDocumentAgreement.ToString());
                    saveFile.Write(pdfSecurityDocumentCustomer.ToString());
                    saveFile.Write(pdfSecurityDocumentCancel.ToString());
                    saveFile.Write(pdfUserPassword);
                    saveFile.Write(pdfOwnerPassword);
                    saveFile.Write(pdfEncrypted40Bit.ToString());
                    saveFile.Write(pdfPermitAccessibilityExtractContent.ToString());
                    saveFile.Write(pdfPermitAnnotations.ToString());
                    saveFile.Write(pdfPermitAssembleDocument.ToString());
                    saveFile.Write(pdfPermitExtractContent.ToString());
                    saveFile.Write(pdfPermitFormsFill.ToString());
                    saveFile.Write(pdfPermitFullQualityPrint.ToString());
                    saveFile.Write(pdfPermitModifyDocument.ToString());
                    saveFile.Write(pdfPermitPrint.ToString());

                    // SqlOrderResults
                    saveFile.Write(sqlOrderResults);

                    // E-post-inställningar
                    saveFile.Write(emailSmptServer);
                    // The port is stored as a string, while the timeout after it is written from
                    // its number.
                    saveFile.Write(emailPort);
                    saveFile.Write(emailTimeOut.ToString());
                    saveFile.Write(emailPickupDirectoryLocation);
                    saveFile.Write(emailSpecifiedPickupDirectory.ToString());
                    saveFile.Write(emailFileName);
                    saveFile.Write(emailWait.ToString());
                    saveFile.Write(emailMax.ToString());
                    saveFile.Write(emailPreventSleepMode.ToString());
                    // User name and password go through EnCryptString here, and LoadSettings
                    // passes them through DeCryptString for version 17 and later.
                    saveFile.Write(EnCryptString(emailUsername));
                    saveFile.Write(EnCryptString(emailPassword));
                    saveFile.Write(emailSsl.ToString());

                    // Culture
                    saveFile.Write(cultureName);

                    // Codepage
                    saveFile.Write(encodingCodePage.ToString());

                    // UpdateCurrentListMax
                    saveFile.Write(intUpdateCurrentListMax.ToString());

                    // Save File Name
                    saveFile.Write(saveFileNameTextDocument);

                    // Save File Path
                    saveFile.Write(saveFilePathTextDocument);

                    // Insert Date
                    saveFile.Write(saveFileDateTextDocument.ToString());

                    // Customer suggest city
                    saveFile.Write(customerSuggestCity.ToString());
                    // The three city flags are written together, matching the version 19 block of
                    // LoadSettings.
                    saveFile.Write(customerAddCitiesCapital.ToString());
                    saveFile.Write(customerAddCities.ToString());

                    // Customer suggest country
                    saveFile.Write(customerSuggestCountry.ToString());

                    file.Close();
                    // Restores the caption, removing any saving notice added by an earlier failed
                    // attempt.
                    Text = tempText;
                    return true;
                }
                catch
                {
                    // Absorbs a failure to close, for example when file is null because the
                    // constructor threw on the first attempt.
                    try
                    {
                        file.Close();
                    }
                    catch
                    {
                    }
                    // While attempts are failing, the caption shows the original text plus a
                    // saving notice. It is reset on success or after the last attempt.
                    Text = tempText + " (Sparar Inställningar...)";
                    // Waits timeBetweenSaveLoad milliseconds before reopening the file with
                    // FileMode.Create.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // A final close of the last stream, if any; the empty catch also covers a null file.
            try
            {
                file.Close();
            }
            catch
            {
            }
            // Restores the caption that the failing attempts changed, then reports failure.
            Text = tempText;
            return false;
        }
    }
}
