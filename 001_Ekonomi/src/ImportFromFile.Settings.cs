/*
 * Reads and writes the form's settings as a sequence of length-prefixed strings in binary files
 * under binDirectory. SaveSettings writes the newest layout, headed "Settings20". LoadSettings
 * parses the version number from that header to decide which sections to read, so every field must
 * be read in exactly the order it is written. Sections that only older files carry are still
 * parsed when the version is low enough, and fields newer than a file's version keep their current
 * values or get defaults. Both directions retry a failed attempt, sleeping timeBetweenSaveLoad
 * between tries, and restore the form title afterwards. SaveSimplifiedSettings writes a second,
 * smaller file holding only the culture name and code page.
 */
using System.Windows.Forms;
using System;
using System.Drawing.Printing;
using System.IO;
using System.Net.Mail;
using System.Net.Configuration;
using System.Management;
using System.Windows.Forms.DataVisualization.Charting;
using System.Web.UI.DataVisualization.Charting;
using System.Threading;
using System.Xml.Serialization;

namespace Ekonomi
{
	public partial class ImportFromFile : System.Windows.Forms.Form
	{
        
		
		/// <summary>
		/// Fills the settings fields from EEset.bin and returns true once the whole file has been
		/// read. It returns false straight away if the file does not exist, or after
		/// maxLoadAttempts failed attempts for any other error. Values are stored as strings and
		/// converted here, so a malformed entry throws, and that attempt is retried from the start
		/// of the file.
		/// </summary>
		private bool LoadSettings()
		{
            // The local IP address is fetched before the file is opened and does not depend on
            // whether loading succeeds.
            localIpAddress = GetInformationIpAddress();
            
			// The form title is kept so it can be put back on both the success and the failure
			// path.
			string str = Text;
			// ProcessStart is called once before the loop, while the finally block below calls
			// ProcessStop after every attempt, including the one that returns.
			ProcessStart();
			
			BinaryReader binaryReader;
            short num;
            int i, j, k, l, m, n, o, p, q, r, s, t, u, v, w, x;
            string text;
            
			FileStream fileStream = null;
			int nr = 0;
            
			// Each attempt reopens the file and reads it from the beginning, so a partial read
			// from a failed attempt leaves fields set by that attempt until a later attempt
			// overwrites them.
			while (nr < maxLoadAttempts) {
				try {
					
					fileStream = new System.IO.FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					binaryReader = new System.IO.BinaryReader(fileStream);
					// The first string is the version header; it is written as "Settings" followed
					// by the version number.
					text = binaryReader.ReadString();
					
					
					// The version is taken from the characters after "Settings": a nine-character
					// header such as "Settings9" yields the single digit 9, and a ten-character
					// header such as "Settings20" yields 20. A header of any other length leaves
					// num at 0. Every "num <= 14" section is then read and no "num >= n" section
					// is.
					num = 0;
					if (text.Length == "Settings9".Length) {
						num = System.Convert.ToInt16(text.Substring(8, 1));
					}
					else if (text.Length == "Settings20".Length) {
						num = System.Convert.ToInt16(text.Substring(8, 2));
					}
					
					
					// Price groups exist only in files of version 14 or lower. No count is stored
					// for them, so exactly five names are read.
					if (num <= 14) {
						try {
                            priceGroup = null;
						}
						catch (Exception ex) {
						}
						
						priceGroup = new PriceGroup[5];
						for (i = 0; i < priceGroup.Length; i++) {
							priceGroup[i] = new PriceGroup();
							priceGroup[i].Name = binaryReader.ReadString();
						}
					}
					
					// The number of document sizes comes first, then the pixels-per-centimetre
					// value, then that many size records. The count is parsed as Int16, so the
					// array can hold at most 32767 entries.
					short str2 = System.Convert.ToInt16(binaryReader.ReadString());
					// Uses the same comma-to-point replacement as the size values below, so a
					// value written as "37,8" or "37.8" both parse as 37.8.
					floatPixelPerCm = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					try {
                        documentSize = null;
					}
					catch (Exception ex2) {
					}
					
					documentSize = new DocumentSize[str2];
					for (x = 0; x < documentSize.Length; x++) {
						documentSize[x] = new DocumentSize();
					}
					
					double value;
					double value2;
					s = 0;
					while (s < str2) {
						// Numbers are written by ToString in the current culture; the sizes are
						// read with either a decimal comma or a decimal point, whichever culture
						// wrote them.
						value = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[s].X = value;
						value2 = System.Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[s].Y = value2;
						
						documentSize[s].Name = binaryReader.ReadString();
						
						// Each dimension is clamped to the range 1 to 99 after reading: a stored
						// width of 120 becomes 99, and 0.5 becomes 1.
						if (documentSize[s].X > 99.0) {
							documentSize[s].X = 99.0;
						}
						if (documentSize[s].X < 1.0) {
							documentSize[s].X = 1.0;
						}
						if (documentSize[s].Y > 99.0) {
							documentSize[s].Y = 99.0;
						}
						if (documentSize[s].Y < 1.0) {
							documentSize[s].Y = 1.0;
						}
						s += 1;
					}
					
					
					// Terms and then units follow the document sizes, but only in files of version
					// 14 or lower. Each block starts with its own Int16 count and is followed by
					// that many records.
					if (num <= 14) {
						short str3 = System.Convert.ToInt16(binaryReader.ReadString());
						try {
                            term = null;
						}
						catch (Exception ex3) {
						}
						
						// Every element is created before the read loop so the loop can assign
						// properties without null checks.
						term = new Terms[str3];
						for (w = 0; w < term.Length; w++) {
							term[w] = new Terms();
						}
						
						m = 0;
						while (m < str3) {
							term[m].Name = binaryReader.ReadString();
							// Each term's day count is stored as text and parsed as Int16.
							term[m].Days = System.Convert.ToInt16(binaryReader.ReadString());
							m += 1;
						}
						
						if (num <= 14) {
							short str4 = System.Convert.ToInt16(binaryReader.ReadString());
							try {
                                unit = null;
							}
							catch (Exception ex4) {
							}
							
							unit = new Units[str4];
							for (v = 0; v < unit.Length; v++) {
								unit[v] = new Units();
							}
							
							o = 0;
							while (o < str4) {
								unit[o].Name = binaryReader.ReadString();
								unit[o].Abbreviation = binaryReader.ReadString();
								o += 1;
							}
						}
					}
					
					// Currencies are present only up to version 13, one version earlier than the
					// other legacy sections. Within each record, RoundUp and RoundDown exist from
					// version 10 and Default from version 11, so a version 9 record has twelve
					// fields and a version 13 record has fifteen.
					if (num <= 13) {
						short str5 = System.Convert.ToInt16(binaryReader.ReadString());
						try {
                            currency = null;
						}
						catch (Exception ex5) {
						}
						currency = new Currencies[str5];
						for (u = 0; u < currency.Length; u++) {
							currency[u] = new Currencies();
						}
						
						i = 0;
						while (i < str5) {
							currency[i].International = binaryReader.ReadString();
							currency[i].Name = binaryReader.ReadString();
							currency[i].Abbreviation = binaryReader.ReadString();
							currency[i].Suffix = System.Convert.ToBoolean(binaryReader.ReadString());
							currency[i].Decimals = System.Convert.ToInt16(binaryReader.ReadString());
							// Round, Ignore and Redebit are parsed with the current culture, not
							// with the comma replacement used for the document sizes.
							currency[i].Round = System.Convert.ToDouble(binaryReader.ReadString());
							currency[i].Divider = System.Convert.ToBoolean(binaryReader.ReadString());
							currency[i].StringDivider = binaryReader.ReadString();
							currency[i].UseInternational = System.Convert.ToBoolean(binaryReader.ReadString());
							currency[i].UseAbbreviation = System.Convert.ToBoolean(binaryReader.ReadString());
							currency[i].Ignore = System.Convert.ToDouble(binaryReader.ReadString());
							currency[i].Redebit = System.Convert.ToDouble(binaryReader.ReadString());
							// Fields added in later versions are read only when the header says
							// they were written. Otherwise they keep whatever the Currencies
							// constructor sets.
							if (num >= 10) {
								currency[i].RoundUp = System.Convert.ToBoolean(binaryReader.ReadString());
								currency[i].RoundDown = System.Convert.ToBoolean(binaryReader.ReadString());
							}
							if (num >= 11) {
								currency[i].Default = System.Convert.ToBoolean(binaryReader.ReadString());
							}
							i += 1;
						}
					}
					
					
					// VAT rates, countries and titles come next, each as an Int16 count followed
					// by its records, and again only in files of version 14 or lower.
					if (num <= 14) {
						short str5 = System.Convert.ToInt16(binaryReader.ReadString());
						try {
                            vat = null;
						}
						catch (Exception ex6) {
						}
						
						vat = new Vats[str5];
						for (t = 0; t < vat.Length; t++) {
							vat[t] = new Vats();
						}
						
						j = 0;
						while (j < str5) {
							vat[j].Name = binaryReader.ReadString();
							// The VAT percentage is parsed as a float in the current culture.
							vat[j].Percentage = System.Convert.ToSingle(binaryReader.ReadString());
							j += 1;
						}
						
						if (num <= 14) {
							short str6 = System.Convert.ToInt16(binaryReader.ReadString());
							try {
                                country = null;
							}
							catch (Exception ex7) {
							}
							
							country = new Countries[str6];
							for (p = 0; p < country.Length; p++) {
								country[p] = new Countries();
							}
							
							l = 0;
							while (l < str6) {
								country[l].Name = binaryReader.ReadString();
								country[l].Currency = binaryReader.ReadString();
								l += 1;
							}
							
							if (num <= 14) {
								short str7 = System.Convert.ToInt16(binaryReader.ReadString());
								try {
                                    title = null;
								}
								catch (Exception ex8) {
								}
								
								title = new Titles[str7];
								for (q = 0; q < title.Length; q++) {
									title[q] = new Titles();
								}
								
								k = 0;
								while (k < str7) {
									title[k].Name = binaryReader.ReadString();
									k += 1;
								}
							}
						}
					}
					
					// These three flags and the search limit are present in every version.
					boolMessageValidate = System.Convert.ToBoolean(binaryReader.ReadString());
					boolMessageDelete = System.Convert.ToBoolean(binaryReader.ReadString());
					boolMessageHelp = System.Convert.ToBoolean(binaryReader.ReadString());
					searchMaxResults = System.Convert.ToInt16(binaryReader.ReadString());
					// Numbering, OCR, reminder and standard discount settings are stored only in
					// files of version 14 or lower. A newer file skips this whole block, and these
					// fields keep their existing values.
					if (num <= 14) {
						minimumOrderNumber = System.Convert.ToInt32(binaryReader.ReadString());
						separateOrderNumber = System.Convert.ToBoolean(binaryReader.ReadString());
						increamentOrderNumber = System.Convert.ToInt32(binaryReader.ReadString());
						minimumTicketNumber = System.Convert.ToInt32(binaryReader.ReadString());
						increamentTicketNumber = System.Convert.ToInt32(binaryReader.ReadString());
						minimumAgreementNumber = System.Convert.ToInt32(binaryReader.ReadString());
						increamentAgreementNumber = System.Convert.ToInt32(binaryReader.ReadString());
						minimumCustomerNumber = System.Convert.ToInt32(binaryReader.ReadString());
						increamentCustomerNumber = System.Convert.ToInt32(binaryReader.ReadString());
						generateCustomerNumber = System.Convert.ToBoolean(binaryReader.ReadString());
						minimumBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
						increamentBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
						minimumCreditBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
						increamentCreditBillNumber = System.Convert.ToInt32(binaryReader.ReadString());
						minimumFeeNumber = System.Convert.ToInt32(binaryReader.ReadString());
						increamentFeeNumber = System.Convert.ToInt32(binaryReader.ReadString());
						ocrUse = System.Convert.ToBoolean(binaryReader.ReadString());
						ocrCustomerNumber = System.Convert.ToBoolean(binaryReader.ReadString());
						ocrBillNumber = System.Convert.ToBoolean(binaryReader.ReadString());
						ocrOrganisationNumber = System.Convert.ToBoolean(binaryReader.ReadString());
						ocrCustomerNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
						ocrBillNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
						ocrOrganisationNumberOrder = System.Convert.ToInt16(binaryReader.ReadString());
						// Maximum OCR length is read before the minimum, matching the order in
						// which older files stored them.
						maximumOcrNumber = System.Convert.ToInt16(binaryReader.ReadString());
						minimumOcrNumber = System.Convert.ToInt16(binaryReader.ReadString());
						fillOcrNumber = binaryReader.ReadString();
						maxBillRemind = System.Convert.ToInt16(binaryReader.ReadString());
						feeBillRemind = System.Convert.ToInt16(binaryReader.ReadString());
						maxOneBillRemind = System.Convert.ToBoolean(binaryReader.ReadString());
						boolRebillRees = System.Convert.ToBoolean(binaryReader.ReadString());
						boolUpdateFeeDescription = System.Convert.ToBoolean(binaryReader.ReadString());
						strUpdateFeeDescription = binaryReader.ReadString();
						
						// Standard discounts follow the same pattern: an Int16 count, then one
						// percentage per entry.
						short str9 = System.Convert.ToInt16(binaryReader.ReadString());
						try {
                            standardDiscount = null;
						}
						catch (Exception ex9) {
						}
						
						standardDiscount = new StandardDiscounts[str9];
						for (n = 0; n < standardDiscount.Length; n++) {
							standardDiscount[n] = new StandardDiscounts();
						}
						
						
						r = 0;
						while (r < str9) {
							standardDiscount[r].Percent = System.Convert.ToSingle(binaryReader.ReadString());
							r += 1;
						}
					}
					
					// The file export settings for bills, reminders and credit bills are present
					// in every version.
					saveFileAuto = System.Convert.ToBoolean(binaryReader.ReadString());
                    
					saveFileResolution = System.Convert.ToInt16(binaryReader.ReadString());
					saveFileBit = System.Convert.ToInt16(binaryReader.ReadString());
					
					saveFileFormat = binaryReader.ReadString();
					saveFileTransparent = System.Convert.ToBoolean(binaryReader.ReadString());
					saveFileNameBill = binaryReader.ReadString();
					saveFileNameBillRemind = binaryReader.ReadString();
					saveFileNameCreditBill = binaryReader.ReadString();
					
					saveFilePathBill = binaryReader.ReadString();
					saveFilePathBillRemind = binaryReader.ReadString();
					saveFilePathCreditBill = binaryReader.ReadString();
					
					// Version 2 added the name and path settings for the customer, agreement and
					// cancel documents. For a version 1 file these fields keep their current
					// values.
					if (num >= 2) {
						
						saveFileNameDocumentCustomer = binaryReader.ReadString();
						saveFileNameDocumentAgreement = binaryReader.ReadString();
						saveFileNameDocumentCancel = binaryReader.ReadString();
						
						saveFilePathDocumentCustomer = binaryReader.ReadString();
						saveFilePathDocumentAgreement = binaryReader.ReadString();
						saveFilePathDocumentCancel = binaryReader.ReadString();
					}
					
					// Version 3 added the two date flags for each of the six document kinds: first
					// all print-date flags, then all document-date flags.
					if (num >= 3) {
						
						saveFileBillPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileBillRemindPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileCreditBillPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
						
						saveFileDocumentCustomerPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentAgreementPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentCancelPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
						
						saveFileBillDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileBillRemindDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileCreditBillDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
						
						saveFileDocumentCustomerDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentAgreementDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentCancelDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// Offer export settings were added in version 13.
					if (num >= 13) {
						
						saveFileNameOffer = binaryReader.ReadString();
						saveFilePathOffer = binaryReader.ReadString();
						
						saveFileOfferPrintDate = System.Convert.ToBoolean(binaryReader.ReadString());
						saveFileOfferDocumentDate = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// These search and new-marking options are present in every version. Note that
					// the substring option between them is version-gated, so the read order here
					// interleaves gated and ungated fields.
					boolOptimizePerformance = System.Convert.ToBoolean(binaryReader.ReadString());
					boolAdvancedSearchAuto = System.Convert.ToBoolean(binaryReader.ReadString());
					boolAdvancedSearchOpen = System.Convert.ToBoolean(binaryReader.ReadString());
					boolUnmarkNewAuto = System.Convert.ToBoolean(binaryReader.ReadString());
					boolUnmarkNewDays = System.Convert.ToBoolean(binaryReader.ReadString());
					intUnmarkNewDays = System.Convert.ToInt16(binaryReader.ReadString());
					
					if (num >= 4) {
						boolIncludeAllSubstrings = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					// maxDropDown, fillCustomerComboBoxes and customerSearchHistory are read for
					// every version, directly after the version 4 substring flag.
					maxDropDown = System.Convert.ToInt16(binaryReader.ReadString());
					fillCustomerComboBoxes = System.Convert.ToBoolean(binaryReader.ReadString());
					
					customerSearchHistory = System.Convert.ToInt16(binaryReader.ReadString());
					
					// The document insert options appear in version 3 files, but they come after
					// the search options, not next to the other version 3 fields.
					if (num >= 3) {
						boolInsertDocumentAgreement = System.Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentAgreementAsk = System.Convert.ToBoolean(binaryReader.ReadString());
						
						boolInsertDocumentCancel = System.Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancelAsk = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// The PDF metadata, per-document security flags, passwords and permission
					// flags were all added in version 4, in this order.
					if (num >= 4) {
						
						pdfTitle = binaryReader.ReadString();
						pdfAuthor = binaryReader.ReadString();
						pdfSubject = binaryReader.ReadString();
						pdfKeywords = binaryReader.ReadString();
						
						pdfSecurityBill = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityBillRemind = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityCreditBill = System.Convert.ToBoolean(binaryReader.ReadString());
						
						pdfSecurityDocumentAgreement = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentCustomer = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentCancel = System.Convert.ToBoolean(binaryReader.ReadString());
						
						// The PDF passwords are stored as plain strings, unlike the e-mail
						// credentials below.
						pdfUserPassword = binaryReader.ReadString();
						pdfOwnerPassword = binaryReader.ReadString();
						
						pdfEncrypted40Bit = System.Convert.ToBoolean(binaryReader.ReadString());
						
						pdfPermitAccessibilityExtractContent = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitAnnotations = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitAssembleDocument = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitExtractContent = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitFormsFill = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitFullQualityPrint = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitModifyDocument = System.Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitPrint = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					
					if (num >= 6) {
						string get_sqlOrderResults = binaryReader.ReadString();
						sqlOrderResults = get_sqlOrderResults;
						// Only "ASC", "DESC" or an empty string are kept; any other stored value
						// becomes empty. The comparison is case-sensitive, so "asc" is also reset
						// to "".
						if ((get_sqlOrderResults != "ASC") && ((sqlOrderResults != "DESC") && (sqlOrderResults != ""))) {
							sqlOrderResults = "";
						}
					}
					
					// Mail server settings were added in version 7, wait and max in version 9, the
					// sleep-mode flag in version 16, and credentials with SSL in version 17. They
					// are read in that order even though culture settings from version 8 follow
					// them in the file.
					if (num >= 7) {
						emailSmptServer = binaryReader.ReadString();
						emailPort = binaryReader.ReadString();
						
						emailTimeOut = System.Convert.ToInt16(binaryReader.ReadString());
						
						emailPickupDirectoryLocation = binaryReader.ReadString();
						emailSpecifiedPickupDirectory = System.Convert.ToBoolean(binaryReader.ReadString());
						emailFileName = binaryReader.ReadString();
					}
					
					if (num >= 9) {
						emailWait = System.Convert.ToInt16(binaryReader.ReadString());
						emailMax = System.Convert.ToInt16(binaryReader.ReadString());
					}
					
					if (num >= 16) {
						emailPreventSleepMode = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					
					if (num >= 17) {
						// The credentials are stored in the form produced by EnCryptString in
						// SaveSettings, so they are passed through DeCryptString on the way in.
						emailUsername = DeCryptString(binaryReader.ReadString());
						emailPassword = DeCryptString(binaryReader.ReadString());
						emailSsl = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// Culture name and code page from version 8 are also written alone to
					// EEset_Simple.bin by SaveSimplifiedSettings.
					if (num >= 8) {
						
						cultureName = binaryReader.ReadString();
						
						
						encodingCodePage = System.Convert.ToInt32(binaryReader.ReadString());
						
					}
					
					if (num >= 12) {
						intUpdateCurrentListMax = System.Convert.ToInt32(binaryReader.ReadString());
					}
					
					if (num >= 18) {
						saveFileNameTextDocument = binaryReader.ReadString();
						saveFilePathTextDocument = binaryReader.ReadString();
						saveFileDateTextDocument = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// Files older than version 19 get fixed defaults for the city options instead
					// of keeping previous values: suggest on, both add options off.
					if (num >= 19) {
						customerSuggestCity = System.Convert.ToBoolean(binaryReader.ReadString());
						customerAddCitiesCapital = System.Convert.ToBoolean(binaryReader.ReadString());
						customerAddCities = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					else {
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}
					
					// Files older than version 20 default to suggesting the country.
					if (num >= 20) {
						customerSuggestCountry = System.Convert.ToBoolean(binaryReader.ReadString());
					}
					else {
						customerSuggestCountry = true;
					}
					
					// Each e-mail count is checked against the range 1 to 9999, and an
					// out-of-range value is reset to 1, not to the nearest bound. For example, 0
					// becomes 1 and 10000 also becomes 1. This runs for every version, so it also
					// covers the fields' previous values when the file is older than version 7 or
					// 9.
					if (((int)emailTimeOut).CompareTo(1) < 0 || ((int)emailTimeOut).CompareTo(9999) > 0) {
						emailTimeOut = 1;
					}
					if (((int)emailWait).CompareTo(1) < 0 || ((int)emailWait).CompareTo(9999) > 0) {
						emailWait = 1;
					}
					if (((int)emailMax).CompareTo(1) < 0 || ((int)emailMax).CompareTo(9999) > 0) {
						emailMax = 1;
					}
					
					// Closing the stream before returning releases the file; the reader is not
					// closed separately.
					fileStream.Close();
                    
					Text = str;
                    return true;
				}
				catch (Exception ex) {
					try {
						// fileStream is null when the open itself failed; the resulting exception
						// is swallowed by the inner catch.
						fileStream.Close();
					}
					catch (Exception ex13) {
					}
					
					// A missing file is treated as having no saved settings, so it returns at once
					// without retrying or sleeping.
					if (ex is System.IO.FileNotFoundException) {
						//Skapa inga fel-meddelanden för ett sådant fel
						return false;
					}
					
					// Any other error, such as the file being locked or a parse failure, waits
					// before the next attempt.
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				finally {
					// Runs after every attempt, whether it returned or threw.
					ProcessStop();
				}
                
				nr += 1;
			}
            // Reached only after all maxLoadAttempts failed with errors other than a missing file.
            Text = str;
			return false;
		}
        
		/// <summary>
		/// Writes EEset_Simple.bin with the same "Settings20" header, followed only by the culture
		/// name and the code page as text. It retries up to maxSaveAttempts times and returns true
		/// on the first complete write, or false if every attempt throws.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream fileStream = null;
			
			int nr = 0;
            
			while (nr < maxSaveAttempts) {
				try {
					
					// FileMode.Create truncates an existing file, so each attempt starts from an
					// empty file.
					fileStream = new System.IO.FileStream(binDirectory + "EEset_Simple.bin", System.IO.FileMode.Create);
					
					
					BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
					binaryWriter.Write("Settings20");
                    
					// A null cultureName makes BinaryWriter.Write throw, which turns into a retry.
					binaryWriter.Write(cultureName);
					
					binaryWriter.Write(encodingCodePage.ToString());
					
					fileStream.Close();
					return true;
				}
				catch (Exception ex) {
					// If the stream could not be created, fileStream is null or still refers to an
					// earlier attempt, and the resulting exception is ignored.
					try {
						fileStream.Close();
					}
					catch (Exception ex13) {
					}
					
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				
				nr += 1;
			}
			// After the last failed attempt the stream is closed once more; errors from that close
			// are ignored.
			try {
				fileStream.Close();
			}
			catch (Exception ex31) {
			}
			return false;
		}
        
		/// <summary>
		/// Writes every current setting to EEset.bin in the version 20 layout and returns true
		/// after the first attempt that completes. While retrying it shows a status suffix in the
		/// form title, and it restores the original title whichever way it ends.
		/// </summary>
		private bool SaveSettings()
		{
			
			
			string str = Text;
			
			FileStream fileStream = null;
			int nr = 0;
            
			while (nr < maxSaveAttempts) {
				try {
					
					// The file is recreated on each attempt, so a failed attempt leaves a
					// truncated or partial file until a later attempt succeeds.
					fileStream = new System.IO.FileStream(binDirectory + "EEset.bin", System.IO.FileMode.Create);
					
					BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
					// The header must stay "Settings20" for this layout. LoadSettings uses the
					// number to decide which sections to read, and only files of version 14 or
					// lower carry the price group, term, unit, currency, VAT, country, title,
					// numbering and discount sections. This method does not write any of them.
					binaryWriter.Write("Settings20");
					
					// The count comes first so the loader can size the array before reading the
					// records; the loader parses it as Int16.
					binaryWriter.Write(documentSize.Length.ToString());
					// Numbers are written with ToString in the current culture, so the
					// pixels-per-centimetre value may contain a decimal comma; LoadSettings
					// replaces it before parsing.
					binaryWriter.Write(floatPixelPerCm.ToString());
					
					
					int num;
                    
					for (num = 0; num < documentSize.Length; num++) {
                        // Each document size is written as X, Y, then name, which is the order the
                        // loader reads them back.
                        binaryWriter.Write(documentSize[num].X.ToString());
						binaryWriter.Write(documentSize[num].Y.ToString());
						
						binaryWriter.Write(documentSize[num].Name);
					}
					
					
					// Booleans are written as bool.ToString output and read back with
					// Convert.ToBoolean.
					binaryWriter.Write(boolMessageValidate.ToString());
					binaryWriter.Write(boolMessageDelete.ToString());
					binaryWriter.Write(boolMessageHelp.ToString());
					
					
					binaryWriter.Write(searchMaxResults.ToString());
					
					
					
					
					// From here on the write order must match the read order in LoadSettings field
					// for field. Inserting or moving a write shifts every later value and makes
					// the loader parse the wrong strings.
					binaryWriter.Write(saveFileAuto.ToString());
					
					binaryWriter.Write(saveFileResolution.ToString());
					binaryWriter.Write(saveFileBit.ToString());
					
					binaryWriter.Write(saveFileFormat);
					binaryWriter.Write(saveFileTransparent.ToString());
					binaryWriter.Write(saveFileNameBill);
					binaryWriter.Write(saveFileNameBillRemind);
					
					binaryWriter.Write(saveFileNameCreditBill);
					
					binaryWriter.Write(saveFilePathBill);
					binaryWriter.Write(saveFilePathBillRemind);
					binaryWriter.Write(saveFilePathCreditBill);
					
					binaryWriter.Write(saveFileNameDocumentCustomer);
					binaryWriter.Write(saveFileNameDocumentAgreement);
					
					binaryWriter.Write(saveFileNameDocumentCancel);
					
					binaryWriter.Write(saveFilePathDocumentCustomer);
					binaryWriter.Write(saveFilePathDocumentAgreement);
					
					
					binaryWriter.Write(saveFilePathDocumentCancel);
					
					binaryWriter.Write(saveFileBillPrintDate.ToString());
					
					binaryWriter.Write(saveFileBillRemindPrintDate.ToString());
					
					binaryWriter.Write(saveFileCreditBillPrintDate.ToString());
					
					binaryWriter.Write(saveFileDocumentCustomerPrintDate.ToString());
					
					binaryWriter.Write(saveFileDocumentAgreementPrintDate.ToString());
					
					binaryWriter.Write(saveFileDocumentCancelPrintDate.ToString());
					
					binaryWriter.Write(saveFileBillDocumentDate.ToString());
					
					binaryWriter.Write(saveFileBillRemindDocumentDate.ToString());
					
					binaryWriter.Write(saveFileCreditBillDocumentDate.ToString());
					
					binaryWriter.Write(saveFileDocumentCustomerDocumentDate.ToString());
					
					binaryWriter.Write(saveFileDocumentAgreementDocumentDate.ToString());
					
					binaryWriter.Write(saveFileDocumentCancelDocumentDate.ToString());
					
					// The offer fields sit after the document dates here, where version 13 readers
					// expect them.
					binaryWriter.Write(saveFileNameOffer);
					binaryWriter.Write(saveFilePathOffer);
					binaryWriter.Write(saveFileOfferPrintDate.ToString());
					
					binaryWriter.Write(saveFileOfferDocumentDate.ToString());
					
					binaryWriter.Write(boolOptimizePerformance.ToString());
					
					binaryWriter.Write(boolAdvancedSearchAuto.ToString());
					binaryWriter.Write(boolAdvancedSearchOpen.ToString());
					binaryWriter.Write(boolUnmarkNewAuto.ToString());
					binaryWriter.Write(boolUnmarkNewDays.ToString());
					binaryWriter.Write(intUnmarkNewDays.ToString());
					// The substring flag sits between intUnmarkNewDays and maxDropDown, the same
					// position the loader reads it from for version 4 and later.
					binaryWriter.Write(boolIncludeAllSubstrings.ToString());
					binaryWriter.Write(maxDropDown.ToString());
					binaryWriter.Write(fillCustomerComboBoxes.ToString());
					
					
					binaryWriter.Write(customerSearchHistory.ToString());
					
					binaryWriter.Write(boolInsertDocumentAgreement.ToString());
					
					binaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
					
					binaryWriter.Write(boolInsertDocumentCancel.ToString());
					binaryWriter.Write(boolInsertDocumentCancelAsk.ToString());
					
					
					binaryWriter.Write(pdfTitle);
					binaryWriter.Write(pdfAuthor);
					binaryWriter.Write(pdfSubject);
					binaryWriter.Write(pdfKeywords);
					
					binaryWriter.Write(pdfSecurityBill.ToString());
					binaryWriter.Write(pdfSecurityBillRemind.ToString());
					binaryWriter.Write(pdfSecurityCreditBill.ToString());
					
					binaryWriter.Write(pdfSecurityDocumentAgreement.ToString());
					binaryWriter.Write(pdfSecurityDocumentCustomer.ToString());
					binaryWriter.Write(pdfSecurityDocumentCancel.ToString());
					
					binaryWriter.Write(pdfUserPassword);
					binaryWriter.Write(pdfOwnerPassword);
					
					binaryWriter.Write(pdfEncrypted40Bit.ToString());
					
					binaryWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
					
					binaryWriter.Write(pdfPermitAnnotations.ToString());
					binaryWriter.Write(pdfPermitAssembleDocument.ToString());
					binaryWriter.Write(pdfPermitExtractContent.ToString());
					binaryWriter.Write(pdfPermitFormsFill.ToString());
					
					binaryWriter.Write(pdfPermitFullQualityPrint.ToString());
					
					binaryWriter.Write(pdfPermitModifyDocument.ToString());
					binaryWriter.Write(pdfPermitPrint.ToString());
					
					
					
					// The sort order is written as is; the loader resets anything other than
					// "ASC", "DESC" or empty.
					binaryWriter.Write(sqlOrderResults);
					
					
					binaryWriter.Write(emailSmptServer);
					
					binaryWriter.Write(emailPort);
					
					
					binaryWriter.Write(emailTimeOut.ToString());
					
					binaryWriter.Write(emailPickupDirectoryLocation);
					
					binaryWriter.Write(emailSpecifiedPickupDirectory.ToString());
					
					binaryWriter.Write(emailFileName);
					
					binaryWriter.Write(emailWait.ToString());
					
					binaryWriter.Write(emailMax.ToString());
					
					binaryWriter.Write(emailPreventSleepMode.ToString());
					
					
					// The username and password are passed through EnCryptString; LoadSettings
					// reverses this with DeCryptString for files of version 17 and later.
					binaryWriter.Write(EnCryptString(emailUsername));
					
					binaryWriter.Write(EnCryptString(emailPassword));
					
					binaryWriter.Write(emailSsl.ToString());
					
					
					
					// Culture and code page come after the e-mail block, matching the order in
					// which the loader reads the version 8 fields.
					binaryWriter.Write(cultureName);
					
					
					
					binaryWriter.Write(encodingCodePage.ToString());
					
					
					
					binaryWriter.Write(intUpdateCurrentListMax.ToString());
					
					
					binaryWriter.Write(saveFileNameTextDocument);
					
					binaryWriter.Write(saveFilePathTextDocument);
					
					binaryWriter.Write(saveFileDateTextDocument.ToString());
					
					
					
					// The version 19 city options and the version 20 country option are the last
					// fields, so older loaders that stop earlier simply never read them.
					binaryWriter.Write(customerSuggestCity.ToString());
					
					binaryWriter.Write(customerAddCitiesCapital.ToString());
					
					binaryWriter.Write(customerAddCities.ToString());
					
					binaryWriter.Write(customerSuggestCountry.ToString());
					
					// Closing the stream flushes the writer's buffered data to the file before
					// true is returned.
					fileStream.Close();
                    
					Text = str;
					
					return true;
				}
				catch (Exception ex) {
					// A failed close, for example on a null stream, is ignored so that the retry
					// can proceed.
					try {
						fileStream.Close();
					}
					catch (Exception ex13) {
					}
					
					// The title shows the original text plus a status suffix while attempts are
					// failing; it is reset on success and after the final failure.
					Text = str + " " + "(Sparar Inställningar...)" + "";
					
					
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				
				
				nr += 1;
			}
			try {
				fileStream.Close();
			}
			catch (Exception ex31) {
			}
			
			// Reached only after all maxSaveAttempts attempts threw; the title is restored and
			// false is returned.
			Text = str;
			
			return false;
		}
	}
}
