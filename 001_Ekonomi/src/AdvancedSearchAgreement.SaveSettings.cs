/*
 * Writes application settings to binary files in the bin directory, retrying when the file cannot
 * be written. SaveSimplifiedSettings writes only a version marker, the culture name and the
 * encoding code page to EEset_Simple.bin. SaveSettings writes the full set of document, search,
 * PDF, email and customer options to EEset.bin, and shows a suffix on the window title while it
 * retries. Both write the same marker string first, followed by length-prefixed strings in a fixed
 * sequence with no field names. Both return true on the first successful write and false once
 * every attempt has failed.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class AdvancedSearchAgreement
    {
        /// <summary>
        /// Returns true after one successful write. If every attempt throws, it returns false after
        /// maxSaveAttempts tries, each followed by a pause of timeBetweenSaveLoad milliseconds.
        /// </summary>
        private bool SaveSimplifiedSettings()
        {
            FileStream fileIo = null;
            BinaryWriter writer;

            // With maxSaveAttempts at 3, up to three writes are tried, and a failure on the third
            // still sleeps once before the method returns false.
            for (int i3 = 0; i3 < maxSaveAttempts; i3++)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so each attempt starts from an
                    // empty file rather than appending to a partial earlier write.
                    fileIo = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
                    writer = new BinaryWriter(fileIo);

                    // This marker comes first so that anything reading the file back can check it
                    // before reading the values that follow.
                    writer.Write("Settings20");

                    // The culture name and code page are also written near the end of EEset.bin,
                    // so they appear in both files.
                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());

                    fileIo.Close();
                    return true;
                }
                catch (Exception)
                {
                    // If the FileStream constructor threw on the first attempt, fileIo is still
                    // null and Close throws. That exception is swallowed here so the retry loop
                    // continues.
                    try
                    {
                        fileIo.Close();
                    }
                    catch (Exception) { }

                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            // This closes whatever stream the last attempt assigned, which is usually already
            // closed. Any exception is ignored so the method can still report failure.
            try
            {
                fileIo.Close();
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Works like SaveSimplifiedSettings, but it also marks the window title while retrying and
        /// restores the title on both success and final failure.
        /// </summary>
        private bool SaveSettings()
        {
            BinaryWriter writer;

            // The title is captured once, before the loop, so repeated failures set the same
            // suffixed title instead of stacking the suffix several times.
            string strTitle = this.Text;

            FileStream fileIo = null;

            for (int i3 = 0; i3 < maxSaveAttempts; i3++)
            {
                try
                {
                    fileIo = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
                    writer = new BinaryWriter(fileIo);
                    // The file has no field names, so each value is identified only by its
                    // position. Inserting, removing or reordering a write shifts the meaning of
                    // every later value for anything that reads the file.
                    writer.Write("Settings20");
                    // The entry count is written before the entries so that the number of triples
                    // that follows is known. For example, with two entries this writes "2", then
                    // the pixel-per-cm value, then six strings: X, Y and Name for each entry.
                    writer.Write(documentSize.Length.ToString());
                    writer.Write(floatPixelPerCm.ToString());
                    for (int i = 0; i < documentSize.Length; i++)
                    {
                        writer.Write(documentSize[i].X.ToString());
                        writer.Write(documentSize[i].Y.ToString());
                        writer.Write(documentSize[i].Name);
                    }
                    // Booleans and numbers are stored as their ToString text, so true becomes
                    // "True", rather than as binary values.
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
                    writer.Write(sqlOrderResults);
                    // Email
                    writer.Write(emailSmptServer);
                    writer.Write(emailPort);
                    writer.Write(emailTimeOut.ToString());
                    writer.Write(emailPickupDirectoryLocation);
                    writer.Write(emailSpecifiedPickupDirectory.ToString());
                    writer.Write(emailFileName);
                    writer.Write(emailWait.ToString());
                    writer.Write(emailMax.ToString());
                    writer.Write(emailPreventSleepMode.ToString());

                    // The username and password are passed through EnCryptString before writing,
                    // so the file holds that method's output and not the values as entered.
                    writer.Write(EnCryptString(emailUsername));
                    writer.Write(EnCryptString(emailPassword));
                    writer.Write(emailSsl.ToString());

                    writer.Write(cultureName);
                    writer.Write(encodingCodePage.ToString());

                    // These later settings follow the culture fields at the end of the sequence.
                    writer.Write(intUpdateCurrentListMax.ToString());
                    writer.Write(saveFileNameTextDocument);
                    writer.Write(saveFilePathTextDocument);
                    writer.Write(saveFileDateTextDocument.ToString());
                    writer.Write(customerSuggestCity.ToString());
                    writer.Write(customerAddCitiesCapital.ToString());
                    writer.Write(customerAddCities.ToString());
                    writer.Write(customerSuggestCountry.ToString());
                    // Closing the stream flushes the written data to the file before success is
                    // reported.
                    fileIo.Close();

                    this.Text = strTitle;
                    return true;
                }
                catch (Exception)
                {
                    // On the first failed attempt fileIo may be null, or it may still hold an open
                    // stream from a failed write. Closing it releases the file before the next
                    // FileMode.Create attempt.
                    try
                    {
                        fileIo.Close();
                    }
                    catch (Exception) { }

                    // The suffix tells the user that settings are still being saved while the
                    // thread sleeps between attempts.
                    this.Text = strTitle + " (Sparar Inställningar...)";
                    Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }

            try
            {
                fileIo.Close();
            }
            catch (Exception) { }

            // The title is restored even after every attempt has failed, so the retry suffix does
            // not remain on the window.
            this.Text = strTitle;
            return false;
        }
    }
}
