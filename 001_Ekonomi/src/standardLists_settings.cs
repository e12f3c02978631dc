/*
 * Saves the form's settings fields to a binary file and reads them back. SaveSettings writes a
 * "Settings20" header and then every value as a length-prefixed string, most of them through
 * ToString. LoadSettings reads the header, works out a format version from it, then reads the
 * fields in the same order. It skips fields that older versions lack or gives them defaults, and
 * it reads legacy blocks that only files up to version 14 contain. Because both sides share one
 * field order, a new value must go in the same position in both, behind a new version check. All
 * three methods retry failed attempts with a pause; SaveSimplifiedSettings writes only the culture
 * name and code page to a separate file.
 */
#region Using Directives

using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

#endregion

namespace Ekonomi
{
	public partial class StandardList : Form
	{
		#region Methods (3)

		// Private Methods (3)

		private bool LoadSettings() {
			// Hämtar information om IP-adress
			localIpAddress = GetInformationIpAddress();

			// Läser senaste inställningsfil.
			BinaryReader stream;
			// Returns true once EEset.bin has been read through its last field. It returns false
			// at once when the file does not exist, and after maxLoadAttempts failed attempts in
			// any other case.
			int version = 0;
			// The form title is captured before the loop and restored on both the success path and
			// the give-up path.
			string strText = Text;
			// ProcessStart is called once, while ProcessStop sits in the finally block below, so
			// it runs at the end of every attempt, including the attempt that returns.
			ProcessStart();
			FileStream file = null;
			// Each attempt reopens the file and reads again from the start. Fields assigned before
			// a failing read keep the values that attempt gave them.
			for (int i = 0; i < maxLoadAttempts; i++) {
				try {
					file = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					stream = new BinaryReader(file);
					string text = stream.ReadString();
					// The version comes from the header characters at index 8 onward. "Settings20"
					// has length 10, so Substring(8, 2) yields 20; a nine-character header such as
					// "Settings9" yields its last character, 9. Any other length leaves version at
					// 0, which reads every legacy block and skips every field gated by a minimum
					// version.
					version = 0;
					// Kollar vilken version
					if (text.Length == 9) {
						version = Convert.ToInt16(text[8].ToString());
					} else if (text.Length == 10) {
						version = Convert.ToInt16(text.Substring(8, 2));
					}

					// Legacy blocks exist only in files up to version 14. SaveSettings writes
					// "Settings20" and none of these blocks, so files it produces go straight to
					// the document sizes.
					if (version <= 14) {
						try { priceGroup = null; } catch (Exception) { }
						// Exactly five price group names are read here; the file stores no count
						// for them.
						priceGroup = new PriceGroup[5];
						for (int ii = 0; ii < priceGroup.Length; ii++) {
							priceGroup[ii] = new PriceGroup();
							priceGroup[ii].Name = stream.ReadString();
						}
					}

					// The size count and pixels-per-cm come before the size entries, matching
					// SaveSettings, which writes documentSize.Length, then floatPixelPerCm, then
					// three strings per size.
					short numberOfSizes = Convert.ToInt16(stream.ReadString());
					// SaveSettings writes floats with the current culture, which may use a decimal
					// comma. Turning "2,5" into "2.5" and parsing it with the invariant culture
					// gives 2.5 whichever culture wrote the file.
					floatPixelPerCm = Convert.ToSingle(stream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					// Dokumentstorlekar
					try { documentSize = null; } catch (Exception) { }
					// The array is sized from the file's count, so a count of 0 leaves it empty,
					// and a negative count throws and fails this attempt.
					documentSize = new DocumentSize[numberOfSizes];
					for (int ii = 0; ii < documentSize.Length; ii++) {
						documentSize[ii] = new DocumentSize();
					}
					for (int i2 = 0; i2 < numberOfSizes; i2++) {
						documentSize[i2].X = Convert.ToSingle(stream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i2].Y = Convert.ToSingle(stream.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i2].Name = stream.ReadString();
						// Width and height are clamped to the range 1 to 99, so a stored 150
						// becomes 99 and 0.5 becomes 1.
						if (documentSize[i2].X > 99) {
							documentSize[i2].X = 99;
						}
						if (documentSize[i2].X < 1) {
							documentSize[i2].X = 1;
						}
						if (documentSize[i2].Y > 99) {
							documentSize[i2].Y = 99;
						}
						if (documentSize[i2].Y < 1) {
							documentSize[i2].Y = 1;
						}
					}

					if (version <= 14) {
						// Terms are read as a count followed by name and day pairs; the nested
						// units block is read straight after them in the same legacy section.
						short numberOfTerms = Convert.ToInt16(stream.ReadString());
						try { term = null; } catch (Exception) { }
						term = new Terms[numberOfTerms];
						for (int ii = 0; ii < term.Length; ii++) {
							term[ii] = new Terms();
						}
						for (int i3 = 0; i3 < numberOfTerms; i3++) {
							term[i3].Name = stream.ReadString();
							term[i3].Days = Convert.ToInt16(stream.ReadString());
						}

						if (version <= 14) {
							short units = Convert.ToInt16(stream.ReadString());
							try { unit = null; } catch (Exception) { }
							unit = new Units[units];
							for (int ii = 0; ii < unit.Length; ii++) {
								unit[ii] = new Units();
							}
							for (int i9 = 0; i9 < units; i9++) {
								unit[i9].Name = stream.ReadString();
								unit[i9].Abbreviation = stream.ReadString();
							}
						}
					}

					// Currencies appear only in files up to version 13. Inside each entry, RoundUp
					// and RoundDown exist from version 10 and Default from version 11. A
					// version-12 file therefore reads both groups, and a version-9 file reads
					// neither.
					if (version <= 13) {
						// Valuta
						short numberOfCurr = Convert.ToInt16(stream.ReadString());
						try { currency = null; } catch (Exception) { }
						currency = new Currencies[numberOfCurr];
						for (int ii = 0; ii < currency.Length; ii++) {
							currency[ii] = new Currencies();
						}
						for (int i3 = 0; i3 < numberOfCurr; i3++) {
							currency[i3].International = stream.ReadString();
							currency[i3].Name = stream.ReadString();
							currency[i3].Abbreviation = stream.ReadString();
							// Convert.ToBoolean accepts the "True" and "False" text that
							// bool.ToString produces when settings are saved.
							currency[i3].Suffix = Convert.ToBoolean(stream.ReadString());
							currency[i3].Decimals = Convert.ToInt16(stream.ReadString());
							currency[i3].Round = Convert.ToDouble(stream.ReadString());
							currency[i3].Divider = Convert.ToBoolean(stream.ReadString());
							currency[i3].StringDivider = stream.ReadString();
							currency[i3].UseInternational = Convert.ToBoolean(stream.ReadString());
							currency[i3].UseAbbreviation = Convert.ToBoolean(stream.ReadString());
							currency[i3].Ignore = Convert.ToDouble(stream.ReadString());
							currency[i3].Redebit = Convert.ToDouble(stream.ReadString());
							if (version >= 10) {
								currency[i3].RoundUp = Convert.ToBoolean(stream.ReadString());
								currency[i3].RoundDown = Convert.ToBoolean(stream.ReadString());
							}
							if (version >= 11) {
								currency[i3].Default = Convert.ToBoolean(stream.ReadString());
							}
						}
					}

					if (version <= 14) {
						// Momssatser
						short numberOfVats = Convert.ToInt16(stream.ReadString());
						// VAT rates, countries and titles follow each other as count-prefixed
						// lists, all inside the version-14 legacy section.
						try { vat = null; } catch (Exception) { }
						vat = new Vats[numberOfVats];
						for (int ii = 0; ii < vat.Length; ii++) {
							vat[ii] = new Vats();
						}
						for (int i3 = 0; i3 < numberOfVats; i3++) {
							vat[i3].Name = stream.ReadString();
							vat[i3].Percentage = Convert.ToSingle(stream.ReadString());
						}

						if (version <= 14) {
							short numberOfFeeTexts = Convert.ToInt16(stream.ReadString());
							try { country = null; } catch (Exception) { }
							country = new Countries[numberOfFeeTexts];
							for (int ii = 0; ii < country.Length; ii++) {
								country[ii] = new Countries();
							}
							for (int i3 = 0; i3 < numberOfFeeTexts; i3++) {
								country[i3].Name = stream.ReadString();
								country[i3].Currency = stream.ReadString();
							}

							if (version <= 14) {
								short numberOfTitles = Convert.ToInt16(stream.ReadString());
								try { title = null; } catch (Exception) { }
								title = new Titles[numberOfTitles];
								for (int ii = 0; ii < title.Length; ii++) {
									title[ii] = new Titles();
								}
								for (int i3 = 0; i3 < numberOfTitles; i3++) {
									title[i3].Name = stream.ReadString();
								}
							}
						}
					}

					// Betalare
					boolMessageValidate = Convert.ToBoolean(stream.ReadString());
					// These message flags and the search limit are read for every version, right
					// after the document sizes in version-20 files.
					boolMessageDelete = Convert.ToBoolean(stream.ReadString());
					boolMessageHelp = Convert.ToBoolean(stream.ReadString());
					searchMaxResults = Convert.ToInt16(stream.ReadString());

					// Nummer & OCR
					if (version <= 14) {
						// The numbering, OCR, reminder and discount values form one continuous
						// legacy run. Every field in it must be read in this exact order, or all
						// later strings shift.
						minimumOrderNumber = Convert.ToInt32(stream.ReadString());
						separateOrderNumber = Convert.ToBoolean(stream.ReadString());
						increamentOrderNumber = Convert.ToInt32(stream.ReadString());
						minimumTicketNumber = Convert.ToInt32(stream.ReadString());
						increamentTicketNumber = Convert.ToInt32(stream.ReadString());
						minimumAgreementNumber = Convert.ToInt32(stream.ReadString());
						increamentAgreementNumber = Convert.ToInt32(stream.ReadString());
						minimumCustomerNumber = Convert.ToInt32(stream.ReadString());
						increamentCustomerNumber = Convert.ToInt32(stream.ReadString());
						generateCustomerNumber = Convert.ToBoolean(stream.ReadString());
						minimumBillNumber = Convert.ToInt32(stream.ReadString());
						increamentBillNumber = Convert.ToInt32(stream.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(stream.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(stream.ReadString());
						minimumFeeNumber = Convert.ToInt32(stream.ReadString());
						increamentFeeNumber = Convert.ToInt32(stream.ReadString());
						ocrUse = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(stream.ReadString());
						ocrBillNumber = Convert.ToBoolean(stream.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(stream.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(stream.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(stream.ReadString());
						maximumOcrNumber = Convert.ToInt16(stream.ReadString());
						minimumOcrNumber = Convert.ToInt16(stream.ReadString());
						fillOcrNumber = stream.ReadString();
						// Påminnelser & Rekvisitions
						maxBillRemind = Convert.ToInt16(stream.ReadString());
						feeBillRemind = Convert.ToInt16(stream.ReadString());
						maxOneBillRemind = Convert.ToBoolean(stream.ReadString());
						boolRebillRees = Convert.ToBoolean(stream.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(stream.ReadString());
						strUpdateFeeDescription = stream.ReadString();
						// Rabatt
						short numberOfDiscounts = Convert.ToInt16(stream.ReadString());
						// Discounts are read as a count followed by one percentage per entry.
						try { standardDiscount = null; } catch (Exception) { }
						standardDiscount = new StandardDiscounts[numberOfDiscounts];
						for (int ii = 0; ii < standardDiscount.Length; ii++) {
							standardDiscount[ii] = new StandardDiscounts();
						}
						for (int i2 = 0; i2 < numberOfDiscounts; i2++) {
							standardDiscount[i2].Percent = Convert.ToSingle(stream.ReadString());
						}
					}

					// Spara Faktura mm
					saveFileAuto = Convert.ToBoolean(stream.ReadString());
					// Save-file settings are read for every version, but the file gains fields
					// over time: document names and paths at version 2, the date flags at version
					// 3, and offer fields at version 13.
					saveFileResolution = Convert.ToInt16(stream.ReadString());
					saveFileBit = Convert.ToInt16(stream.ReadString());
					saveFileFormat = stream.ReadString();
					saveFileTransparent = Convert.ToBoolean(stream.ReadString());
					saveFileNameBill = stream.ReadString();
					saveFileNameBillRemind = stream.ReadString();
					saveFileNameCreditBill = stream.ReadString();
					saveFilePathBill = stream.ReadString();
					saveFilePathBillRemind = stream.ReadString();
					saveFilePathCreditBill = stream.ReadString();
					// A field gated by a minimum version is only read when the file is at least
					// that version. Otherwise it keeps whatever value it held before this method
					// ran.
					if (version >= 2) {
						saveFileNameDocumentCustomer = stream.ReadString();
						saveFileNameDocumentAgreement = stream.ReadString();
						saveFileNameDocumentCancel = stream.ReadString();
						saveFilePathDocumentCustomer = stream.ReadString();
						saveFilePathDocumentAgreement = stream.ReadString();
						saveFilePathDocumentCancel = stream.ReadString();
					}
					if (version >= 3) {
						saveFileBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(stream.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(stream.ReadString());
					}
					if (version >= 13) {
						saveFileNameOffer = stream.ReadString();
						saveFilePathOffer = stream.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(stream.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(stream.ReadString());
					}

					// Avancerad Sökning, Okläggor & Optimera rutinerna.
					boolOptimizePerformance = Convert.ToBoolean(stream.ReadString());
					// These six values are read for all versions; boolIncludeAllSubstrings joined
					// them at version 4.
					boolAdvancedSearchAuto = Convert.ToBoolean(stream.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(stream.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(stream.ReadString());
					intUnmarkNewDays = Convert.ToInt16(stream.ReadString());
					if (version >= 4) {
						boolIncludeAllSubstrings = Convert.ToBoolean(stream.ReadString());
					}

					// Utseende & Sök historik
					maxDropDown = Convert.ToInt16(stream.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(stream.ReadString());
					customerSearchHistory = Convert.ToInt16(stream.ReadString());

					// Automatiska Treideringsavtal
					if (version >= 3) {
						// These flags sit after the appearance values in the file, even though
						// they date from version 3, because SaveSettings writes them in this
						// position.
						boolInsertDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(stream.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(stream.ReadString());
					}
					// PDF info
					if (version >= 4) {
						// The PDF metadata, security and permission fields form one block that is
						// present from version 4.
						pdfTitle = stream.ReadString();
						pdfAuthor = stream.ReadString();
						pdfSubject = stream.ReadString();
						pdfKeywords = stream.ReadString();
						pdfSecurityBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(stream.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(stream.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(stream.ReadString());
						pdfUserPassword = stream.ReadString();
						pdfOwnerPassword = stream.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(stream.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(stream.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(stream.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(stream.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(stream.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(stream.ReadString());
						pdfPermitPrint = Convert.ToBoolean(stream.ReadString());
					}
					// Only "ASC", "DESC" or an empty string are kept, and the comparison is
					// case-sensitive. For example, a stored "asc" becomes "".
					if (version >= 6) {
						string strTemp = stream.ReadString();
						sqlOrderResults = strTemp;
						if (strTemp != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "") {
							sqlOrderResults = "";
						}
					}
					// E-Post
					if (version >= 7) {
						// The e-mail fields are spread over versions 7, 9, 16 and 17, but in the
						// file they sit next to each other in that order.
						emailSmptServer = stream.ReadString();
						emailPort = stream.ReadString();
						emailTimeOut = Convert.ToInt16(stream.ReadString());
						emailPickupDirectoryLocation = stream.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(stream.ReadString());
						emailFileName = stream.ReadString();
					}
					// E-Post
					if (version >= 9) {
						emailWait = Convert.ToInt16(stream.ReadString());
						emailMax = Convert.ToInt16(stream.ReadString());
					}
					// E-Post
					if (version >= 16) {
						emailPreventSleepMode = Convert.ToBoolean(stream.ReadString());
					}
					// E-Post
					if (version >= 17) {
						// Credentials are written through EnCryptString in SaveSettings, and each
						// value goes through DeCryptString here.
						emailUsername = DeCryptString(stream.ReadString());
						emailPassword = DeCryptString(stream.ReadString());
						emailSsl = Convert.ToBoolean(stream.ReadString());
					}
					// Språk & Kodsida
					if (version >= 8) {
						// Culture and code page follow the version-17 e-mail fields in the file,
						// even though they are gated at version 8. The read order follows the file
						// layout, not the version number.
						cultureName = stream.ReadString();
						encodingCodePage = Convert.ToInt32(stream.ReadString());
					}

					// Maximalt antal träffar i uppdateringslistan
					if (version >= 12) {
						intUpdateCurrentListMax = Convert.ToInt32(stream.ReadString());
					}

					// Text-document file settings are present from version 18, in the same order
					// that SaveSettings writes them.
					if (version >= 18) {
						saveFileNameTextDocument = stream.ReadString();
						saveFilePathTextDocument = stream.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(stream.ReadString());
					}

					// Files older than version 19 lack these values, so they get fixed defaults
					// instead of keeping earlier values.
					if (version >= 19) {
						customerSuggestCity = Convert.ToBoolean(stream.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(stream.ReadString());
						customerAddCities = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					// Files older than version 20 lack this flag, so it defaults to true.
					if (version >= 20) {
						customerSuggestCountry = Convert.ToBoolean(stream.ReadString());
					} else {
						customerSuggestCountry = true;
					}

					// Kontrollerar Timeout
					if (emailTimeOut < 1 || emailTimeOut > 9999) {
						// The three e-mail counters are checked even when the file did not contain
						// them. Any value outside 1 to 9999 becomes 1, so both 0 and 10000 end up
						// as 1.
						emailTimeOut = 1;
					}
					if (emailWait < 1 || emailWait > 9999) {
						emailWait = 1;
					}
					if (emailMax < 1 || emailMax > 9999) {
						emailMax = 1;
					}
					// The stream is closed before returning true, and the title captured at the
					// start is put back.
					file.Close();
					Text = strText;
					return true;
				} catch (Exception exc) {
					// file is still null if the FileStream constructor threw; the inner try
					// absorbs the exception from calling Close on it.
					try { file.Close(); } catch (Exception) { }
					// A missing file ends the method at once with no retry. Other exceptions, such
					// as a locked file, an EndOfStreamException from a short file, or a
					// FormatException or OverflowException from a bad number, lead to a pause and
					// another attempt.
					if (exc is FileNotFoundException) {
						return false;
					}
					// timeBetweenSaveLoad is cast to int and used as the pause in milliseconds
					// before the next attempt.
					Thread.Sleep((int)timeBetweenSaveLoad);
				} finally {
					ProcessStop();
				}
			}
			// This point is reached only after every attempt failed with something other than a
			// missing file.
			Text = strText;
			return false;
		}

		/// <summary>
		/// Writes EEset_Simple.bin as the same "Settings20" header followed by the culture name and
		/// the code page as text. It returns true on the first complete write and false after
		/// maxSaveAttempts failures.
		/// </summary>
		private bool SaveSimplifiedSettings() {
			FileStream file = null;
			for (int i = 0; i < maxSaveAttempts; i++) {
				try {
					// FileMode.Create truncates an existing file, so each attempt writes the whole
					// content again.
					file = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter stream = new BinaryWriter(file);
					stream.Write("Settings20");
					// Språk, kodsida
					stream.Write(cultureName);
					stream.Write(encodingCodePage.ToString());
					// Avslutar
					file.Close();
					return true;
				} catch (Exception) {
					try { file.Close(); } catch (Exception) { }
					// After a failure, the stream is closed if it was opened, and the method
					// pauses before the next attempt.
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// file may be null or already closed here; any exception from Close is ignored.
			try { file.Close(); } catch (Exception) { }
			return false;
		}

		/// <summary>
		/// Writes EEset.bin in the version-20 layout. The order of writes must match what
		/// LoadSettings reads for version 20, which skips all legacy blocks, so those blocks are
		/// not written. It returns true on the first complete write and false after maxSaveAttempts
		/// failures.
		/// </summary>
		private bool SaveSettings() {
			BinaryWriter stream;
			int i;
			string strText = this.Text;
			FileStream file = null;
			for (int attempt = 0; attempt < maxSaveAttempts; attempt++) {
				try {
					file = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					stream = new BinaryWriter(file);
					// LoadSettings reads this ten-character header as version 20. A later header
					// such as "Settings21" would read as 21, but a three-digit version would give
					// length 11 and be read as version 0.
					stream.Write("Settings20");
					// Dokumentstorlekar
					stream.Write(documentSize.Length.ToString());
					// Centimeter
					stream.Write(floatPixelPerCm.ToString());
					// Each size is written as three strings, X, Y and Name, after the count and
					// pixels-per-cm written just above.
					for (i = 0; i < documentSize.Length; i++) {
						stream.Write(documentSize[i].X.ToString());
						stream.Write(documentSize[i].Y.ToString());
						stream.Write(documentSize[i].Name);
					}

					// Betalare
					stream.Write(boolMessageValidate.ToString());
					stream.Write(boolMessageDelete.ToString());
					stream.Write(boolMessageHelp.ToString());
					stream.Write(searchMaxResults.ToString());

					// Spara Faktura mm
					stream.Write(saveFileAuto.ToString());
					// The save-file values are written in the order LoadSettings expects: the
					// version-1 fields first, then the version-2, version-3 and version-13
					// additions.
					stream.Write(saveFileResolution.ToString());
					stream.Write(saveFileBit.ToString());
					stream.Write(saveFileFormat);
					stream.Write(saveFileTransparent.ToString());
					stream.Write(saveFileNameBill);
					stream.Write(saveFileNameBillRemind);
					stream.Write(saveFileNameCreditBill);
					stream.Write(saveFilePathBill);
					stream.Write(saveFilePathBillRemind);
					stream.Write(saveFilePathCreditBill);
					stream.Write(saveFileNameDocumentCustomer);
					stream.Write(saveFileNameDocumentAgreement);
					stream.Write(saveFileNameDocumentCancel);
					stream.Write(saveFilePathDocumentCustomer);
					stream.Write(saveFilePathDocumentAgreement);
					stream.Write(saveFilePathDocumentCancel);
					stream.Write(saveFileBillPrintDate.ToString());
					stream.Write(saveFileBillRemindPrintDate.ToString());
					stream.Write(saveFileCreditBillPrintDate.ToString());
					stream.Write(saveFileDocumentCustomerPrintDate.ToString());
					stream.Write(saveFileDocumentAgreementPrintDate.ToString());
					stream.Write(saveFileDocumentCancelPrintDate.ToString());
					stream.Write(saveFileBillDocumentDate.ToString());
					stream.Write(saveFileBillRemindDocumentDate.ToString());
					stream.Write(saveFileCreditBillDocumentDate.ToString());
					stream.Write(saveFileDocumentCustomerDocumentDate.ToString());
					stream.Write(saveFileDocumentAgreementDocumentDate.ToString());
					stream.Write(saveFileDocumentCancelDocumentDate.ToString());
					stream.Write(saveFileNameOffer);
					stream.Write(saveFilePathOffer);
					stream.Write(saveFileOfferPrintDate.ToString());
					stream.Write(saveFileOfferDocumentDate.ToString());

					// Avancerad Sökning, Okläggor & Optimera rutinerna.
					stream.Write(boolOptimizePerformance.ToString());
					// boolIncludeAllSubstrings is written last in this group because LoadSettings
					// reads it after intUnmarkNewDays for version 4 and later.
					stream.Write(boolAdvancedSearchAuto.ToString());
					stream.Write(boolAdvancedSearchOpen.ToString());
					stream.Write(boolUnmarkNewAuto.ToString());
					stream.Write(boolUnmarkNewDays.ToString());
					stream.Write(intUnmarkNewDays.ToString());
					stream.Write(boolIncludeAllSubstrings.ToString());

					// Utseende & Sök historik
					stream.Write(maxDropDown.ToString());
					stream.Write(fillCustomerComboBoxes.ToString());
					stream.Write(customerSearchHistory.ToString());

					// Automatiska Treideringsavtal
					stream.Write(boolInsertDocumentAgreement.ToString());
					stream.Write(boolInsertDocumentAgreementAsk.ToString());
					stream.Write(boolInsertDocumentCancel.ToString());
					stream.Write(boolInsertDocumentCancelAsk.ToString());

					// PDF info
					stream.Write(pdfTitle);
					stream.Write(pdfAuthor);
					stream.Write(pdfSubject);
					stream.Write(pdfKeywords);
					stream.Write(pdfSecurityBill.ToString());
					stream.Write(pdfSecurityBillRemind.ToString());
					stream.Write(pdfSecurityCreditBill.ToString());
					stream.Write(pdfSecurityDocumentAgreement.ToString());
					stream.Write(pdfSecurityDocumentCustomer.ToString());
					stream.Write(pdfSecurityDocumentCancel.ToString());
					stream.Write(pdfUserPassword);
					stream.Write(pdfOwnerPassword);
					stream.Write(pdfEncrypted40Bit.ToString());
					stream.Write(pdfPermitAccessibilityExtractContent.ToString());
					stream.Write(pdfPermitAnnotations.ToString());
					stream.Write(pdfPermitAssembleDocument.ToString());
					stream.Write(pdfPermitExtractContent.ToString());
					stream.Write(pdfPermitFormsFill.ToString());
					stream.Write(pdfPermitFullQualityPrint.ToString());
					stream.Write(pdfPermitModifyDocument.ToString());
					stream.Write(pdfPermitPrint.ToString());

					// sqlOrderResults is written unconditionally; LoadSettings reads it from
					// version 6 on and resets it unless it is ASC, DESC or empty.
					stream.Write(sqlOrderResults);

					// E-Post 1/3
					stream.Write(emailSmptServer);
					// The e-mail fields are written in three groups that match the version 7, 9
					// and 16 to 17 checks in LoadSettings.
					stream.Write(emailPort);
					stream.Write(emailTimeOut.ToString());
					stream.Write(emailPickupDirectoryLocation);
					stream.Write(emailSpecifiedPickupDirectory.ToString());
					stream.Write(emailFileName);
					// E-Post 2/3
					stream.Write(emailWait.ToString());
					stream.Write(emailMax.ToString());
					// E-Post 3/3
					stream.Write(emailPreventSleepMode.ToString());
					// Credentials pass through EnCryptString here and are read back through
					// DeCryptString in LoadSettings.
					stream.Write(EnCryptString(emailUsername));
					stream.Write(EnCryptString(emailPassword));
					stream.Write(emailSsl.ToString());
					// Språk & Kodsida
					stream.Write(cultureName);
					// The culture and code page must stay after the e-mail fields, because
					// LoadSettings reads them at this position.
					stream.Write(encodingCodePage.ToString());

					// Hur stor högsta träffliste som får sparas i uppdateringslistan.
					stream.Write(intUpdateCurrentListMax.ToString());
					
					// Textdokument
					stream.Write(saveFileNameTextDocument);
					// The text-document name, path and date flag are written as a group that
					// LoadSettings reads for version 18 and later.
					stream.Write(saveFilePathTextDocument);
					stream.Write(saveFileDateTextDocument.ToString());

					// Kund
					stream.Write(customerSuggestCity.ToString());
					// The three city flags are read from version 19, and the country flag after
					// them is read from version 20.
					stream.Write(customerAddCitiesCapital.ToString());
					stream.Write(customerAddCities.ToString());
					stream.Write(customerSuggestCountry.ToString());

					// Avslutar
					file.Close();
					// On success the title goes back to the text captured before the loop.
					Text = strText;
					return true;
				} catch (Exception) {
					try { file.Close(); } catch (Exception) { }
					// While retries continue, the title shows the captured text with a saving
					// suffix. Both the success path and the give-up path restore the original
					// text.
					Text = strText + " (Sparar Inställningar...)";
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// file may be null or already closed here; any exception from Close is ignored before
			// the title is restored.
			try { file.Close(); } catch (Exception) { }
			Text = strText;
			return false;
		}

		#endregion Methods
	}
}
