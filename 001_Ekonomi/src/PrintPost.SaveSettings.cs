/*
 * Writes the program's settings as sequences of strings through a BinaryWriter, to
 * EEset_Simple.bin (culture and code page only) or to EEset.bin (the full set), and returns
 * whether the write succeeded. Each method runs up to maxSaveAttempts tries with a pause of
 * timeBetweenSaveLoad between them. Each try recreates the file from the start. Every non-string
 * value is written as its ToString text, so LoadSettings reads each field back with ReadString and
 * a Convert call. SaveSettings also marks the form's title bar while it is retrying and puts the
 * title back when it finishes.
 */
using System;
using System.IO;

namespace Ekonomi
{
    public partial class PrintPost : System.Windows.Forms.Form
    {
        // Spara de simplifierade inställningarna
        private bool SaveSimplifiedSettings()
        {
            // Declared outside the loop so the catch blocks and the final cleanup can reach it; it
            // stays null if the first FileStream constructor throws.
            FileStream fs = null;
            // If maxSaveAttempts is zero the loop body never runs and the method falls through to
            // return false.
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create makes the file or truncates an existing one, so each attempt
                    // writes the whole content again from the first byte.
                    fs = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);
                    // The same format tag that SaveSettings writes at the head of EEset.bin.
                    w.Write("Settings20");

                    w.Write(cultureName);
                    // The code page goes out as decimal text rather than a binary int, matching
                    // the all-string layout of these files.
                    w.Write(encodingCodePage.ToString());

                    // Closing releases the file handle before success is reported, so the file can
                    // be opened again right away.
                    fs.Close();
                    return true;
                }
                catch (Exception)
                {
                    // Close is guarded because fs is still null when the open itself threw, and a
                    // failed close must not end the retry loop.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception)
                    { }
                    // Pauses timeBetweenSaveLoad milliseconds before the next attempt, giving
                    // another holder of the file time to let go.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            // Reached only after every attempt failed; fs is then null or already closed, and the
            // empty catch absorbs either case.
            try
            {
                fs.Close();
            }
            catch (Exception)
            { }

            // False tells the caller that no attempt completed.
            return false;
        }

        // Spara inställningarna
        private bool SaveSettings()
        {
            // En backup för Titelrad
            string letters = this.Text;

            // Shared with the catch and the final cleanup; null until a FileStream constructor
            // succeeds.
            FileStream fs = null;
            // Same retry scheme as SaveSimplifiedSettings, bounded by maxSaveAttempts.
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates any earlier EEset.bin, so a retry rewrites the
                    // full record from the start.
                    fs = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);
                    // LoadSettings reads this tag and takes Substring(8, 2) of its ten characters,
                    // giving "20" and version 20. The file holds no field names, so every field
                    // below must stay in exactly the order the version-20 path of LoadSettings
                    // reads it.
                    w.Write("Settings20");

                    // The count comes first so LoadSettings can size documentSize and knows how
                    // many X, Y, Name triples follow the pixel value.
                    w.Write(documentSize.Length.ToString());
                    // ToString uses the current culture and may produce a decimal comma;
                    // LoadSettings turns commas into points before parsing with the invariant
                    // culture.
                    w.Write(floatPixelPerCm.ToString());

                    // Each size is written as three strings in the order X, Y, Name, which is the
                    // order LoadSettings reads them.
                    for (int i2 = 0; i2 < documentSize.Length; i2++)
                    {
                        w.Write(documentSize[i2].X.ToString());
                        w.Write(documentSize[i2].Y.ToString());
                        w.Write(documentSize[i2].Name.ToString());
                    }

                    // Booleans are written as "True" or "False", text that Convert.ToBoolean
                    // parses when loading.
                    w.Write(boolMessageValidate.ToString());
                    w.Write(boolMessageDelete.ToString());
                    w.Write(boolMessageHelp.ToString());

                    // SearchConfig
                    w.Write(searchMaxResults.ToString());

                    // DocumentConfig
                    w.Write(saveFileAuto.ToString());
                    w.Write(saveFileResolution.ToString());
                    w.Write(saveFileBit.ToString());
                    w.Write(saveFileFormat.ToString());
                    w.Write(saveFileTransparent.ToString());
                    // Plain strings are written directly with BinaryWriter's length-prefixed
                    // format and read back unchanged by ReadString.
                    w.Write(saveFileNameBill);
                    w.Write(saveFileNameBillRemind);
                    w.Write(saveFileNameCreditBill);
                    w.Write(saveFilePathBill);
                    w.Write(saveFilePathBillRemind);
                    w.Write(saveFilePathCreditBill);
                    w.Write(saveFileNameDocumentCustomer);
                    w.Write(saveFileNameDocumentAgreement);
                    w.Write(saveFileNameDocumentCancel);
                    w.Write(saveFilePathDocumentCustomer);
                    w.Write(saveFilePathDocumentAgreement);
                    w.Write(saveFilePathDocumentCancel);
                    w.Write(saveFileBillPrintDate.ToString());
                    w.Write(saveFileBillRemindPrintDate.ToString());
                    w.Write(saveFileCreditBillPrintDate.ToString());
                    w.Write(saveFileDocumentCustomerPrintDate.ToString());
                    w.Write(saveFileDocumentAgreementPrintDate.ToString());
                    w.Write(saveFileDocumentCancelPrintDate.ToString());
                    w.Write(saveFileBillDocumentDate.ToString());
                    w.Write(saveFileBillRemindDocumentDate.ToString());
                    w.Write(saveFileCreditBillDocumentDate.ToString());
                    w.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    w.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    w.Write(saveFileDocumentCancelDocumentDate.ToString());

