/*
 * Reads and writes the form's settings as a binary file in binDirectory. The file holds a header
 * string followed by a fixed sequence of length-prefixed strings, with numbers and booleans stored
 * as their text. LoadSettings takes a version number from the header and reads each group of
 * fields only when that version carries it. SaveSettings always writes the version 20 layout, and
 * SaveSimplifiedSettings writes a second, smaller file holding only the culture name and code
 * page. All three retry in a loop, sleeping timeBetweenSaveLoad between attempts, and share the
 * form's settings fields and its title text.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Ekonomi
{
	/// <summary>
	/// Beskrivning av TextDocument.
	/// </summary>
	public partial class TextDocument : System.Windows.Forms.Form
	{
		/// <summary>
		/// Fills the settings fields from EEset.bin and returns true, or returns false when the
		/// file is missing or every attempt fails. Fields in groups the file's version does not
		/// carry keep their current values, apart from the customer autofill flags, which get
		/// defaults. Reading must follow exactly the order SaveSettings writes in; any mismatch
		/// reads later strings into the wrong fields or throws during conversion.
		/// </summary>
		private bool LoadSettings()
		{
			localIpAddress = GetInformationIpAddress();
			
			// The title is saved so it can be put back on both the success path and the failure
			// path.
			string strFormTextOrg = this.Text;
			
			// ProcessStart is called once before the loop, while ProcessStop is called after a
			// successful load and after every failed attempt.
			ProcessStart();
			
			FileStream BufferLoad = null;
			
			// Each pass opens the file from scratch, so a failed attempt leaves no partial reader
			// state behind. It does keep any fields already assigned before the failure.
			for (int i = 0; i < maxLoadAttempts; i++)
			{
				try
				{
					// FileMode.Open does not create the file, so a missing file raises
					// FileNotFoundException, which ends the retries below.
					BufferLoad = new FileStream( binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read );
					// ReadString expects the length-prefixed format that
					// BinaryWriter.Write(string) produces in SaveSettings.
					BinaryReader Read = new BinaryReader( BufferLoad );
					
					/* INSTÄLLNINGAR */
					
					string strLoadingSettingsVersion = Read.ReadString();
					
					// A version stays 0 when the header is neither 9 nor 10 characters long.
					// Version 0 reads every block gated by "<=" and skips every block gated by
					// ">=".
					Int16 intLoadingSettingsVersion = 0;
					
					// The version digits start at index 8, after the eight-character prefix. For
					// example, "Settings7" has length 9 and gives Substring(8,1) = "7", and
					// "Settings20" has length 10 and gives Substring(8,2) = "20".
					if ( strLoadingSettingsVersion.Length == 9 )
					{
						intLoadingSettingsVersion = Convert.ToInt16( strLoadingSettingsVersion.Substring( 8, 1 ) );
					}
					else if ( strLoadingSettingsVersion.Length == 10 )
					{
						intLoadingSettingsVersion = Convert.ToInt16( strLoadingSettingsVersion.Substring( 8, 2 ) );
					}
					
					// Blocks gated by "<= 14" exist only in files of version 14 or lower. Files
					// written by SaveSettings carry version 20, so these fields are skipped and
					// priceGroup keeps whatever it already held.
					if ( intLoadingSettingsVersion <= 14 )
					{
						try {priceGroup = null;} catch (Exception) {}
						
						// Old files always hold exactly five price group names, with no count
						// before them.
						priceGroup = new PriceGroup[5];
						
						for (int j = 0; j < priceGroup.Length; j++)
						{
							priceGroup[j] = new PriceGroup();
							priceGroup[j].Name = Read.ReadString();
						}
					}
					
					// Every list is stored as a count string followed by its records. For example,
					// "3" is followed by three X, Y, Name triples.
					Int16 DocumentSizeNumber = Convert.ToInt16( Read.ReadString() );
					// Commas are turned into dots so text written with a comma decimal separator
					// parses under the invariant culture. For example, "37,8" becomes "37.8" and
					// then 37.8f.
					floatPixelPerCm = Convert.ToSingle( Read.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture );
					
					try {documentSize = null;} catch (Exception) {}
					
					// A count of zero gives an empty array. A negative count throws here, and the
					// attempt is retried.
					documentSize = new DocumentSize[DocumentSizeNumber];
					for ( int i2 = 0; i2 < documentSize.Length; i2++ )
					{
						documentSize[i2] = new DocumentSize();
					}
					
					for ( int i2 = 0; i2 < DocumentSizeNumber; i2++ )
					{
						// The text is parsed as a single-precision float and then widened into the
						// double field.
						double doubleBuffer = Convert.ToSingle( Read.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture );
						documentSize[i2].X = doubleBuffer;
						
						doubleBuffer = Convert.ToSingle( Read.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture );
						documentSize[i2].Y = doubleBuffer;
						
						documentSize[i2].Name = Read.ReadString();
						
						// Both dimensions are kept in the range 1 to 99. For example, X = 120
						// becomes 99 and Y = 0.5 becomes 1.
						if ( documentSize[i2].X > 99 )
						{
							documentSize[i2].X = 99;
						}
						if ( documentSize[i2].X < 1 )
						{
							documentSize[i2].X = 1;
						}
						if ( documentSize[i2].Y > 99 )
						{
							documentSize[i2].Y = 99;
						}
						if ( documentSize[i2].Y < 1 )
						{
							documentSize[i2].Y = 1;
						}
					}
					
					// In old files, terms come first and units follow, each list with its own
					// count. Days is read as a 16-bit integer.
					if ( intLoadingSettingsVersion <= 14 )
					{
						Int16 TermNumber = Convert.ToInt16( Read.ReadString() );
						
						try {term = null;} catch (Exception) {}
						
						term = new Terms[TermNumber];
						for ( int i2 = 0; i2 < term.Length; i2++ )
						{
							term[i2] = new Terms();
						}
						
						for ( int i2 = 0; i2 < TermNumber; i2++ )
						{
							term[i2].Name = Read.ReadString();
							term[i2].Days = Convert.ToInt16( Read.ReadString() );
						}
						
						if ( intLoadingSettingsVersion <= 14 )
						{
							Int16 UnitNumber = Convert.ToInt16( Read.ReadString() );
							
							try {unit = null;} catch (Exception) {}
							
							unit = new Units[UnitNumber];
							for ( int i2 = 0; i2 < unit.Length; i2++ )
							{
								unit[i2] = new Units();
							}
							
							for ( int i2 = 0; i2 < UnitNumber; i2++ )
							{
								unit[i2].Name = Read.ReadString();
								unit[i2].Abbreviation = Read.ReadString();
							}
						}
					}
					
					// Currencies exist only up to version 13. Each record has 12 base fields, plus
					// RoundUp and RoundDown from version 10 and Default from version 11. A version
					// 12 file therefore holds 15 strings per currency.
					if ( intLoadingSettingsVersion <= 13 )
					{
						Int16 CurrencyNumber = Convert.ToInt16( Read.ReadString() );
						
						try {currency = null;} catch (Exception) {}
						
						currency = new Currencies[CurrencyNumber];
						for ( int i2 = 0; i2 < currency.Length; i2++ )
						{
							currency[i2] = new Currencies();
						}
						
						for ( int i2 = 0; i2 < CurrencyNumber; i2++ )
						{
							currency[i2].International = Read.ReadString();
							currency[i2].Name = Read.ReadString();
							currency[i2].Abbreviation = Read.ReadString();
							
							currency[i2].Suffix = Convert.ToBoolean( Read.ReadString() );
							currency[i2].Decimals = Convert.ToInt16( Read.ReadString() );
							// Round, Ignore and Redebit are parsed with the current culture,
							// unlike the sizes above, which are parsed with the invariant culture.
							currency[i2].Round = Convert.ToDouble( Read.ReadString() );
							currency[i2].Divider = Convert.ToBoolean( Read.ReadString() );
							currency[i2].StringDivider = Read.ReadString();
							
							currency[i2].UseInternational = Convert.ToBoolean( Read.ReadString() );
							currency[i2].UseAbbreviation = Convert.ToBoolean( Read.ReadString() );
							
							currency[i2].Ignore = Convert.ToDouble( Read.ReadString() );
							currency[i2].Redebit = Convert.ToDouble( Read.ReadString() );
							
							if ( intLoadingSettingsVersion >= 10 )
							{
								currency[i2].RoundUp = Convert.ToBoolean( Read.ReadString() );
								currency[i2].RoundDown = Convert.ToBoolean( Read.ReadString() );
							}
							
							if ( intLoadingSettingsVersion >= 11 )
							{
								currency[i2].Default = Convert.ToBoolean( Read.ReadString() );
							}
						}
					}
					
					// In old files, VAT rates, countries and titles follow each other as
					// count-prefixed lists, in that order.
					if ( intLoadingSettingsVersion <= 14 )
					{
						Int16 VatNumber = Convert.ToInt16( Read.ReadString() );
						
						try {vat = null;} catch (Exception) {}
						
						vat = new Vats[VatNumber];
						for ( int i2 = 0; i2 < vat.Length; i2++ )
						{
							vat[i2] = new Vats();
						}
						
						for ( int i2 = 0; i2 < VatNumber; i2++ )
						{
							vat[i2].Name = Read.ReadString();
							vat[i2].Percentage = Convert.ToSingle( Read.ReadString() );
						}
						
						if ( intLoadingSettingsVersion <= 14 )
						{
							Int16 CountriesNumber = Convert.ToInt16( Read.ReadString() );
							
							try {country = null;} catch (Exception) {}
							
							country = new Countries[CountriesNumber];
							for ( int i2 = 0; i2 < country.Length; i2++ )
							{
								country[i2] = new Countries();
							}
							
							for ( int i2 = 0; i2 < CountriesNumber; i2++ )
							{
								country[i2].Name = Read.ReadString();
								country[i2].Currency = Read.ReadString();
							}
							
							if ( intLoadingSettingsVersion <= 14 )
							{
								Int16 TitleNumber = Convert.ToInt16( Read.ReadString() );
								
								try {title = null;} catch (Exception) {}
								
								title = new Titles[TitleNumber];
								for ( int i2 = 0; i2 < title.Length; i2++ )
								{
									title[i2] = new Titles();
								}
								
								for ( int i2 = 0; i2 < TitleNumber; i2++ )
								{
									title[i2].Name = Read.ReadString();
								}
							}
						}
					}
					
					// These three message flags and the result limit are read from files of every
					// version, so they sit at fixed positions right after the sizes.
					// Convert.ToBoolean accepts the "True" and "False" text that bool.ToString
					// writes.
					boolMessageValidate = Convert.ToBoolean( Read.ReadString() );
					boolMessageDelete = Convert.ToBoolean( Read.ReadString() );
					boolMessageHelp = Convert.ToBoolean( Read.ReadString() );
					
					searchMaxResults = Convert.ToInt16( Read.ReadString() );
					
					// Number series, OCR options, reminders, fee recovery and standard discounts
					// are stored only in files up to version 14, and all of them sit in this
					// single block.
					if ( intLoadingSettingsVersion <= 14 )
					{
						minimumOrderNumber = Convert.ToInt32( Read.ReadString() );
						separateOrderNumber = Convert.ToBoolean( Read.ReadString() );
						increamentOrderNumber = Convert.ToInt32( Read.ReadString() );
						
						minimumTicketNumber = Convert.ToInt32( Read.ReadString() );
						increamentTicketNumber = Convert.ToInt32( Read.ReadString() );
						
						minimumAgreementNumber = Convert.ToInt32( Read.ReadString() );
						increamentAgreementNumber = Convert.ToInt32( Read.ReadString() );
						
						minimumCustomerNumber = Convert.ToInt32( Read.ReadString() );
						increamentCustomerNumber = Convert.ToInt32( Read.ReadString() );
						generateCustomerNumber = Convert.ToBoolean( Read.ReadString() );
						
						minimumBillNumber = Convert.ToInt32( Read.ReadString() );
						increamentBillNumber = Convert.ToInt32( Read.ReadString() );
						
						minimumCreditBillNumber = Convert.ToInt32( Read.ReadString() );
						increamentCreditBillNumber = Convert.ToInt32( Read.ReadString() );
						
						minimumFeeNumber = Convert.ToInt32( Read.ReadString() );
						increamentFeeNumber = Convert.ToInt32( Read.ReadString() );
						
						/* OCR-NUMMER */
						
						ocrUse = Convert.ToBoolean( Read.ReadString() );
						ocrCustomerNumber = Convert.ToBoolean( Read.ReadString() );
						ocrBillNumber = Convert.ToBoolean( Read.ReadString() );
						ocrOrganisationNumber = Convert.ToBoolean( Read.ReadString() );
						
						ocrCustomerNumberOrder = Convert.ToInt16( Read.ReadString() );
						ocrBillNumberOrder = Convert.ToInt16( Read.ReadString() );
						ocrOrganisationNumberOrder = Convert.ToInt16( Read.ReadString() );
						
						maximumOcrNumber = Convert.ToInt16( Read.ReadString() );
						minimumOcrNumber = Convert.ToInt16( Read.ReadString() );
						
						fillOcrNumber = Read.ReadString();
						
						/* PÅMINNELSE */
						
						maxBillRemind = Convert.ToInt16( Read.ReadString() );
						feeBillRemind = Convert.ToInt16( Read.ReadString() );
						maxOneBillRemind = Convert.ToBoolean( Read.ReadString() );
						
						/* ÅTERKRAV AV AVGIFTER */
						
						boolRebillRees = Convert.ToBoolean( Read.ReadString() );
						boolUpdateFeeDescription = Convert.ToBoolean( Read.ReadString() );
						strUpdateFeeDescription = Read.ReadString();
						
						/* STANDARD RABATTER */
						
						Int16 standardDiscountCount = Convert.ToInt16( Read.ReadString() );
						
						try {standardDiscount = null;} catch (Exception) {}
						
						standardDiscount = new StandardDiscounts[standardDiscountCount];
						for ( int i2 = 0; i2 < standardDiscount.Length; i2++ )
						{
							standardDiscount[i2] = new StandardDiscounts();
						}
						
						for ( int i2 = 0; i2 < standardDiscountCount; i2++ )
						{
							standardDiscount[i2].Percent = Convert.ToSingle( Read.ReadString() );
						}
						
					}
					
					/* ATT SPARA FIL */
					
					saveFileAuto = Convert.ToBoolean( Read.ReadString() );
					
					// The file-saving fields below are read for every version. Each later version
					// only adds fields after them.
					saveFileResolution = Convert.ToInt16( Read.ReadString() );
					saveFileBit = Convert.ToInt16( Read.ReadString() );
					saveFileFormat = Read.ReadString();
					
					saveFileTransparent = Convert.ToBoolean( Read.ReadString() );
					
					saveFileNameBill = Read.ReadString();
					saveFileNameBillRemind = Read.ReadString();
					saveFileNameCreditBill = Read.ReadString();
					
					saveFilePathBill = Read.ReadString();
					saveFilePathBillRemind = Read.ReadString();
					saveFilePathCreditBill = Read.ReadString();
					
					// Version 2 added file names and paths for the customer, agreement and cancel
					// documents.
					if ( intLoadingSettingsVersion >= 2 )
					{
						saveFileNameDocumentCustomer = Read.ReadString();
						saveFileNameDocumentAgreement = Read.ReadString();
						saveFileNameDocumentCancel = Read.ReadString();
						
						saveFilePathDocumentCustomer = Read.ReadString();
						saveFilePathDocumentAgreement = Read.ReadString();
						saveFilePathDocumentCancel = Read.ReadString();
					}
					
					// Version 3 added the print-date and document-date flags, six of each, in the
					// same document order as the names above.
					if ( intLoadingSettingsVersion >= 3 )
					{
						saveFileBillPrintDate = Convert.ToBoolean( Read.ReadString() );
						saveFileBillRemindPrintDate = Convert.ToBoolean( Read.ReadString() );
						saveFileCreditBillPrintDate = Convert.ToBoolean( Read.ReadString() );
						
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean( Read.ReadString() );
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean( Read.ReadString() );
						saveFileDocumentCancelPrintDate = Convert.ToBoolean( Read.ReadString() );
						
						saveFileBillDocumentDate = Convert.ToBoolean( Read.ReadString() );
						saveFileBillRemindDocumentDate = Convert.ToBoolean( Read.ReadString() );
						saveFileCreditBillDocumentDate = Convert.ToBoolean( Read.ReadString() );
						
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean( Read.ReadString() );
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean( Read.ReadString() );
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean( Read.ReadString() );
					}
					
					// The offer document fields are present from version 13.
					if ( intLoadingSettingsVersion >= 13 )
					{
						saveFileNameOffer = Read.ReadString();
						saveFilePathOffer = Read.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean( Read.ReadString() );
						saveFileOfferDocumentDate = Convert.ToBoolean( Read.ReadString() );
					}
					
					/* SÖKNING OCH VISNING */
					
					boolOptimizePerformance = Convert.ToBoolean( Read.ReadString() );
					// These search and display flags are read for every version.
					boolAdvancedSearchAuto = Convert.ToBoolean( Read.ReadString() );
					boolAdvancedSearchOpen = Convert.ToBoolean( Read.ReadString() );
					boolUnmarkNewAuto = Convert.ToBoolean( Read.ReadString() );
					boolUnmarkNewDays = Convert.ToBoolean( Read.ReadString() );
					intUnmarkNewDays = Convert.ToInt16( Read.ReadString() );
					
					// The substring option is stored only from version 4, so for older files it
					// keeps its current value.
					if ( intLoadingSettingsVersion >= 4 )
					{
						boolIncludeAllSubstrings = Convert.ToBoolean( Read.ReadString() );
					}
					
					// These three fields follow at fixed positions for every version.
					maxDropDown = Convert.ToInt16( Read.ReadString() );
					fillCustomerComboBoxes = Convert.ToBoolean( Read.ReadString() );
					customerSearchHistory = Convert.ToInt16( Read.ReadString() );
					
					/* VID LAGRING AV DOKUMENT */
					
					if ( intLoadingSettingsVersion >= 3 )
					{
						// These four document insertion flags come from the version 3 layout, in
						// agreement-then-cancel order.
						boolInsertDocumentAgreement = Convert.ToBoolean( Read.ReadString() );
						boolInsertDocumentAgreementAsk = Convert.ToBoolean( Read.ReadString() );
						boolInsertDocumentCancel = Convert.ToBoolean( Read.ReadString() );
						boolInsertDocumentCancelAsk = Convert.ToBoolean( Read.ReadString() );
					}
					
					/* PDF */
					
					if ( intLoadingSettingsVersion >= 4 )
					{
						// PDF metadata, per-document security flags, passwords and nine permission
						// flags all arrive together from version 4.
						pdfTitle = Read.ReadString();
						pdfAuthor = Read.ReadString();
						pdfSubject = Read.ReadString();
						pdfKeywords = Read.ReadString();
						
						pdfSecurityBill = Convert.ToBoolean( Read.ReadString() );
						pdfSecurityBillRemind = Convert.ToBoolean( Read.ReadString() );
						pdfSecurityCreditBill = Convert.ToBoolean( Read.ReadString() );
						pdfSecurityDocumentAgreement = Convert.ToBoolean( Read.ReadString() );
						pdfSecurityDocumentCustomer = Convert.ToBoolean( Read.ReadString() );
						pdfSecurityDocumentCancel = Convert.ToBoolean( Read.ReadString() );
						
						pdfUserPassword = Read.ReadString();
						pdfOwnerPassword = Read.ReadString();
						
						pdfEncrypted40Bit = Convert.ToBoolean( Read.ReadString() );
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean( Read.ReadString() );
						pdfPermitAnnotations = Convert.ToBoolean( Read.ReadString() );
						pdfPermitAssembleDocument = Convert.ToBoolean( Read.ReadString() );
						pdfPermitExtractContent = Convert.ToBoolean( Read.ReadString() );
						pdfPermitFormsFill = Convert.ToBoolean( Read.ReadString() );
						pdfPermitFullQualityPrint = Convert.ToBoolean( Read.ReadString() );
						pdfPermitModifyDocument = Convert.ToBoolean( Read.ReadString() );
						pdfPermitPrint = Convert.ToBoolean( Read.ReadString() );
					}
					
					/* SPARADE SÖKRESULTAT */
					
					if ( intLoadingSettingsVersion >= 6 )
					{
						// From version 6 on, the sort order is stored as text.
						string strSqlOrderResults = Read.ReadString();
						
						sqlOrderResults = strSqlOrderResults;
						// Only "ASC", "DESC" or an empty string is kept. For example, "asc" or any
						// other text becomes "".
						if ( !(strSqlOrderResults == "ASC" || strSqlOrderResults == "DESC" || strSqlOrderResults == "") )
						{
							sqlOrderResults = "";
						}
					}
					
					/* EMAIL */
					
					if ( intLoadingSettingsVersion >= 7 )
					{
						// Email settings are added step by step: the server block from version 7,
						// wait and max from version 9, the sleep flag from version 16, and
						// credentials and SSL from version 17.
						emailSmptServer = Read.ReadString();
						emailPort = Read.ReadString();
						emailTimeOut = Convert.ToInt16( Read.ReadString() );
						emailPickupDirectoryLocation = Read.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean( Read.ReadString() );
						emailFileName = Read.ReadString();
						
					}
					
					if ( intLoadingSettingsVersion >= 9 )
					{
						emailWait = Convert.ToInt16( Read.ReadString() );
						emailMax = Convert.ToInt16( Read.ReadString() );
						
					}
					
					if ( intLoadingSettingsVersion >= 16 )
					{
						emailPreventSleepMode = Convert.ToBoolean( Read.ReadString() );
					}
					
					if ( intLoadingSettingsVersion >= 17 )
					{
						// The stored credentials go through DeCryptString, which pairs with the
						// EnCryptString calls in SaveSettings.
						emailUsername = DeCryptString( Read.ReadString() );
						emailPassword = DeCryptString( Read.ReadString() );
						
						emailSsl = Convert.ToBoolean( Read.ReadString() );
					}
					
					/* OM & SPELLCHECKNING */
					
					if ( intLoadingSettingsVersion >= 8 )
					{
						// The culture name and code page are present from version 8.
						// SaveSimplifiedSettings also writes this pair to its own file.
						cultureName = Read.ReadString();
						encodingCodePage = Convert.ToInt32( Read.ReadString() );
					}
					
					/* UPPDATERING */
					
					if ( intLoadingSettingsVersion >= 12 )
					{
						// The update list limit is present from version 12.
						intUpdateCurrentListMax = Convert.ToInt32( Read.ReadString() );
					}
					
					/* EGNA INSTÄLLNINGAR */
					
					if ( intLoadingSettingsVersion >= 18 )
					{
						// The text document file name, path and date flag are present from version
						// 18.
						saveFileNameTextDocument = Read.ReadString();
						saveFilePathTextDocument = Read.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean( Read.ReadString() );
					}
					
					/* KUNDREGISTER ORT AUTOFYLL */
					
					if ( intLoadingSettingsVersion >= 19 )
					{
						// From version 19 on, the three city autofill flags are read from the
						// file.
						customerSuggestCity = Convert.ToBoolean( Read.ReadString() );
						customerAddCitiesCapital = Convert.ToBoolean( Read.ReadString() );
						customerAddCities = Convert.ToBoolean( Read.ReadString() );
						
					}
					else
					{
						// Files older than version 19 get fixed defaults here rather than keeping
						// the current values.
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}
					
					/* KUNDREGISTER LAND AUTOFYLL */
					
					if ( intLoadingSettingsVersion >= 20 )
					{
						// From version 20 on, the country autofill flag is read from the file.
						// Older files default it to true.
						customerSuggestCountry = Convert.ToBoolean( Read.ReadString() );
					}
					else
					{
						customerSuggestCountry = true;
					}
					
					// Email values outside 1 to 9999 are reset to 1 instead of being clamped. For
					// example, 0 becomes 1 and 10000 also becomes 1. This also applies to values
					// left over from before the load when the file predates the email fields.
					Int16 tempEmailTimeOut = emailTimeOut;
					
					if ( tempEmailTimeOut < 1 || tempEmailTimeOut > 9999 )
					{
						emailTimeOut = 1;
					}
					
					Int16 tempEmailWait = emailWait;
					
					if ( tempEmailWait < 1 || tempEmailWait > 9999 )
					{
						emailWait = 1;
					}
					
					Int16 tempEmailMax = emailMax;
					
					if ( tempEmailMax < 1 || tempEmailMax > 9999 )
					{
						emailMax = 1;
					}
					
					/* KLART */
					
					BufferLoad.Close();
					
					// Control reaches this point only when every read for the file's version has
					// succeeded.
					this.Text = strFormTextOrg;
					
					ProcessStop();
					
					return true;
				}
				catch (Exception exception)
				{
					// Kontrollerar om programmet försöker skriva till mappen eller inte
					
					try
					{
						// BufferLoad is still null when opening the file failed, and the empty
						// catch absorbs the resulting exception.
						BufferLoad.Close();
					}
					catch (Exception)
					{
						
					}
					
					// Every failed attempt calls ProcessStop, not only the last one.
					ProcessStop();
					
					// A missing file ends the retries at once and does not sleep. Other errors,
					// such as a locked file or a failed conversion, are retried up to
					// maxLoadAttempts times.
					if ( exception is FileNotFoundException )
					{
						break;
					}
				}
				
				// The sleep is reached only after a failed attempt, because success returns and a
				// missing file breaks out first.
				System.Threading.Thread.Sleep( (int)timeBetweenSaveLoad );
			}
			
			// Control reaches this point only after a missing file or after every attempt has
			// failed.
			this.Text = strFormTextOrg;
			
			return false;
		}
		
		/// <summary>
		/// Writes EEset_Simple.bin with the same "Settings20" header, followed only by the culture
		/// name and code page. Returns true on the first successful write or false after
		/// maxSaveAttempts failures. It does not change the title or call ProcessStart or
		/// ProcessStop.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream Buffer = null;
			
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Create creates the file or truncates an existing one. A failed
					// attempt can therefore leave an empty or partial file until a later attempt
					// succeeds.
					Buffer = new FileStream( binDirectory + "EEset_Simple.bin", FileMode.Create );
					BinaryWriter Write = new BinaryWriter( Buffer );
					
					/* INSTÄLLNINGAR */
					
					Write.Write( "Settings20" );
					
					// The code page is written as text, matching the Convert.ToInt32 read in
					// LoadSettings.
					Write.Write( cultureName );
					Write.Write( encodingCodePage.ToString() );
					
					/* KLART */
					
					Buffer.Close();
					
					return true;
				}
				catch (Exception)
				{
					// Kontrollerar om programmet försöker skriva till mappen eller inte
					
					try
					{
						// Buffer may be null, or may belong to an earlier attempt, when the
						// constructor threw. The exception from closing it is absorbed.
						Buffer.Close();
					}
					catch (Exception)
					{
						
					}
				}
				
				// Between failed attempts, the thread and therefore the form's UI are blocked for
				// timeBetweenSaveLoad milliseconds.
				System.Threading.Thread.Sleep( (int)timeBetweenSaveLoad );
			}
			
			try
			{
				// This final close reaches the stream from the last attempt, if one was opened.
				// Errors are again ignored.
				Buffer.Close();
			}
			catch (Exception)
			{
				
			}
			
			return false;
		}
		
		/// <summary>
		/// Writes every current setting to EEset.bin in the version 20 layout and returns true on
		/// success or false after maxSaveAttempts failures. Groups that LoadSettings reads only for
		/// version 14 or lower are not written. Adding a field means appending it at the end,
		/// raising the header number and gating its read in LoadSettings with the new version. The
		/// header must stay 9 or 10 characters long for the version parsing there to work.
		/// </summary>
		private bool SaveSettings()
		{
			// The title is saved because failed attempts change it. It is put back on both exit
			// paths.
			string originalFormText = this.Text;
			
			FileStream Buffer = null;
			
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Create truncates EEset.bin before writing, so a failed attempt
					// leaves the file cut short until a later attempt rewrites it.
					Buffer = new FileStream( binDirectory + "EEset.bin", FileMode.Create );
					BinaryWriter Write = new BinaryWriter( Buffer );
					
					/* INSTÄLLNINGAR */
					
					Write.Write( "Settings20" );
					
					// The count comes before pixelPerCm and the size records, in the order
					// LoadSettings reads them.
					Write.Write( documentSize.Length.ToString() );
					// ToString uses the current culture, so a comma may appear as the decimal
					// separator. LoadSettings turns it back into a dot, so "37,8" reads as 37.8.
					Write.Write( floatPixelPerCm.ToString() );
					
					// Each size is written as X, Y, Name, with X and Y already kept within 1 to 99
					// by LoadSettings.
					for ( int i2 = 0; i2 < documentSize.Length; i2++ )
					{
						Write.Write( documentSize[i2].X.ToString() );
						Write.Write( documentSize[i2].Y.ToString() );
						Write.Write( documentSize[i2].Name );
					}
					
					// Booleans are written through ToString as "True" or "False", which
					// Convert.ToBoolean reads back.
					Write.Write( boolMessageValidate.ToString() );
					Write.Write( boolMessageDelete.ToString() );
					Write.Write( boolMessageHelp.ToString() );
					
					// The number series, OCR, reminder and discount fields that old files held
					// here are not written, so the file-saving fields follow directly.
					Write.Write( searchMaxResults.ToString() );
					
					/* ATT SPARA FIL */
					
					Write.Write( saveFileAuto.ToString() );
					
					// Resolution and bit depth are written as text, matching the Int16 conversions
					// in LoadSettings.
					Write.Write( saveFileResolution.ToString() );
					Write.Write( saveFileBit.ToString() );
					Write.Write( saveFileFormat );
					
					Write.Write( saveFileTransparent.ToString() );
					
					Write.Write( saveFileNameBill );
					Write.Write( saveFileNameBillRemind );
					Write.Write( saveFileNameCreditBill );
					
					Write.Write( saveFilePathBill );
					Write.Write( saveFilePathBillRemind );
					Write.Write( saveFilePathCreditBill );
					
					// These fields belong to the version 2 part of the layout and must stay
					// between the credit bill paths and the date flags.
					Write.Write( saveFileNameDocumentCustomer );
					Write.Write( saveFileNameDocumentAgreement );
					Write.Write( saveFileNameDocumentCancel );
					
					Write.Write( saveFilePathDocumentCustomer );
					Write.Write( saveFilePathDocumentAgreement );
					Write.Write( saveFilePathDocumentCancel );
					
					// There are six print-date flags and then six document-date flags, in the same
					// document order as the names.
					Write.Write( saveFileBillPrintDate.ToString() );
					Write.Write( saveFileBillRemindPrintDate.ToString() );
					Write.Write( saveFileCreditBillPrintDate.ToString() );
					
					Write.Write( saveFileDocumentCustomerPrintDate.ToString() );
					Write.Write( saveFileDocumentAgreementPrintDate.ToString() );
					Write.Write( saveFileDocumentCancelPrintDate.ToString() );
					
					Write.Write( saveFileBillDocumentDate.ToString() );
					Write.Write( saveFileBillRemindDocumentDate.ToString() );
					Write.Write( saveFileCreditBillDocumentDate.ToString() );
					
					Write.Write( saveFileDocumentCustomerDocumentDate.ToString() );
					Write.Write( saveFileDocumentAgreementDocumentDate.ToString() );
					Write.Write( saveFileDocumentCancelDocumentDate.ToString() );
					
					// The offer fields from the version 13 layout follow the date flags.
					Write.Write( saveFileNameOffer );
					Write.Write( saveFilePathOffer );
					Write.Write( saveFileOfferPrintDate.ToString() );
					Write.Write( saveFileOfferDocumentDate.ToString() );
					
					/* SÖKNING OCH VISNING */
					
					Write.Write( boolOptimizePerformance.ToString() );
					// The search and display flags come next, matching the read order in
					// LoadSettings.
					Write.Write( boolAdvancedSearchAuto.ToString() );
					Write.Write( boolAdvancedSearchOpen.ToString() );
					Write.Write( boolUnmarkNewAuto.ToString() );
					Write.Write( boolUnmarkNewDays.ToString() );
					Write.Write( intUnmarkNewDays.ToString() );
					
					// The substring flag sits between the unmark days value and maxDropDown,
					// matching its version 4 position when read.
					Write.Write( boolIncludeAllSubstrings.ToString() );
					
					Write.Write( maxDropDown.ToString() );
					Write.Write( fillCustomerComboBoxes.ToString() );
					Write.Write( customerSearchHistory.ToString() );
					
					/* VID LAGRING AV DOKUMENT */
					
					Write.Write( boolInsertDocumentAgreement.ToString() );
					// The document insertion flags are written in agreement-then-cancel order.
					Write.Write( boolInsertDocumentAgreementAsk.ToString() );
					Write.Write( boolInsertDocumentCancel.ToString() );
					Write.Write( boolInsertDocumentCancelAsk.ToString() );
					
					/* PDF */
					
					Write.Write( pdfTitle );
					// PDF metadata, security flags, passwords and permissions follow in the same
					// order LoadSettings reads them from version 4 on.
					Write.Write( pdfAuthor );
					Write.Write( pdfSubject );
					Write.Write( pdfKeywords );
					
					Write.Write( pdfSecurityBill.ToString() );
					Write.Write( pdfSecurityBillRemind.ToString() );
					Write.Write( pdfSecurityCreditBill.ToString() );
					Write.Write( pdfSecurityDocumentAgreement.ToString() );
					Write.Write( pdfSecurityDocumentCustomer.ToString() );
					Write.Write( pdfSecurityDocumentCancel.ToString() );
					
					// The PDF passwords are written as plain strings, whereas the email
					// credentials below go through EnCryptString.
					Write.Write( pdfUserPassword );
					Write.Write( pdfOwnerPassword );
					
					// The nine permission flags must keep this order, because LoadSettings matches
					// them by position only.
					Write.Write( pdfEncrypted40Bit.ToString() );
					Write.Write( pdfPermitAccessibilityExtractContent.ToString() );
					Write.Write( pdfPermitAnnotations.ToString() );
					Write.Write( pdfPermitAssembleDocument.ToString() );
					Write.Write( pdfPermitExtractContent.ToString() );
					Write.Write( pdfPermitFormsFill.ToString() );
					Write.Write( pdfPermitFullQualityPrint.ToString() );
					Write.Write( pdfPermitModifyDocument.ToString() );
					Write.Write( pdfPermitPrint.ToString() );
					
					/* SPARADE SÖKRESULTAT */
					
					Write.Write( sqlOrderResults );
					
					/* EMAIL */
					
					Write.Write( emailSmptServer );
					// The email fields are written in the order of their version steps: 7, then 9,
					// then 16, then 17.
					Write.Write( emailPort );
					Write.Write( ( emailTimeOut ).ToString() );
					Write.Write( emailPickupDirectoryLocation );
					Write.Write( ( emailSpecifiedPickupDirectory ).ToString() );
					Write.Write( emailFileName );
					
					// Wait and max are written as stored. The 1 to 9999 reset happens only when
					// LoadSettings reads them back.
					Write.Write( ( emailWait ).ToString() );
					Write.Write( ( emailMax ).ToString() );
					Write.Write( ( emailPreventSleepMode ).ToString() );
					
					// The credentials go through EnCryptString here and through DeCryptString in
					// LoadSettings.
					Write.Write( EnCryptString( emailUsername ) );
					Write.Write( EnCryptString( emailPassword ) );
					
					Write.Write( ( emailSsl ).ToString() );
					
					/* OM & SPELLCHECKNING */
					
					Write.Write( cultureName );
					// The culture name and code page match the version 8 block. The same pair goes
					// into EEset_Simple.bin.
					Write.Write( encodingCodePage.ToString() );
					
					/* UPPDATERING */
					
					Write.Write( intUpdateCurrentListMax.ToString() );
					
					/* EGNA INSTÄLLNINGAR */
					
					Write.Write( saveFileNameTextDocument );
					// The text document settings correspond to the version 18 block.
					Write.Write( saveFilePathTextDocument );
					Write.Write( saveFileDateTextDocument.ToString() );
					
					/* KUNDREGISTER ORT AUTOFYLL */
					
					Write.Write( customerSuggestCity.ToString() );
					// The three city autofill flags match the version 19 block, and the country
					// flag after them matches version 20.
					Write.Write( customerAddCitiesCapital.ToString() );
					Write.Write( customerAddCities.ToString() );
					
					/* KUNDREGISTER LAND AUTOFYLL */
					
					Write.Write( customerSuggestCountry.ToString() );
					
					/* KLART */
					
					Buffer.Close();
					
					// The title is restored on success so that a notice left by a failed attempt
					// disappears.
					this.Text = originalFormText;
					
					return true;
				}
				catch (Exception)
				{
					// Kontrollerar om programmet försöker skriva till mappen eller inte
					
					try
					{
						// Buffer is null, or stale, when the FileStream constructor threw. The
						// close error is ignored.
						Buffer.Close();
					}
					catch (Exception)
					{
						
					}
					
					// A saving notice is added to the title so that retries are visible. Each
					// failure rebuilds it from the original text, so the notice is never repeated.
					this.Text = originalFormText + " (Sparar Inställningar...)";
				}
				
				// Each failed attempt blocks the UI thread for timeBetweenSaveLoad milliseconds
				// before the next attempt.
				System.Threading.Thread.Sleep( (int)timeBetweenSaveLoad );
			}
			
			try
			{
				// This closes the stream from the last failed attempt, if one was opened.
				Buffer.Close();
			}
			catch (Exception)
			{
				
			}
			
			// The title is restored so that the saving notice does not stay after every attempt
			// has failed.
			this.Text = originalFormText;
			
			return false;
		}
		
	}
	
}
