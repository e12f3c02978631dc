/*
 * Reads and writes the program's settings as sequences of length-prefixed strings in binary files
 * under binDirectory. LoadSettings reads EEset.bin and takes a format number from the leading
 * version string. That number decides which groups of values are present; the method fills the
 * form's fields and rebuilds its arrays from them. SaveSettings writes the same fields back in the
 * format-20 layout, so its order of writes must mirror LoadSettings' order of reads.
 * SaveSimplifiedSettings writes a small separate file holding only the version, culture name and
 * code page. Each method retries failed file work with a pause between tries, except that a
 * missing EEset.bin ends loading at once, and each returns whether it succeeded.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Net.Mail;
using System.Net.Mime;
using System.Management;
using System.Web.UI.DataVisualization.Charting;
using System.Threading;
using BarcodeLib;
using System.Resources;
using System.Net.NetworkInformation;
namespace Ekonomi {
	public partial class LogTransaction : System.Windows.Forms.Form {
        /// <summary>
        /// Fills the form's settings fields from EEset.bin and returns true once a whole file has
        /// been read. It returns false at once if the file does not exist, or after maxLoadAttempts
        /// failed tries. Any exception while reading abandons that attempt, such as a locked file,
        /// a file that ends early or a string that will not convert. Fields assigned before the
        /// failure keep their new values, and the next attempt reads again from the start of the
        /// file.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool LoadSettings()
		{
			// The address is fetched before the file is opened, so it is set even if loading then
			// fails.
			localIpAddress = GetInformationIpAddress();
			// The caption is captured so that it can be put back on both the success and the
			// failure paths.
			string tempText = this.Text;
			ProcessStart();
			FileStream settingsFile = null;
			// Each pass opens a fresh stream, so a retry rereads the file from its first string.
			for (int loadAttempt = 0; loadAttempt < maxLoadAttempts; loadAttempt++) {
				try {
					// Öppna filen.
					settingsFile = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					BinaryReader reader = new BinaryReader(settingsFile);
					// Läs av version.
					// Bakåtkompatibilitet.
					string version = reader.ReadString();
					short vr = 0;
					// The format number is the tail of the version string from index 8. A
					// nine-character string gives one digit, e.g. "Settings7" gives 7, and a
					// ten-character one gives two, e.g. "Settings20" gives 20. Any other length
					// leaves vr at 0, so every vr <= 14 group is read and no group gated on vr >=
					// 2 or higher is.
					if (version.Length == 9) {
						vr = Convert.ToInt16(version.Substring(8, 1));
					}
					else if (version.Length == 10) {
						vr = Convert.ToInt16(version.Substring(8, 2));
					}
					// < 15.
					if (vr <= 14) {
						// Grupper.
						try {
							priceGroup = null;
						}
						catch (Exception e) { }
						// Files of format 14 or lower begin with exactly five price group names.
						// Newer files omit them, and the existing priceGroup array is left as it
						// was.
						priceGroup = new PriceGroup[5];
						for (int i = 0; i < priceGroup.Length; i++) {
							priceGroup[i] = new PriceGroup();
							priceGroup[i].Name = reader.ReadString();
						}
					}
					// Pappersutskrifter.
					short numDocumentSizes = Convert.ToInt16(reader.ReadString());
					// The value is written with ToString in the current culture and read back
					// with either a decimal comma or a decimal point, so it parses whichever
					// culture wrote it.
					floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					// Hämta lagrade pappersutskrifter.
					try {
						documentSize = null;
					}
					catch (Exception e) { }
					// The array size comes from the count stored in the file. A count of 0 gives
					// an empty array, and a negative count throws, which fails this attempt.
					documentSize = new DocumentSize[numDocumentSizes];
					for (int i = 0; i < documentSize.Length; i++) {
						documentSize[i] = new DocumentSize();
					}
					// Each size is stored as three strings: X, Y and name. X and Y go through the
					// same comma-to-point conversion as the pixel value.
					for (int i = 0; i < numDocumentSizes; i++) {
						// Ladda pappersutskrifter.
						double xValue = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i].X = xValue;
						double yValue = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i].Y = yValue;
						documentSize[i].Name = reader.ReadString();
						// Kontrollera X-värde.
						if (documentSize[i].X > 99) {
							documentSize[i].X = 99;
						}
						if (documentSize[i].X < 1) {
							documentSize[i].X = 1;
						}
						// Kontrollera Y-värde.
						if (documentSize[i].Y > 99) {
							documentSize[i].Y = 99;
						}
						if (documentSize[i].Y < 1) {
							documentSize[i].Y = 1;
						}
					}
					// < 15.
					if (vr <= 14) {
						// Lägg Villkor.
						short numTermsAdd = Convert.ToInt16(reader.ReadString());
						try {
							term = null;
						}
						catch (Exception e) { }
						// Terms are stored as a count followed by name and day-count pairs. The
						// day count must parse as a 16-bit integer or the attempt fails.
						term = new Terms[numTermsAdd];
						for (int i = 0; i < term.Length; i++) {
							term[i] = new Terms();
						}
						for (int i = 0; i < numTermsAdd; i++) {
							term[i].Name = reader.ReadString();
							term[i].Days = Convert.ToInt16(reader.ReadString());
						}
						// < 15.
						if (vr <= 14) {
							// Enhetslistan för produkter.
							short numUnitAdd = Convert.ToInt16(reader.ReadString());
							try {
								unit = null;
							}
							catch (Exception e) { }
							// Unit names and abbreviations alternate in the file, two strings per
							// unit.
							unit = new Units[numUnitAdd];
							for (int i = 0; i < unit.Length; i++) {
								unit[i] = new Units();
							}
							for (int i = 0; i < numUnitAdd; i++) {
								unit[i].Name = reader.ReadString();
								unit[i].Abbreviation = reader.ReadString();
							}
						}
					}
					// < 14.
					if (vr <= 13) {
						// Lägg Valutor.
						short numCurrencyAdd = Convert.ToInt16(reader.ReadString());
						try {
							currency = null;
						}
						catch (Exception e) { }
						// Currencies exist only in format 13 or lower. Each record has twelve
						// fixed strings, then two rounding flags from format 10 and a default flag
						// from format 11. A currency in a format 9 file is therefore twelve
						// strings long, and in format 11 it is fifteen.
						currency = new Currencies[numCurrencyAdd];
						for (int i = 0; i < currency.Length; i++) {
							currency[i] = new Currencies();
						}
						for (int i = 0; i < numCurrencyAdd; i++) {
							currency[i].International = reader.ReadString();
							currency[i].Name = reader.ReadString();
							currency[i].Abbreviation = reader.ReadString();
							currency[i].Suffix = Convert.ToBoolean(reader.ReadString());
							currency[i].Decimals = Convert.ToInt16(reader.ReadString());
							currency[i].Round = Convert.ToDouble(reader.ReadString());
							currency[i].Divider = Convert.ToBoolean(reader.ReadString());
							currency[i].StringDivider = reader.ReadString();
							currency[i].UseInternational = Convert.ToBoolean(reader.ReadString());
							currency[i].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
							currency[i].Ignore = Convert.ToDouble(reader.ReadString());
							currency[i].Redebit = Convert.ToDouble(reader.ReadString());
							// > 9.
							if (vr >= 10) {
								currency[i].RoundUp = Convert.ToBoolean(reader.ReadString());
								currency[i].RoundDown = Convert.ToBoolean(reader.ReadString());
							}
							// > 10.
							if (vr >= 11) {
								currency[i].Default = Convert.ToBoolean(reader.ReadString());
							}
						}
					}
					// < 15.
					if (vr <= 14) {
						// Lägg Moms.
						short numVatAdd = Convert.ToInt16(reader.ReadString());
						try {
							vat = null;
						}
						catch (Exception e) { }
						// VAT names and percentages alternate, and the percentage string is
						// converted with the current culture's number format.
						vat = new Vats[numVatAdd];
						for (int i = 0; i < vat.Length; i++) {
							vat[i] = new Vats();
						}
						for (int i = 0; i < numVatAdd; i++) {
							vat[i].Name = reader.ReadString();
							vat[i].Percentage = Convert.ToSingle(reader.ReadString());
						}
						// < 15.
						if (vr <= 14) {
							// Lägg Länder.
							short numCountriesAdd = Convert.ToInt16(reader.ReadString());
							try {
								country = null;
							}
							catch (Exception e) { }
							// Countries store a name and a currency string per entry; the currency
							// is kept as text, not as an index into the currency array.
							country = new Countries[numCountriesAdd];
							for (int i = 0; i < country.Length; i++) {
								country[i] = new Countries();
							}
							for (int i = 0; i < numCountriesAdd; i++) {
								country[i].Name = reader.ReadString();
								country[i].Currency = reader.ReadString();
							}
							// < 15.
							if (vr <= 14) {
								// Lägg Titlar.
								short numTitlesAdd = Convert.ToInt16(reader.ReadString());
								try {
									title = null;
								}
								catch (Exception e) { }
								// Titles are a count followed by one name per title.
								title = new Titles[numTitlesAdd];
								for (int i = 0; i < title.Length; i++) {
									title[i] = new Titles();
								}
								for (int i = 0; i < numTitlesAdd; i++) {
									title[i].Name = reader.ReadString();
								}
							}
						}
					}
					// Övriga tillägg.
					boolMessageValidate = Convert.ToBoolean(reader.ReadString());
					boolMessageDelete = Convert.ToBoolean(reader.ReadString());
					boolMessageHelp = Convert.ToBoolean(reader.ReadString());
					searchMaxResults = Convert.ToInt16(reader.ReadString());
					// < 15.
					if (vr <= 14) {
						// Numbering ranges, OCR options, reminder settings and discount templates
						// appear only in format 14 or lower. Newer files go straight from
						// searchMaxResults to the file-saving options.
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
						// Rabattmallar.
						short numDiscounts = Convert.ToInt16(reader.ReadString());
						try {
							standardDiscount = null;
						}
						catch (Exception e) { }
						// One discount percentage per template, read with the current culture.
						standardDiscount = new StandardDiscounts[numDiscounts];
						for (int i = 0; i < standardDiscount.Length; i++) {
							standardDiscount[i] = new StandardDiscounts();
						}
						for (int i = 0; i < numDiscounts; i++) {
							standardDiscount[i].Percent = Convert.ToSingle(reader.ReadString());
						}
					}
					// Övriga tillägg.
					saveFileAuto = Convert.ToBoolean(reader.ReadString());
					// The file-saving values from saveFileAuto onward are read in every format.
					// The gated groups below sit between them in the same order SaveSettings
					// writes them, so a group absent from an older file shifts nothing after it.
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
					// Files below format 2 lack the document file names and paths, and those
					// fields keep whatever values they held before loading.
					if (vr >= 2) {
						saveFileNameDocumentCustomer = reader.ReadString();
						saveFileNameDocumentAgreement = reader.ReadString();
						saveFileNameDocumentCancel = reader.ReadString();
						saveFilePathDocumentCustomer = reader.ReadString();
						saveFilePathDocumentAgreement = reader.ReadString();
						saveFilePathDocumentCancel = reader.ReadString();
					}
					if (vr >= 3) {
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
					// > 12.
					if (vr >= 13) {
						// The offer document's name, path and date flags are present only from
						// format 13.
						saveFileNameOffer = reader.ReadString();
						saveFilePathOffer = reader.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
					}
					// These search and marking options are read in every format.
					boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());
					boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
					intUnmarkNewDays = Convert.ToInt16(reader.ReadString());
					if (vr >= 4) {
						boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
					}
					maxDropDown = Convert.ToInt16(reader.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
					customerSearchHistory = Convert.ToInt16(reader.ReadString());
					if (vr >= 3) {
						boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
					}
					if (vr >= 4) {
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
					// > 5.
					if (vr >= 6) {
						// Anything other than exactly "ASC", "DESC" or an empty string is replaced
						// with empty. The comparison is case-sensitive, so "asc" also becomes
						// empty.
						string resultOrder = reader.ReadString();
						sqlOrderResults = resultOrder;
						if (resultOrder != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
							sqlOrderResults = "";
						}
					}
					// > 6.
					if (vr >= 7) {
						// Mail server settings appear from format 7. The port is kept as text,
						// while the time-out must parse as a 16-bit integer.
						emailSmptServer = reader.ReadString();
						emailPort = reader.ReadString();
						emailTimeOut = Convert.ToInt16(reader.ReadString());
						emailPickupDirectoryLocation = reader.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
						emailFileName = reader.ReadString();
					}
					// > 8.
					if (vr >= 9) {
						emailWait = Convert.ToInt16(reader.ReadString());
						emailMax = Convert.ToInt16(reader.ReadString());
					}
					// > 15.
					if (vr >= 16) {
						emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
					}
					// > 16.
					if (vr >= 17) {
						// SaveSettings writes these two values through EnCryptString, and they are
						// read back here through DeCryptString.
						emailUsername = DeCryptString(reader.ReadString());
						emailPassword = DeCryptString(reader.ReadString());
						emailSsl = Convert.ToBoolean(reader.ReadString());
					}
					// > 7.
					if (vr >= 8) {
						// Culture and code page sit after the e-mail groups in the file even
						// though they appear from format 8, because the reads follow file position
						// rather than format number.
						cultureName = reader.ReadString();
						encodingCodePage = Convert.ToInt32(reader.ReadString());
					}
					// > 11.
					if (vr >= 12) {
						intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
					}
					// > 17.
					if (vr >= 18) {
						saveFileNameTextDocument = reader.ReadString();
						saveFilePathTextDocument = reader.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
					}
					// > 18.
					if (vr >= 19) {
						// Older formats get fixed defaults for the city options. The other gated
						// groups instead leave their fields unchanged.
						customerSuggestCity = Convert.ToBoolean(reader.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
						customerAddCities = Convert.ToBoolean(reader.ReadString());
					}
					else {
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}
					if (vr >= 20) {
						// Files below format 20 get country suggestion switched on.
						customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
					}
					else {
						customerSuggestCountry = true;
					}
					// Korrigera e-postvariabler.
					if (emailTimeOut < 1 || emailTimeOut > 9999) {
						emailTimeOut = 1;
					}
					if (emailWait < 1 || emailWait > 9999) {
						emailWait = 1;
					}
					if (emailMax < 1 || emailMax > 9999) {
						emailMax = 1;
					}
					// Closing the stream releases the file before returning true, and the finally
					// block then runs ProcessStop.
					settingsFile.Close();
					this.Text = tempText;
					return true;
				}
				catch (Exception e) {
					// Stäng filen.
					try {
						// settingsFile may still be null if opening failed, and any exception from
						// Close is discarded.
						settingsFile.Close();
					}
					catch (Exception ex) { }
					// A missing file is not retried, so false comes back on the first attempt.
					if (e is FileNotFoundException) {
						return false;
					}
					// Other failures, such as a file held open by another process, wait
					// timeBetweenSaveLoad milliseconds before the next attempt.
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				finally {
					// Runs when each attempt ends, whether it returned or threw.
					ProcessStop();
				}
			}
			// Reached only when every attempt failed with something other than a missing file.
			this.Text = tempText;
			return false;
		}

        /// <summary>
        /// Writes EEset_Simple.bin holding the version string, the culture name and the code page,
        /// three strings in that order, retrying like SaveSettings. FileMode.Create replaces any
        /// existing file, so a failure part-way can leave a shorter file until a later attempt
        /// succeeds.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool SaveSimplifiedSettings()
		{
			// Sparar inställningarna så att de inte går förlorade.
			FileStream settingsFile = null;
			for (int saveAttempt = 0; saveAttempt < maxSaveAttempts; saveAttempt++) {
				try {
					// Öppna filen.
					settingsFile = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter writer = new BinaryWriter(settingsFile);
					// Version.
					writer.Write("Settings20");
					writer.Write(cultureName);
					// The code page is stored as text, matching the string-only layout of the main
					// file.
					writer.Write((encodingCodePage).ToString());
					settingsFile.Close();
					return true;
				}
				catch (Exception e) {
					// Stäng filen.
					try {
						settingsFile.Close();
					}
					catch (Exception ex) { }
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// Stäng filen.
			try {
				settingsFile.Close();
			}
			catch (Exception e) { }
			return false;
		}

        /// <summary>
        /// Writes every current setting to EEset.bin in the format-20 layout, replacing the file.
        /// Values are length-prefixed strings with no field tags, so each write must stay in step
        /// with the reads LoadSettings performs for format 20. Inserting or reordering a field here
        /// without raising the version and gating the read there shifts every later value.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		private bool SaveSettings()
		{
			// Sparar inställningarna så att de inte går förlorade.
			string tempText = this.Text;
			FileStream settingsFile = null;
			for (int saveAttempt = 0; saveAttempt < maxSaveAttempts; saveAttempt++) {
				try {
					// Öppna filen.
					settingsFile = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter writer = new BinaryWriter(settingsFile);
					// Version.
					writer.Write("Settings20");
					// Antal standardpappersutskrifter.
					writer.Write((documentSize.Length).ToString());
					// Written with the current culture's decimal separator; LoadSettings accepts
					// either a comma or a point.
					writer.Write((floatPixelPerCm).ToString());
					// Spara ner standardpappersutskrifterna.
					for (int i = 0; i < documentSize.Length; i++) {
						writer.Write((documentSize[i].X).ToString());
						writer.Write((documentSize[i].Y).ToString());
						writer.Write(documentSize[i].Name);
					}
					// Price groups, terms, units, currencies, VAT, countries and titles are never
					// written. LoadSettings reads those groups only for format 14 or lower, so the
					// file goes straight from the document sizes to these flags.
					writer.Write(boolMessageValidate.ToString());
					writer.Write(boolMessageDelete.ToString());
					writer.Write(boolMessageHelp.ToString());
					writer.Write(searchMaxResults.ToString());
					// The numbering, OCR and discount values that LoadSettings reads between
					// searchMaxResults and saveFileAuto for old formats are omitted here as well.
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
					writer.Write(emailSmptServer);
					writer.Write(emailPort);
					writer.Write((emailTimeOut).ToString());
					writer.Write(emailPickupDirectoryLocation);
					writer.Write(emailSpecifiedPickupDirectory.ToString());
					writer.Write(emailFileName);
					writer.Write((emailWait).ToString());
					writer.Write((emailMax).ToString());
					writer.Write(emailPreventSleepMode.ToString());
					// User name and password go through EnCryptString; LoadSettings reads them
					// back through DeCryptString from format 17.
					writer.Write(EnCryptString(emailUsername));
					writer.Write(EnCryptString(emailPassword));
					writer.Write(emailSsl.ToString());
					// Culture and code page follow the e-mail fields, the same position
					// LoadSettings reads them from.
					writer.Write(cultureName);
					writer.Write((encodingCodePage).ToString());
					writer.Write((intUpdateCurrentListMax).ToString());
					writer.Write(saveFileNameTextDocument);
					writer.Write(saveFilePathTextDocument);
					writer.Write(saveFileDateTextDocument.ToString());
					writer.Write(customerSuggestCity.ToString());
					writer.Write(customerAddCitiesCapital.ToString());
					writer.Write(customerAddCities.ToString());
					// This is the last value of the layout, and LoadSettings reads it only when
					// the format number is 20 or higher.
					writer.Write(customerSuggestCountry.ToString());
					settingsFile.Close();
					this.Text = tempText;
					return true;
				}
				catch (Exception e) {
					// Stäng filen.
					try {
						settingsFile.Close();
					}
					catch (Exception ex) { }
					// After a failed attempt, the caption shows that saving is in progress while
					// the method sleeps before retrying. The caption is restored on both exits.
					this.Text = tempText + " (Sparar Inställningar...)";
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// Stäng filen.
			try {
				settingsFile.Close();
			}
			catch (Exception e) { }
			// Reached after maxSaveAttempts failures. The caption is reset, and false reports that
			// no attempt completed.
			this.Text = tempText;
			return false;
		}
	}
}
