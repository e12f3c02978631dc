/*
 * Persists the form's settings as a sequence of length-prefixed strings in EEset.bin under
 * binDirectory. SaveSettings writes a "Settings20" header followed by every value converted to
 * text. LoadSettings reads the header, derives a format version from its trailing digits, and
 * reads the values back in the same order, skipping or defaulting groups that the file's version
 * does not contain. SaveSimplifiedSettings writes a smaller file, EEset_Simple.bin, holding only
 * the header, culture name and encoding code page. All three methods work inside a retry loop
 * bounded by maxLoadAttempts or maxSaveAttempts and sleep timeBetweenSaveLoad after a failed
 * attempt. The format stores no field names, so the write order in SaveSettings and the version 20
 * read order in LoadSettings must stay identical.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi {
	public partial class ExportListBillRemind : Form {
		/// <summary>
		/// Returns true once the whole file has been read and its values stored in fields. It
		/// returns false at once when EEset.bin does not exist, and also after maxLoadAttempts
		/// failed attempts. The header decides which groups are present, so files in older layouts
		/// still load, and fields a layout lacks keep their current values.
		/// </summary>
		private bool LoadSettings() {
			// The address is fetched before anything is read, so it is stored even when loading
			// later fails.
			this.localIpAddress = this.GetInformationIpAddress();
			// label51 keeps the form title so it can be put back on success and after the last
			// failed attempt.
			string      label51 = this.Text;
			
			// ProcessStart is called once before the loop. The matching ProcessStop sits in the
			// finally block, which runs after every attempt, including the attempts that return.
			this.ProcessStart();

			// fs is declared outside the loop so the catch block can close it. It is still null
			// when the FileStream constructor throws on the first attempt.
			FileStream fs       = null;
			int        contador = 0;

			// Each pass reads the file from its start, so a retry rereads every value.
			while(contador<this.maxLoadAttempts) {
				try {
					// Opening with FileMode.Open makes a missing file raise FileNotFoundException,
					// which the catch block turns into an immediate false without retrying.
					fs = new FileStream(this.binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					BinaryReader br = new BinaryReader(fs);
					
					// The first string is the header written by SaveSettings, for example
					// "Settings20". Everything after it is also a length-prefixed string, so the
					// numbers and booleans below are parsed from text.
					string eeSet = eeSet = br.ReadString();
					short  eeSetInt = 0;
					
					// The version is the text from index 8 on. A 9-character header such as
					// "Settings5" gives Substring(8, 1) = "5", and "Settings20" gives Substring(8,
					// 2) = "20". A header of any other length leaves eeSetInt at 0, the oldest
					// layout. A non-numeric tail makes Convert.ToInt16 throw, which counts as a
					// failed attempt.
					if(Convert.ToInt16(eeSet.Length)==9) {
						eeSetInt = Convert.ToInt16(eeSet.Substring(8, 1));
					}
					else {
						if(Convert.ToInt16(eeSet.Length)==10) {
							eeSetInt = Convert.ToInt16(eeSet.Substring(8, 2));
						}
					}
					
					// Groups under eeSetInt<=14 exist only in files of version 14 or below.
					// SaveSettings writes version 20 and leaves them out, so loading its file
					// keeps the previous contents of the price groups, terms, units, currencies,
					// VAT rates, countries, titles, discounts and the numbering and OCR fields.
					if(eeSetInt<=14) {
						try {
						    this.priceGroup = null;
						}
						catch(Exception ex) {}
						
                        // Exactly five price groups are read, one name string each, with no count
                        // stored in the file.
                        this.priceGroup = new ExportListBillRemind.PriceGroup[5];
                        for(int i=0; i<this.priceGroup.Length; i++) {
							this.priceGroup[i] = new ExportListBillRemind.PriceGroup();
						    this.priceGroup[i].Name = br.ReadString();
                        }
					}
                    
                    // documentSizeLength is the count written by SaveSettings. It sizes the array
                    // below and sets how many width, height and name triples are read. A count of
                    // 0 gives an empty array and reads no triples.
                    short documentSizeLength = Convert.ToInt16(br.ReadString());
	                // The comma is replaced before the invariant-culture parse, so "37,8" becomes
	                // "37.8" and parses to 37.8.
	                this.floatPixelPerCm     = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					
                    try {
                        this.documentSize = null;
	                }
	                catch(Exception ex) {}
	
	                // The array is replaced, not resized, so earlier entries are dropped. Every
	                // slot gets a new DocumentSize before the loop below sets its fields.
	                this.documentSize = new ExportListBillRemind.DocumentSize[documentSizeLength];
					for(int i=0; i<this.documentSize.Length; i++) {
						this.documentSize[i] = new ExportListBillRemind.DocumentSize();
					}
					
					for(int i=0; i<documentSizeLength; i++) {
                       // Width and height go through Convert.ToSingle before being stored as
                       // double, so the stored value has float precision.
                       double width  = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].X    = width;
                       double height = Convert.ToSingle(br.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
                        this.documentSize[i].Y    = height;
                        this.documentSize[i].Name = br.ReadString();
						
						// Both dimensions are clamped to the range 1 to 99 after parsing: a stored
						// width of 120 becomes 99, and a height of 0.5 becomes 1. SaveSettings
						// later writes the clamped value, not the file's value.
						if(this.documentSize[i].X>99) {
							this.documentSize[i].X = 99;
						}
						if(this.documentSize[i].X<1) {
							this.documentSize[i].X = 1;
						}
						if(this.documentSize[i].Y>99) {
							this.documentSize[i].Y = 99;
						}
						if(this.documentSize[i].Y<1) {
							this.documentSize[i].Y = 1;
						}
					}

					if(eeSetInt<=14) {
						// Terms are stored as a count followed by Name and Days pairs. Days is
						// parsed as a short, so text outside the Int16 range throws and the
						// attempt fails.
						short termsLength = Convert.ToInt16(br.ReadString());
						try {
						    this.term = null;
					    }
					    catch(Exception ex) {}
	
					    this.term = new ExportListBillRemind.Terms[termsLength];
						for(int i=0; i<this.term.Length; i++) {
							this.term[i] = new ExportListBillRemind.Terms();
						}

						for(int i=0; i<termsLength; i++) {
                           this.term[i].Name = br.ReadString();
                           this.term[i].Days = Convert.ToInt16(br.ReadString());
						}

						if(eeSetInt<=14) {
							// Units follow terms as a count, then Name and Abbreviation pairs.
							short unitsLength = Convert.ToInt16(br.ReadString());
							try {
							    this.unit = null;
						    }
						    catch(Exception ex) {}
	
						    this.unit = new ExportListBillRemind.Units[unitsLength];
							for(int i=0; i<this.unit.Length; i++) {
								this.unit[i] = new ExportListBillRemind.Units();
							}

							for(int i=0; i<unitsLength; i++) {
								this.unit[i].Name         = br.ReadString();
								this.unit[i].Abbreviation = br.ReadString();
							}
						}
					}
					
					// Currencies are present only in files of version 13 or below, so a version 14
					// file has the other old groups but not this one.
					if(eeSetInt<=13) {
						short currenciesLength = Convert.ToInt16(br.ReadString());
						try {
						    this.currency = null;
					    }
					    catch(Exception ex) {}
	
					    this.currency = new ExportListBillRemind.Currencies[currenciesLength];
						for(int i=0; i<this.currency.Length; i++) {
							this.currency[i] = new ExportListBillRemind.Currencies();
						}

						// Each currency is twelve strings in a fixed order. Version 10 adds
						// RoundUp and RoundDown, and version 11 adds Default, so the record length
						// depends on eeSetInt as well as on the count.
						for(int i=0; i<currenciesLength; i++) {
							this.currency[i].International = br.ReadString();
							this.currency[i].Name          = br.ReadString();
							this.currency[i].Abbreviation  = br.ReadString();
							this.currency[i].Suffix        = Convert.ToBoolean(br.ReadString());
							this.currency[i].Decimals      = Convert.ToInt16(br.ReadString());
							this.currency[i].Round         = Convert.ToDouble(br.ReadString());
							this.currency[i].Divider       = Convert.ToBoolean(br.ReadString());
							this.currency[i].StringDivider = br.ReadString();
							this.currency[i].UseInternational = Convert.ToBoolean(br.ReadString());
							this.currency[i].UseAbbreviation  = Convert.ToBoolean(br.ReadString());
							this.currency[i].Ignore  = Convert.ToDouble(br.ReadString());
							this.currency[i].Redebit = Convert.ToDouble(br.ReadString());
							
							if(eeSetInt>=10) {
                                this.currency[i].RoundUp    = Convert.ToBoolean(br.ReadString());
							    this.currency[i].RoundDown  = Convert.ToBoolean(br.ReadString());
							}
							
							if(eeSetInt>=11) {
                                this.currency[i].Default = Convert.ToBoolean(br.ReadString());
							}
						}
					}

					// VAT rates come as a count, then Name and Percentage pairs. In the same old
					// layout they are followed by countries and titles.
					if(eeSetInt<=14) {
						short vatsLength = Convert.ToInt16(br.ReadString());
						try {
						    this.vat = null;
					    }
					    catch(Exception ex) {}
	
					    this.vat = new ExportListBillRemind.Vats[vatsLength];
						for(int i=0; i<this.vat.Length; i++) {
							this.vat[i] = new ExportListBillRemind.Vats();
						}

						for(int i=0; i<vatsLength; i++) {
							this.vat[i].Name       = br.ReadString();
							this.vat[i].Percentage = Convert.ToSingle(br.ReadString());
						}

						if(eeSetInt<=14) {
							// Each country is a name plus a currency string; the currency is kept
							// as text, not as an index into the currency array.
							short countriesLength = Convert.ToInt16(br.ReadString());
							try {
							    this.country = null;
						    }
						    catch(Exception ex) {}
	
						    this.country = new ExportListBillRemind.Countries[countriesLength];
							for(int i=0; i<this.country.Length; i++) {
								this.country[i] = new ExportListBillRemind.Countries();
							}

							for(int i=0; i<countriesLength; i++) {
								this.country[i].Name = br.ReadString();
								this.country[i].Currency = br.ReadString();
							}

							if(eeSetInt<=14) {
								// Titles hold only a name each.
								short titlesLength = Convert.ToInt16(br.ReadString());
								try {
							      this.title = null;
						        }
						        catch(Exception ex) {}
						    	
						        this.title = new ExportListBillRemind.Titles[titlesLength];
								for(int i=0; i<this.title.Length; i++) {
									this.title[i] = new ExportListBillRemind.Titles();
								}

								for(int i=0; i<titlesLength; i++) {
									this.title[i].Name   = br.ReadString();
								}
							}
						}
					}
					
                    // These four values are present in every version and sit between the document
                    // sizes and the old numbering block.
                    this.boolMessageValidate      = Convert.ToBoolean(br.ReadString());
                    this.boolMessageDelete        = Convert.ToBoolean(br.ReadString());
                    this.boolMessageHelp          = Convert.ToBoolean(br.ReadString());
                    this.searchMaxResults         = Convert.ToInt16(br.ReadString());
					
					// The numbering and OCR block is a fixed run of 32 values with no count, read
					// only from files of version 14 or below.
					if(eeSetInt<=14) {
						this.minimumOrderNumber           = Convert.ToInt32(br.ReadString());
					    this.separateOrderNumber          = Convert.ToBoolean(br.ReadString());
					    this.increamentOrderNumber        = Convert.ToInt32(br.ReadString());
					    this.minimumTicketNumber          = Convert.ToInt32(br.ReadString());
					    this.increamentTicketNumber       = Convert.ToInt32(br.ReadString());
					    this.minimumAgreementNumber       = Convert.ToInt32(br.ReadString());
					    this.increamentAgreementNumber    = Convert.ToInt32(br.ReadString());
					    this.minimumCustomerNumber        = Convert.ToInt32(br.ReadString());
					    this.increamentCustomerNumber     = Convert.ToInt32(br.ReadString());
					    this.generateCustomerNumber       = Convert.ToBoolean(br.ReadString());
					    this.minimumBillNumber            = Convert.ToInt32(br.ReadString());
					    this.increamentBillNumber         = Convert.ToInt32(br.ReadString());
					    this.minimumCreditBillNumber      = Convert.ToInt32(br.ReadString());
					    this.increamentCreditBillNumber   = Convert.ToInt32(br.ReadString());
						this.minimumFeeNumber             = Convert.ToInt32(br.ReadString());
					    this.increamentFeeNumber          = Convert.ToInt32(br.ReadString());
					    this.ocrUse                       = Convert.ToBoolean(br.ReadString());
					    this.ocrCustomerNumber            = Convert.ToBoolean(br.ReadString());
					    this.ocrBillNumber                = Convert.ToBoolean(br.ReadString());
					    this.ocrOrganisationNumber        = Convert.ToBoolean(br.ReadString());
					    this.ocrCustomerNumberOrder       = Convert.ToInt16(br.ReadString());
					    this.ocrBillNumberOrder           = Convert.ToInt16(br.ReadString());
					    this.ocrOrganisationNumberOrder   = Convert.ToInt16(br.ReadString());
					    this.maximumOcrNumber             = Convert.ToInt16(br.ReadString());
					    this.minimumOcrNumber             = Convert.ToInt16(br.ReadString());
					    this.fillOcrNumber                = br.ReadString();
					    this.maxBillRemind                = Convert.ToInt16(br.ReadString());
					    this.feeBillRemind                = Convert.ToInt16(br.ReadString());
					    this.maxOneBillRemind             = Convert.ToBoolean(br.ReadString());
					    this.boolRebillRees               = Convert.ToBoolean(br.ReadString());
					    this.boolUpdateFeeDescription     = Convert.ToBoolean(br.ReadString());
					    this.strUpdateFeeDescription      = br.ReadString();
					}
					
					if(eeSetInt<=14) {
						// Standard discounts are a count followed by one percentage each.
						short iStandardDiscount = Convert.ToInt16(br.ReadString());
						try {
					      this.standardDiscount = null;
					    }
					    catch(Exception ex) {}
					    	
						this.standardDiscount = new ExportListBillRemind.StandardDiscounts[iStandardDiscount];
						
						for(int i=0; i<this.standardDiscount.Length; i++) {
							this.standardDiscount[i] = new ExportListBillRemind.StandardDiscounts();
						}
						
						for(int i=0; i<iStandardDiscount; i++) {
							this.standardDiscount[i].Percent = Convert.ToSingle(br.ReadString());
						}
					}

					// From here on, values are read for every version. Later additions are guarded
					// by eeSetInt>=N checks placed exactly where SaveSettings writes those values.
					this.saveFileAuto       = Convert.ToBoolean(br.ReadString());
	                this.saveFileResolution = Convert.ToInt16(br.ReadString());
					this.saveFileBit        = Convert.ToInt16(br.ReadString());
					this.saveFileFormat     = br.ReadString();
					this.saveFileTransparent = Convert.ToBoolean(br.ReadString());
	                this.saveFileNameBill            = br.ReadString();
	                this.saveFileNameBillRemind      = br.ReadString();
	                this.saveFileNameCreditBill      = br.ReadString();
	                this.saveFilePathBill            = br.ReadString();
	                this.saveFilePathBillRemind      = br.ReadString();
	                this.saveFilePathCreditBill      = br.ReadString();
					
					// Version 2 added the names and paths for the customer, agreement and cancel
					// documents.
					if(eeSetInt>=2) {
						this.saveFileNameDocumentCustomer    = br.ReadString();
	                    this.saveFileNameDocumentAgreement   = br.ReadString();
	                    this.saveFileNameDocumentCancel      = br.ReadString();
	                    this.saveFilePathDocumentCustomer    = br.ReadString();
	                    this.saveFilePathDocumentAgreement   = br.ReadString();
	                    this.saveFilePathDocumentCancel      = br.ReadString();
					}
					
					// Version 3 adds twelve flags: print date for six document kinds, then
					// document date for the same six, in that order.
					if(eeSetInt>=3) {
					    this.saveFileBillPrintDate                = Convert.ToBoolean(br.ReadString());
					    this.saveFileBillRemindPrintDate          = Convert.ToBoolean(br.ReadString());
					    this.saveFileCreditBillPrintDate          = Convert.ToBoolean(br.ReadString());
					    this.saveFileDocumentCustomerPrintDate    = Convert.ToBoolean(br.ReadString());
					    this.saveFileDocumentAgreementPrintDate   = Convert.ToBoolean(br.ReadString());
					    this.saveFileDocumentCancelPrintDate      = Convert.ToBoolean(br.ReadString());
					    this.saveFileBillDocumentDate             = Convert.ToBoolean(br.ReadString());
					    this.saveFileBillRemindDocumentDate       = Convert.ToBoolean(br.ReadString());
					    this.saveFileCreditBillDocumentDate       = Convert.ToBoolean(br.ReadString());
					    this.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(br.ReadString());
					    this.saveFileDocumentAgreementDocumentDate= Convert.ToBoolean(br.ReadString());
					    this.saveFileDocumentCancelDocumentDate   = Convert.ToBoolean(br.ReadString());
					}
					
					// Offer file settings exist from version 13 and sit after the version 3 date
					// flags.
					if(eeSetInt>=13) {
                        this.saveFileNameOffer       = br.ReadString();
                        this.saveFilePathOffer       = br.ReadString();
                        this.saveFileOfferPrintDate  = Convert.ToBoolean(br.ReadString());
                        this.saveFileOfferDocumentDate=Convert.ToBoolean(br.ReadString());
					}
					
                    this.boolOptimizePerformance  = Convert.ToBoolean(br.ReadString());
                    this.boolAdvancedSearchAuto   = Convert.ToBoolean(br.ReadString());
					this.boolAdvancedSearchOpen   = Convert.ToBoolean(br.ReadString());
                    this.boolUnmarkNewAuto        = Convert.ToBoolean(br.ReadString());
                    this.boolUnmarkNewDays        = Convert.ToBoolean(br.ReadString());
                    this.intUnmarkNewDays         = Convert.ToInt16(br.ReadString());
					
					// This flag sits between intUnmarkNewDays and maxDropDown and is read only
					// from version 4, so older files go straight to maxDropDown.
					if(eeSetInt>=4) {
						this.boolIncludeAllSubstrings = Convert.ToBoolean(br.ReadString());
					}

                    this.maxDropDown             = Convert.ToInt16(br.ReadString());
                    this.fillCustomerComboBoxes  = Convert.ToBoolean(br.ReadString());
					this.customerSearchHistory   = Convert.ToInt16(br.ReadString());

					// This is a second version 3 group, placed after customerSearchHistory rather
					// than with the other version 3 values, to match the write order.
					if(eeSetInt>=3) {
						this.boolInsertDocumentAgreement    = Convert.ToBoolean(br.ReadString());
						this.boolInsertDocumentAgreementAsk = Convert.ToBoolean(br.ReadString());
						this.boolInsertDocumentCancel       = Convert.ToBoolean(br.ReadString());
						this.boolInsertDocumentCancelAsk    = Convert.ToBoolean(br.ReadString());
					}

					// From version 4 the file holds PDF metadata, per-document security flags, the
					// two PDF passwords, the 40-bit flag and eight permission flags.
					if(eeSetInt>=4) {
						this.pdfTitle                = br.ReadString();
						this.pdfAuthor               = br.ReadString();
						this.pdfSubject              = br.ReadString();
						this.pdfKeywords             = br.ReadString();
						this.pdfSecurityBill         = Convert.ToBoolean(br.ReadString());
						this.pdfSecurityBillRemind   = Convert.ToBoolean(br.ReadString());
						this.pdfSecurityCreditBill   = Convert.ToBoolean(br.ReadString());
						this.pdfSecurityDocumentAgreement = Convert.ToBoolean(br.ReadString());
						this.pdfSecurityDocumentCustomer  = Convert.ToBoolean(br.ReadString());
						this.pdfSecurityDocumentCancel    = Convert.ToBoolean(br.ReadString());
						this.pdfUserPassword              = br.ReadString();
						this.pdfOwnerPassword             = br.ReadString();
						this.pdfEncrypted40Bit                  = Convert.ToBoolean(br.ReadString());
						this.pdfPermitAccessibilityExtractContent=Convert.ToBoolean(br.ReadString());
						this.pdfPermitAnnotations               = Convert.ToBoolean(br.ReadString());
						this.pdfPermitAssembleDocument          = Convert.ToBoolean(br.ReadString());
						this.pdfPermitExtractContent            = Convert.ToBoolean(br.ReadString());
						this.pdfPermitFormsFill                 = Convert.ToBoolean(br.ReadString());
						this.pdfPermitFullQualityPrint          = Convert.ToBoolean(br.ReadString());
						this.pdfPermitModifyDocument            = Convert.ToBoolean(br.ReadString());
						this.pdfPermitPrint                     = Convert.ToBoolean(br.ReadString());
					}
					
					if(eeSetInt >= 6) {
						string sqlOrder = br.ReadString();
						
						this.sqlOrderResults = sqlOrder;
						
						// Only "ASC", "DESC" and the empty string are kept; any other text, for
						// example "asc" or "RANDOM", is replaced. The comparison is
						// case-sensitive.
						if(this.sqlOrderResults != "ASC" && this.sqlOrderResults != "DESC" && this.sqlOrderResults != "") {
							this.sqlOrderResults = "";
						}
					}
					
					// Mail settings exist from version 7. emailPort is kept as text, while the
					// timeout is parsed as a short.
					if(eeSetInt >= 7) {
						this.emailSmptServer               = br.ReadString();
	                    this.emailPort                     = br.ReadString();
	                    this.emailTimeOut                  = Convert.ToInt16(br.ReadString());
	                    this.emailPickupDirectoryLocation  = br.ReadString();
	                    this.emailSpecifiedPickupDirectory = Convert.ToBoolean(br.ReadString());
	                    this.emailFileName                 = br.ReadString();
					}
					
					// emailWait and emailMax exist from version 9. Older files leave their
					// previous values in place, and the range checks at the end still apply to
					// them.
					if(eeSetInt>=9) {
					    this.emailWait = Convert.ToInt16(br.ReadString());
					    this.emailMax  = Convert.ToInt16(br.ReadString());
					}
					
					if(eeSetInt >= 16) {
						this.emailPreventSleepMode = Convert.ToBoolean(br.ReadString());
					}
					
					// SaveSettings passes the username and password through EnCryptString, and
					// they are turned back here with DeCryptString. The two must stay a matching
					// pair for these values to load.
					if(eeSetInt >= 17) {
						this.emailUsername = this.DeCryptString(br.ReadString());
					    this.emailPassword = this.DeCryptString(br.ReadString());
					    this.emailSsl      = Convert.ToBoolean(br.ReadString());
					}
					
					// The version 8 culture and code page are read after the version 16 and 17
					// values because SaveSettings writes them at that position.
					if(eeSetInt >= 8) {
                        this.cultureName       = br.ReadString();
                        this.encodingCodePage  = Convert.ToInt32(br.ReadString());
					}
					
					if(eeSetInt >= 12) {
	                    this.intUpdateCurrentListMax = Convert.ToInt32(br.ReadString());
					}

					// Text document file settings exist from version 18.
					if(eeSetInt >= 18) {
						this.saveFileNameTextDocument = br.ReadString();
					    this.saveFilePathTextDocument = br.ReadString();
					    this.saveFileDateTextDocument = Convert.ToBoolean(br.ReadString());
					}
					
					// Only the version 19 and 20 groups have an else branch. Older files get fixed
					// defaults (city suggestions on, both city-adding flags off) instead of
					// keeping the previous field values.
					if(eeSetInt >= 19) {
						this.customerSuggestCity       = Convert.ToBoolean(br.ReadString());
						this.customerAddCitiesCapital  = Convert.ToBoolean(br.ReadString());
						this.customerAddCities         = Convert.ToBoolean(br.ReadString());
					}
					else {
						this.customerSuggestCity      = true;
						this.customerAddCitiesCapital = false;
						this.customerAddCities        = false;
					}
					// Files older than version 20 turn country suggestion on.
					if(eeSetInt >= 20) {
						this.customerSuggestCountry   = Convert.ToBoolean(br.ReadString());
					}
					else {
						this.customerSuggestCountry   = true;
					}

					// The three mail counters are checked whatever the version. A value outside 1
					// to 9999 is reset to 1, not to the nearest bound, so 0 and 10000 both become
					// 1 while 500 stays.
					short emailTimeout = this.emailTimeOut;
					if(emailTimeout<1 || emailTimeout>9999) {
						this.emailTimeOut = 1;
					}

					short emailWait    = this.emailWait;
					if(emailWait<1 || emailWait>9999) {
						this.emailWait = 1;
					}

					short emailMax     = this.emailMax;
					if(emailMax<1 || emailMax>9999) {
						this.emailMax = 1;
					}
					
					// Closing the stream ends a successful attempt; the finally block still runs
					// ProcessStop before true is returned.
					fs.Close();
					this.Text = label51;
					return true;
				}
				catch(Exception ex) {
					// fs may hold a stream from this attempt, a stream an earlier attempt already
					// closed, or null when no stream was opened. In the null case the exception
					// from Close is swallowed.
					try {
						fs.Close();
					}
					catch(Exception ex2) {}
					// A missing file is final and returns false without waiting. Any other
					// failure, such as a parse error, waits timeBetweenSaveLoad and rereads from
					// the start. Fields assigned before the failing value keep what the partial
					// read gave them.
					if(ex is FileNotFoundException) {
						return false;
					}
					else {
						System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
					}
				}
				finally {
					this.ProcessStop();
				}
				contador++;
			}
			// This point is reached only when every attempt failed with an exception other than
			// FileNotFoundException. The title is restored and false tells the caller nothing was
			// fully loaded.
			this.Text = label51;
			return false;
		}
		
		/// <summary>
		/// Writes the header, culture name and encoding code page to EEset_Simple.bin, retrying up
		/// to maxSaveAttempts times with the same wait as the other methods. Returns true on the
		/// first complete write and false otherwise.
		/// </summary>
		private bool SaveSimplifiedSettings() {
			FileStream    fs = null;
			int contador     = 0;
			while(contador<this.maxSaveAttempts) {
				try {
					// FileMode.Create creates the file or truncates an existing one, so each
					// attempt starts from an empty file.
					fs = new FileStream(this.binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter bw              = new BinaryWriter(fs);
					// The header is the same as in EEset.bin, followed by the culture name and
					// then the code page as decimal text.
					bw.Write("Settings20");
					bw.Write(this.cultureName);
					int encodingCodePage = this.encodingCodePage;
					bw.Write(encodingCodePage.ToString());
					fs.Close();
					return true;
				}
				catch(Exception ex) {
					try {
						fs.Close();
					}
					catch(Exception ex2) {}

					System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);					
				}
				contador ++;
			}
			// After the loop, fs is either a stream already closed in the catch block or null. A
			// null fs throws into the empty catch.
			try {
				fs.Close();
			}
			catch(Exception ex) {}
			return false;
		}
		
		/// <summary>
		/// Writes every current setting to EEset.bin in the version 20 layout that LoadSettings
		/// reads, and returns true after a complete write. The groups LoadSettings reads only for
		/// versions 14 and below are not written.
		/// </summary>
		private bool SaveSettings() {
			// label58 keeps the title so the retry suffix added in the catch block can be removed
			// on both exits.
			string label58    = this.Text;

			FileStream    fs  = null;
			int contador      = 0;
			
			while(contador<this.maxSaveAttempts) {
				try {
					// FileMode.Create truncates the file on open, so each attempt rewrites it from
					// the beginning.
					fs = new FileStream(this.binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter bw              = new BinaryWriter(fs);
					
					// The header's last two characters, "20", become eeSetInt in LoadSettings.
					// That makes it skip every group limited to version 14 or below and read every
					// group guarded by a version up to 20.
					bw.Write("Settings20");

					// The count comes first, then pixels per centimetre, then one width, height
					// and name triple per entry, in the order LoadSettings reads them.
					int documentSizeLength = this.documentSize.Length;
					bw.Write(documentSizeLength.ToString());
					float pixelsPerCm = this.floatPixelPerCm;
					// Numbers go through ToString in the current culture. LoadSettings reads
					// the decimal values with either a decimal comma or a point, so a file
					// written under one decimal separator loads under another.
					bw.Write(pixelsPerCm.ToString());
					for(int i=0; i<this.documentSize.Length; i++) {
						double width  = this.documentSize[i].X;
					    double height = this.documentSize[i].Y;
					    bw.Write(width.ToString());
					    bw.Write(height.ToString());
					    bw.Write(this.documentSize[i].Name);
					}

				    // Booleans are written with ToString as "True" or "False" and read back with
				    // Convert.ToBoolean. Shorts and ints are written as decimal text and read with
				    // Convert.ToInt16 or Convert.ToInt32.
				    bool boolMessageValidate        = this.boolMessageValidate;
				    bw.Write(boolMessageValidate.ToString());
				    bool boolMessageDelete          = this.boolMessageDelete;
				    bw.Write(boolMessageDelete.ToString());
				    bool boolMessageHelp            = this.boolMessageHelp;
				    bw.Write(boolMessageHelp.ToString());

				    short searchMaxResults          = this.searchMaxResults;
				    bw.Write(searchMaxResults.ToString());

                    // With the old numbering and discount groups left out, the save-file settings
                    // follow directly after searchMaxResults, as LoadSettings expects for a
                    // version 20 file.
                    bool saveFileAuto               = this.saveFileAuto;
				    bw.Write(saveFileAuto.ToString());
				    short saveFileResolution        = this.saveFileResolution;
				    bw.Write(saveFileResolution.ToString());
				    short saveFileBit               = this.saveFileBit;
				    bw.Write(saveFileBit.ToString());
				    bw.Write(this.saveFileFormat);
				    bool saveFileTransparent        = this.saveFileTransparent;
				    bw.Write(saveFileTransparent.ToString());
                    bw.Write(this.saveFileNameBill);
                    bw.Write(this.saveFileNameBillRemind);
                    bw.Write(this.saveFileNameCreditBill);
                    bw.Write(this.saveFilePathBill);
                    bw.Write(this.saveFilePathBillRemind);
                    bw.Write(this.saveFilePathCreditBill);
                    bw.Write(this.saveFileNameDocumentCustomer);
                    bw.Write(this.saveFileNameDocumentAgreement);
                    bw.Write(this.saveFileNameDocumentCancel);
                    bw.Write(this.saveFilePathDocumentCustomer);
                    bw.Write(this.saveFilePathDocumentAgreement);
                    bw.Write(this.saveFilePathDocumentCancel);

                    bool saveFileBillPrintDate                = this.saveFileBillPrintDate;
                    bw.Write(saveFileBillPrintDate.ToString());
                    bool saveFileBillRemindPrintDate          = this.saveFileBillRemindPrintDate;
                    bw.Write(saveFileBillRemindPrintDate.ToString());
                    bool saveFileCreditBillPrintDate          = this.saveFileCreditBillPrintDate;
                    bw.Write(saveFileCreditBillPrintDate.ToString());
                    bool saveFileDocumentCustomerPrintDate    = this.saveFileDocumentCustomerPrintDate;
                    bw.Write(saveFileDocumentCustomerPrintDate.ToString());
                    bool saveFileDocumentAgreementPrintDate   = this.saveFileDocumentAgreementPrintDate;
                    bw.Write(saveFileDocumentAgreementPrintDate.ToString());
                    bool saveFileDocumentCancelPrintDate      = this.saveFileDocumentCancelPrintDate;
                    bw.Write(saveFileDocumentCancelPrintDate.ToString());
                    bool saveFileBillDocumentDate             = this.saveFileBillDocumentDate;
                    bw.Write(saveFileBillDocumentDate.ToString());
                    bool saveFileBillRemindDocumentDate       = this.saveFileBillRemindDocumentDate;
                    bw.Write(saveFileBillRemindDocumentDate.ToString());
                    bool saveFileCreditBillDocumentDate       = this.saveFileCreditBillDocumentDate;
                    bw.Write(saveFileCreditBillDocumentDate.ToString());
                    bool saveFileDocumentCustomerDocumentDate = this.saveFileDocumentCustomerDocumentDate;
                    bw.Write(saveFileDocumentCustomerDocumentDate.ToString());
                    bool saveFileDocumentAgreementDocumentDate= this.saveFileDocumentAgreementDocumentDate;
                    bw.Write(saveFileDocumentAgreementDocumentDate.ToString());
                    bool saveFileDocumentCancelDocumentDate   = this.saveFileDocumentCancelDocumentDate;
                    bw.Write(saveFileDocumentCancelDocumentDate.ToString());
                    // Offer values go after the twelve date flags and before
                    // boolOptimizePerformance, the same slot LoadSettings gives them under its
                    // version 13 check.
                    bw.Write(this.saveFileNameOffer);
                    bw.Write(this.saveFilePathOffer);
                    bool saveFileOfferPrintDate               = this.saveFileOfferPrintDate;
                    bw.Write(saveFileOfferPrintDate.ToString());
                    bool saveFileOfferDocumentDate            = this.saveFileOfferDocumentDate;
                    bw.Write(saveFileOfferDocumentDate.ToString());
				    bool boolOptimizePerformance              = this.boolOptimizePerformance;
				    bw.Write(boolOptimizePerformance.ToString());

				    bool boolAdvancedSearchAuto    = this.boolAdvancedSearchAuto;
				    bw.Write(boolAdvancedSearchAuto.ToString());
				    bool boolAdvancedSearchOpen    = this.boolAdvancedSearchOpen;
				    bw.Write(boolAdvancedSearchOpen.ToString());
				    bool boolUnmarkNewAuto         = this.boolUnmarkNewAuto;
				    bw.Write(boolUnmarkNewAuto.ToString());
				    bool boolUnmarkNewDays         = this.boolUnmarkNewDays;
				    bw.Write(boolUnmarkNewDays.ToString());
				    short intUnmarkNewDays         = this.intUnmarkNewDays;
				    bw.Write(intUnmarkNewDays.ToString());
				    
					// This value is written between intUnmarkNewDays and maxDropDown to match the
					// version 4 read.
					bool boolIncludeAllSubstrings = this.boolIncludeAllSubstrings;
					bw.Write(boolIncludeAllSubstrings.ToString());

				    short maxDropDown               = this.maxDropDown;
				    bw.Write(maxDropDown.ToString());
				    bool fillCustomerComboBoxes     = this.fillCustomerComboBoxes;
				    bw.Write(fillCustomerComboBoxes.ToString());
                    int customerSearchHistory       = this.customerSearchHistory;
			        bw.Write(customerSearchHistory.ToString());

				    bool boolInsertDocumentAgreement    = this.boolInsertDocumentAgreement;
				    bw.Write(boolInsertDocumentAgreement.ToString());
				    bool boolInsertDocumentAgreementAsk = this.boolInsertDocumentAgreementAsk;
				    bw.Write(boolInsertDocumentAgreementAsk.ToString());
				    bool boolInsertDocumentCancel       = this.boolInsertDocumentCancel;
				    bw.Write(boolInsertDocumentCancel.ToString());
				    bool boolInsertDocumentCancelAsk    = this.boolInsertDocumentCancelAsk;
				    bw.Write(boolInsertDocumentCancelAsk.ToString());
					bw.Write(this.pdfTitle);
					bw.Write(this.pdfAuthor);
					bw.Write(this.pdfSubject);
					bw.Write(this.pdfKeywords);
					bool pdfSecurityBill         = this.pdfSecurityBill;
				    bw.Write(pdfSecurityBill.ToString());
					bool pdfSecurityBillRemind   = this.pdfSecurityBillRemind;
				    bw.Write(pdfSecurityBillRemind.ToString());
					bool pdfSecurityCreditBill   = this.pdfSecurityCreditBill;
				    bw.Write(pdfSecurityCreditBill.ToString());
					bool pdfSecurityDocumentAgreement = this.pdfSecurityDocumentAgreement;
				    bw.Write(pdfSecurityDocumentAgreement.ToString());
					bool pdfSecurityDocumentCustomer  = this.pdfSecurityDocumentCustomer;
				    bw.Write(pdfSecurityDocumentCustomer.ToString());
					bool pdfSecurityDocumentCancel    = this.pdfSecurityDocumentCancel;
				    bw.Write(pdfSecurityDocumentCancel.ToString());
					bw.Write(this.pdfUserPassword);
					bw.Write(this.pdfOwnerPassword);
					bool pdfEncrypted40Bit                    = this.pdfEncrypted40Bit;
				    bw.Write(pdfEncrypted40Bit.ToString());
					bool pdfPermitAccessibilityExtractContent = this.pdfPermitAccessibilityExtractContent;
				    bw.Write(pdfPermitAccessibilityExtractContent.ToString());
					bool pdfPermitAnnotations                 = this.pdfPermitAnnotations;
				    bw.Write(pdfPermitAnnotations.ToString());
					bool pdfPermitAssembleDocument            = this.pdfPermitAssembleDocument;
				    bw.Write(pdfPermitAssembleDocument.ToString());
					bool pdfPermitExtractContent              = this.pdfPermitExtractContent;
				    bw.Write(pdfPermitExtractContent.ToString());
					bool pdfPermitFormsFill                   = this.pdfPermitFormsFill;
				    bw.Write(pdfPermitFormsFill.ToString());
					bool pdfPermitFullQualityPrint            = this.pdfPermitFullQualityPrint;
				    bw.Write(pdfPermitFullQualityPrint.ToString());
					bool pdfPermitModifyDocument              = this.pdfPermitModifyDocument;
				    bw.Write(pdfPermitModifyDocument.ToString());
					bool pdfPermitPrint                       = this.pdfPermitPrint;
				    bw.Write(pdfPermitPrint.ToString());

					// sqlOrderResults is written unchanged; LoadSettings resets any value other
					// than "ASC", "DESC" and the empty string when reading it back.
					bw.Write(this.sqlOrderResults);

                    bw.Write(this.emailSmptServer);
                    bw.Write(this.emailPort);
                    short emailTimeOut              = this.emailTimeOut;
                    bw.Write(emailTimeOut.ToString());
                    bw.Write(this.emailPickupDirectoryLocation);
                    bool emailSpecifiedPickupDirectory = this.emailSpecifiedPickupDirectory;
                    bw.Write(emailSpecifiedPickupDirectory.ToString());
                    bw.Write(this.emailFileName);

                    short emailWait                 = this.emailWait;
                    bw.Write(emailWait.ToString());
                    short emailMax                  = this.emailMax;
                    bw.Write(emailMax.ToString());

					bool emailPreventSleepMode      = this.emailPreventSleepMode;
				    bw.Write(emailPreventSleepMode.ToString());

					// The encrypted forms are written so that DeCryptString in LoadSettings can
					// restore them.
					bw.Write(this.EnCryptString(this.emailUsername));
                    bw.Write(this.EnCryptString(this.emailPassword));
					bool emailSsl                   = this.emailSsl;
				    bw.Write(emailSsl.ToString());

					// Culture and code page follow the mail values here, which is why LoadSettings
					// reads its version 8 group after the version 17 group.
					bw.Write(this.cultureName);
					int encodingCodePage            = this.encodingCodePage;
					bw.Write(encodingCodePage.ToString());
					int intUpdateCurrentListMax= this.intUpdateCurrentListMax;
					bw.Write(intUpdateCurrentListMax.ToString());

					// The last three groups (text document, city flags and the country flag) are
					// the ones LoadSettings reads under versions 18, 19 and 20.
					bw.Write(this.saveFileNameTextDocument);
					bw.Write(this.saveFilePathTextDocument);
					bool saveFileDateTextDocument   = this.saveFileDateTextDocument;
					bw.Write(saveFileDateTextDocument.ToString());

					bool customerSuggestCity        = this.customerSuggestCity;
					bw.Write(customerSuggestCity.ToString());
					bool customerAddCitiesCapital   = this.customerAddCitiesCapital;
					bw.Write(customerAddCitiesCapital.ToString());
					bool customerAddCities          = this.customerAddCities;
					bw.Write(customerAddCities.ToString());

					bool customerSuggestCountry     = this.customerSuggestCountry;
					bw.Write(customerSuggestCountry.ToString());

					// Closing the stream writes out its buffered bytes; true is returned only
					// after every value was written.
					fs.Close();
					this.Text = label58;
					return true;
				}
				catch(Exception ex) {
					try {
						fs.Close();
					}
					catch(Exception ex2) {}
					// While retrying, a suffix is added to the saved title. It is cleared on
					// success and after the final failure.
					this.Text = label58 + " (Sparar Inställningar...)";
					System.Threading.Thread.Sleep(this.timeBetweenSaveLoad);
				}
				contador ++;
			}
			// fs here is either already closed or null, and any exception from Close is swallowed.
			try {
				fs.Close();
			}
			catch(Exception ex) {}
			// Restores the title without the retry suffix before reporting failure.
			this.Text = label58;
			return false;
		}
	}
}
