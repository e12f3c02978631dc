/*
 * Loads and saves the form's settings as a sequence of length-prefixed strings in binary files
 * under binDirectory. LoadSettings reads EEset.bin, takes a version number from the header string,
 * and reads only the sections that version contains, in the same fixed order the writer uses.
 * SaveSettings writes EEset.bin in the "Settings20" layout. SaveSimplifiedSettings writes a short
 * EEset_Simple.bin holding only the header, the culture name and the code page. All three work on
 * the same settings fields, try up to an attempt limit, and pause for timeBetweenSaveLoad after a
 * failed try, so any change to the field order in the writer must be matched in the reader.
 */
namespace Ekonomi {
    using System;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using System.IO;
    using System.Media;
    using System.Runtime.CompilerServices;
    using System.Threading;

    public partial class SettingsPdf : Form {
        /// <summary>
        /// Reads EEset.bin into the form's settings fields and returns true once a whole pass
        /// succeeds. It returns false at once if the file does not exist, or after maxLoadAttempts
        /// failed passes. Every value is stored as a string and converted on its own, so a parse
        /// error, a short file or a negative count throws and starts a new pass from the beginning
        /// of the file. Fields assigned before the failure keep their new values.
        /// </summary>
        private bool LoadSettings() {
            FileStream str;
            BinaryReader reader;
            string str2;
            short num;
            int num2;
            short num3;
            int num4;
            int num5;
            int num6;
            int num7;
            int num8;
            int num9;
            int num10;
            int num11;
            int num12;
            short num13;
            short num15;
            short num17;
            short num19;
            short num21;
            short num23;
            // The window title is kept here so it can be put back after a successful read or after
            // the last failed attempt.
            string text = base.Text;
            // This and ProcessStart run once before the retry loop, while the finally block below
            // calls ProcessStop after every attempt.
            this.localIpAddress = this.GetInformationIpAddress();
            this.ProcessStart();
            // str stays null if the first FileStream constructor throws, which is why the Close in
            // the catch has its own try.
            str = null;
            int attempt = 0;
            while (attempt < maxLoadAttempts) {
                try {
                    try {
                        // FileMode.Open fails with FileNotFoundException when the file is missing,
                        // and the catch below treats that case as final rather than retrying.
                        str = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                        reader = new BinaryReader(str);
                        // The first string is the version header, for example "Settings9" or
                        // "Settings20", and its digits decide which sections follow.
                        str2 = reader.ReadString();
                        num = 0;
                        // The version digits start at index 8. For "Settings9" (9 chars) that
                        // gives "9", so num is 9; for "Settings20" (10 chars) it gives "20", so
                        // num is 20. Any other length leaves num at 0, and the file is then read
                        // with every old section and none of the versioned ones. Non-digit
                        // characters make Convert.ToInt16 throw, which leads to a retry.
                        if (str2.Length == 9) {
                            num = Convert.ToInt16(str2.Substring(8, 1));
                        } else if (str2.Length == 10) {
                            num = Convert.ToInt16(str2.Substring(8, 2));
                        }
                        // Price groups exist only in files of version 14 or lower. There is no
                        // stored count: exactly five names are read. SaveSettings never writes
                        // this section.
                        if (num <= 14) {
                            try {
                                priceGroup = null;
                            } catch (Exception) {
                            }
                            priceGroup = new PriceGroup[5];
                            for (int num25 = 0; num25 < priceGroup.Length; num25++) {
                                priceGroup[num25] = new PriceGroup();
                                priceGroup[num25].Name = reader.ReadString();
                            }
                        }
                        // The document-size count comes first, then the pixels-per-centimetre
                        // value, then the size entries; SaveSettings writes them in that same
                        // order.
                        num3 = Convert.ToInt16(reader.ReadString());
                        // The comma is replaced before an invariant parse, so a value written
                        // under a culture with a decimal comma still reads correctly: "37,8"
                        // becomes "37.8", which parses to 37.8.
                        floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        try {
                            documentSize = null;
                        } catch (Exception) {
                        }
                        // The array is sized from the stored count. A count of zero gives an empty
                        // array and the loop reads nothing. A negative count makes the array
                        // creation throw, and the attempt is retried.
                        documentSize = new DocumentSize[num3];
                        for (int num26 = 0; num26 < documentSize.Length; num26++) {
                            documentSize[num26] = new DocumentSize();
                        }
                        num2 = 0;
                        while (num2 < num3) {
                            // The value is parsed as a single-precision float and then widened to
                            // double, so it keeps only float precision.
                            double x = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[num2].X = x;
                            double y = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[num2].Y = y;
                            documentSize[num2].Name = reader.ReadString();
                            // Each coordinate is checked against the bounds 1 and 99 through a
                            // variable holding documentSize[num2]. A value of 150 is set to 99,
                            // and a value of 0.5 is set to 1.
                            SettingsPdf.DocumentSize documentSize6 = documentSize[num2];
                            if (documentSize6.X > 99.0) {
                                documentSize6.X = 99;
                            }
                            SettingsPdf.DocumentSize documentSize8 = documentSize[num2];
                            if (documentSize8.X < 1.0) {
                                documentSize8.X = 1;
                            }
                            SettingsPdf.DocumentSize documentSize10 = documentSize[num2];
                            if (documentSize10.Y > 99.0) {
                                documentSize10.Y = 99;
                            }
                            SettingsPdf.DocumentSize documentSize12 = documentSize[num2];
                            if (documentSize12.Y < 1.0) {
                                documentSize12.Y = 1;
                            }
                            num2++;
                        }
                        // Terms, units, VAT rates, countries and titles appear only in version 14
                        // or lower. Each is stored as a count followed by that many records. The
                        // inner num <= 14 checks repeat a condition that is already true here.
                        if (num <= 14) {
                            num13 = Convert.ToInt16(reader.ReadString());
                            try {
                                term = null;
                            } catch (Exception) {
                            }
                            term = new Terms[num13];
                            for (int num27 = 0; num27 < term.Length; num27++) {
                                term[num27] = new Terms();
                            }
                            num4 = 0;
                            while (num4 < num13) {
                                // Each term takes two strings: a name and a day count parsed as
                                // Int16.
                                term[num4].Name = reader.ReadString();
                                term[num4].Days = Convert.ToInt16(reader.ReadString());
                                num4++;
                            }
                            if (num <= 14) {
                                num15 = Convert.ToInt16(reader.ReadString());
                                try {
                                    unit = null;
                                } catch (Exception) {
                                }
                                unit = new Units[num15];
                                for (int num28 = 0; num28 < unit.Length; num28++) {
                                    unit[num28] = new Units();
                                }
                                num5 = 0;
                                while (num5 < num15) {
                                    // Each unit takes two strings: a name and an abbreviation.
                                    unit[num5].Name = reader.ReadString();
                                    unit[num5].Abbreviation = reader.ReadString();
                                    num5++;
                                }
                            }
                        }
                        // Currencies are present only in version 13 or lower, stored as a count
                        // and then the records. Each record has 12 strings, plus RoundUp and
                        // RoundDown from version 10, plus Default from version 11. So a version-9
                        // record uses 12 strings, a version-10 record 14, and a version-11 record
                        // 15. Fields a version lacks keep whatever new Currencies gave them.
                        if (num <= 13) {
                            num17 = Convert.ToInt16(reader.ReadString());
                            try {
                                currency = null;
                            } catch (Exception) {
                            }
                            currency = new Currencies[num17];
                            for (int num29 = 0; num29 < currency.Length; num29++) {
                                currency[num29] = new Currencies();
                            }
                            num6 = 0;
                            while (num6 < num17) {
                                currency[num6].International = reader.ReadString();
                                currency[num6].Name = reader.ReadString();
                                currency[num6].Abbreviation = reader.ReadString();
                                currency[num6].Suffix = Convert.ToBoolean(reader.ReadString());
                                currency[num6].Decimals = Convert.ToInt16(reader.ReadString());
                                currency[num6].Round = Convert.ToDouble(reader.ReadString());
                                currency[num6].Divider = Convert.ToBoolean(reader.ReadString());
                                currency[num6].StringDivider = reader.ReadString();
                                currency[num6].UseInternational = Convert.ToBoolean(reader.ReadString());
                                currency[num6].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                                currency[num6].Ignore = Convert.ToDouble(reader.ReadString());
                                currency[num6].Redebit = Convert.ToDouble(reader.ReadString());
                                if (num >= 10) {
                                    currency[num6].RoundUp = Convert.ToBoolean(reader.ReadString());
                                    currency[num6].RoundDown = Convert.ToBoolean(reader.ReadString());
                                }
                                if (num >= 11) {
                                    currency[num6].Default = Convert.ToBoolean(reader.ReadString());
                                }
                                num6++;
                            }
                        }
                        if (num <= 14) {
                            num21 = Convert.ToInt16(reader.ReadString());
                            try {
                                vat = null;
                            } catch (Exception) {
                            }
                            // VAT entries are a name and a percentage. The percentage is parsed
                            // with the current culture.
                            vat = new Vats[num21];
                            for (int num30 = 0; num30 < vat.Length; num30++) {
                                vat[num30] = new Vats();
                            }
                            num7 = 0;
                            while (num7 < num21) {
                                vat[num7].Name = reader.ReadString();
                                vat[num7].Percentage = Convert.ToSingle(reader.ReadString());
                                num7++;
                            }
                            if (num <= 14) {
                                num23 = Convert.ToInt16(reader.ReadString());
                                try {
                                    country = null;
                                } catch (Exception) {
                                }
                                // Each country record is a name followed by a currency string.
                                country = new Countries[num23];
                                for (int num31 = 0; num31 < country.Length; num31++) {
                                    country[num31] = new Countries();
                                }
                                num8 = 0;
                                while (num8 < num23) {
                                    country[num8].Name = reader.ReadString();
                                    country[num8].Currency = reader.ReadString();
                                    num8++;
                                }
                                if (num <= 14) {
                                    num19 = Convert.ToInt16(reader.ReadString());
                                    try {
                                        title = null;
                                    } catch (Exception) {
                                    }
                                    // Titles are stored as a count followed by that many names.
                                    title = new Titles[num19];
                                    for (int num32 = 0; num32 < title.Length; num32++) {
                                        title[num32] = new Titles();
                                    }
                                    num9 = 0;
                                    while (num9 < num19) {
                                        title[num9].Name = reader.ReadString();
                                        num9++;
                                    }
                                }
                            }
                        }
                        // These four values are read in every version, directly after the document
                        // sizes or the old list sections.
                        boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                        boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                        boolMessageHelp = Convert.ToBoolean(reader.ReadString());
                        searchMaxResults = Convert.ToInt16(reader.ReadString());
                        // The numbering, OCR, reminder, fee and standard-discount block exists
                        // only in files of version 14 or lower. When a newer file is loaded, these
                        // fields keep the values they already had.
                        if (num <= 14) {
                            minimumOrderNumber = Convert.ToInt32(reader.ReadString());
                            separateOrderNumber = Convert.ToBoolean(reader.ReadString());
                            increamentOrderNumber = Convert.ToInt32(reader.ReadString());
                            minimumTicketNumber = Convert.ToInt32(reader.ReadString());
                            increamentTicketNumber = Convert.ToInt32(reader.ReadString());
                            minimumAgreementNumber = Convert.ToInt32(reader.ReadString());
                            increamentAgreementNumber = Convert.ToInt32(reader.ReadString());
                            minimumCustomerNumber = Convert.ToInt32(reader.ReadString());
                            increamentCustomerNumber = Convert.ToInt32(reader.ReadString());
                            generateCustomerNumber = Convert.ToBoolean(reader.ReadString());
                            minimumBillNumber = Convert.ToInt32(reader.ReadString());
                            increamentBillNumber = Convert.ToInt32(reader.ReadString());
                            minimumCreditBillNumber = Convert.ToInt32(reader.ReadString());
                            increamentCreditBillNumber = Convert.ToInt32(reader.ReadString());
                            minimumFeeNumber = Convert.ToInt32(reader.ReadString());
                            increamentFeeNumber = Convert.ToInt32(reader.ReadString());
                            ocrUse = Convert.ToBoolean(reader.ReadString());
                            ocrCustomerNumber = Convert.ToBoolean(reader.ReadString());
                            ocrBillNumber = Convert.ToBoolean(reader.ReadString());
                            ocrOrganisationNumber = Convert.ToBoolean(reader.ReadString());
                            ocrCustomerNumberOrder = Convert.ToInt16(reader.ReadString());
                            ocrBillNumberOrder = Convert.ToInt16(reader.ReadString());
                            ocrOrganisationNumberOrder = Convert.ToInt16(reader.ReadString());
                            maximumOcrNumber = Convert.ToInt16(reader.ReadString());
                            minimumOcrNumber = Convert.ToInt16(reader.ReadString());
                            fillOcrNumber = reader.ReadString();
                            maxBillRemind = Convert.ToInt16(reader.ReadString());
                            feeBillRemind = Convert.ToInt16(reader.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(reader.ReadString());
                            boolRebillRees = Convert.ToBoolean(reader.ReadString());
                            boolUpdateFeeDescription = Convert.ToBoolean(reader.ReadString());
                            strUpdateFeeDescription = reader.ReadString();
                            // The standard-discount count precedes one percentage per discount.
                            // Each percentage is parsed with the current culture.
                            num11 = Convert.ToInt16(reader.ReadString());
                            try {
                                standardDiscount = null;
                            } catch (Exception) {
                            }
                            standardDiscount = new StandardDiscounts[num11];
                            for (int num33 = 0; num33 < standardDiscount.Length; num33++) {
                                standardDiscount[num33] = new StandardDiscounts();
                            }
                            num10 = 0;
                            while (num10 < num11) {
                                standardDiscount[num10].Percent = Convert.ToSingle(reader.ReadString());
                                num10++;
                            }
                        }
                        // The image-export settings and the bill, reminder and credit-bill file
                        // names and paths are present in every version.
                        saveFileAuto = Convert.ToBoolean(reader.ReadString());
                        saveFileResolution = Convert.ToInt16(reader.ReadString());
                        saveFileBit = Convert.ToInt16(reader.ReadString());
                        saveFileFormat = reader.ReadString();
                        saveFileTransparent = Convert.ToBoolean(reader.ReadString());
                        saveFileNameBill = reader.ReadString();
                        saveFileNameBillRemind = reader.ReadString();
                        saveFileNameCreditBill = reader.ReadString();
                        saveFilePathBill = reader.ReadString();
                        saveFilePathBillRemind = reader.ReadString();
                        saveFilePathCreditBill = reader.ReadString();
                        // From version 2, names and paths follow for the customer, agreement and
                        // cancel documents.
                        if (num >= 2) {
                            saveFileNameDocumentCustomer = reader.ReadString();
                            saveFileNameDocumentAgreement = reader.ReadString();
                            saveFileNameDocumentCancel = reader.ReadString();
                            saveFilePathDocumentCustomer = reader.ReadString();
                            saveFilePathDocumentAgreement = reader.ReadString();
                            saveFilePathDocumentCancel = reader.ReadString();
                        }
                        // From version 3, a print-date flag and a document-date flag are read for
                        // each of the six document kinds, in that order.
                        if (num >= 3) {
                            saveFileBillPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileBillRemindPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileCreditBillPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileDocumentCustomerPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileDocumentAgreementPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileDocumentCancelPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileBillDocumentDate = Convert.ToBoolean(reader.ReadString());
                            saveFileBillRemindDocumentDate = Convert.ToBoolean(reader.ReadString());
                            saveFileCreditBillDocumentDate = Convert.ToBoolean(reader.ReadString());
                            saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(reader.ReadString());
                            saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(reader.ReadString());
                            saveFileDocumentCancelDocumentDate = Convert.ToBoolean(reader.ReadString());
                        }
                        // From version 13, offers have their own file name, path and date flags.
                        if (num >= 13) {
                            saveFileNameOffer = reader.ReadString();
                            saveFilePathOffer = reader.ReadString();
                            saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                        }
                        // These search and new-marker settings are read in every version.
                        boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());
                        boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
                        boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
                        boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
                        boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
                        intUnmarkNewDays = Convert.ToInt16(reader.ReadString());
                        // From version 4, a single flag sits between intUnmarkNewDays and
                        // maxDropDown.
                        if (num >= 4) {
                            boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                        }
                        // These three values are present in every version.
                        maxDropDown = Convert.ToInt16(reader.ReadString());
                        fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                        customerSearchHistory = Convert.ToInt16(reader.ReadString());
                        // These version-3 flags come after the search settings, because the file
                        // order follows the writer and not the version numbers.
                        if (num >= 3) {
                            boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                            boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                        }
                        // From version 4, the PDF metadata, the per-document security flags, the
                        // passwords, the 40-bit flag and the permission flags are read in this
                        // order.
                        if (num >= 4) {
                            pdfTitle = reader.ReadString();
                            pdfAuthor = reader.ReadString();
                            pdfSubject = reader.ReadString();
                            pdfKeywords = reader.ReadString();
                            pdfSecurityBill = Convert.ToBoolean(reader.ReadString());
                            pdfSecurityBillRemind = Convert.ToBoolean(reader.ReadString());
                            pdfSecurityCreditBill = Convert.ToBoolean(reader.ReadString());
                            pdfSecurityDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                            pdfSecurityDocumentCustomer = Convert.ToBoolean(reader.ReadString());
                            pdfSecurityDocumentCancel = Convert.ToBoolean(reader.ReadString());
                            pdfUserPassword = reader.ReadString();
                            pdfOwnerPassword = reader.ReadString();
                            pdfEncrypted40Bit = Convert.ToBoolean(reader.ReadString());
                            pdfPermitAccessibilityExtractContent = Convert.ToBoolean(reader.ReadString());
                            pdfPermitAnnotations = Convert.ToBoolean(reader.ReadString());
                            pdfPermitAssembleDocument = Convert.ToBoolean(reader.ReadString());
                            pdfPermitExtractContent = Convert.ToBoolean(reader.ReadString());
                            pdfPermitFormsFill = Convert.ToBoolean(reader.ReadString());
                            pdfPermitFullQualityPrint = Convert.ToBoolean(reader.ReadString());
                            pdfPermitModifyDocument = Convert.ToBoolean(reader.ReadString());
                            pdfPermitPrint = Convert.ToBoolean(reader.ReadString());
                        }
                        // From version 6, the sort direction is read. Anything other than "ASC",
                        // "DESC" or an empty string is replaced by an empty string. The comparison
                        // is case-sensitive, so "asc" also becomes empty.
                        if (num >= 6) {
                            str2 = reader.ReadString();
                            this.sqlOrderResults = str2;
                            if (str2 != "ASC" && this.sqlOrderResults != "DESC" && this.sqlOrderResults != "") {
                                this.sqlOrderResults = "";
                            }
                        }
                        // From version 7, the mail server settings are read.
                        if (num >= 7) {
                            this.emailSmptServer = reader.ReadString();
                            this.emailPort = reader.ReadString();
                            this.emailTimeOut = Convert.ToInt16(reader.ReadString());
                            this.emailPickupDirectoryLocation = reader.ReadString();
                            this.emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                            this.emailFileName = reader.ReadString();
                        }
                        // From version 9, the mail wait and maximum values are read. Older files
                        // leave the current values, which are range-checked below.
                        if (num >= 9) {
                            this.emailWait = Convert.ToInt16(reader.ReadString());
                            this.emailMax = Convert.ToInt16(reader.ReadString());
                        }
                        // From version 16, the sleep-prevention flag is read.
                        if (num >= 16) {
                            this.emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                        }
                        // From version 17, the mail credentials are read through DeCryptString,
                        // which undoes the EnCryptString applied by SaveSettings.
                        if (num >= 17) {
                            this.emailUsername = this.DeCryptString(reader.ReadString());
                            this.emailPassword = this.DeCryptString(reader.ReadString());
                            this.emailSsl = Convert.ToBoolean(reader.ReadString());
                        }
                        // The version-8 culture and code page come after the version 16 and 17
                        // mail fields, because the file order is fixed by the writer.
                        if (num >= 8) {
                            this.cultureName = reader.ReadString();
                            this.encodingCodePage = Convert.ToInt32(reader.ReadString());
                        }
                        // From version 12, the current-list maximum is read.
                        if (num >= 12) {
                            this.intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                        }
                        // From version 18, the text-document file name, path and date flag are
                        // read.
                        if (num >= 18) {
                            this.saveFileNameTextDocument = reader.ReadString();
                            this.saveFilePathTextDocument = reader.ReadString();
                            this.saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                        }
                        // From version 19, the three city flags are read. Older files get fixed
                        // defaults: suggest cities on, both add-city options off.
                        if (num >= 19) {
                            this.customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                            this.customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                            this.customerAddCities = Convert.ToBoolean(reader.ReadString());
                        } else {
                            this.customerSuggestCity = true;
                            this.customerAddCitiesCapital = false;
                            this.customerAddCities = false;
                        }
                        // From version 20, the country suggestion flag is read. Older files
                        // default it to true.
                        if (num >= 20) {
                            this.customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                        } else {
                            this.customerSuggestCountry = true;
                        }
                        // The mail timeout, wait and maximum are held to the range 1 to 9999. An
                        // out-of-range value becomes 1: 0 becomes 1, 10000 becomes 1, and 30 stays
                        // 30. For files too old to contain these fields, the values already in
                        // memory are checked instead.
                        num13 = this.emailTimeOut;
                        if (num13 < 1 || num13 > 9999) {
                            this.emailTimeOut = 1;
                        }
                        num12 = this.emailWait;
                        if (num12 < 1 || num12 > 9999) {
                            this.emailWait = 1;
                        }
                        // The version variable num is reused here. This is only possible because
                        // no version check comes after this point.
                        num = this.emailMax;
                        if (num < 1 || num > 9999) {
                            this.emailMax = 1;
                        }
                        // On success the stream is closed and the title saved at the start is
                        // restored.
                        str.Close();
                        base.Text = text;
                        return true;
                    } catch (Exception exception) {
                        try {
                            str.Close();
                        } catch (Exception) {
                        }
                        // A missing file ends loading at once, with false and no pause.
                        // ProcessStop still runs in the finally block.
                        if (exception is FileNotFoundException) {
                            return false;
                        }
                        // Any other failure waits timeBetweenSaveLoad milliseconds, and the next
                        // pass reads the file again from its header.
                        Thread.Sleep((int) timeBetweenSaveLoad);
                    }
                } finally {
                    // This runs after every attempt, including the ones that return.
                    this.ProcessStop();
                }
                attempt++;
            }
            base.Text = text;
            // Reached only when every attempt threw something other than FileNotFoundException.
            return false;
        }

