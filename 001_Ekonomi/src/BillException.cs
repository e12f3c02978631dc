/*
 * Reads and writes the application's settings in binary files under binDirectory, storing each
 * value as a length-prefixed string, as part of the form class BillException. LoadSettings reads
 * EEset.bin and takes the digits after the eight-character "Settings" prefix of the header as a
 * format version, which decides which sections the file holds. SaveSettings writes EEset.bin in
 * the version 20 layout. SaveSimplifiedSettings writes only the culture and code page to
 * EEset_Simple.bin. On an exception each method pauses for timeBetweenSaveLoad and tries again, up
 * to maxLoadAttempts or maxSaveAttempts. The file holds no field names, so the write order and the
 * read order must stay identical.
 */
using System;
using System.Data.SqlClient;
using System.Management;
using System.IO;
using System.Xml.XPath;

namespace Ekonomi
{
	public partial class BillException : System.Windows.Forms.Form 
	{
		/// <summary>
		/// Returns true once EEset.bin has been read through the whole layout its version calls
		/// for. Returns false if the file does not exist or if every attempt up to maxLoadAttempts
		/// throws. Values parsed before a failure stay in their fields, and the next attempt reads
		/// the file again from its start. Fields in sections that the file's version lacks keep
		/// their earlier values, except the customer suggestion flags, which get fixed defaults.
		/// </summary>
		private bool LoadSettings()
		{
			// Laddar in information
			localIpAddress = GetInformationIpAddress();
			// The title is kept here so that it can be restored on both the success path and the
			// final failure path.
			string tempText = Text;

			FileStream fileInStream = null;
			int loadAttempt = 0;

			ProcessStart();

			while(loadAttempt < maxLoadAttempts)
			{
				try
				{
					// Opening with FileMode.Open and read-only access makes a missing file throw
					// FileNotFoundException. The catch below turns that into an immediate false
					// with no retry.
					fileInStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					BinaryReader loadSettingFile = new BinaryReader(fileInStream);

					// Läser av vilken version som skapat UPPGÖRELSE
					string settingVersion;
					short settingVersionValue = 0;

					settingVersion = loadSettingFile.ReadString(); 
					// A header of "Settings20" is 10 characters long, so Substring(8, 2) gives
					// "20" and the version is 20. A 9-character header such as "Settings7" gives
					// one digit. Any other length leaves the version at 0, which reads every
					// section gated by <= 14 and none gated by >= 2 or higher.
					if(settingVersion.Length == 9)
						settingVersionValue = Convert.ToInt16(settingVersion.Substring(8, 1));
					else if(settingVersion.Length == 10)
						settingVersionValue = Convert.ToInt16(settingVersion.Substring(8, 2));
				
					// Läser av prisgruppsnamnen
					if(settingVersionValue <= 14)
					{
						// Five price group names are present only in files of version 14 or lower.
						// For later files priceGroup is left as it was.
						try {priceGroup = null;} catch {}
						priceGroup = new PriceGroup[5];
						for(int i = 0; i < priceGroup.Length; i++)
						{
							priceGroup[i] = new PriceGroup();
							priceGroup[i].Name = loadSettingFile.ReadString();
						}
					}

					// Läser av PixelPerCm/DokumentStorlekar
					int documentSizeLoad = Convert.ToInt16(loadSettingFile.ReadString());
					// The count of document sizes comes before PixelPerCm in the file.
					// SaveSettings writes floats with ToString in the current culture, so a
					// decimal comma becomes a point before invariant parsing: "37,8" becomes
					// "37.8", which parses as 37.8.
					floatPixelPerCm = Convert.ToSingle(loadSettingFile.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

					try {documentSize = null;} catch {}
					// The array is rebuilt at exactly the stored count. A count of 0 gives an
					// empty array, and the loop below then reads no entries.
					documentSize = new DocumentSize[ documentSizeLoad ];			
					for (int i = 0; i < documentSize.Length; i++)
					{
						documentSize[i] = new DocumentSize();
					}

					// Each entry is stored as X, Y and Name, in that order.
					for(int i = 0; i < documentSizeLoad; i++)
					{
						// La till dokumentstorlekar
						double x = Convert.ToSingle(loadSettingFile.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						double y = Convert.ToSingle(loadSettingFile.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i].X = x;
						documentSize[i].Y = y;
						documentSize[i].Name = loadSettingFile.ReadString();
						// Both dimensions are clamped to 1..99 after reading: an X of 120 becomes
						// 99, and a Y of 0.5 becomes 1.
						if(documentSize[i].X > 99)
							documentSize[i].X = 99;
						if(documentSize[i].X < 1)
							documentSize[i].X = 1;
						if(documentSize[i].Y > 99)
							documentSize[i].Y = 99;
						if(documentSize[i].Y < 1)
							documentSize[i].Y = 1;

					}

					// Läser av Betalningsvillkor
					if(settingVersionValue <= 14)
					{
						// Payment terms, and the units block nested inside this one, exist only in
						// files of version 14 or lower. Each term is stored as a name followed by
						// a day count.
						int terms = Convert.ToInt16(loadSettingFile.ReadString());
						try {term = null;} catch {}
						term = new Terms[terms];			
						for (int i = 0; i < term.Length; i++)
						{
							term[i] = new Terms();
						}

						for(int i = 0; i < terms; i++)
						{
							// Lägger till Betalningsvillkor
							term[i].Name = loadSettingFile.ReadString();
							term[i].Days = Convert.ToInt16(loadSettingFile.ReadString());
						}

						// Läser av ENHETER
						if(settingVersionValue <= 14)
						{
							int units = Convert.ToInt16(loadSettingFile.ReadString());
							try {unit = null;} catch {}
							unit = new Units[units];			
							for (int i = 0; i < unit.Length; i++)
							{
								unit[i] = new Units();
							}

							// Each unit is stored as a name followed by an abbreviation.
							for(int i = 0; i < units; i++)
							{
								// Lägger till ENHETER
								unit[i].Name = loadSettingFile.ReadString();
								unit[i].Abbreviation = loadSettingFile.ReadString();
							}
						}
					}

					// Läser av VALUTOR
					if(settingVersionValue <= 13)
					{
						// Currencies exist only up to version 13. Within that range, version 10
						// and later add RoundUp and RoundDown, and version 11 and later add
						// Default, so the number of strings per currency depends on the version.
						int currencies = Convert.ToInt16(loadSettingFile.ReadString());
						try {currency = null;} catch {}
						currency = new Currencies[currencies];			
						for (int i = 0; i < currency.Length; i++)
						{
							currency[i] = new Currencies();
						}

						for(int i = 0; i < currencies; i++)
						{
							// Lägger till valutor
							currency[i].International = loadSettingFile.ReadString();
							currency[i].Name = loadSettingFile.ReadString();
							currency[i].Abbreviation = loadSettingFile.ReadString();
							currency[i].Suffix = Convert.ToBoolean(loadSettingFile.ReadString());
							currency[i].Decimals = Convert.ToInt16(loadSettingFile.ReadString());
							currency[i].Round = Convert.ToDouble(loadSettingFile.ReadString());
							currency[i].Divider = Convert.ToBoolean(loadSettingFile.ReadString());
							currency[i].StringDivider = loadSettingFile.ReadString();
							currency[i].UseInternational = Convert.ToBoolean(loadSettingFile.ReadString());
							currency[i].UseAbbreviation = Convert.ToBoolean(loadSettingFile.ReadString());
							currency[i].Ignore = Convert.ToDouble(loadSettingFile.ReadString());
							currency[i].Redebit = Convert.ToDouble(loadSettingFile.ReadString());

							if(settingVersionValue >= 10)
							{
								currency[i].RoundUp = Convert.ToBoolean(loadSettingFile.ReadString());
								currency[i].RoundDown = Convert.ToBoolean(loadSettingFile.ReadString());
							}

							if(settingVersionValue >= 11)
								currency[i].Default = Convert.ToBoolean(loadSettingFile.ReadString());
						}
					}

					// Läser av MOMS
					if(settingVersionValue <= 14)
					{
						// Each VAT entry is stored as a name followed by a percentage.
						int vats = Convert.ToInt16(loadSettingFile.ReadString());
						try {vat = null;} catch {}
						vat = new Vats[vats];			
						for (int i = 0; i < vat.Length; i++)
						{
							vat[i] = new Vats();
						}

						for(int i = 0; i < vats; i++)
						{
							// Lägger till MOMS
							vat[i].Name = loadSettingFile.ReadString();
							vat[i].Percentage = Convert.ToSingle(loadSettingFile.ReadString());
						}
					}

					// Läser av Länder
					if(settingVersionValue <= 14)
					{
						// Each country is stored as a name followed by a currency string.
						int countries = Convert.ToInt16(loadSettingFile.ReadString());
						try {country = null;} catch {}
						country = new Countries[countries];			
						for (int i = 0; i < country.Length; i++)
						{
							country[i] = new Countries();
						}

						for(int i = 0; i < countries; i++)
						{
							// Lägger till Länder
							country[i].Name = loadSettingFile.ReadString();
							country[i].Currency = loadSettingFile.ReadString();
						}
					}

					// Läser av TITLAR
					if(settingVersionValue <= 14)
					{
						// Titles are a count followed by one name per title.
						int titles = Convert.ToInt16(loadSettingFile.ReadString());
						try {title = null;} catch {}
						title = new Titles[titles];			
						for (int i = 0; i < title.Length; i++)
						{
							title[i] = new Titles();
						}

						for(int i = 0; i < titles; i++)
						{
							// Lägger till TITLAR
							title[i].Name = loadSettingFile.ReadString();
						}
					}

					// Läser av VALIDERINGSVARNINGEN
					boolMessageValidate = Convert.ToBoolean(loadSettingFile.ReadString());

					// Läser av RADERINGSVARNINGEN
					boolMessageDelete = Convert.ToBoolean(loadSettingFile.ReadString());

					// Läser av HJÄLPVARNINGEN
					boolMessageHelp = Convert.ToBoolean(loadSettingFile.ReadString());

					// Maximalt antal sökresultat
					searchMaxResults = Convert.ToInt16(loadSettingFile.ReadString());

					// Läser av Löpnummer
					if(settingVersionValue <= 14)
					{
						// The number series come here, followed by OCR, reminder, rebilling, fee
						// description and standard discount settings. All of these are read only
						// for version 14 or lower. SaveSettings writes none of them, so a file it
						// produces goes straight from searchMaxResults to the save-file settings.
						minimumOrderNumber = Convert.ToInt32(loadSettingFile.ReadString());
						separateOrderNumber = Convert.ToBoolean(loadSettingFile.ReadString());
						increamentOrderNumber = Convert.ToInt32(loadSettingFile.ReadString());
						minimumTicketNumber = Convert.ToInt32(loadSettingFile.ReadString());
						increamentTicketNumber = Convert.ToInt32(loadSettingFile.ReadString());
						minimumAgreementNumber = Convert.ToInt32(loadSettingFile.ReadString());
						increamentAgreementNumber = Convert.ToInt32(loadSettingFile.ReadString());
						minimumCustomerNumber = Convert.ToInt32(loadSettingFile.ReadString());
						increamentCustomerNumber = Convert.ToInt32(loadSettingFile.ReadString());
						generateCustomerNumber = Convert.ToBoolean(loadSettingFile.ReadString());
						minimumBillNumber = Convert.ToInt32(loadSettingFile.ReadString());
						increamentBillNumber = Convert.ToInt32(loadSettingFile.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(loadSettingFile.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(loadSettingFile.ReadString());
						minimumFeeNumber = Convert.ToInt32(loadSettingFile.ReadString());
						increamentFeeNumber = Convert.ToInt32(loadSettingFile.ReadString());

						// Läser av OCR-Funktionen
						ocrUse = Convert.ToBoolean(loadSettingFile.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(loadSettingFile.ReadString());
						ocrBillNumber = Convert.ToBoolean(loadSettingFile.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(loadSettingFile.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(loadSettingFile.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(loadSettingFile.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(loadSettingFile.ReadString());
						maximumOcrNumber = Convert.ToInt16(loadSettingFile.ReadString());
						minimumOcrNumber = Convert.ToInt16(loadSettingFile.ReadString());
						// The fill value for OCR numbers is kept as the raw string.
						fillOcrNumber = loadSettingFile.ReadString();

						// Läser av MAXANTAL PÅMINNELSER
						maxBillRemind = Convert.ToInt16(loadSettingFile.ReadString());
						feeBillRemind = Convert.ToInt16(loadSettingFile.ReadString());
						maxOneBillRemind = Convert.ToBoolean(loadSettingFile.ReadString());

						// Läser av ÅTERDEBITERING
						boolRebillRees = Convert.ToBoolean(loadSettingFile.ReadString());

						// Läser av UPPDATERING AV AVGIFTSFAKTURANS SPECIFIKATION
						boolUpdateFeeDescription = Convert.ToBoolean(loadSettingFile.ReadString());
						strUpdateFeeDescription = loadSettingFile.ReadString();

						// Läser av STANDARDRABATTER
						int discounts = Convert.ToInt16(loadSettingFile.ReadString());
						// Standard discounts are a count followed by one percentage per discount.
						try {standardDiscount = null;} catch {}
						standardDiscount = new StandardDiscounts[discounts];			
						for (int i = 0; i < standardDiscount.Length; i++)
						{
							standardDiscount[i] = new StandardDiscounts();
						}

						for(int i = 0; i < discounts; i++)
						{
							// Lägger till STANDARDRABATTER
							standardDiscount[i].Percent = Convert.ToSingle(loadSettingFile.ReadString());
						}
					}

					// Läser av SPARFUNKTIONER
					saveFileAuto = Convert.ToBoolean(loadSettingFile.ReadString());
					// The first save-file settings are present in every version. The blocks after
					// them add fields for versions 2, 3 and 13.
					saveFileResolution = Convert.ToInt16(loadSettingFile.ReadString());
					saveFileBit = Convert.ToInt16(loadSettingFile.ReadString());
					saveFileFormat = loadSettingFile.ReadString();
					saveFileTransparent = Convert.ToBoolean(loadSettingFile.ReadString());
					saveFileNameBill = loadSettingFile.ReadString();
					saveFileNameBillRemind = loadSettingFile.ReadString();
					saveFileNameCreditBill = loadSettingFile.ReadString();
					saveFilePathBill = loadSettingFile.ReadString();
					saveFilePathBillRemind = loadSettingFile.ReadString();
					saveFilePathCreditBill = loadSettingFile.ReadString();

					// Version 2 adds names and paths for the three document types.
					if(settingVersionValue >= 2)
					{
						saveFileNameDocumentCustomer = loadSettingFile.ReadString();
						saveFileNameDocumentAgreement = loadSettingFile.ReadString();
						saveFileNameDocumentCancel = loadSettingFile.ReadString();
						saveFilePathDocumentCustomer = loadSettingFile.ReadString();
						saveFilePathDocumentAgreement = loadSettingFile.ReadString();
						saveFilePathDocumentCancel = loadSettingFile.ReadString();
					}

					// Version 3 adds twelve flags: print date and document date for each of six
					// kinds of output.
					if(settingVersionValue >= 3)
					{
						saveFileBillPrintDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					// Version 13 adds the offer name, path and both date flags.
					if(settingVersionValue >= 13)
					{
						saveFileNameOffer = loadSettingFile.ReadString();
						saveFilePathOffer = loadSettingFile.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(loadSettingFile.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					// Läser av PRESTANDAOPTIMERINGEN
					boolOptimizePerformance = Convert.ToBoolean(loadSettingFile.ReadString());
					// These performance and search flags are read in every version.
					boolAdvancedSearchAuto = Convert.ToBoolean(loadSettingFile.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(loadSettingFile.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(loadSettingFile.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(loadSettingFile.ReadString());
					intUnmarkNewDays = Convert.ToInt16(loadSettingFile.ReadString());

					// Version 4 places boolIncludeAllSubstrings between intUnmarkNewDays and
					// maxDropDown, which is the same position SaveSettings writes it.
					if(settingVersionValue >= 4)
					{
						boolIncludeAllSubstrings = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					maxDropDown = Convert.ToInt16(loadSettingFile.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(loadSettingFile.ReadString());

					// Läser av HISTORIK INFORMATIONEN

					customerSearchHistory = Convert.ToInt16(loadSettingFile.ReadString());

					// The four agreement and cancellation insert flags come after the search
					// history value, from version 3 on.
					if(settingVersionValue >= 3)
					{
						boolInsertDocumentAgreement = Convert.ToBoolean(loadSettingFile.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(loadSettingFile.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(loadSettingFile.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					if(settingVersionValue >= 4)
					{
						// Version 4 adds four PDF metadata strings, six per-document security
						// flags, two passwords, the 40-bit flag and eight permission flags, in
						// this order.
						pdfTitle = loadSettingFile.ReadString();
						pdfAuthor = loadSettingFile.ReadString();
						pdfSubject = loadSettingFile.ReadString();
						pdfKeywords = loadSettingFile.ReadString();
						pdfSecurityBill = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfUserPassword = loadSettingFile.ReadString();
						pdfOwnerPassword = loadSettingFile.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(loadSettingFile.ReadString());
						pdfPermitPrint = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					if(settingVersionValue >= 6)
					{
						string sqlOrderResultsLoad;

						// Any stored sort order other than "ASC", "DESC" or the empty string is
						// replaced by the empty string. For example, a lower-case "asc" becomes
						// "".
						sqlOrderResultsLoad = loadSettingFile.ReadString();
						sqlOrderResults = sqlOrderResultsLoad;
						if(sqlOrderResultsLoad != "ASC" && sqlOrderResultsLoad != "DESC" && sqlOrderResultsLoad != "")
							sqlOrderResults = "";
					}

					if(settingVersionValue >= 7)
					{
						// Version 7 adds the mail server, the port (kept as a string), the
						// timeout, the pickup directory, its flag and the file name.
						emailSmptServer = loadSettingFile.ReadString();
						emailPort = loadSettingFile.ReadString();
						emailTimeOut = Convert.ToInt16(loadSettingFile.ReadString());
						emailPickupDirectoryLocation = loadSettingFile.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(loadSettingFile.ReadString());
						emailFileName = loadSettingFile.ReadString();
					}

					if(settingVersionValue >= 9)
					{
						emailWait = Convert.ToInt16(loadSettingFile.ReadString());
						emailMax = Convert.ToInt16(loadSettingFile.ReadString());
					}

					// Reads follow the file layout, not the order of version numbers. The version
					// 16 and 17 e-mail fields sit before the version 8 culture fields because
					// SaveSettings writes them right after the other e-mail values.
					if(settingVersionValue >= 16)
					{
						emailPreventSleepMode = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					if(settingVersionValue >= 17)
					{
						// SaveSettings writes these two values through EnCryptString, and they are
						// read back here through DeCryptString.
						emailUsername = DeCryptString(loadSettingFile.ReadString());
						emailPassword = DeCryptString(loadSettingFile.ReadString());
						emailSsl = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					if(settingVersionValue >= 8)
					{
						// SaveSimplifiedSettings also writes these two values to EEset_Simple.bin.
						cultureName = loadSettingFile.ReadString();
						encodingCodePage = Convert.ToInt32(loadSettingFile.ReadString());
					}

					if(settingVersionValue >= 12)
					{
						intUpdateCurrentListMax = Convert.ToInt32(loadSettingFile.ReadString());
					}

					if(settingVersionValue >= 18)
					{
						saveFileNameTextDocument = loadSettingFile.ReadString();
						saveFilePathTextDocument = loadSettingFile.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(loadSettingFile.ReadString());
					}

					if(settingVersionValue >= 19)
					{
						// Version 19 adds the three city flags. Older files get true, false and
						// false.
						customerSuggestCity = Convert.ToBoolean(loadSettingFile.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(loadSettingFile.ReadString());
						customerAddCities = Convert.ToBoolean(loadSettingFile.ReadString());
					}
					else
					{
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					if(settingVersionValue >= 20)
					{
						// Version 20 adds the country suggestion flag. Older files get true.
						customerSuggestCountry = Convert.ToBoolean(loadSettingFile.ReadString());
					}
					else
					{
						customerSuggestCountry = true;
					}

					//  Validerar laddat data med rimlighetskontroll
						// epost data
					short tempValue = emailTimeOut;
					// E-mail timing values outside 1..9999 are reset to 1: a stored timeout of 0
					// or 12000 becomes 1. Files older than version 7 or 9 do not contain these
					// fields, so the check then applies to whatever values the fields already
					// held.
					if(tempValue < 1 || tempValue > 9999)
						emailTimeOut = 1;

					tempValue = emailWait;
					if(tempValue < 1 || tempValue > 9999)
						emailWait = 1;

					tempValue = emailMax;
					if(tempValue < 1 || tempValue > 9999)
						emailMax = 1;

					// Success path: the stream is closed and the title restored before returning
					// true.
					fileInStream.Close();
					Text = tempText;
					return true;
				}
				catch(Exception error)
				{
					// fileInStream is still null if the FileStream constructor threw on this
					// attempt, and the empty catch absorbs the resulting exception.
					try{fileInStream.Close();}
					catch {}

					// A missing file is reported at once, with no pause. Any other error, such as
					// a parse failure in the middle of the file, falls through to the pause and
					// the next attempt.
					if(error is FileNotFoundException)
						return false;

					// Pausar för de andra processerna att få fatt i filen
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				finally
				{
					// The finally block runs after every attempt, including ones that return true
					// or return false for a missing file.
					ProcessStop();
				}
				loadAttempt++;
			}
			// After maxLoadAttempts failed attempts the title is restored and false is returned.
			// If maxLoadAttempts is 0 or less, the loop never runs.
			Text = tempText;
			return false;
		}


		/// <summary>
		/// Writes EEset_Simple.bin as the header, cultureName and encodingCodePage, all as strings,
		/// in that order. FileMode.Create truncates any existing file. Returns true on the first
		/// attempt that succeeds and false after maxSaveAttempts failed attempts. Unlike
		/// SaveSettings, it never changes the title.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			// Sparar förenklad information

			FileStream fileOutStream = null;
			int saveAttempt = 0;

			while(saveAttempt < maxSaveAttempts)
			{
				try
				{
					fileOutStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter saveSimplifiedSettingFile = new BinaryWriter(fileOutStream);

					// Skriver att det är version UPPGÖRELSE
					saveSimplifiedSettingFile.Write("Settings20");
					saveSimplifiedSettingFile.Write(cultureName);
					saveSimplifiedSettingFile.Write(encodingCodePage.ToString());
					fileOutStream.Close();

					return true;
				}
				catch(Exception)
				{
					try{fileOutStream.Close();}
					catch {}

					// Pause before the next attempt. A failed attempt has already closed the
					// stream, or the stream was never opened.
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				saveAttempt++;
			}
			// After the last failure the stream is closed once more; the empty catch covers a null
			// stream.
			try{fileOutStream.Close();}
			catch {}
			return false;
		}

		/// <summary>
		/// Writes every setting to EEset.bin as strings in the version 20 layout that LoadSettings
		/// reads. A new field therefore needs a write here and a version-gated read at the same
		/// position in LoadSettings. Sections that LoadSettings reads only up to version 13 or 14
		/// are not written. Returns true on success and false after maxSaveAttempts failed
		/// attempts.
		/// </summary>
		private bool SaveSettings()
		{
			// Sparar av information
			string tempText = Text;

			FileStream fileOutStream = null;
			int saveAttempt = 0;

			while(saveAttempt < maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates any existing EEset.bin. A write that fails partway
					// leaves a partial file until a later attempt rewrites it.
					fileOutStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter saveSettingFile = new BinaryWriter(fileOutStream);

					// Skriver att det är version UPPGÖRELSE
					saveSettingFile.Write("Settings20");

					// Skriver av PixelPerCm/DokumentStorlekar
					saveSettingFile.Write( documentSize.Length.ToString() );
					// floatPixelPerCm.ToString uses the current culture, so it may contain a
					// comma, which is why LoadSettings replaces commas with points before parsing.
					// The entries follow as X, Y and Name.
					saveSettingFile.Write( floatPixelPerCm.ToString() );
					for(int i = 0; i < documentSize.Length; i++)
					{
						// La till dokumentstorlekar
						saveSettingFile.Write(documentSize[i].X.ToString());
						saveSettingFile.Write(documentSize[i].Y.ToString());
						saveSettingFile.Write(documentSize[i].Name);
					}

					// Skriver av VALIDERINGSVARNINGEN
					saveSettingFile.Write(boolMessageValidate.ToString());

					// Skriver av RADERINGSVARNINGEN
					saveSettingFile.Write(boolMessageDelete.ToString());

					// Skriver av HJÄLPVARNINGEN
					saveSettingFile.Write(boolMessageHelp.ToString());

					// Skriver av Maximalt antal sökresultat
					saveSettingFile.Write(searchMaxResults.ToString());

					// Skriver av SPARFUNKTIONER
					saveSettingFile.Write(saveFileAuto.ToString());
					// Booleans are written as "True" or "False" by ToString, and Convert.ToBoolean
					// parses these forms on load.
					saveSettingFile.Write(saveFileResolution.ToString());
					saveSettingFile.Write(saveFileBit.ToString());
					saveSettingFile.Write(saveFileFormat);
					saveSettingFile.Write(saveFileTransparent.ToString());
					saveSettingFile.Write(saveFileNameBill);
					saveSettingFile.Write(saveFileNameBillRemind);
					saveSettingFile.Write(saveFileNameCreditBill);
					saveSettingFile.Write(saveFilePathBill);
					saveSettingFile.Write(saveFilePathBillRemind);
					saveSettingFile.Write(saveFilePathCreditBill);
					saveSettingFile.Write(saveFileNameDocumentCustomer);
					saveSettingFile.Write(saveFileNameDocumentAgreement);
					saveSettingFile.Write(saveFileNameDocumentCancel);
					saveSettingFile.Write(saveFilePathDocumentCustomer);
					saveSettingFile.Write(saveFilePathDocumentAgreement);
					saveSettingFile.Write(saveFilePathDocumentCancel);
					saveSettingFile.Write(saveFileBillPrintDate.ToString());
					saveSettingFile.Write(saveFileBillRemindPrintDate.ToString());
					saveSettingFile.Write(saveFileCreditBillPrintDate.ToString());
					saveSettingFile.Write(saveFileDocumentCustomerPrintDate.ToString());
					saveSettingFile.Write(saveFileDocumentAgreementPrintDate.ToString());
					saveSettingFile.Write(saveFileDocumentCancelPrintDate.ToString());
					saveSettingFile.Write(saveFileBillDocumentDate.ToString());
					saveSettingFile.Write(saveFileBillRemindDocumentDate.ToString());
					saveSettingFile.Write(saveFileCreditBillDocumentDate.ToString());
					saveSettingFile.Write(saveFileDocumentCustomerDocumentDate.ToString());
					saveSettingFile.Write(saveFileDocumentAgreementDocumentDate.ToString());
					saveSettingFile.Write(saveFileDocumentCancelDocumentDate.ToString());
					// The offer fields close the save-file block. They match the version 13 read
					// in LoadSettings.
					saveSettingFile.Write(saveFileNameOffer);
					saveSettingFile.Write(saveFilePathOffer);
					saveSettingFile.Write(saveFileOfferPrintDate.ToString());
					saveSettingFile.Write(saveFileOfferDocumentDate.ToString());

					// Skriver av PRESTANDAOPTIMERINGEN
					saveSettingFile.Write(boolOptimizePerformance.ToString());
					saveSettingFile.Write(boolAdvancedSearchAuto.ToString());
					saveSettingFile.Write(boolAdvancedSearchOpen.ToString());
					saveSettingFile.Write(boolUnmarkNewAuto.ToString());
					saveSettingFile.Write(boolUnmarkNewDays.ToString());
					saveSettingFile.Write(intUnmarkNewDays.ToString());
					// Written between intUnmarkNewDays and maxDropDown to match the version 4 read
					// position.
					saveSettingFile.Write(boolIncludeAllSubstrings.ToString());
					saveSettingFile.Write(maxDropDown.ToString());
					saveSettingFile.Write(fillCustomerComboBoxes.ToString());

					// Skriver av HISTORIK INFORMATIONEN
					saveSettingFile.Write(customerSearchHistory.ToString());

					// Skriver av AVTAL INFORMATIONEN
					saveSettingFile.Write(boolInsertDocumentAgreement.ToString());
					saveSettingFile.Write(boolInsertDocumentAgreementAsk.ToString());
					saveSettingFile.Write(boolInsertDocumentCancel.ToString());
					saveSettingFile.Write(boolInsertDocumentCancelAsk.ToString());

					// Skriver av INFORMATION OM PDF FILERS DOKUMENTATION
					saveSettingFile.Write(pdfTitle);
					saveSettingFile.Write(pdfAuthor);
					saveSettingFile.Write(pdfSubject);
					saveSettingFile.Write(pdfKeywords);
					saveSettingFile.Write(pdfSecurityBill.ToString());
					saveSettingFile.Write(pdfSecurityBillRemind.ToString());
					saveSettingFile.Write(pdfSecurityCreditBill.ToString());
					saveSettingFile.Write(pdfSecurityDocumentAgreement.ToString());
					saveSettingFile.Write(pdfSecurityDocumentCustomer.ToString());
					saveSettingFile.Write(pdfSecurityDocumentCancel.ToString());
					saveSettingFile.Write(pdfUserPassword);
					saveSettingFile.Write(pdfOwnerPassword);
					saveSettingFile.Write(pdfEncrypted40Bit.ToString());
					saveSettingFile.Write(pdfPermitAccessibilityExtractContent.ToString());
					saveSettingFile.Write(pdfPermitAnnotations.ToString());
					saveSettingFile.Write(pdfPermitAssembleDocument.ToString());
					saveSettingFile.Write(pdfPermitExtractContent.ToString());
					saveSettingFile.Write(pdfPermitFormsFill.ToString());
					saveSettingFile.Write(pdfPermitFullQualityPrint.ToString());
					saveSettingFile.Write(pdfPermitModifyDocument.ToString());
					saveSettingFile.Write(pdfPermitPrint.ToString());
					// The sort order is written as held. LoadSettings turns any value other than
					// ASC, DESC or empty into empty.
					saveSettingFile.Write(sqlOrderResults);
					saveSettingFile.Write(emailSmptServer);
					saveSettingFile.Write(emailPort);
					saveSettingFile.Write(emailTimeOut.ToString());
					saveSettingFile.Write(emailPickupDirectoryLocation);
					saveSettingFile.Write(emailSpecifiedPickupDirectory.ToString());
					saveSettingFile.Write(emailFileName);
					saveSettingFile.Write(emailWait.ToString());
					saveSettingFile.Write(emailMax.ToString());
					saveSettingFile.Write(emailPreventSleepMode.ToString());
					// The e-mail credentials pass through EnCryptString before being written, and
					// LoadSettings reads them back through DeCryptString.
					saveSettingFile.Write(EnCryptString(emailUsername));
					saveSettingFile.Write(EnCryptString(emailPassword));
					saveSettingFile.Write(emailSsl.ToString());

					// Culture and code page follow the e-mail block, which matches the read order
					// in LoadSettings.
					saveSettingFile.Write(cultureName);
					saveSettingFile.Write(encodingCodePage.ToString());
					saveSettingFile.Write(intUpdateCurrentListMax.ToString());

					saveSettingFile.Write(saveFileNameTextDocument);
					saveSettingFile.Write(saveFilePathTextDocument);
					saveSettingFile.Write(saveFileDateTextDocument.ToString());

					// These four flags end the file and match the version 19 and 20 reads.
					saveSettingFile.Write(customerSuggestCity.ToString());
					saveSettingFile.Write(customerAddCitiesCapital.ToString());
					saveSettingFile.Write(customerAddCities.ToString());
					saveSettingFile.Write(customerSuggestCountry.ToString());

					fileOutStream.Close();
					Text = tempText;
					return true;
				}
				catch(Exception)
				{
					try{fileOutStream.Close();}
					catch {}

					// While retrying, the title shows the original text plus " (Sparar
					// Inställningar...)". Building it from tempText each time keeps the suffix
					// from repeating, and the title is restored on success or after the last
					// attempt.
					Text = tempText + " (Sparar Inställningar...)";
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				saveAttempt++;
			}
			// After maxSaveAttempts failed attempts the stream is closed again, the title restored
			// and false returned.
			try{fileOutStream.Close();}
			catch {}
			Text = tempText;
			return false;
		}
	}
}