                    // Offert
                    w.Write(saveFileNameOffer);
                    w.Write(saveFilePathOffer);
                    w.Write(saveFileOfferPrintDate.ToString());
                    w.Write(saveFileOfferDocumentDate.ToString());

                    // ProgramConfig
                    w.Write(boolOptimizePerformance.ToString());

                    // AdvancedSearchConfig
                    w.Write(boolAdvancedSearchAuto.ToString());
                    w.Write(boolAdvancedSearchOpen.ToString());

                    // UnmarkNewConfig
                    w.Write(boolUnmarkNewAuto.ToString());
                    w.Write(boolUnmarkNewDays.ToString());
                    w.Write(intUnmarkNewDays.ToString());

                    // Search Config
                    w.Write(boolIncludeAllSubstrings.ToString());
                    w.Write(maxDropDown.ToString());
                    w.Write(fillCustomerComboBoxes.ToString());
                    w.Write(customerSearchHistory.ToString());

                    // FeesConfig
                    w.Write(boolInsertDocumentAgreement.ToString());
                    w.Write(boolInsertDocumentAgreementAsk.ToString());
                    w.Write(boolInsertDocumentCancel.ToString());
                    w.Write(boolInsertDocumentCancelAsk.ToString());

                    // AdvancedConfig
                    // Define PDF Label
                    w.Write(pdfTitle);
                    w.Write(pdfAuthor);
                    w.Write(pdfSubject);
                    w.Write(pdfKeywords);

                    // Define PDF Security
                    w.Write(pdfSecurityBill.ToString());
                    w.Write(pdfSecurityBillRemind.ToString());
                    w.Write(pdfSecurityCreditBill.ToString());
                    w.Write(pdfSecurityDocumentAgreement.ToString());
                    w.Write(pdfSecurityDocumentCustomer.ToString());
                    w.Write(pdfSecurityDocumentCancel.ToString());
                    w.Write(pdfUserPassword);
                    w.Write(pdfOwnerPassword);
                    w.Write(pdfEncrypted40Bit.ToString());
                    w.Write(pdfPermitAccessibilityExtractContent.ToString());
                    w.Write(pdfPermitAnnotations.ToString());
                    w.Write(pdfPermitAssembleDocument.ToString());
                    w.Write(pdfPermitExtractContent.ToString());
                    w.Write(pdfPermitFormsFill.ToString());
                    w.Write(pdfPermitFullQualityPrint.ToString());
                    w.Write(pdfPermitModifyDocument.ToString());
                    w.Write(pdfPermitPrint.ToString());
                    // LoadSettings reads this for version 6 and up and keeps it only if it is
                    // "ASC", "DESC" or empty.
                    w.Write(sqlOrderResults);

                    // Email Configuration
                    w.Write(emailSmptServer);
                    w.Write(emailPort);
                    w.Write(emailTimeOut.ToString());
                    w.Write(emailPickupDirectoryLocation);
                    w.Write(emailSpecifiedPickupDirectory.ToString());
                    w.Write(emailFileName);
                    w.Write(emailWait.ToString());
                    w.Write(emailMax.ToString());
                    w.Write(emailPreventSleepMode.ToString());
                    // Username and password go through EnCryptString here and are read back
                    // through DeCryptString in LoadSettings, which expects them only in files of
                    // version 17 or later.
                    w.Write(EnCryptString(emailUsername));
                    w.Write(EnCryptString(emailPassword));
                    w.Write(emailSsl.ToString());

                    // DocumentConfig
                    w.Write(cultureName);
                    w.Write(encodingCodePage.ToString());

                    // CustomerConfig
                    w.Write(intUpdateCurrentListMax.ToString());

                    // DocumentConfig
                    w.Write(saveFileNameTextDocument);
                    w.Write(saveFilePathTextDocument);
                    w.Write(saveFileDateTextDocument.ToString());

					// CustomerConfig
					w.Write(customerSuggestCity.ToString());
					// These customer flags close the record; LoadSettings reads the first three
					// only for version 19 and up and the country flag only for version 20.
					w.Write(customerAddCitiesCapital.ToString());
					w.Write(customerAddCities.ToString());
					w.Write(customerSuggestCountry.ToString());

					// After the close, the title is reset because an earlier failed attempt may
					// have added the saving note to it.
					fs.Close();
                    this.Text = letters;
                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // Guarded because fs is null when the open failed, and a failing close
                        // must not stop the retries.
                        fs.Close();
                    }
                    catch (Exception)
                    { }
                    // Uppdatera Titelraden
                    this.Text = letters + " (Sparar Inställningar...)";
                    // Pauses timeBetweenSaveLoad milliseconds before the next attempt. The suffix
                    // added above is built from the saved title each time, so repeated failures do
                    // not stack it.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            try
            {
                // Reached only after every attempt failed; closing again is harmless and any error
                // is swallowed.
                fs.Close();
            }
            catch (Exception)
            { }
            // The title is restored on failure too, so the saving note never stays visible after
            // the method returns.
            this.Text = letters;
            return false;
        }
    }
}