        /// <summary>
        /// Writes the same header as the main file, followed by the culture name and the code page
        /// as a string, to EEset_Simple.bin, and returns true on the first attempt that succeeds.
        /// FileMode.Create makes a new file or truncates an existing one. A null cultureName makes
        /// Write throw, which uses up an attempt.
        /// </summary>
        private bool SaveSimplifiedSettings() {
            FileStream str = null;
            int num = 0;
            while (num < maxSaveAttempts) {
                try {
                    str = new FileStream(binDirectory + @"EEset_Simple.bin", FileMode.Create);
                    var writer = new BinaryWriter(str);
                    // The 10-character header puts the version digits at index 8, matching what
                    // LoadSettings parses from EEset.bin.
                    writer.Write("Settings20");
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());
                    str.Close();
                    return true;
                } catch (Exception) {
                    // Closing is wrapped because str is null if the FileStream constructor failed
                    // on the first attempt.
                    try {
                        str.Close();
                    } catch (Exception) {
                    }
                    // The pause gives the next attempt a chance after a transient failure, such as
                    // the file being held open.
                    Thread.Sleep((int) timeBetweenSaveLoad);
                }
                num++;
            }
            // After the last failed attempt the stream is closed once more. Any error from a null
            // or already closed stream is ignored.
            try {
                str.Close();
            } catch (Exception) {
            }

