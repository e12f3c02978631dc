/*
 * Loads and saves the form's settings as a sequence of length-prefixed strings in EEset.bin under
 * binDirectory, plus a smaller EEset_Simple.bin that holds only the culture name and the code
 * page. Every value is stored as text, including numbers and booleans, and is converted back on
 * load, so LoadSettings must read fields in exactly the order SaveSettings writes them. The file
 * opens with a header whose trailing digits give a format version. The loader uses that version to
 * skip sections that older files contain and current ones lack, and to fill defaults for sections
 * that newer files add. Each method retries failing file work up to a fixed number of attempts,
 * sleeping timeBetweenSaveLoad milliseconds between tries, and reports the outcome through its
 * bool result.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class CustomerTransaction : Form
	{
		/// <summary>
		/// Returns true once EEset.bin has been read through to its last field. Returns false at
		/// once when the file is absent, or after maxLoadAttempts failed attempts for any other
		/// exception, such as a locked file or a value that will not convert. Fields assigned
		/// before a failure keep their new values, because nothing is rolled back and each retry
		/// reads again from the start of the file.
		/// </summary>
		private bool LoadSettings()
		{
			// The IP address is looked up before the file is touched, so it is set even when
			// loading fails.
			this.localIpAddress = this.GetInformationIpAddress();
			string text = base.Text;
			// ProcessStart is called once here, while the finally block below calls ProcessStop
			// after every attempt, including the attempts that return.
			this.ProcessStart();
			FileStream fileStream = null;
			int i = 0;
			while (i < this.maxLoadAttempts)
			{
				try
				{
					try
					{
						// FileMode.Open raises FileNotFoundException when the file is missing, and
						// the catch below turns that into an immediate false instead of a retry.
						fileStream = new FileStream(this.binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
						BinaryReader binaryReader = new BinaryReader(fileStream);
						// The header is the eight-character prefix that SaveSettings writes,
						// followed by the version digits, and only lengths 9 and 10 are parsed.
						// For example, "Settings20" has length 10, so Substring(8, 2) gives "20"
						// and version 20, while a 9-character header yields a single digit. Any
						// other length leaves the version at 0, and the file is then read as the
						// oldest layout.
						string header = binaryReader.ReadString();
						short settingsVersion = 0;
						if (header.Length == 9)
						{
							settingsVersion = Convert.ToInt16(header.Substring(8, 1));
						}
						else if (header.Length == 10)
						{
							settingsVersion = Convert.ToInt16(header.Substring(8, 2));
						}
						// Blocks guarded by settingsVersion <= 14 or <= 13 exist only in older
						// files. SaveSettings does not write them, so a file it produced skips
						// past them and these arrays keep whatever they held before loading.
						if (settingsVersion <= 14)
						{
							try
							{
								this.priceGroup = null;
							}
							catch (Exception)
							{
							}
							// Older files hold exactly five price-group names, with no count
							// stored in front of them.
							this.priceGroup = new CustomerTransaction.PriceGroup[5];
							for (int j = 0; j < this.priceGroup.Length; j++)
							{
								this.priceGroup[j] = new CustomerTransaction.PriceGroup();
								this.priceGroup[j].Name = binaryReader.ReadString();
							}
						}
						// Document sizes are present in every version: first a count, then the
						// pixels-per-centimetre factor, then X, Y and Name for each size.
						short documentSizeCount = Convert.ToInt16(binaryReader.ReadString());
						// SaveSettings writes floats with the current culture, which may use a
						// comma as the decimal mark. Replacing commas with dots and parsing
						// invariantly reads both forms, so "37,8" and "37.8" both give 37.8.
						this.floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						try
						{
							this.documentSize = null;
						}
						catch (Exception)
						{
						}
						// A count of zero gives an empty array. A negative count makes the array
						// creation throw, which sends the attempt into the retry path.
						this.documentSize = new CustomerTransaction.DocumentSize[(int)documentSizeCount];
						for (int k = 0; k < this.documentSize.Length; k++)
						{
							this.documentSize[k] = new CustomerTransaction.DocumentSize();
						}
						for (int l = 0; l < (int)documentSizeCount; l++)
						{
							double x = (double)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
							this.documentSize[l].X = x;
							double y = (double)Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
							this.documentSize[l].Y = y;
							this.documentSize[l].Name = binaryReader.ReadString();
							// Each dimension is clamped to the range 1..99, so a stored X of 150
							// becomes 99 and a stored Y of 0.5 becomes 1.
							if (this.documentSize[l].X > 99.0)
							{
								this.documentSize[l].X = 99.0;
							}
							if (this.documentSize[l].X < 1.0)
							{
								this.documentSize[l].X = 1.0;
							}
							if (this.documentSize[l].Y > 99.0)
							{
								this.documentSize[l].Y = 99.0;
							}
							if (this.documentSize[l].Y < 1.0)
							{
								this.documentSize[l].Y = 1.0;
							}
						}
						if (settingsVersion <= 14)
						{
							// Terms, and units inside the same block, are read only from files of
							// version 14 or lower. Each list is preceded by its own count, and
							// each term stores its Name and then its Days.
							short termCount = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.term = null;
							}
							catch (Exception)
							{
							}
							this.term = new CustomerTransaction.Terms[(int)termCount];
							for (int m = 0; m < this.term.Length; m++)
							{
								this.term[m] = new CustomerTransaction.Terms();
							}
							for (int n = 0; n < (int)termCount; n++)
							{
								this.term[n].Name = binaryReader.ReadString();
								this.term[n].Days = Convert.ToInt16(binaryReader.ReadString());
							}
							if (settingsVersion <= 14)
							{
								short unitCount = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									this.unit = null;
								}
								catch (Exception)
								{
								}
								this.unit = new CustomerTransaction.Units[(int)unitCount];
								for (int unitIndex = 0; unitIndex < this.unit.Length; unitIndex++)
								{
									this.unit[unitIndex] = new CustomerTransaction.Units();
								}
								for (int unitRead = 0; unitRead < (int)unitCount; unitRead++)
								{
									this.unit[unitRead].Name = binaryReader.ReadString();
									this.unit[unitRead].Abbreviation = binaryReader.ReadString();
								}
							}
						}
						// Currency records exist only up to version 13. Inside each record,
						// RoundUp and RoundDown are present from version 10 and Default from
						// version 11, so a version 10 file has the two rounding flags but no
						// Default.
						if (settingsVersion <= 13)
						{
							short currencyCount = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.currency = null;
							}
							catch (Exception)
							{
							}
							this.currency = new CustomerTransaction.Currencies[(int)currencyCount];
							for (int currencyIndex = 0; currencyIndex < this.currency.Length; currencyIndex++)
							{
								this.currency[currencyIndex] = new CustomerTransaction.Currencies();
							}
							for (int c = 0; c < (int)currencyCount; c++)
							{
								this.currency[c].International = binaryReader.ReadString();
								this.currency[c].Name = binaryReader.ReadString();
								this.currency[c].Abbreviation = binaryReader.ReadString();
								this.currency[c].Suffix = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[c].Decimals = Convert.ToInt16(binaryReader.ReadString());
								this.currency[c].Round = Convert.ToDouble(binaryReader.ReadString());
								this.currency[c].Divider = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[c].StringDivider = binaryReader.ReadString();
								this.currency[c].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[c].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[c].Ignore = Convert.ToDouble(binaryReader.ReadString());
								this.currency[c].Redebit = Convert.ToDouble(binaryReader.ReadString());
								if (settingsVersion >= 10)
								{
									this.currency[c].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
									this.currency[c].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
								}
								if (settingsVersion >= 11)
								{
									this.currency[c].Default = Convert.ToBoolean(binaryReader.ReadString());
								}
							}
						}
						// VAT rates, countries and titles form one nested group that is read only
						// for version 14 or lower, and each list starts with its own count.
						if (settingsVersion <= 14)
						{
							short vatCount = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.vat = null;
							}
							catch (Exception)
							{
							}
							this.vat = new CustomerTransaction.Vats[(int)vatCount];
							for (int vatIndex = 0; vatIndex < this.vat.Length; vatIndex++)
							{
								this.vat[vatIndex] = new CustomerTransaction.Vats();
							}
							for (int v = 0; v < (int)vatCount; v++)
							{
								this.vat[v].Name = binaryReader.ReadString();
								this.vat[v].Percentage = Convert.ToSingle(binaryReader.ReadString());
							}
							if (settingsVersion <= 14)
							{
								short countryCount = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									this.country = null;
								}
								catch (Exception)
								{
								}
								this.country = new CustomerTransaction.Countries[(int)countryCount];
								for (int countryIndex = 0; countryIndex < this.country.Length; countryIndex++)
								{
									this.country[countryIndex] = new CustomerTransaction.Countries();
								}
								for (int t = 0; t < (int)countryCount; t++)
								{
									this.country[t].Name = binaryReader.ReadString();
									this.country[t].Currency = binaryReader.ReadString();
								}
								if (settingsVersion <= 14)
								{
									short titleCount = Convert.ToInt16(binaryReader.ReadString());
									try
									{
										this.title = null;
									}
									catch (Exception)
									{
									}
									this.title = new CustomerTransaction.Titles[(int)titleCount];
									for (int titleIndex = 0; titleIndex < this.title.Length; titleIndex++)
									{
										this.title[titleIndex] = new CustomerTransaction.Titles();
									}
									for (int titleRead = 0; titleRead < (int)titleCount; titleRead++)
									{
										this.title[titleRead].Name = binaryReader.ReadString();
									}
								}
							}
						}
						// The fields read for every version start here. Booleans were written as
						// bool.ToString text, and Convert.ToBoolean parses that text back
						// regardless of case.
						this.boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
						this.boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
						this.boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
						this.searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
						// Number series, OCR options, reminder settings and standard discounts
						// exist only in files of version 14 or lower, and are read as one fixed
						// run of fields.
						if (settingsVersion <= 14)
						{
							this.minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
							this.separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
							this.increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
							this.minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
							this.increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
							this.minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
							this.increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
							this.minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
							this.increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
							this.generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
							this.minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
							this.increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
							this.minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
							this.increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
							this.minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
							this.increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
							this.ocrUse = Convert.ToBoolean(binaryReader.ReadString());
							this.ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
							this.ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
							this.ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
							this.ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
							this.ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
							this.ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
							this.maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
							this.minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
							this.fillOcrNumber = binaryReader.ReadString();
							this.maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
							this.feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
							this.maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
							this.boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
							this.boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
							this.strUpdateFeeDescription = binaryReader.ReadString();
							// The discount list carries its own count, and each entry stores only
							// a Percent.
							short discountCount = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.standardDiscount = null;
							}
							catch (Exception)
							{
							}
							this.standardDiscount = new CustomerTransaction.StandardDiscounts[(int)discountCount];
							for (int discountIndex = 0; discountIndex < this.standardDiscount.Length; discountIndex++)
							{
								this.standardDiscount[discountIndex] = new CustomerTransaction.StandardDiscounts();
							}
							for (int d = 0; d < (int)discountCount; d++)
							{
								this.standardDiscount[d].Percent = Convert.ToSingle(binaryReader.ReadString());
							}
						}
						// This save-file block is present in every version, and the blocks after
						// it grow with the version number.
						this.saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
						this.saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
						this.saveFileBit = Convert.ToInt16(binaryReader.ReadString());
						this.saveFileFormat = binaryReader.ReadString();
						this.saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
						this.saveFileNameBill = binaryReader.ReadString();
						this.saveFileNameBillRemind = binaryReader.ReadString();
						this.saveFileNameCreditBill = binaryReader.ReadString();
						this.saveFilePathBill = binaryReader.ReadString();
						this.saveFilePathBillRemind = binaryReader.ReadString();
						this.saveFilePathCreditBill = binaryReader.ReadString();
						// Each >= check reads a block that first appears at that version. A file
						// older than the stated number lacks the block, and the fields keep the
						// values they had before loading.
						if (settingsVersion >= 2)
						{
							this.saveFileNameDocumentCustomer = binaryReader.ReadString();
							this.saveFileNameDocumentAgreement = binaryReader.ReadString();
							this.saveFileNameDocumentCancel = binaryReader.ReadString();
							this.saveFilePathDocumentCustomer = binaryReader.ReadString();
							this.saveFilePathDocumentAgreement = binaryReader.ReadString();
							this.saveFilePathDocumentCancel = binaryReader.ReadString();
						}
						if (settingsVersion >= 3)
						{
							this.saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						}
						if (settingsVersion >= 13)
						{
							this.saveFileNameOffer = binaryReader.ReadString();
							this.saveFilePathOffer = binaryReader.ReadString();
							this.saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							this.saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						}
						this.boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
						this.boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
						this.boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
						this.boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
						this.boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
						this.intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
						if (settingsVersion >= 4)
						{
							this.boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
						}
						this.maxDropDown = Convert.ToInt16(binaryReader.ReadString());
						this.fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
						this.customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
						if (settingsVersion >= 3)
						{
							this.boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
							this.boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
							this.boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
							this.boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
						}
						if (settingsVersion >= 4)
						{
							this.pdfTitle = binaryReader.ReadString();
							this.pdfAuthor = binaryReader.ReadString();
							this.pdfSubject = binaryReader.ReadString();
							this.pdfKeywords = binaryReader.ReadString();
							this.pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfUserPassword = binaryReader.ReadString();
							this.pdfOwnerPassword = binaryReader.ReadString();
							this.pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
							this.pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
						}
						if (settingsVersion >= 6)
						{
							// The value is checked against three allowed strings before it is
							// kept.
							string orderResults = binaryReader.ReadString();
							this.sqlOrderResults = orderResults;
							// Only "ASC", "DESC" or the empty string are kept. Any other stored
							// text, such as "asc" in lower case, is replaced by the empty string.
							if (orderResults != "ASC" && this.sqlOrderResults != "DESC" && this.sqlOrderResults != "")
							{
								this.sqlOrderResults = "";
							}
						}
						if (settingsVersion >= 7)
						{
							this.emailSmptServer = binaryReader.ReadString();
							this.emailPort = binaryReader.ReadString();
							this.emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
							this.emailPickupDirectoryLocation = binaryReader.ReadString();
							this.emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
							this.emailFileName = binaryReader.ReadString();
						}
						if (settingsVersion >= 9)
						{
							this.emailWait = Convert.ToInt16(binaryReader.ReadString());
							this.emailMax = Convert.ToInt16(binaryReader.ReadString());
						}
						if (settingsVersion >= 16)
						{
							this.emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
						}
						if (settingsVersion >= 17)
						{
							// The username and password are read through DeCryptString, while
							// SaveSettings writes them through EnCryptString.
							this.emailUsername = this.DeCryptString(binaryReader.ReadString());
							this.emailPassword = this.DeCryptString(binaryReader.ReadString());
							this.emailSsl = Convert.ToBoolean(binaryReader.ReadString());
						}
						// Read order follows file position, not version number. These version 8
						// fields come after the version 16 and 17 fields because SaveSettings
						// writes them in that order.
						if (settingsVersion >= 8)
						{
							this.cultureName = binaryReader.ReadString();
							this.encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
						}
						if (settingsVersion >= 12)
						{
							this.intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
						}
						if (settingsVersion >= 18)
						{
							this.saveFileNameTextDocument = binaryReader.ReadString();
							this.saveFilePathTextDocument = binaryReader.ReadString();
							this.saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
						}
						// Files below version 19 lack the city options, so defaults are set: city
						// suggestion on and both kinds of city adding off.
						if (settingsVersion >= 19)
						{
							this.customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
							this.customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
							this.customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
						}
						else
						{
							this.customerSuggestCity = true;
							this.customerAddCitiesCapital = false;
							this.customerAddCities = false;
						}
						// Files below version 20 lack this option, and country suggestion defaults
						// to on.
						if (settingsVersion >= 20)
						{
							this.customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
						}
						else
						{
							this.customerSuggestCountry = true;
						}
						// The three email counts are forced into the range 1..9999. An
						// out-of-range value is reset to 1 rather than to the nearest bound, so
						// both 0 and 10000 become 1. This also covers files below version 9, where
						// wait and max were not read and still hold their prior values.
						short timeOut = this.emailTimeOut;
						if (timeOut < 1 || timeOut > 9999)
						{
							this.emailTimeOut = 1;
						}
						short wait = this.emailWait;
						if (wait < 1 || wait > 9999)
						{
							this.emailWait = 1;
						}
						short max = this.emailMax;
						if (max < 1 || max > 9999)
						{
							this.emailMax = 1;
						}
						// The stream is closed and the title saved at the start is put back before
						// success is reported.
						fileStream.Close();
						base.Text = text;
						return true;
					}
					catch (Exception ex)
					{
						// fileStream is still null when the constructor itself failed, so Close is
						// wrapped to swallow that error as well as any other error from closing.
						try
						{
							fileStream.Close();
						}
						catch (Exception)
						{
						}
						// Only a missing file stops the loop without retrying. Any other exception
						// waits and then retries from the top of the file, including a format or
						// overflow error from a Convert call and a DirectoryNotFoundException,
						// which is not a FileNotFoundException.
						if (ex is FileNotFoundException)
						{
							return false;
						}
						Thread.Sleep((int)this.timeBetweenSaveLoad);
					}
				}
				finally
				{
					// This runs after each attempt, on the return paths as well as on the retry
					// path.
					this.ProcessStop();
				}
				i++;
			}
			// All attempts failed with an exception other than a missing file.
			base.Text = text;
			return false;
		}

		/// <summary>
		/// Writes EEset_Simple.bin with the same "Settings20" header, followed by cultureName and
		/// encodingCodePage as text. Returns true on the first attempt that completes and false
		/// after maxSaveAttempts failures. Unlike the other two methods, it neither changes the
		/// form title nor calls ProcessStart.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream fileStream = null;
			int attempt = 0;
			while (attempt < this.maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates an existing file, so an attempt that fails partway
					// leaves a shortened file until a later attempt succeeds.
					fileStream = new FileStream(this.binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("Settings20");
					// BinaryWriter.Write throws ArgumentNullException for a null string, so a null
					// cultureName fails every attempt and the method returns false.
					binaryWriter.Write(this.cultureName);
					int codePage = this.encodingCodePage;
					binaryWriter.Write(codePage.ToString());
					fileStream.Close();
					return true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				attempt++;
			}
			// The stream from the last failed attempt is closed once more, and any error from that
			// is ignored.
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Always writes the version 20 layout, whatever version was loaded. The field order
		/// matches the version 20 read path in LoadSettings, so a field added here is only read
		/// back if LoadSettings reads it at the same position behind a matching version check.
		/// Returns false after maxSaveAttempts failures, and the title is restored either way.
		/// </summary>
		private bool SaveSettings()
		{
			string text = base.Text;
			FileStream fileStream = null;
			int attempt = 0;
			while (attempt < this.maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(this.binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					// "Settings" plus two digits gives a 10-character header, which LoadSettings
					// parses with Substring(8, 2) into version 20.
					binaryWriter.Write("Settings20");
					// A null documentSize array throws here on every attempt, so the save ends
					// with false.
					binaryWriter.Write(this.documentSize.Length.ToString());
					// The float is written in the current culture's format, and LoadSettings
					// accepts either a comma or a dot as the decimal mark.
					binaryWriter.Write(this.floatPixelPerCm.ToString());
					foreach (CustomerTransaction.DocumentSize size in this.documentSize)
					{
						binaryWriter.Write(size.X.ToString());
						binaryWriter.Write(size.Y.ToString());
						binaryWriter.Write(size.Name);
					}
					// The sections that LoadSettings reads only for version 14 or lower are not
					// written: price groups, terms, units, currencies, VAT, countries, titles,
					// number series, OCR and discounts. This keeps the file aligned with the
					// version 20 read path.
					binaryWriter.Write(this.boolMessageValidate.ToString());
					binaryWriter.Write(this.boolMessageDelete.ToString());
					binaryWriter.Write(this.boolMessageHelp.ToString());
					binaryWriter.Write(this.searchMaxResults.ToString());
					binaryWriter.Write(this.saveFileAuto.ToString());
					binaryWriter.Write(this.saveFileResolution.ToString());
					binaryWriter.Write(this.saveFileBit.ToString());
					binaryWriter.Write(this.saveFileFormat);
					binaryWriter.Write(this.saveFileTransparent.ToString());
					binaryWriter.Write(this.saveFileNameBill);
					binaryWriter.Write(this.saveFileNameBillRemind);
					binaryWriter.Write(this.saveFileNameCreditBill);
					binaryWriter.Write(this.saveFilePathBill);
					binaryWriter.Write(this.saveFilePathBillRemind);
					binaryWriter.Write(this.saveFilePathCreditBill);
					binaryWriter.Write(this.saveFileNameDocumentCustomer);
					binaryWriter.Write(this.saveFileNameDocumentAgreement);
					binaryWriter.Write(this.saveFileNameDocumentCancel);
					binaryWriter.Write(this.saveFilePathDocumentCustomer);
					binaryWriter.Write(this.saveFilePathDocumentAgreement);
					binaryWriter.Write(this.saveFilePathDocumentCancel);
					binaryWriter.Write(this.saveFileBillPrintDate.ToString());
					binaryWriter.Write(this.saveFileBillRemindPrintDate.ToString());
					binaryWriter.Write(this.saveFileCreditBillPrintDate.ToString());
					binaryWriter.Write(this.saveFileDocumentCustomerPrintDate.ToString());
					binaryWriter.Write(this.saveFileDocumentAgreementPrintDate.ToString());
					binaryWriter.Write(this.saveFileDocumentCancelPrintDate.ToString());
					binaryWriter.Write(this.saveFileBillDocumentDate.ToString());
					binaryWriter.Write(this.saveFileBillRemindDocumentDate.ToString());
					binaryWriter.Write(this.saveFileCreditBillDocumentDate.ToString());
					binaryWriter.Write(this.saveFileDocumentCustomerDocumentDate.ToString());
					binaryWriter.Write(this.saveFileDocumentAgreementDocumentDate.ToString());
					binaryWriter.Write(this.saveFileDocumentCancelDocumentDate.ToString());
					binaryWriter.Write(this.saveFileNameOffer);
					binaryWriter.Write(this.saveFilePathOffer);
					binaryWriter.Write(this.saveFileOfferPrintDate.ToString());
					binaryWriter.Write(this.saveFileOfferDocumentDate.ToString());
					binaryWriter.Write(this.boolOptimizePerformance.ToString());
					binaryWriter.Write(this.boolAdvancedSearchAuto.ToString());
					binaryWriter.Write(this.boolAdvancedSearchOpen.ToString());
					binaryWriter.Write(this.boolUnmarkNewAuto.ToString());
					binaryWriter.Write(this.boolUnmarkNewDays.ToString());
					binaryWriter.Write(this.intUnmarkNewDays.ToString());
					binaryWriter.Write(this.boolIncludeAllSubstrings.ToString());
					binaryWriter.Write(this.maxDropDown.ToString());
					binaryWriter.Write(this.fillCustomerComboBoxes.ToString());
					binaryWriter.Write(this.customerSearchHistory.ToString());
					binaryWriter.Write(this.boolInsertDocumentAgreement.ToString());
					binaryWriter.Write(this.boolInsertDocumentAgreementAsk.ToString());
					binaryWriter.Write(this.boolInsertDocumentCancel.ToString());
					binaryWriter.Write(this.boolInsertDocumentCancelAsk.ToString());
					binaryWriter.Write(this.pdfTitle);
					binaryWriter.Write(this.pdfAuthor);
					binaryWriter.Write(this.pdfSubject);
					binaryWriter.Write(this.pdfKeywords);
					binaryWriter.Write(this.pdfSecurityBill.ToString());
					binaryWriter.Write(this.pdfSecurityBillRemind.ToString());
					binaryWriter.Write(this.pdfSecurityCreditBill.ToString());
					binaryWriter.Write(this.pdfSecurityDocumentAgreement.ToString());
					binaryWriter.Write(this.pdfSecurityDocumentCustomer.ToString());
					binaryWriter.Write(this.pdfSecurityDocumentCancel.ToString());
					binaryWriter.Write(this.pdfUserPassword);
					binaryWriter.Write(this.pdfOwnerPassword);
					binaryWriter.Write(this.pdfEncrypted40Bit.ToString());
					binaryWriter.Write(this.pdfPermitAccessibilityExtractContent.ToString());
					binaryWriter.Write(this.pdfPermitAnnotations.ToString());
					binaryWriter.Write(this.pdfPermitAssembleDocument.ToString());
					binaryWriter.Write(this.pdfPermitExtractContent.ToString());
					binaryWriter.Write(this.pdfPermitFormsFill.ToString());
					binaryWriter.Write(this.pdfPermitFullQualityPrint.ToString());
					binaryWriter.Write(this.pdfPermitModifyDocument.ToString());
					binaryWriter.Write(this.pdfPermitPrint.ToString());
					binaryWriter.Write(this.sqlOrderResults);
					binaryWriter.Write(this.emailSmptServer);
					binaryWriter.Write(this.emailPort);
					binaryWriter.Write(this.emailTimeOut.ToString());
					binaryWriter.Write(this.emailPickupDirectoryLocation);
					binaryWriter.Write(this.emailSpecifiedPickupDirectory.ToString());
					binaryWriter.Write(this.emailFileName);
					binaryWriter.Write(this.emailWait.ToString());
					binaryWriter.Write(this.emailMax.ToString());
					binaryWriter.Write(this.emailPreventSleepMode.ToString());
					// The credentials pass through EnCryptString here and through DeCryptString
					// when loaded.
					binaryWriter.Write(this.EnCryptString(this.emailUsername));
					binaryWriter.Write(this.EnCryptString(this.emailPassword));
					binaryWriter.Write(this.emailSsl.ToString());
					// The culture name and code page follow emailSsl, which is the same position
					// where LoadSettings reads them.
					binaryWriter.Write(this.cultureName);
					binaryWriter.Write(this.encodingCodePage.ToString());
					binaryWriter.Write(this.intUpdateCurrentListMax.ToString());
					binaryWriter.Write(this.saveFileNameTextDocument);
					binaryWriter.Write(this.saveFilePathTextDocument);
					binaryWriter.Write(this.saveFileDateTextDocument.ToString());
					binaryWriter.Write(this.customerSuggestCity.ToString());
					binaryWriter.Write(this.customerAddCitiesCapital.ToString());
					binaryWriter.Write(this.customerAddCities.ToString());
					binaryWriter.Write(this.customerSuggestCountry.ToString());
					fileStream.Close();
					base.Text = text;
					return true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// During retries, a suffix is appended to the original title. The title is
					// reset on success or after the last attempt.
					base.Text = text + " (Sparar Inställningar...)";
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				attempt++;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}
			// Every attempt failed, so the original title is restored and failure is reported.
			base.Text = text;
			return false;
		}
	}
}
