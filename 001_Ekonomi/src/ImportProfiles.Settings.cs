/*
 * Reads and writes the form's settings as a sequence of length-prefixed strings in binary files
 * under binDirectory, converting each string to its field type when loading. LoadSettings takes a
 * version number from the leading tag and uses it to decide which sections the file contains, so
 * its read order must mirror SaveSettings field for field. SaveSettings writes the tag
 * "Settings20" and leaves out the blocks that the loader reads only for versions 14 and below.
 * SaveSimplifiedSettings writes a separate small file holding the same tag, the culture name and
 * the code page. All three methods retry a failed attempt up to a configured count, pausing
 * timeBetweenSaveLoad between attempts, and report success as a bool.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
	public partial class ImportProfiles : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true once every field has been read from EEset.bin. Returns false at once when
		/// the file does not exist, or after maxLoadAttempts failed attempts. Any other exception,
		/// such as a string that does not convert, a truncated file or a locked file, abandons the
		/// attempt and restarts reading from the beginning of the file. Fields assigned before the
		/// failure keep their partly loaded values until a later attempt overwrites them.
		/// </summary>
		private bool LoadSettings()
		{
			//Variables
			BinaryReader StreamR;
			// Stays 0 when the tag has neither 9 nor 10 characters. Version 0 then reads every
			// block gated by "<= 14" or "<= 13" and none of the blocks gated by ">=".
			short Versn = 0;
			// Save Form Text
			string StrFrmTx = this.Text;

            // Ta reda på IP-adress
            localIpAddress = GetInformationIpAddress();

			// Indikera Load
			ProcessStart();
			// Declared outside the loop so that the catch block can close the stream that the
			// failing attempt opened.
			FileStream StreamF = null;
			int DtaI = 0;
			while (DtaI < maxLoadAttempts)
			{
				// The finally block calls ProcessStop at the end of every attempt, including the
				// successful return and the not-found return, while ProcessStart ran only once
				// before the loop.
				try
				{
					// Opened read-only. Each attempt reopens the file, so reading always starts
					// again at the version tag.
					StreamF = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					StreamR = new BinaryReader(StreamF);
					
					// Version Check
					string Versn_Str = StreamR.ReadString();
					// The version is the text after the eighth character of the tag: "Settings9"
					// has nine characters and yields 9, and "Settings20" has ten and yields 20.
					if (Versn_Str.Length == 9)
					{
						// A non-digit in this position makes Convert.ToInt16 throw, which counts
						// as a failed attempt and is retried.
						Versn = Convert.ToInt16(Versn_Str.Substring(8, 1));
					}
					else
					{
						if (Versn_Str.Length == 10)
						{
							Versn = Convert.ToInt16(Versn_Str.Substring(8, 2));
						}
					}

					// Five price group names are stored only in files of version 14 or lower.
					// Newer files, including those SaveSettings writes, go straight to the
					// document sizes, and priceGroup is left unassigned by this load.
					if (Versn <= 14)
					{
						// Price Group
						try
						{
							priceGroup = null;
						}
						catch (Exception excp)
						{
						}
                        priceGroup = new PriceGroup[5];
						int DtaI1 = 0;
						while (DtaI1 < priceGroup.Length)
						{
							priceGroup[DtaI1] = new PriceGroup();
							priceGroup[DtaI1].Name = StreamR.ReadString();
							DtaI1++;
						}
					}

					// Document Size
					short DocSizeNum = Convert.ToInt16(StreamR.ReadString());
					// Read with either a decimal comma or a point, whichever culture ToString used
					// when saving. A value that does not parse is retried like a busy file.
					floatPixelPerCm = Convert.ToSingle(StreamR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					try
					{
						documentSize = null;
					}
					catch (Exception excp)
					{
					}
					// The count read just before sets the array length. A count of zero gives an
					// empty array and skips the value loop. A negative count makes the allocation
					// throw, which is treated as a failed attempt.
					documentSize = new DocumentSize[DocSizeNum];
					int DtaI2 = 0;
					while (DtaI2 < documentSize.Length)
					{
						// Every slot is created before any values are read, so the next loop can
						// assign into it.
						documentSize[DtaI2] = new DocumentSize();
						DtaI2++;
					}
					int DtaI3 = 0;
					while (DtaI3 < DocSizeNum)
					{
						// Each size is stored as X, then Y, then the name, the same order
						// SaveSettings writes them in.
						double DocValueX = (double)Convert.ToSingle(StreamR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[DtaI3].X = DocValueX;
						double DocValueY = (double)Convert.ToSingle(StreamR.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[DtaI3].Y = DocValueY;
						documentSize[DtaI3].Name = StreamR.ReadString();

						// X and Y are clamped to the range 1 to 99: a stored 120 becomes 99, and
						// 0.5 becomes 1.
						if (documentSize[DtaI3].X > 99.0)
						{
							documentSize[DtaI3].X = 99.0;
						}
						if (documentSize[DtaI3].X < 1.0)
						{
							documentSize[DtaI3].X = 1.0;
						}
						if (documentSize[DtaI3].Y > 99.0)
						{
							documentSize[DtaI3].Y = 99.0;
						}
						if (documentSize[DtaI3].Y < 1.0)
						{
							documentSize[DtaI3].Y = 1.0;
						}
						DtaI3++;
					}

					// Kundvillkor
					if (Versn <= 14)
					{
						// Villkor
						short TermNum = Convert.ToInt16(StreamR.ReadString());
						try
						{
							term = null;
						}
						catch (Exception excp)
						{
						}
                        // Terms are stored as a count followed by that many name and days pairs.
                        // Units follow inside the same version block, and their inner version
                        // check repeats the outer one, so it always holds here.
                        term = new Terms[TermNum];
						int DtaI4 = 0;
						while (DtaI4 < term.Length)
						{
							term[DtaI4] = new Terms();
							DtaI4++;
						}
						int DtaI5 = 0;
						while (DtaI5 < TermNum)
						{
							term[DtaI5].Name = StreamR.ReadString();
							// Days is parsed as a 16-bit integer, so a stored value outside -32768
							// to 32767 throws and triggers a retry.
							term[DtaI5].Days = Convert.ToInt16(StreamR.ReadString());
							DtaI5++;
						}

						// Enheter
						if (Versn <= 14)
						{
							short UnitNum = Convert.ToInt16(StreamR.ReadString());
							try
							{
								unit = null;
							}
							catch (Exception excp)
							{
							}
							unit = new Units[UnitNum];
							int DtaI6 = 0;
							while (DtaI6 < unit.Length)
							{
								unit[DtaI6] = new Units();
								DtaI6++;
							}
							int DtaI7 = 0;
							while (DtaI7 < UnitNum)
							{
								unit[DtaI7].Name = StreamR.ReadString();
								unit[DtaI7].Abbreviation = StreamR.ReadString();
								DtaI7++;
							}
						}
					}
					
					// Valuta
					if (Versn <= 13)
					{
						// Load Values
						short CurrencyNum = Convert.ToInt16(StreamR.ReadString());
						try
						{
							currency = null;
						}
						catch (Exception excp)
						{
						}
						// Currencies exist only up to version 13, so a version 14 file moves
						// straight on to the VAT rates. Within each record the two rounding flags
						// appear from version 10 and the default flag from version 11, so the
						// length of a record depends on the version.
						currency = new Currencies[CurrencyNum];
						int DtaI8 = 0;
						while (DtaI8 < currency.Length)
						{
							currency[DtaI8] = new Currencies();
							DtaI8++;
						}
						int DtaI9 = 0;
						while (DtaI9 < CurrencyNum)
						{
							currency[DtaI9].International = StreamR.ReadString();
							currency[DtaI9].Name = StreamR.ReadString();
							currency[DtaI9].Abbreviation = StreamR.ReadString();
							currency[DtaI9].Suffix = Convert.ToBoolean(StreamR.ReadString());
							currency[DtaI9].Decimals = Convert.ToInt16(StreamR.ReadString());
							// Round, Ignore and Redebit are parsed with the current culture,
							// without the comma replacement applied to the document sizes.
							currency[DtaI9].Round = Convert.ToDouble(StreamR.ReadString());
							currency[DtaI9].Divider = Convert.ToBoolean(StreamR.ReadString());
							currency[DtaI9].StringDivider = StreamR.ReadString();
							currency[DtaI9].UseInternational = Convert.ToBoolean(StreamR.ReadString());
							currency[DtaI9].UseAbbreviation = Convert.ToBoolean(StreamR.ReadString());
							currency[DtaI9].Ignore = Convert.ToDouble(StreamR.ReadString());
							currency[DtaI9].Redebit = Convert.ToDouble(StreamR.ReadString());
							if (Versn >= 10)
							{
								currency[DtaI9].RoundUp = Convert.ToBoolean(StreamR.ReadString());
								currency[DtaI9].RoundDown = Convert.ToBoolean(StreamR.ReadString());
							}
							if (Versn >= 11)
							{
								currency[DtaI9].Default = Convert.ToBoolean(StreamR.ReadString());
							}
							DtaI9++;
						}
					}
					
					// Momssats
					if (Versn <= 14)
					{
						// VAT rates are stored as a count followed by a name and a percentage for
						// each rate. The percentage is parsed with the current culture.
						short VatNum = Convert.ToInt16(StreamR.ReadString());
						try
						{
							vat = null;
						}
						catch (Exception excp)
						{
						}
						vat = new Vats[VatNum];
						int DtaI10 = 0;
						while (DtaI10 < vat.Length)
						{
							vat[DtaI10] = new Vats();
							DtaI10++;
						}
						int DtaI11 = 0;
						while (DtaI11 < VatNum)
						{
							vat[DtaI11].Name = StreamR.ReadString();
							vat[DtaI11].Percentage = Convert.ToSingle(StreamR.ReadString());
							DtaI11++;
						}
					}
					
					if (Versn <= 14)
					{
						// Countries are stored as a count followed by a name and a currency string
						// for each record.
						short CountryNum = Convert.ToInt16(StreamR.ReadString());
						try
						{
							country = null;
						}
						catch (Exception excp)
						{
						}
						country = new Countries[CountryNum];
						int DtaI12 = 0;
						while (DtaI12 < country.Length)
						{
							country[DtaI12] = new Countries();
							DtaI12++;
						}
						int DtaI13 = 0;
						while (DtaI13 < CountryNum)
						{
							country[DtaI13].Name = StreamR.ReadString();
							country[DtaI13].Currency = StreamR.ReadString();
							DtaI13++;
						}
					}
					// Titlar
					if (Versn <= 14)
					{
						// Titles are stored as a count followed by one name per title.
						short TitleNum = Convert.ToInt16(StreamR.ReadString());
						try
						{
							title = null;
						}
						catch (Exception excp)
						{
						}
						title = new ImportProfiles.Titles[TitleNum];
						int DtaI14 = 0;
						while (DtaI14 < title.Length)
						{
							title[DtaI14] = new Titles();
							DtaI14++;
						}
						int DtaI15 = 0;
						while (DtaI15 < TitleNum)
						{
							title[DtaI15].Name = StreamR.ReadString();
							DtaI15++;
						}
					}


					// Meddelanden
					boolMessageValidate = Convert.ToBoolean(StreamR.ReadString());
					// These three flags and searchMaxResults are read in every version.
					// Convert.ToBoolean accepts the "True" and "False" that bool.ToString writes.
					boolMessageDelete = Convert.ToBoolean(StreamR.ReadString());
					boolMessageHelp = Convert.ToBoolean(StreamR.ReadString());
						
					// Sök
					searchMaxResults = Convert.ToInt16(StreamR.ReadString());

					// Ordernummer
					if (Versn <= 14)
					{
						// The numbering, OCR, reminder and standard-discount settings form one
						// block that exists only up to version 14. SaveSettings does not write it,
						// so loading a file it produced leaves all these fields unchanged.
						minimumOrderNumber = Convert.ToInt32(StreamR.ReadString());
						separateOrderNumber = Convert.ToBoolean(StreamR.ReadString());
						increamentOrderNumber = Convert.ToInt32(StreamR.ReadString());

						// Visningslistenumber
						minimumTicketNumber = Convert.ToInt32(StreamR.ReadString());
						increamentTicketNumber = Convert.ToInt32(StreamR.ReadString());

						// Avtalsnummer
						minimumAgreementNumber = Convert.ToInt32(StreamR.ReadString());
						increamentAgreementNumber = Convert.ToInt32(StreamR.ReadString());

						// Kundnummer
						minimumCustomerNumber = Convert.ToInt32(StreamR.ReadString());
						increamentCustomerNumber = Convert.ToInt32(StreamR.ReadString());
						generateCustomerNumber = Convert.ToBoolean(StreamR.ReadString());

						// Fakturanummer
						minimumBillNumber = Convert.ToInt32(StreamR.ReadString());

						increamentBillNumber = Convert.ToInt32(StreamR.ReadString());

						// Fakturakreditnummer
						minimumCreditBillNumber = Convert.ToInt32(StreamR.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(StreamR.ReadString());

						// Avgiftnummer
						minimumFeeNumber = Convert.ToInt32(StreamR.ReadString());
						increamentFeeNumber = Convert.ToInt32(StreamR.ReadString());

						// OCR
						ocrUse = Convert.ToBoolean(StreamR.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(StreamR.ReadString());
						ocrBillNumber = Convert.ToBoolean(StreamR.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(StreamR.ReadString());

						// The three OCR order values are read as 16-bit integers and sit after the
						// three OCR flags.
						ocrCustomerNumberOrder = Convert.ToInt16(StreamR.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(StreamR.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(StreamR.ReadString());

						maximumOcrNumber = Convert.ToInt16(StreamR.ReadString());
						minimumOcrNumber = Convert.ToInt16(StreamR.ReadString());
						fillOcrNumber = StreamR.ReadString();

						// Påminnelser
						maxBillRemind = Convert.ToInt16(StreamR.ReadString());
						feeBillRemind = Convert.ToInt16(StreamR.ReadString());
						maxOneBillRemind = Convert.ToBoolean(StreamR.ReadString());
						boolRebillRees = Convert.ToBoolean(StreamR.ReadString());

						// Uppdatera Avgiftsbeskrivning
						boolUpdateFeeDescription = Convert.ToBoolean(StreamR.ReadString());
						strUpdateFeeDescription = StreamR.ReadString();

						// Förvald Procentat
						short StndDiscNum = Convert.ToInt16(StreamR.ReadString());
						try
						{
							standardDiscount = null;
						}
						catch (Exception excp)
						{
						}
                        // Standard discounts are stored as a count followed by one percentage
                        // each, parsed with the current culture.
                        standardDiscount = new StandardDiscounts[StndDiscNum];
						int DtaI16 = 0;
						while (DtaI16 < standardDiscount.Length)
						{
							standardDiscount[DtaI16] = new StandardDiscounts();
							DtaI16++;
						}
						int DtaI17 = 0;
						while (DtaI17 < StndDiscNum)
						{
							standardDiscount[DtaI17].Percent = Convert.ToSingle(StreamR.ReadString());
							DtaI17++;
						}
					}
					
					// Spara Dokument
					saveFileAuto = Convert.ToBoolean(StreamR.ReadString());
					// The document-saving block begins with fields present in every version. Names
					// and paths for customer, agreement and cancel documents follow from version
					// 2, the date flags from version 3 and the offer fields from version 13,
					// matching their positions in SaveSettings.
					saveFileResolution = Convert.ToInt16(StreamR.ReadString());
					saveFileBit = Convert.ToInt16(StreamR.ReadString());
					saveFileFormat = StreamR.ReadString();
					saveFileTransparent = Convert.ToBoolean(StreamR.ReadString());
					saveFileNameBill = StreamR.ReadString();
					saveFileNameBillRemind = StreamR.ReadString();
					saveFileNameCreditBill = StreamR.ReadString();
					saveFilePathBill = StreamR.ReadString();
					saveFilePathBillRemind = StreamR.ReadString();
					saveFilePathCreditBill = StreamR.ReadString();
					if (Versn >= 2)
					{
						saveFileNameDocumentCustomer = StreamR.ReadString();
						saveFileNameDocumentAgreement = StreamR.ReadString();
						saveFileNameDocumentCancel = StreamR.ReadString();

						saveFilePathDocumentCustomer = StreamR.ReadString();
						saveFilePathDocumentAgreement = StreamR.ReadString();
						saveFilePathDocumentCancel = StreamR.ReadString();
					}
					if (Versn >= 3)
					{
						saveFileBillPrintDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(StreamR.ReadString());

						saveFileBillDocumentDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(StreamR.ReadString());
					}
					if (Versn >= 13)
					{
						saveFileNameOffer = StreamR.ReadString();
						saveFilePathOffer = StreamR.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(StreamR.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(StreamR.ReadString());
					}

					// Optimera Uppslag
					boolOptimizePerformance = Convert.ToBoolean(StreamR.ReadString());

					// Avancerad Sökning
					boolAdvancedSearchAuto = Convert.ToBoolean(StreamR.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(StreamR.ReadString());

					// Avmarkera Nytt
					boolUnmarkNewAuto = Convert.ToBoolean(StreamR.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(StreamR.ReadString());
					intUnmarkNewDays = Convert.ToInt16(StreamR.ReadString());
					
					// Samsök
					if (Versn >= 4)
					{
						// Read only from version 4 on; older files leave boolIncludeAllSubstrings
						// unchanged.
						boolIncludeAllSubstrings = Convert.ToBoolean(StreamR.ReadString());
					}

					// Drop Down
					maxDropDown = Convert.ToInt16(StreamR.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(StreamR.ReadString());

					// Autosök
					customerSearchHistory = Convert.ToInt16(StreamR.ReadString());

					// Kunddokument
					if (Versn >= 3)
					{
						// From version 3 the four insert-document flags sit here, after the search
						// history rather than next to the version 3 date flags above. SaveSettings
						// writes them in the same place, so both methods must keep this position.
						boolInsertDocumentAgreement = Convert.ToBoolean(StreamR.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(StreamR.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(StreamR.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(StreamR.ReadString());
					}

					// PDF
					if (Versn >= 4)
					{
						// The PDF metadata, security flags, passwords and permissions are present
						// only from version 4, in the same order SaveSettings writes them.
						pdfTitle = StreamR.ReadString();
						pdfAuthor = StreamR.ReadString();
						pdfSubject = StreamR.ReadString();
						pdfKeywords = StreamR.ReadString();
                        
						pdfSecurityBill = Convert.ToBoolean(StreamR.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(StreamR.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(StreamR.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(StreamR.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(StreamR.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(StreamR.ReadString());
                        
						pdfUserPassword = StreamR.ReadString();
						pdfOwnerPassword = StreamR.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(StreamR.ReadString());
						pdfPermitPrint = Convert.ToBoolean(StreamR.ReadString());
					}

					// Ordning Resultat
					if (Versn >= 6)
					{
						// Only "ASC", "DESC" or an empty string are kept. Any other stored value,
						// for example "asc", is replaced by an empty string.
						string StringThis = StreamR.ReadString();
						sqlOrderResults = StringThis;
						if ((StringThis != "ASC") && (sqlOrderResults != "DESC") && (sqlOrderResults != ""))
						{
							sqlOrderResults = "";
						}
					}

					// Email Settings
					if (Versn >= 7)
					{
						// The server, port, timeout, pickup directory and file name start at
						// version 7. Wait and max follow from version 9, the sleep flag from 16
						// and the credentials from 17.
						emailSmptServer = StreamR.ReadString();
						emailPort = StreamR.ReadString();
						emailTimeOut = Convert.ToInt16(StreamR.ReadString());
						emailPickupDirectoryLocation = StreamR.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(StreamR.ReadString());
						emailFileName = StreamR.ReadString();
					}
					if (Versn >= 9)
					{
						emailWait = Convert.ToInt16(StreamR.ReadString());
						emailMax = Convert.ToInt16(StreamR.ReadString());
					}

					// Email Settings 16
					if (Versn >= 16)
					{
						emailPreventSleepMode = Convert.ToBoolean(StreamR.ReadString());
					}

					// Email Settings 17
					if (Versn >= 17)
					{
						// The username and password were written through EnCryptString, so they
						// must be read back through DeCryptString in the same order. Changing only
						// one of the two methods makes existing files unreadable.
						emailUsername = this.DeCryptString(StreamR.ReadString());
						emailPassword = this.DeCryptString(StreamR.ReadString());
						emailSsl = Convert.ToBoolean(StreamR.ReadString());
					}

					// Uppslag & Utskrifter
					if (Versn >= 8)
					{
						// From version 8 the culture name and code page are stored here as well as
						// in the simplified settings file.
						cultureName = StreamR.ReadString();
						encodingCodePage = Convert.ToInt32(StreamR.ReadString());
					}

					// Max Uppdatera
					if (Versn >= 12)
					{
						// Present only from version 12; older files leave intUpdateCurrentListMax
						// unchanged.
						intUpdateCurrentListMax = Convert.ToInt32(StreamR.ReadString());
					}

					// Text Document Settings
					if (Versn >= 18)
					{
						// The text document name, path and date flag are present only from version
						// 18.
						saveFileNameTextDocument = StreamR.ReadString();
						saveFilePathTextDocument = StreamR.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(StreamR.ReadString());
					}

					// Städer & Upp Ner
					if (Versn >= 19)
					{
						// From version 19 the three city options are read from the file.
						customerSuggestCity = Convert.ToBoolean(StreamR.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(StreamR.ReadString());
						customerAddCities = Convert.ToBoolean(StreamR.ReadString());
					}
					else
					{
						// Files older than version 19 get fixed defaults: suggest cities on, and
						// both city-adding options off.
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					// Föreslå Land
					if (Versn >= 20)
					{
						// Read from version 20 on, which is the version SaveSettings writes.
						customerSuggestCountry = Convert.ToBoolean(StreamR.ReadString());
					}
					else
					{
						// Files older than version 20 default to suggesting the country.
						customerSuggestCountry = true;
					}

					
					// Validate Values
					short intTemp;
					// The email timeout, wait and max are each reset to 1 when they fall outside 1
					// to 9999; for example, a timeout of 0 becomes 1.
					intTemp = (short)this.emailTimeOut;
					if ((intTemp < 1) || (intTemp > 9999))
					{
						this.emailTimeOut = 1;
					}
					intTemp = (short)this.emailWait;
					if ((intTemp < 1) || (intTemp > 9999))
					{
						this.emailWait = 1;
					}
					intTemp = (short)this.emailMax;
					if ((intTemp < 1) || (intTemp > 9999))
					{
						this.emailMax = 1;
					}

					// Close
					StreamF.Close();
					// Restores the form title that was saved before loading.
					this.Text = StrFrmTx;
					
					return true;
				}
				catch (Exception excp)
				{
					// The inner try ignores any failure to close, including when the constructor
					// threw before a stream was opened in this attempt.
					try
					{
						StreamF.Close();
					}
					catch (Exception excp2)
					{
					}
					
					// A missing file is not retried, because waiting would not make it appear.
					if (excp is FileNotFoundException)
					{
						return false;
					}
					else
					{
						// Every other failure waits before the next attempt, so a file that
						// another writer still holds has time to be released.
						System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
					}
				}
				finally
				{
					// Close Loading Indicator
					ProcessStop();
				}
				DtaI++;
			}
			// Reached only after all maxLoadAttempts attempts failed with exceptions other than
			// file-not-found.
			this.Text = StrFrmTx;
			return false;
		}

		/// <summary>
		/// Writes the version tag, the culture name and the code page to EEset_Simple.bin. These
		/// are the same two values that SaveSettings writes near the end of EEset.bin.
		/// FileMode.Create replaces any existing file, and each attempt writes the whole file
		/// again.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream StreamF = null;
			int x = 0;
			while (x < maxSaveAttempts)
			{
				try
				{
					StreamF = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter StreamW = new BinaryWriter(StreamF);
					
					StreamW.Write("Settings20");
					// Kultur och kodsida
					StreamW.Write(cultureName);
					// The code page is stored as text, like every other value in these files.
					StreamW.Write((encodingCodePage).ToString());
					
					StreamF.Close();
					
					return true;
				}
				catch (Exception excp)
				{
					try
					{
						StreamF.Close();
					}
					catch (Exception excp2)
					{
					}
					// Every failure is retried after the pause. Unlike loading, no exception ends
					// the loop early.
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				x++;
			}
			// After the last failed attempt the stream is closed once more, and any failure to
			// close is ignored.
			try
			{
				StreamF.Close();
			}
			catch (Exception excp)
			{
			}
			
			return false;
		}
		
		// Save settings
		private bool SaveSettings()
		{
			// Save Form Text
			string StrFrmTx = this.Text;
			
			FileStream StreamF = null;
			int x = 0;
			while (x < maxSaveAttempts)
			{
				try
				{
					// Rewrites EEset.bin from scratch in the version 20 layout. Every section
					// LoadSettings gates by ">=" is present, and every section gated by "<= 14" or
					// "<= 13" is absent.
					StreamF = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter StreamW = new BinaryWriter(StreamF);

					// The tag must stay ten characters long with the version in its last two
					// characters, because LoadSettings reads the version from the ninth character
					// onward.
					StreamW.Write("Settings20");

					// The size count comes first, then the pixel-per-cm value, then X, Y and the
					// name for each size. LoadSettings reads them in this order and clamps X and
					// Y.
					StreamW.Write((documentSize.Length).ToString());
					StreamW.Write(Convert.ToString(floatPixelPerCm));
					int DtaI = 0;
					while (DtaI < documentSize.Length)
					{
						StreamW.Write((documentSize[DtaI].X).ToString());
						StreamW.Write((documentSize[DtaI].Y).ToString());
						StreamW.Write(documentSize[DtaI].Name);
						DtaI++;
					}
					
					StreamW.Write(this.boolMessageValidate.ToString());
					StreamW.Write(this.boolMessageDelete.ToString());
					StreamW.Write(this.boolMessageHelp.ToString());
					
					StreamW.Write(this.searchMaxResults.ToString());
					
					StreamW.Write(this.saveFileAuto.ToString());
					StreamW.Write(this.saveFileResolution.ToString());
					StreamW.Write(this.saveFileBit.ToString());
					StreamW.Write(this.saveFileFormat);
					StreamW.Write(this.saveFileTransparent.ToString());
					StreamW.Write(this.saveFileNameBill);
					StreamW.Write(this.saveFileNameBillRemind);
					StreamW.Write(this.saveFileNameCreditBill);
					StreamW.Write(this.saveFilePathBill);
					StreamW.Write(this.saveFilePathBillRemind);
					StreamW.Write(this.saveFilePathCreditBill);
					StreamW.Write(this.saveFileNameDocumentCustomer);
					StreamW.Write(this.saveFileNameDocumentAgreement);
					StreamW.Write(this.saveFileNameDocumentCancel);
					StreamW.Write(this.saveFilePathDocumentCustomer);
					StreamW.Write(this.saveFilePathDocumentAgreement);
					StreamW.Write(this.saveFilePathDocumentCancel);
					StreamW.Write(this.saveFileBillPrintDate.ToString());
					StreamW.Write(this.saveFileBillRemindPrintDate.ToString());
					StreamW.Write(this.saveFileCreditBillPrintDate.ToString());
					StreamW.Write(this.saveFileDocumentCustomerPrintDate.ToString());
					StreamW.Write(this.saveFileDocumentAgreementPrintDate.ToString());
					StreamW.Write(this.saveFileDocumentCancelPrintDate.ToString());
					StreamW.Write(this.saveFileBillDocumentDate.ToString());
					StreamW.Write(this.saveFileBillRemindDocumentDate.ToString());
					StreamW.Write(this.saveFileCreditBillDocumentDate.ToString());
					StreamW.Write(this.saveFileDocumentCustomerDocumentDate.ToString());
					StreamW.Write(this.saveFileDocumentAgreementDocumentDate.ToString());
					StreamW.Write(this.saveFileDocumentCancelDocumentDate.ToString());
					StreamW.Write(this.saveFileNameOffer);
					StreamW.Write(this.saveFilePathOffer);
					StreamW.Write(this.saveFileOfferPrintDate.ToString());
					StreamW.Write(this.saveFileOfferDocumentDate.ToString());
					
					StreamW.Write(this.boolOptimizePerformance.ToString());
					
					StreamW.Write(this.boolAdvancedSearchAuto.ToString());
					StreamW.Write(this.boolAdvancedSearchOpen.ToString());
					
					StreamW.Write(this.boolUnmarkNewAuto.ToString());
					StreamW.Write(this.boolUnmarkNewDays.ToString());
					StreamW.Write(this.intUnmarkNewDays.ToString());
					
					StreamW.Write(this.boolIncludeAllSubstrings.ToString());
					
					StreamW.Write(this.maxDropDown.ToString());
					StreamW.Write(this.fillCustomerComboBoxes.ToString());
					
					StreamW.Write(this.customerSearchHistory.ToString());
					
					StreamW.Write(this.boolInsertDocumentAgreement.ToString());
					StreamW.Write(this.boolInsertDocumentAgreementAsk.ToString());
					StreamW.Write(this.boolInsertDocumentCancel.ToString());
					StreamW.Write(this.boolInsertDocumentCancelAsk.ToString());
					
					StreamW.Write(pdfTitle);
					StreamW.Write(pdfAuthor);
					StreamW.Write(pdfSubject);
					StreamW.Write(pdfKeywords);
					
					StreamW.Write(pdfSecurityBill.ToString());
					StreamW.Write(pdfSecurityBillRemind.ToString());
					StreamW.Write(pdfSecurityCreditBill.ToString());
					StreamW.Write(pdfSecurityDocumentAgreement.ToString());
					StreamW.Write(pdfSecurityDocumentCustomer.ToString());
					StreamW.Write(pdfSecurityDocumentCancel.ToString());
					
					StreamW.Write(pdfUserPassword);
					StreamW.Write(pdfOwnerPassword);
					StreamW.Write(pdfEncrypted40Bit.ToString());
					StreamW.Write(pdfPermitAccessibilityExtractContent.ToString());
					StreamW.Write(pdfPermitAnnotations.ToString());
					StreamW.Write(pdfPermitAssembleDocument.ToString());
					StreamW.Write(pdfPermitExtractContent.ToString());
					StreamW.Write(pdfPermitFormsFill.ToString());
					StreamW.Write(pdfPermitFullQualityPrint.ToString());
					StreamW.Write(pdfPermitModifyDocument.ToString());
					StreamW.Write(pdfPermitPrint.ToString());

					// Written as it stands. LoadSettings replaces anything other than "ASC",
					// "DESC" or an empty string with an empty string.
					StreamW.Write(this.sqlOrderResults);
					
					StreamW.Write(this.emailSmptServer);
					StreamW.Write(this.emailPort);
					StreamW.Write((this.emailTimeOut).ToString());
					StreamW.Write(this.emailPickupDirectoryLocation);
					StreamW.Write(this.emailSpecifiedPickupDirectory.ToString());
					StreamW.Write(this.emailFileName);

					StreamW.Write((emailWait).ToString());
					StreamW.Write((emailMax).ToString());

					StreamW.Write((emailPreventSleepMode).ToString());

					// Must pair with DeCryptString in LoadSettings, and must stay in this position
					// relative to the other email fields.
					StreamW.Write(this.EnCryptString(emailUsername));
					StreamW.Write(this.EnCryptString(emailPassword));
					StreamW.Write((emailSsl).ToString());
					
					StreamW.Write(cultureName);
					StreamW.Write((encodingCodePage).ToString());
					
					StreamW.Write((intUpdateCurrentListMax).ToString());
					
					StreamW.Write(saveFileNameTextDocument);
					StreamW.Write(saveFilePathTextDocument);
					StreamW.Write((saveFileDateTextDocument).ToString());
					
					// Inställningar Ektra
					StreamW.Write((customerSuggestCity).ToString());
					// These city and country flags are the version 19 and 20 fields. A new field
					// goes after them, together with a higher tag and a matching ">=" block at the
					// end of LoadSettings.
					StreamW.Write((customerAddCitiesCapital).ToString());
					StreamW.Write((customerAddCities).ToString());
					StreamW.Write((customerSuggestCountry).ToString());
					
					// Close
					StreamF.Close();
					// Removes the saving note that a failed attempt may have added to the title.
					this.Text = StrFrmTx;
					
					return true;
				}
				catch (Exception excp)
				{
					try
					{
						StreamF.Close();
					}
					catch (Exception excp2)
					{
					}
					// While retrying, the title shows a Swedish note that settings are being
					// saved. Success or final failure restores the original title.
					Text = StrFrmTx + " (Sparar Inställningar...)";
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				x++;
			}
			try
			{
				StreamF.Close();
			}
			catch (Exception excp)
			{
			}
			this.Text = StrFrmTx;
			
			// Reached only after all maxSaveAttempts attempts have thrown.
			return false;
		}
    } //End of Class
}//End of Namespace