            return false;
        }

        /// <summary>
        /// Writes every current setting to EEset.bin in the version-20 layout and returns true on
        /// success, or false after maxSaveAttempts failures. The sections LoadSettings reads only
        /// for version 14 or lower (price groups, terms, units, currencies, VAT, countries, titles,
        /// numbering, OCR and discounts) are not written. A version-20 load skips them, so those
        /// fields are never restored from this file.
        /// </summary>
        private bool SaveSettings() {
            BinaryWriter writer;
            FileStream str;
            int num;           
            var text = base.Text;
            str = null;
            num = 0;
            while (num < maxSaveAttempts) {
                try { 
                    // FileMode.Create truncates an existing file, so a failure partway leaves a
                    // partial file. The next attempt rewrites it from the start.
                    str = new FileStream(this.binDirectory + "EEset.bin", FileMode.Create);
                    writer = new BinaryWriter(str);
                    // The header must stay ten characters, with the version at index 8, for the
                    // reader's version parse. Raising it needs matching version checks in
                    // LoadSettings.
                    writer.Write("Settings20");
                    // The count goes first and then the pixels-per-centimetre value, because
                    // LoadSettings reads the count before the pixel value.
                    writer.Write(this.documentSize.Length.ToString());
                    // ToString uses the current culture, which may produce a decimal comma. The
                    // reader replaces the comma before its invariant parse.
                    writer.Write(this.floatPixelPerCm.ToString());
                    for (int i = 0; i < documentSize.Length; i++) {
                        writer.Write(documentSize[i].X.ToString());
                        writer.Write(documentSize[i].Y.ToString());
                        writer.Write(documentSize[i].Name);
                    }
                    // From here on, each Write must match the version-20 read order in
                    // LoadSettings exactly. One missing or extra string shifts every value after
                    // it and will usually fail a later Convert call.
                    writer.Write(boolMessageValidate.ToString());
                    writer.Write(boolMessageDelete.ToString());
                    writer.Write(boolMessageHelp.ToString());
                    writer.Write(searchMaxResults.ToString());
                    writer.Write(saveFileAuto.ToString());
                    writer.Write(saveFileResolution.ToString());
                    writer.Write(saveFileBit.ToString());
                    // String fields are written as they are. A null value makes BinaryWriter.Write
                    // throw, and the attempt is retried.
                    writer.Write(saveFileFormat);
                    writer.Write(saveFileTransparent.ToString());
                    writer.Write(saveFileNameBill);
                    writer.Write(saveFileNameBillRemind);
                    writer.Write(saveFileNameCreditBill);
                    writer.Write(saveFilePathBill);
                    writer.Write(saveFilePathBillRemind);
                    writer.Write(saveFilePathCreditBill);
                    writer.Write(saveFileNameDocumentCustomer);
                    writer.Write(saveFileNameDocumentAgreement);
                    writer.Write(saveFileNameDocumentCancel);
                    writer.Write(saveFilePathDocumentCustomer);
                    writer.Write(saveFilePathDocumentAgreement);
                    writer.Write(saveFilePathDocumentCancel);
                    // These are six print-date flags followed by six document-date flags, in the
                    // same document order the reader uses.
                    writer.Write(saveFileBillPrintDate.ToString());
                    writer.Write(saveFileBillRemindPrintDate.ToString());
                    writer.Write(saveFileCreditBillPrintDate.ToString());
                    writer.Write(saveFileDocumentCustomerPrintDate.ToString());
                    writer.Write(saveFileDocumentAgreementPrintDate.ToString());
                    writer.Write(saveFileDocumentCancelPrintDate.ToString());
                    writer.Write(saveFileBillDocumentDate.ToString());
                    writer.Write(saveFileBillRemindDocumentDate.ToString());
                    writer.Write(saveFileCreditBillDocumentDate.ToString());
                    writer.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    writer.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    writer.Write(saveFileDocumentCancelDocumentDate.ToString());
                    writer.Write(saveFileNameOffer);
                    writer.Write(saveFilePathOffer);
                    writer.Write(saveFileOfferPrintDate.ToString());
                    writer.Write(saveFileOfferDocumentDate.ToString());
                    writer.Write(boolOptimizePerformance.ToString());
                    writer.Write(boolAdvancedSearchAuto.ToString());
                    writer.Write(boolAdvancedSearchOpen.ToString());
                    writer.Write(boolUnmarkNewAuto.ToString());
                    writer.Write(boolUnmarkNewDays.ToString());
                    writer.Write(intUnmarkNewDays.ToString());
                    // This single version-4 flag sits between intUnmarkNewDays and maxDropDown, as
                    // the reader expects.
                    writer.Write(boolIncludeAllSubstrings.ToString());
                    writer.Write(maxDropDown.ToString());
                    writer.Write(fillCustomerComboBoxes.ToString());
                    writer.Write(customerSearchHistory.ToString());
                    writer.Write(boolInsertDocumentAgreement.ToString());
                    writer.Write(boolInsertDocumentAgreementAsk.ToString());
                    writer.Write(boolInsertDocumentCancel.ToString());
                    writer.Write(boolInsertDocumentCancelAsk.ToString());
                    // The PDF metadata, per-document security flags, passwords, encryption flag
                    // and permission flags must keep this order for the version-4 read block.
                    writer.Write(pdfTitle);
                    writer.Write(pdfAuthor);
                    writer.Write(pdfSubject);
                    writer.Write(pdfKeywords);
                    writer.Write(pdfSecurityBill.ToString());
                    writer.Write(pdfSecurityBillRemind.ToString());
                    writer.Write(pdfSecurityCreditBill.ToString());
                    writer.Write(pdfSecurityDocumentAgreement.ToString());
                    writer.Write(pdfSecurityDocumentCustomer.ToString());
                    writer.Write(pdfSecurityDocumentCancel.ToString());
                    writer.Write(pdfUserPassword);
                    writer.Write(pdfOwnerPassword);
                    writer.Write(pdfEncrypted40Bit.ToString());
                    writer.Write(pdfPermitAccessibilityExtractContent.ToString());
                    writer.Write(pdfPermitAnnotations.ToString());
                    writer.Write(pdfPermitAssembleDocument.ToString());
                    writer.Write(pdfPermitExtractContent.ToString());
                    writer.Write(pdfPermitFormsFill.ToString());
                    writer.Write(pdfPermitFullQualityPrint.ToString());
                    writer.Write(pdfPermitModifyDocument.ToString());
                    writer.Write(pdfPermitPrint.ToString());
                    // The sort direction is written as it is. The reader turns anything other than
                    // "ASC", "DESC" or empty into empty.
                    writer.Write(this.sqlOrderResults);
                    writer.Write(this.emailSmptServer);
                    writer.Write(this.emailPort);
                    writer.Write(this.emailTimeOut.ToString());
                    writer.Write(this.emailPickupDirectoryLocation);
                    writer.Write(this.emailSpecifiedPickupDirectory.ToString());
                    writer.Write(this.emailFileName);
                    // Wait and maximum follow the file name, matching the reader's version-9
                    // block, which comes after its version-7 block.
                    writer.Write(this.emailWait.ToString());
                    writer.Write(this.emailMax.ToString());
                    writer.Write(this.emailPreventSleepMode.ToString());
                    // The credentials pass through EnCryptString so that the DeCryptString calls
                    // in LoadSettings can reverse them.
                    writer.Write(this.EnCryptString(this.emailUsername));
                    writer.Write(this.EnCryptString(this.emailPassword));
                    writer.Write(this.emailSsl.ToString());
                    // The culture and code page follow the mail fields here, as in the reader,
                    // even though they belong to an older version.
                    writer.Write(this.cultureName);
                    writer.Write(this.encodingCodePage.ToString());
                    writer.Write(this.intUpdateCurrentListMax.ToString());
                    writer.Write(this.saveFileNameTextDocument);
                    writer.Write(this.saveFilePathTextDocument);
                    writer.Write(this.saveFileDateTextDocument.ToString());
                    // The three city flags and then the country flag close the file, matching the
                    // version-19 and version-20 reads.
                    writer.Write(this.customerSuggestCity.ToString());
                    writer.Write(this.customerAddCitiesCapital.ToString());
                    writer.Write(this.customerAddCities.ToString());
                    writer.Write(this.customerSuggestCountry.ToString());
                    // The title is restored after a successful write, undoing any retry suffix set
                    // by an earlier attempt.
                    str.Close();
                    base.Text = text;
                    return true;
                } catch (Exception) {
                    try {
                        str.Close();
                    } catch (Exception) {
                    }
                    // A suffix is added to the title while retrying, so the user sees that a save
                    // is in progress during the pauses.
                    base.Text = text + " (Sparar Inställningar...)";
                    Thread.Sleep((int) timeBetweenSaveLoad);
                }

                num++;
            }
            // After the last failed attempt the stream is closed once more, ignoring errors from a
            // null or already closed stream.
            try {
                str.Close();
            } catch (Exception) {
            }
            // The title is put back as it was on entry before reporting failure.
            base.Text = text;
            return false;
        }
    }
}
