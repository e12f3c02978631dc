/*
 * Saves the maintenance form's settings as a sequence of length-prefixed strings in binary files
 * under binDirectory, and reads them back into the form's fields. SaveSettings writes the full
 * layout tagged as format 20. SaveSimplifiedSettings writes a second file holding only the tag,
 * the culture name and the encoding code page. LoadSettings reads the full file and uses the
 * number at the end of the tag to decide which blocks are present. Reader and writer must keep the
 * same field order, so a field added on one side needs a matching entry, at the same position and
 * behind a version check, on the other. Each method retries after an I/O or parse error, sleeping
 * timeBetweenSaveLoad milliseconds between attempts.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class DatabaseMaintenance : Form {
        #region Methods
        #region Settings
        /// <summary>
        /// Returns true once the whole file has been read and the range checks applied. It returns
        /// false at once when the file does not exist, and false after maxLoadAttempts failed
        /// attempts for any other error. An error midway aborts the attempt: fields assigned before
        /// the failure keep their new values, later ones keep their old values, and the next
        /// attempt reads again from the top.
        /// </summary>
        private bool LoadSettings() {
            // This is fetched before the file is opened, so it is set even when loading fails.
            localIpAddress = GetInformationIpAddress();

            // The caption is saved here and put back on success and after the last failed attempt.
            string oldText = this.Text;
            // ProcessStart runs once before the loop, while the finally block calls ProcessStop
            // after every attempt, including attempts that return.
            ProcessStart();
            FileStream file = null;
            // Each pass opens the file afresh. An attempt ends by returning or, for any error
            // other than a missing file, by sleeping and looping.
            for (int i = 0; i < maxLoadAttempts; ++i) {
                try {
                    try {
                        // With FileMode.Open a missing file raises FileNotFoundException, which is
                        // treated as a final answer and not retried.
                        file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
                        BinaryReader reader = new BinaryReader(file);

                        // The first string is the format tag that SaveSettings writes as
                        // "Settings20"; its characters from index 8 onward are the version number.
                        string stringVersion = reader.ReadString();
                        Int16 version = 0;
                        // A 9-character tag carries a one-digit version and a 10-character tag a
                        // two-digit one. "Settings20" has 10 characters, so Substring(8, 2) yields
                        // "20" and version becomes 20. A tag of any other length leaves version at
                        // 0, so every "<= 14" block below is read and every ">=" block is skipped.
                        if (stringVersion.Length == 9) {
                            version = Convert.ToInt16(stringVersion.Substring(8, 1));
                        } else if (stringVersion.Length == 10) {
                            version = Convert.ToInt16(stringVersion.Substring(8, 2));
                        }

                        // Formats up to 14 begin with price group names. Later formats, including
                        // the one SaveSettings writes, have no such block, so the array keeps
                        // whatever it already held.
                        if (version <= 14) {
                            // restore pricegroup
                            try { priceGroup = null; }
                            catch { }
                            // The length 5 is fixed by the format; the file stores no count for
                            // this block.
                            priceGroup = new PriceGroup[5];
                            for (int j = 0; j < priceGroup.Length; ++j) {
                                priceGroup[j] = new PriceGroup();
                                priceGroup[j].Name = reader.ReadString();
                            }
                        }

                        // restore document
                        Int16 max = Convert.ToInt16(reader.ReadString());
                        // Every number is stored as text written by ToString and parsed back with
                        // Convert; the pixel density and the sizes take either a decimal comma or a
                        // decimal point, whichever culture wrote them.
                        floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        try { documentSize = null; }
                        catch { }
                        // The count comes from the string read just above. A count of 0 gives an
                        // empty array and reads no entries; a negative count makes the allocation
                        // throw, which counts as a failed attempt.
                        documentSize = new DocumentSize[max];
                        for (int j = 0; j < documentSize.Length; ++j) documentSize[j] = new DocumentSize();
                        for (int j = 0; j < max; ++j) {
                            // Each size is parsed as a float and widened to double. Width, height
                            // and name are read in the order SaveSettings writes them.
                            double width = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[j].X = width;
                            double height = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                            documentSize[j].Y = height;
                            documentSize[j].Name = reader.ReadString();
                            // Width and height are clamped to the range 1.0 to 99.0 after reading:
                            // a stored width of 120.5 becomes 99.0 and a height of 0.4 becomes
                            // 1.0.
                            if (documentSize[j].X > 99.0) documentSize[j].X = 99.0;
                            if (documentSize[j].X < 1.0) documentSize[j].X = 1.0;
                            if (documentSize[j].Y > 99.0) documentSize[j].Y = 99.0;
                            if (documentSize[j].Y < 1.0) documentSize[j].Y = 1.0;
                        }

                        // Terms and units exist only in formats up to 14. Each block is a count
                        // followed by that many records.
                        if (version <= 14) {
                            // restore term
                            max = Convert.ToInt16(reader.ReadString());
                            try { term = null; }
                            catch { }
                            term = new Terms[max];
                            for (int j = 0; j < term.Length; ++j) term[j] = new Terms();
                            for (int j = 0; j < max; ++j) {
                                term[j].Name = reader.ReadString();
                                // Days are parsed to Int16, so a stored value outside that range
                                // throws and ends the attempt.
                                term[j].Days = Convert.ToInt16(reader.ReadString());
                            }

                            // restore unit
                            if (version <= 14) {
                                max = Convert.ToInt16(reader.ReadString());
                                try { unit = null; }
                                catch { }
                                unit = new Units[max];
                                for (int j = 0; j < unit.Length; ++j) unit[j] = new Units();
                                for (int j = 0; j < max; ++j) {
                                    unit[j].Name = reader.ReadString();
                                    unit[j].Abbreviation = reader.ReadString();
                                }
                            }
                        }

                        // restore currency
                        if (version <= 13) {
                            // Currencies are present only up to format 13, one version narrower
                            // than the surrounding blocks. Each record starts with a fixed run of
                            // twelve strings.
                            max = Convert.ToInt16(reader.ReadString());
                            try { currency = null; }
                            catch { }
                            currency = new Currencies[max];
                            for (int j = 0; j < currency.Length; ++j) currency[j] = new Currencies();
                            for (int j = 0; j < max; ++j) {
                                currency[j].International = reader.ReadString();
                                currency[j].Name = reader.ReadString();
                                currency[j].Abbreviation = reader.ReadString();
                                currency[j].Suffix = Convert.ToBoolean(reader.ReadString());
                                currency[j].Decimals = Convert.ToInt16(reader.ReadString());
                                currency[j].Round = Convert.ToDouble(reader.ReadString());
                                currency[j].Divider = Convert.ToBoolean(reader.ReadString());
                                currency[j].StringDivider = reader.ReadString();
                                currency[j].UseInternational = Convert.ToBoolean(reader.ReadString());
                                currency[j].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
                                currency[j].Ignore = Convert.ToDouble(reader.ReadString());
                                currency[j].Redebit = Convert.ToDouble(reader.ReadString());
                                // RoundUp and RoundDown came with format 10 and Default with 11. A
                                // format-10 record therefore has fourteen strings and a record
                                // from formats 11 to 13 has fifteen. For older formats these
                                // fields keep the values a new Currencies object starts with.
                                if (version >= 10) {
                                    currency[j].RoundUp = Convert.ToBoolean(reader.ReadString());
                                    currency[j].RoundDown = Convert.ToBoolean(reader.ReadString());
                                }
                                if (version >= 11) {
                                    currency[j].Default = Convert.ToBoolean(reader.ReadString());
                                }
                            }
                        }

                        // VAT rates, countries and titles form one nested run, read in this order
                        // and only for formats up to 14. Each is a count followed by its records.
                        if (version <= 14) {
                            // restore vat
                            max = Convert.ToInt16(reader.ReadString());
                            try { vat = null; }
                            catch { }
                            vat = new Vats[max];
                            for (int j = 0; j < vat.Length; ++j) vat[j] = new Vats();
                            for (int j = 0; j < max; ++j) {
                                vat[j].Name = reader.ReadString();
                                // The percentage is parsed with the current culture. The
                                // comma-or-point handling applies only to the pixel density and
                                // the document sizes.
                                vat[j].Percentage = Convert.ToSingle(reader.ReadString());
                            }

                            if (version <= 14) {
                                // restore country
                                max = Convert.ToInt16(reader.ReadString());
                                try { country = null; }
                                catch { }
                                country = new Countries[max];
                                for (int j = 0; j < country.Length; ++j) country[j] = new Countries();
                                for (int j = 0; j < max; ++j) {
                                    country[j].Name = reader.ReadString();
                                    country[j].Currency = reader.ReadString();
                                }
                                if (version <= 14) {
                                    // title
                                    max = Convert.ToInt16(reader.ReadString());
                                    try { title = null; }
                                    catch { }
                                    title = new Titles[max];
                                    for (int j = 0; j < title.Length; ++j) {
                                        title[j] = new Titles();
                                    }
                                    for (int j = 0; j < max; ++j) {
                                        title[j].Name = reader.ReadString();
                                    }
                                }
                            }
                        }

                        // restore several preferences
                        boolMessageValidate = Convert.ToBoolean(reader.ReadString());
                        boolMessageDelete = Convert.ToBoolean(reader.ReadString());
                        boolMessageHelp = Convert.ToBoolean(reader.ReadString());
                        searchMaxResults = Convert.ToInt16(reader.ReadString());

                        // The numbering, OCR, reminder and standard discount settings exist only
                        // up to format 14. SaveSettings does not write them, so newer files go
                        // straight from searchMaxResults to the file-saving options.
                        if (version <= 14) {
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
                            // Unlike its neighbours, fillOcrNumber is kept as the raw string.
                            fillOcrNumber = reader.ReadString();

                            maxBillRemind = Convert.ToInt16(reader.ReadString());
                            feeBillRemind = Convert.ToInt16(reader.ReadString());
                            maxOneBillRemind = Convert.ToBoolean(reader.ReadString());
                            boolRebillRees = Convert.ToBoolean(reader.ReadString());
                            boolUpdateFeeDescription = Convert.ToBoolean(reader.ReadString());
                            strUpdateFeeDescription = reader.ReadString();

                            // restore standarddiscounts
                            max = Convert.ToInt16(reader.ReadString());
                            try { standardDiscount = null; }
                            catch { }
                            // The same count-then-records pattern applies here: a count of 3 reads
                            // three percentages.
                            standardDiscount = new StandardDiscounts[max];
                            for (int j = 0; j < standardDiscount.Length; ++j) standardDiscount[j] = new StandardDiscounts();
                            for (int j = 0; j < max; ++j) {
                                standardDiscount[j].Percent = Convert.ToSingle(reader.ReadString());
                            }
                        }


                        // restore filenames bill
                        saveFileAuto = Convert.ToBoolean(reader.ReadString());
                        // From here on the blocks appear in every format. Newer fields sit behind
                        // version checks that follow the write order in SaveSettings.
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

                        // Format 2 added names and paths for the customer, agreement and cancel
                        // documents; older files leave these fields unchanged.
                        if (version >= 2) {
                            saveFileNameDocumentCustomer = reader.ReadString();
                            saveFileNameDocumentAgreement = reader.ReadString();
                            saveFileNameDocumentCancel = reader.ReadString();
                            saveFilePathDocumentCustomer = reader.ReadString();
                            saveFilePathDocumentAgreement = reader.ReadString();
                            saveFilePathDocumentCancel = reader.ReadString();
                        }

                        // Format 3 added twelve flags: a print-date flag and a document-date flag
                        // for each of the three bill kinds and the three document kinds.
                        if (version >= 3) {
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

                        // The offer's file name, path and two date flags exist from format 13
                        // onward.
                        if (version >= 13) {
                            saveFileNameOffer = reader.ReadString();
                            saveFilePathOffer = reader.ReadString();
                            saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
                            saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
                        }

                        // restore miscellaneous
                        boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());
                        boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
                        boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
                        boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
                        boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
                        intUnmarkNewDays = Convert.ToInt16(reader.ReadString());

                        // In the stream this flag sits between intUnmarkNewDays and maxDropDown,
                        // so its version check must stay at exactly this position.
                        if (version >= 4) {
                            boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
                        }
                        maxDropDown = Convert.ToInt16(reader.ReadString());
                        fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
                        customerSearchHistory = Convert.ToInt16(reader.ReadString());

                        // These format-3 flags come after customerSearchHistory rather than next
                        // to the date flags above, because that is where SaveSettings writes them.
                        if (version >= 3) {
                            boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
                            boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
                            boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
                            boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
                        }


                        // restore security
                        if (version >= 4) {
                            // The PDF metadata, security flags and both PDF passwords are stored
                            // as plain strings. Only the email credentials further down go through
                            // a transform.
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

                        if (version >= 6) {
                            string tempString = reader.ReadString();
                            sqlOrderResults = tempString;
                            // Only "ASC", "DESC" or the empty string is kept. Any other text,
                            // including "asc" because the comparison is case-sensitive, is
                            // replaced with the empty string. Both variables hold the same string
                            // at this point.
                            if (!(tempString == "ASC" || sqlOrderResults == "DESC" || sqlOrderResults == "")) {
                                sqlOrderResults = "";
                            }
                        }

                        // restore email settings
                        if (version >= 7) {
                            // Format 7 added the mail server, port, timeout, pickup directory and
                            // file name.
                            emailSmptServer = reader.ReadString();
                            emailPort = reader.ReadString();
                            emailTimeOut = Convert.ToInt16(reader.ReadString());
                            emailPickupDirectoryLocation = reader.ReadString();
                            emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
                            emailFileName = reader.ReadString();
                        }

                        if (version >= 9) {
                            // Format 9 added the wait and maximum values that are range-checked at
                            // the end of the method.
                            emailWait = Convert.ToInt16(reader.ReadString());
                            emailMax = Convert.ToInt16(reader.ReadString());
                        }

                        if (version >= 16) {
                            emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
                        }

                        if (version >= 17) {
                            // Username and password are stored as the strings EnCryptString
                            // produces in SaveSettings and are passed back through DeCryptString
                            // here.
                            emailUsername = DeCryptString(reader.ReadString());
                            emailPassword = DeCryptString(reader.ReadString());
                            emailSsl = Convert.ToBoolean(reader.ReadString());
                        }

                        if (version >= 8) {
                            // Culture name and code page belong to format 8 but come after the
                            // format 16 and 17 fields, because the stream follows the write order
                            // rather than the version numbers.
                            cultureName = reader.ReadString();
                            encodingCodePage = Convert.ToInt32(reader.ReadString());
                        }

                        // restore max results in current list
                        if (version >= 12) {
                            // Parsed as Int32, unlike most neighbouring counts, which are Int16.
                            intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
                        }

                        if (version >= 18) {
                            saveFileNameTextDocument = reader.ReadString();
                            saveFilePathTextDocument = reader.ReadString();
                            saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
                        }

                        if (version >= 19) {
                            customerSuggestCity = Convert.ToBoolean(reader.ReadString());
                            customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
                            customerAddCities = Convert.ToBoolean(reader.ReadString());
                        } else {
                            // Files older than format 19 have no city options, so fixed defaults
                            // are assigned instead of keeping the previous values.
                            customerSuggestCity = true;
                            customerAddCitiesCapital = false;
                            customerAddCities = false;
                        }
                        if (version >= 20) {
                            customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
                        } else {
                            // Likewise, files older than format 20 get true for the country
                            // suggestion.
                            customerSuggestCountry = true;
                        }


                        // Konfirmera att värdena är rimliga
                        short tempShort = emailTimeOut;
                        // Each email timing value outside 1 to 9999 is reset to 1: a stored
                        // timeout of 0 or 12000 becomes 1, while 30 stays 30. For formats that
                        // lack these fields, the values already held are checked the same way.
                        if (tempShort < 1 || tempShort > 9999) emailTimeOut = 1;
                        tempShort = emailWait;
                        if (tempShort < 1 || tempShort > 9999) emailWait = 1;
                        tempShort = emailMax;
                        if (tempShort < 1 || tempShort > 9999) emailMax = 1;

                        // Reaching this point means every read for this version succeeded, so the
                        // stream is closed and the caption restored before reporting success.
                        file.Close();
                        this.Text = oldText;
                        return true;
                    } catch (FileNotFoundException) {
                        // A missing file is not retried: the method returns false straight away,
                        // and the finally block still calls ProcessStop. On this path file can
                        // still be null, and the empty catch absorbs that.
                        try { file.Close(); }
                        catch { }
                        return false;
                    } catch (Exception) {
                        try { file.Close(); }
                        catch { }
                        // Any other error waits and then tries again from the start. This covers a
                        // FormatException from a malformed value and an end-of-stream error from a
                        // truncated file. A file that fails every time uses up all attempts.
                        System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                    }
                } finally {
                    ProcessStop();
                }
            }
            // This is reached only after maxLoadAttempts failures other than a missing file. A
            // maxLoadAttempts of 0 also ends here, without opening the file.
            this.Text = oldText;
            return false;
        }

        /// <summary>
        /// Writes the "Settings20" tag, then cultureName and the code page as text, to a separate
        /// file, replacing any earlier one. It makes up to maxSaveAttempts attempts, pausing after
        /// each failure, and returns whether one attempt completed.
        /// </summary>
        private bool SaveSimplifiedSettings() {
            bool isSaved = false;
            FileStream file = null;
            for (int i = 0; i < maxSaveAttempts; ++i) {
                try {
                    file = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(file);

                    writer.Write("Settings20");

                    // A null cultureName makes BinaryWriter.Write throw, which is handled like any
                    // other failed attempt.
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());

                    file.Close();
                    isSaved = true;
                    // The loop exits as soon as the file has been closed, so isSaved is true only
                    // when every write succeeded.
                    break;
                } catch (Exception) {
                    try { file.Close(); }
                    catch { }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            if (!isSaved) {
                // After a run of failures the last stream is closed once more; the empty catch
                // absorbs a null reference.
                try { file.Close(); }
                catch { }
            }
            return isSaved;
        }

        /// <summary>
        /// Writes the full settings file in format 20, replacing the existing file, and returns
        /// true on the first attempt that completes. This write order defines the stream
        /// LoadSettings reads for version 20, so the two must change together. Price groups, terms,
        /// units, currencies, VAT rates, countries, titles, numbering and discounts, which older
        /// formats carried, are not written.
        /// </summary>
        private bool SaveSettings() {
            string oldText = this.Text;
            FileStream file = null;
            for (int i = 0; i < maxSaveAttempts; ++i) {
                try {
                    // FileMode.Create truncates an existing file, so a failure partway through
                    // leaves a partial file that the next attempt overwrites.
                    file = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter writer = new BinaryWriter(file);

                    // The tag must stay 10 characters long with the version starting at index 8,
                    // because that is how LoadSettings extracts the number. Raising it to 21 needs
                    // matching reads behind version >= 21.
                    writer.Write("Settings20");

                    // The count comes before the pixel density, and both come before the size
                    // records, matching the read order.
                    writer.Write(documentSize.Length.ToString());
                    // Numbers are written with ToString in the current culture. On loading, only
                    // this value and the sizes accept either a comma or a point.
                    writer.Write(floatPixelPerCm.ToString());
                    for (int j = 0; j < documentSize.Length; ++j) {
                        writer.Write(documentSize[j].X.ToString());
                        writer.Write(documentSize[j].Y.ToString());
                        writer.Write(documentSize[j].Name);
                    }

                    writer.Write(boolMessageValidate.ToString());
                    writer.Write(boolMessageDelete.ToString());
                    writer.Write(boolMessageHelp.ToString());
                    writer.Write(searchMaxResults.ToString());

                    writer.Write(saveFileAuto.ToString());
                    writer.Write(saveFileResolution.ToString());
                    writer.Write(saveFileBit.ToString());
                    writer.Write(saveFileFormat);
                    writer.Write(saveFileTransparent.ToString());
                    writer.Write(saveFileNameBill);
                    writer.Write(saveFileNameBillRemind);
                    writer.Write(saveFileNameCreditBill);
                    writer.Write(saveFilePathBill);
                    writer.Write(saveFilePathBillRemind);
                    writer.Write(saveFilePathCreditBill);
                    // Fields that LoadSettings reads only from later versions are written
                    // unconditionally here, since the tag always claims format 20.
                    writer.Write(saveFileNameDocumentCustomer);
                    writer.Write(saveFileNameDocumentAgreement);
                    writer.Write(saveFileNameDocumentCancel);
                    writer.Write(saveFilePathDocumentCustomer);
                    writer.Write(saveFilePathDocumentAgreement);
                    writer.Write(saveFilePathDocumentCancel);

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
                    // Position matters: LoadSettings reads this flag between intUnmarkNewDays and
                    // maxDropDown.
                    writer.Write(boolIncludeAllSubstrings.ToString());
                    writer.Write(maxDropDown.ToString());
                    writer.Write(fillCustomerComboBoxes.ToString());
                    writer.Write(customerSearchHistory.ToString());

                    writer.Write(boolInsertDocumentAgreement.ToString());
                    writer.Write(boolInsertDocumentAgreementAsk.ToString());
                    writer.Write(boolInsertDocumentCancel.ToString());
                    writer.Write(boolInsertDocumentCancelAsk.ToString());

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

                    // Written as held; on loading, anything other than "ASC", "DESC" or the empty
                    // string is reset.
                    writer.Write(sqlOrderResults);

                    writer.Write(emailSmptServer);
                    writer.Write(emailPort);
                    writer.Write(emailTimeOut.ToString());
                    writer.Write(emailPickupDirectoryLocation);
                    writer.Write(emailSpecifiedPickupDirectory.ToString());
                    writer.Write(emailFileName);
                    writer.Write(emailWait.ToString());
                    writer.Write(emailMax.ToString());
                    writer.Write(emailPreventSleepMode.ToString());
                    // The credentials go through EnCryptString; every other string, including the
                    // PDF passwords above, is written as held.
                    writer.Write(EnCryptString(emailUsername));
                    writer.Write(EnCryptString(emailPassword));
                    writer.Write(emailSsl.ToString());

                    // Culture and code page come late in this file and are also written on their
                    // own by SaveSimplifiedSettings.
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());

                    writer.Write(intUpdateCurrentListMax.ToString());

                    writer.Write(saveFileNameTextDocument);
                    writer.Write(saveFilePathTextDocument);
                    writer.Write(saveFileDateTextDocument.ToString());

                    // Writing all four flags is what lets LoadSettings skip its defaults for
                    // formats 19 and 20.
                    writer.Write(customerSuggestCity.ToString());
                    writer.Write(customerAddCitiesCapital.ToString());
                    writer.Write(customerAddCities.ToString());
                    writer.Write(customerSuggestCountry.ToString());

                    file.Close();
                    this.Text = oldText;
                    return true;
                } catch (Exception) {
                    try { file.Close(); }
                    catch { }
                    // While retrying, the caption carries a suffix so the wait is visible. It
                    // stays until an attempt succeeds or all attempts fail.
                    this.Text = oldText + " (Sparar Inställningar...)";
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            // After maxSaveAttempts failures the last stream is closed again and the caption
            // restored before returning false.
            try { file.Close(); }
            catch { }
            this.Text = oldText;
            return false;
        }
        #endregion
        #endregion
    }
}
