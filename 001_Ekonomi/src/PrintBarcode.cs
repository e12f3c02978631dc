/*
 * Reads and writes the program's settings in EEset.bin, a sequence of length-prefixed strings, and
 * writes a short EEset_Simple.bin that holds only the culture name and encoding code page.
 * LoadSettings takes a version number from the first string and decides from it which sections are
 * present. Older files carry lookup tables and number series. Newer ones carry email, culture and
 * customer options. SaveSettings always writes the newest layout, in the same order the loader
 * reads it. Both the loader and the savers retry a failed file operation up to a configured count,
 * pausing between attempts, and return true only when a whole pass succeeds.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Threading;
using System.Windows.Forms;

using BarcodeLib;

using ZXing;
using ZXing.Common;
using ZXing.QrCode;

using System.DirectoryServices;


namespace Ekonomi
{
	public partial class PrintBarcode : Form
	{
		#region Settings
		/// <summary>
		/// Loads EEset.bin into the form's fields and returns true on success. Each attempt opens
		/// the file again and parses it from the start. A missing file returns false at once. Any
		/// other exception, such as a bad number, an unknown boolean text or reading past the end
		/// of the file, waits and retries until maxLoadAttempts is used up. Fields assigned before
		/// a failing read keep their new values. Every value is stored as a string, so each read is
		/// a ReadString followed by a Convert call.
		/// </summary>
		private bool LoadSettings()
		{
			localIpAddress = GetInformationIpAddress();
			string oldTitle = this.Text;
			
			ProcessStart();
			
			FileStream fs = null;
			BinaryReader binaryReader;
			int intLoadAttempt;
			
			// The counter is declared outside the loop, and the loop's end is the only route to
			// the shared failure exit below it.
			for(intLoadAttempt = 0; intLoadAttempt < maxLoadAttempts; intLoadAttempt++)
			{
				try
				{
					fs = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					binaryReader = new BinaryReader(fs);
					
					// Check Version
					int intVersion = 0;
					// The version is the text from index 8 onward of a 9- or 10-character marker:
					// "Settings9" gives 9 and "Settings20" gives 20. Any other length leaves the
					// version at 0, so every old section is read and every gated newer section is
					// skipped.
					string strVersion = binaryReader.ReadString();
					if (strVersion.Length == 9)
						intVersion = Convert.ToInt16(strVersion.Substring(8, 1));
					else if (strVersion.Length == 10)
						intVersion = Convert.ToInt16(strVersion.Substring(8, 2));
					
					// The blocks guarded by "<= 14" are read only from files of version 14 or
					// lower. SaveSettings never writes them, so for a current file these arrays
					// are not touched here and keep whatever they held before.
					if (intVersion <= 14)
					{
						try
						{
							priceGroup = null;
						}
						catch
						{
						}
						// Old files always hold exactly five price group names, one string each.
						priceGroup = new PriceGroup[5];
						for(int x = 0; x < priceGroup.Length; x++)
						{
							priceGroup[x] = new PriceGroup();
							priceGroup[x].Name = binaryReader.ReadString();
						}
					}
					
					// Documents
					short shortDocumentSize = Convert.ToInt16(binaryReader.ReadString());
					// A decimal comma becomes a point before parsing with the invariant culture.
					// "37,8" and "37.8" both give 37.8.
					floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					try
					{
						documentSize = null;
					}
					catch
					{
					}
					// The array length is the count stored just before the pixel value. A count of
					// 0 gives an empty array, and the loop below then reads no entries.
					documentSize = new DocumentSize[shortDocumentSize];
					for(int x = 0; x < documentSize.Length; x++)
					{
						documentSize[x] = new DocumentSize();
					}					
					for(int i = 0; i < shortDocumentSize; i++)
					{
						documentSize[i].X = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i].Y = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i].Name = binaryReader.ReadString();
						
						// Each dimension is clamped to the range 1 to 99. A stored 120 becomes 99
						// and 0.5 becomes 1, so a bad value never reaches the rest of the program.
						if (documentSize[i].X > 99.0)
							documentSize[i].X = 99.0;
						if (documentSize[i].X < 1.0)
							documentSize[i].X = 1.0;
						if (documentSize[i].Y > 99.0)
							documentSize[i].Y = 99.0;
						if (documentSize[i].Y < 1.0)
							documentSize[i].Y = 1.0;
					}
					
					// Old files store payment terms as name/days pairs, then units as
					// name/abbreviation pairs, each list preceded by its count.
					if (intVersion <= 14)
					{
						short shortTerm = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							term = null;
						}
						catch
						{
						}
						term = new Terms[shortTerm];
						for(int x = 0; x < term.Length; x++)
						{
							term[x] = new Terms();
						}
						for(int i = 0; i < shortTerm; i++)
						{
							term[i].Name = binaryReader.ReadString();
							term[i].Days = Convert.ToInt16(binaryReader.ReadString());
						}
						
						if (intVersion <= 14)
						{
							short shortUnit = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								unit = null;
							}
							catch
							{
							}
							unit = new Units[shortUnit];
							for(int x = 0; x < unit.Length; x++)
							{
								unit[x] = new Units();
							}
							for(int i = 0; i < shortUnit; i++)
							{
								unit[i].Name = binaryReader.ReadString();
								unit[i].Abbreviation = binaryReader.ReadString();
							}
						}
					}
					
					
					// Currencies are present only up to version 13, one lower than the other
					// tables. A version-14 file therefore goes straight from units to VAT rates.
					if (intVersion <= 13)
					{
						short shortCurrency = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							currency = null;
						}
						catch
						{
						}
						currency = new Currencies[shortCurrency];
						for(int x = 0; x < currency.Length; x++)
						{
							currency[x] = new Currencies();
						}	
						for(int i = 0; i < shortCurrency; i++)
						{
							currency[i].International = binaryReader.ReadString();
							currency[i].Name = binaryReader.ReadString();
							currency[i].Abbreviation = binaryReader.ReadString();
							currency[i].Suffix = Convert.ToBoolean(binaryReader.ReadString());
							currency[i].Decimals = Convert.ToInt16(binaryReader.ReadString());
							currency[i].Round = Convert.ToDouble(binaryReader.ReadString());
							currency[i].Divider = Convert.ToBoolean(binaryReader.ReadString());
							currency[i].StringDivider = binaryReader.ReadString();
							currency[i].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
							currency[i].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
							currency[i].Ignore = Convert.ToDouble(binaryReader.ReadString());
							currency[i].Redebit = Convert.ToDouble(binaryReader.ReadString());
							// Field presence grows with the version. Version 9 reads twelve
							// strings per currency, version 10 adds the two rounding flags, and
							// version 11 or above adds Default. Fields that are not read keep the
							// values of the freshly created Currencies object.
							if (intVersion >= 10)
							{
								currency[i].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
								currency[i].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
							}
							if (intVersion >= 11)
							{
								currency[i].Default = Convert.ToBoolean(binaryReader.ReadString());
							}
						}
					}
					
					// VAT rates, countries and forms of address follow as counted lists. VAT has a
					// name and a percentage, a country has a name and a currency string, and a
					// form of address is a single name.
					if (intVersion <= 14)
					{
						short shortVat = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							vat = null;
						}
						catch
						{
						}
						vat = new Vats[shortVat];
						for(int x = 0; x < vat.Length; x++)
						{
							vat[x] = new Vats();
						}
						for(int i = 0; i < shortVat; i++)
						{
							vat[i].Name = binaryReader.ReadString();
							vat[i].Percentage = Convert.ToSingle(binaryReader.ReadString());
						}
						
						if (intVersion <= 14)
						{
							short shortCountry = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								country = null;
							}
							catch
							{
							}
							country = new Countries[shortCountry];
							for(int x = 0; x < country.Length; x++)
							{
								country[x] = new Countries();
							}
							for(int i = 0; i < shortCountry; i++)
							{
								country[i].Name = binaryReader.ReadString();
								country[i].Currency = binaryReader.ReadString();
							}
						}
						
						if (intVersion <= 14)
						{
							short shortFormOfAddress = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								title = null;
							}
							catch
							{
							}
							title = new Titles[shortFormOfAddress];
							for(int x = 0; x < title.Length; x++)
							{
								title[x] = new Titles();
							}
							for(int i = 0; i < shortFormOfAddress; i++)
							{
								title[i].Name = binaryReader.ReadString();
							}
						}
					}

					// Messages
					boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());

					// Search
					searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
					
					// Generate
					if (intVersion <= 14)
					{
						// Number series settings, as minimum and increment pairs, exist only in
						// old files. For a current file these fields are neither read nor changed
						// here.
						minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
						separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
						increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
						minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
						minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
						minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
						generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
						minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
						minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
						
						// OCR
						ocrUse = Convert.ToBoolean(binaryReader.ReadString());
						// Each OCR flag is followed later in the block by its position value, read
						// as a short.
						ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
						minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
						fillOcrNumber = binaryReader.ReadString();
						
						// RebillSettings
						maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
						feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
						maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
						boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
						strUpdateFeeDescription = binaryReader.ReadString();
						
						// The discount count comes first, then one percentage string per discount.
						short shortStandardDiscount = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							standardDiscount = null;
						}
						catch
						{
						}
						standardDiscount = new StandardDiscounts[shortStandardDiscount];
						for(int x = 0; x < standardDiscount.Length; x++)
						{
							standardDiscount[x] = new StandardDiscounts();
						}
						for(int i = 0; i < shortStandardDiscount; i++)
						{
							standardDiscount[i].Percent = Convert.ToSingle(binaryReader.ReadString());
						}
					}					
					
					// Save Files
					saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
					// The save-file block is present in every version, and its newer parts are
					// added behind version checks. The read order must stay identical to the write
					// order in SaveSettings, because nothing in the file marks where a field
					// begins.
					saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
					saveFileBit = Convert.ToInt16(binaryReader.ReadString());
					saveFileFormat = binaryReader.ReadString();
					saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
					
					saveFileNameBill = binaryReader.ReadString();
					saveFileNameBillRemind = binaryReader.ReadString();
					saveFileNameCreditBill = binaryReader.ReadString();
					saveFilePathBill = binaryReader.ReadString();
					saveFilePathBillRemind = binaryReader.ReadString();
					saveFilePathCreditBill = binaryReader.ReadString();
					// Version 2 adds names and paths for the three document kinds. Version 3 adds
					// their print-date and document-date flags, and version 13 adds the offer
					// entries.
					if (intVersion >= 2)
					{
						saveFileNameDocumentCustomer = binaryReader.ReadString();
						saveFileNameDocumentAgreement = binaryReader.ReadString();
						saveFileNameDocumentCancel = binaryReader.ReadString();
						
						saveFilePathDocumentCustomer = binaryReader.ReadString();
						saveFilePathDocumentAgreement = binaryReader.ReadString();
						saveFilePathDocumentCancel = binaryReader.ReadString();
					}
					if (intVersion >= 3)
					{
						saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						
						saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
					}
					if (intVersion >= 13)
					{
						saveFileNameOffer = binaryReader.ReadString();
						saveFilePathOffer = binaryReader.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// Other Settings
					boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
					// These and the next fields are read in every version. The version-4 substring
					// flag sits between them, so its position in the stream depends on the
					// version.
					boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
					intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
					if (intVersion >= 4)
					{
						boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
					}
					// Drop-down size, combo box filling and search history are unconditional,
					// while the four document insertion flags after them need version 3.
					maxDropDown = Convert.ToInt16(binaryReader.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
					customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
					if (intVersion >= 3)
					{
						boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// PDF
					if (intVersion >= 4)
					{
						// PDF metadata, per-document security flags, both passwords and the
						// permission flags appear together from version 4 onward.
						pdfTitle = binaryReader.ReadString();
						pdfAuthor = binaryReader.ReadString();
						pdfSubject = binaryReader.ReadString();
						pdfKeywords = binaryReader.ReadString();
						pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
						
						pdfUserPassword = binaryReader.ReadString();
						pdfOwnerPassword = binaryReader.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
					}
					
					// 6
					if (intVersion >= 6)
					{
						// Only "ASC", "DESC" or an empty string are kept. Anything else, such as
						// "asc" (the comparison is case-sensitive) or "NAME", is replaced by an
						// empty string before the field is used.
						string strSqlOrderResults = binaryReader.ReadString();
						sqlOrderResults = strSqlOrderResults;
						if (strSqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
						{
							sqlOrderResults = "";
						}
					}

					// 7
					if (intVersion >= 7)
					{
						// The mail server settings appear from version 7. The port is kept as
						// text, while the timeout is parsed to a short.
						emailSmptServer = binaryReader.ReadString();
						emailPort = binaryReader.ReadString();
						emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
						emailPickupDirectoryLocation = binaryReader.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
						emailFileName = binaryReader.ReadString();
					}

					// 9
					if (intVersion >= 9)
					{
						emailWait = Convert.ToInt16(binaryReader.ReadString());
						emailMax = Convert.ToInt16(binaryReader.ReadString());
					}

					// 16
					if (intVersion >= 16)
					{
						// Versions 16 and 17 are read before versions 8 and 12 because
						// SaveSettings writes them in that order. Sorting these blocks by number
						// would shift every later read.
						emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
					}

					// 17
					if (intVersion >= 17)
					{
						// The user name and password pass through DeCryptString, which pairs with
						// EnCryptString in SaveSettings.
						emailUsername = DeCryptString(binaryReader.ReadString());
						emailPassword = DeCryptString(binaryReader.ReadString());
						emailSsl = Convert.ToBoolean(binaryReader.ReadString());
					}

					// 8
					if (intVersion >= 8)
					{
						// The culture name and code page are also written to EEset_Simple.bin by
						// SaveSimplifiedSettings.
						cultureName = binaryReader.ReadString();
						encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
					}

					// 12
					if (intVersion >= 12)
					{
						intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
					}

					// 18
					if (intVersion >= 18)
					{
						saveFileNameTextDocument = binaryReader.ReadString();
						saveFilePathTextDocument = binaryReader.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
					}

					// 19
					if (intVersion >= 19)
					{
						// These three customer flags exist from version 19.
						customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
						customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						// Files older than version 19 get fixed defaults instead of keeping the
						// previous values, so city suggestion is on and both city-adding options
						// are off.
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					// 20
					if (intVersion >= 20)
					{
						customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						// Before version 20, country suggestion defaults to on.
						customerSuggestCountry = true;
					}

					// Other
					short shortEmailTimeOut = emailTimeOut;
					// The email timeout, wait and maximum must lie between 1 and 9999, and any
					// value outside that range becomes 1. A stored 0 or 10000 both end up as 1.
					// For files older than version 7 or 9 the check applies to whatever the field
					// held before loading.
					if (shortEmailTimeOut < 1 || shortEmailTimeOut > 9999)
					{
						emailTimeOut = 1;
					}

					short shortEmailWait = emailWait;
					if (shortEmailWait < 1 || shortEmailWait > 9999)
					{
						emailWait = 1;
					}

					short shortEmailMax = emailMax;
					if (shortEmailMax < 1 || shortEmailMax > 9999)
					{
						emailMax = 1;
					}
					
					// The title restored here is the one captured before the attempts.
					fs.Close();
					this.Text = oldTitle;
					
					return (true);
				}
				catch(Exception ex)
				{
					try
					{
						// fs is null if the FileStream constructor failed on the first attempt.
						// The empty catch absorbs the resulting exception from Close.
						fs.Close();
					}
					catch
					{
					}
					// A missing file is treated as final and is not retried. The finally block
					// still runs before the method returns.
					if (ex is FileNotFoundException)
						return(false);
					
					// Other failures, such as a locked file or malformed content, wait
					// timeBetweenSaveLoad milliseconds and then start the next attempt from the
					// beginning of the file.
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				finally
				{
					// ProcessStop runs after every attempt, including the successful return and
					// the early return on a missing file. ProcessStart ran once before the loop.
					ProcessStop();
				}
			
			}
			
			// Reached only when every attempt failed with something other than a missing file.
			this.Text = oldTitle;
			return(false);
		}
		
		/// <summary>
		/// Writes EEset_Simple.bin with the version marker, the culture name and the encoding code
		/// page. It retries like SaveSettings and returns true as soon as one pass completes.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream fs = null;
			BinaryWriter binaryWriter;
			int saveAttempt;
			
			for (saveAttempt = 0; saveAttempt < maxSaveAttempts; saveAttempt++)
			{
				try
				{
					// FileMode.Create creates the file or truncates an existing one, so each
					// attempt writes the content from the start.
					fs = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					binaryWriter = new BinaryWriter(fs);
					
					// Simple version
					binaryWriter.Write("Settings20");
					binaryWriter.Write(cultureName);
					binaryWriter.Write(encodingCodePage.ToString());
					
					fs.Close();
					
					return(true);
				}
				catch
				{
					try
					{
						fs.Close();
					}
					catch
					{
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// After the last failed attempt fs is closed once more. This is a no-op if it is
			// already closed, and the empty catch covers a null stream.
			try
			{
				fs.Close();
			}
			catch
			{
			}
			return(false);
		}
		
		/// <summary>
		/// Writes every current setting to EEset.bin in the version-20 layout and returns true on
		/// success. Each value is written as a length-prefixed string, with numbers and booleans
		/// converted by ToString. The old lookup tables and number series are not written. A null
		/// string field makes BinaryWriter.Write throw, so every attempt fails and the method
		/// returns false.
		/// </summary>
		private bool SaveSettings()
		{
			string oldTitle = this.Text;
			BinaryWriter binaryWriter;
			int saveAttempt;
			FileStream fs;
			
			fs = null;
			
			for(saveAttempt = 0; saveAttempt < maxSaveAttempts; saveAttempt++)
			{
				try
				{
					// FileMode.Create truncates an existing EEset.bin before the attempt writes
					// anything.
					fs = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					binaryWriter = new BinaryWriter(fs);
					
					// Documents
					binaryWriter.Write("Settings20");
					// The document count is written before the pixel value because LoadSettings
					// reads the count first. It then reads exactly that many X, Y and Name
					// triples.
					binaryWriter.Write(documentSize.Length.ToString());
					// Numbers are written with ToString() in the current culture. The decimal
					// values are read back with either a decimal comma or a point, so a file
					// reads the same under a culture with the other decimal separator.
					binaryWriter.Write(floatPixelPerCm.ToString());
					for(int i = 0; i < documentSize.Length; i++)
					{
						binaryWriter.Write(documentSize[i].X.ToString());
						binaryWriter.Write(documentSize[i].Y.ToString());
						binaryWriter.Write(documentSize[i].Name);
					}

					// Messages
					binaryWriter.Write(boolMessageValidate.ToString());
					binaryWriter.Write(boolMessageDelete.ToString());
					binaryWriter.Write(boolMessageHelp.ToString());
					
					// Search
					binaryWriter.Write(searchMaxResults.ToString());
					
					// Save Files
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
					
					binaryWriter.Write(saveFileNameOffer);
					binaryWriter.Write(saveFilePathOffer);
					binaryWriter.Write(saveFileOfferPrintDate.ToString());
					binaryWriter.Write(saveFileOfferDocumentDate.ToString());
					
					// Other settings
					binaryWriter.Write(boolOptimizePerformance.ToString());
					binaryWriter.Write(boolAdvancedSearchAuto.ToString());
					binaryWriter.Write(boolAdvancedSearchOpen.ToString());
					binaryWriter.Write(boolUnmarkNewAuto.ToString());
					binaryWriter.Write(boolUnmarkNewDays.ToString());
					binaryWriter.Write(intUnmarkNewDays.ToString());
					binaryWriter.Write(boolIncludeAllSubstrings.ToString());
					binaryWriter.Write(maxDropDown.ToString());
					binaryWriter.Write(fillCustomerComboBoxes.ToString());
					binaryWriter.Write(customerSearchHistory.ToString());
					binaryWriter.Write(boolInsertDocumentAgreement.ToString());
					binaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
					binaryWriter.Write(boolInsertDocumentCancel.ToString());
					binaryWriter.Write(boolInsertDocumentCancelAsk.ToString());
					
					// PDF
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
					
					// 6
					binaryWriter.Write(sqlOrderResults);

					// 7
					binaryWriter.Write(emailSmptServer);
					// From here the blocks follow the loader's order rather than version numbers:
					// 6, 7, 9, 16, 17, 8, 12, 18, 19 and 20.
					binaryWriter.Write(emailPort);
					binaryWriter.Write(emailTimeOut.ToString());
					binaryWriter.Write(emailPickupDirectoryLocation);
					binaryWriter.Write(emailSpecifiedPickupDirectory.ToString());
					binaryWriter.Write(emailFileName);

					// 9
					binaryWriter.Write(emailWait.ToString());
					binaryWriter.Write(emailMax.ToString());

					// 16
					binaryWriter.Write(emailPreventSleepMode.ToString());

					// 17
					binaryWriter.Write(EnCryptString(emailUsername));
					binaryWriter.Write(EnCryptString(emailPassword));
					// The user name and password go through EnCryptString so that DeCryptString
					// can restore them on load.
					binaryWriter.Write(emailSsl.ToString());

					// 8
					binaryWriter.Write(cultureName);
					// The code page is written as text and parsed back with Convert.ToInt32.
					binaryWriter.Write(encodingCodePage.ToString());

					// 12
					binaryWriter.Write(intUpdateCurrentListMax.ToString());

					// 18
					binaryWriter.Write(saveFileNameTextDocument);
					binaryWriter.Write(saveFilePathTextDocument);
					binaryWriter.Write(saveFileDateTextDocument.ToString());

					// 19
					binaryWriter.Write(customerSuggestCity.ToString());
					binaryWriter.Write(customerAddCitiesCapital.ToString());
					binaryWriter.Write(customerAddCities.ToString());

					// 20
					binaryWriter.Write(customerSuggestCountry.ToString());
					
					// The stream is closed before the title is reset and success is returned.
					fs.Close();
					this.Text = oldTitle;

					return(true);
				}
				catch
				{
					try
					{
						fs.Close();
					}
					catch
					{
					}
					// While retrying, a status suffix is added to the window title. It stays until
					// a later attempt succeeds or all attempts fail.
					this.Text = oldTitle + " (Sparar Inställningar...)";

					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			try
			{
				fs.Close();
			}
			catch
			{
			}
			// The original title is restored when all attempts have failed.
			this.Text = oldTitle;
			return(false);
		}
		#endregion
	}
}
