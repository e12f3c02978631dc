/*
 * Reads and writes the form's settings as a sequence of length-prefixed strings in a binary file
 * under binDirectory, with numbers and booleans stored as text. LoadSettings takes a version
 * number from the leading header string and uses it to decide which blocks of fields are present.
 * It reads those blocks strictly in their file order. SaveSettings always writes the header
 * "Settings20" and the layout that LoadSettings expects for version 20, while
 * SaveSimplifiedSettings writes a separate small file with only the header, culture name and code
 * page. All three methods retry on failure, sleeping timeBetweenSaveLoad between attempts, and
 * report success as a bool.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class MassCreditBill : Form
	{
		/// <summary>
		/// Returns true once one attempt reads the whole file, false at once if the file does not
		/// exist, and false after maxLoadAttempts failed attempts otherwise. Fields are assigned as
		/// they are read, so a failed attempt can leave some settings already replaced from the
		/// file while later ones keep their previous values. The next attempt starts again from the
		/// beginning of the file.
		/// </summary>
		private bool LoadSettings()
		{
			localIpAddress = GetInformationIpAddress();
			// The title is captured so it can be put back on both the success path and the give-up
			// path.
			string formTitle = Text;
			// ProcessStart runs once before the loop, whereas ProcessStop in the finally block
			// runs after every attempt, including the successful one.
			ProcessStart();
			FileStream fileS = null;
			int attempt = 0;
			// The counter only advances after a failed attempt, since success and a missing file
			// both return from inside the loop.
			while (attempt < maxLoadAttempts)
			{
				try
				{
					// Opened read-only; if the file is locked or unreadable, the exception goes to
					// the catch below and the attempt is retried.
					fileS = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					var binaryReader = new BinaryReader(fileS);
					var header = binaryReader.ReadString();
					short nr = 0;
					// The version follows eight leading characters: "Settings20" has length 10, so
					// its last two characters give nr 20, and a nine-character header such as
					// "Settings7" gives 7. Any other length leaves nr at 0, which takes every
					// block meant for old files.
					if (header.Length == 9)
					{
						nr = Convert.ToInt16(header.Substring(8, 1));
					}
					else if (header.Length == 10)
					{
						nr = Convert.ToInt16(header.Substring(8, 2));
					}
					// Blocks guarded by nr <= 14 exist only in files up to version 14. Newer
					// files, including those SaveSettings writes, skip them entirely, so the
					// arrays they would fill keep whatever they held before.
					if (nr <= 14)
					{
						try
						{
							priceGroup = null;
						}
						catch
						{
						}
						// Older files always hold exactly five price group names, with no count
						// stored before them.
						priceGroup = new PriceGroup[5];
						for (int i = 0; i < priceGroup.Length; i++)
						{
							priceGroup[i] = new PriceGroup();
							priceGroup[i].Name = binaryReader.ReadString();
						}
					}
					// Numbers and booleans are stored as text and parsed with Convert. The pixel
					// density and the sizes, saved as "2,5" or "2.5" depending on the culture,
					// are read with either separator. A value that does not parse is retried like
					// a locked file.
					var sizeCount = Convert.ToInt16(binaryReader.ReadString());
					floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					try
					{
						documentSize = null;
					}
					catch
					{
					}
					// Entries are allocated first and filled in the next loop. A count of zero
					// gives an empty array and reads nothing more for sizes, and a negative count
					// makes the allocation throw, which is handled like any other failed attempt.
					documentSize = new DocumentSize[sizeCount];
					for (int j = 0; j < documentSize.Length; j++)
					{
						documentSize[j] = new DocumentSize();
					}
					for (int k = 0; k < sizeCount; k++)
					{
						double x = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[k].X = x;
						double y = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[k].Y = y;
						documentSize[k].Name = binaryReader.ReadString();
						var size = documentSize[k];
						// The checks on size bound each dimension to 1 through 99: a stored 120 is
						// set to 99 and a stored 0.5 to 1.
						if (size.X > 99.0)
						{
							size.X = 99.0;
						}
						if (size.X < 1.0)
						{
							size.X = 1.0;
						}
						if (size.Y > 99.0)
						{
							size.Y = 99.0;
						}
						if (size.Y < 1.0)
						{
							size.Y = 1.0;
						}
					}
					if (nr <= 14)
					{
						// Version 14 and older files hold terms as a count followed by name and
						// day pairs, then units as a count followed by name and abbreviation
						// pairs.
						var termCount = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							term = null;
						}
						catch
						{
						}
						term = new Terms[termCount];
						for (int l = 0; l < term.Length; l++)
						{
							term[l] = new Terms();
						}
						for (int m = 0; m < termCount; m++)
						{
							term[m].Name = binaryReader.ReadString();
							term[m].Days = Convert.ToInt16(binaryReader.ReadString());
						}
						if (nr <= 14)
						{
							var unitCount = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								unit = null;
							}
							catch
							{
							}
							unit = new Units[unitCount];
							for (int n = 0; n < unit.Length; n++)
							{
								unit[n] = new Units();
							}
							for (int unitIndex = 0; unitIndex < unitCount; unitIndex++)
							{
								unit[unitIndex].Name = binaryReader.ReadString();
								unit[unitIndex].Abbreviation = binaryReader.ReadString();
							}
						}
					}
					// Currencies are stored only in files up to version 13, and two parts of each
					// entry also depend on the version. RoundUp and RoundDown appear from version
					// 10 and Default from version 11, so a version 12 file carries all three and a
					// version 9 file carries none of them.
					if (nr <= 13)
					{
						var currencyCount = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							currency = null;
						}
						catch
						{
						}
						currency = new Currencies[currencyCount];
						for (var c = 0; c < currency.Length; c++)
						{
							currency[c] = new Currencies();
						}
						for (var c = 0; c < currencyCount; c++)
						{
							currency[c].International = binaryReader.ReadString();
							currency[c].Name = binaryReader.ReadString();
							currency[c].Abbreviation = binaryReader.ReadString();
							// Convert.ToBoolean accepts only "true" or "false" text, ignoring
							// case. Any other text throws FormatException and fails this attempt.
							currency[c].Suffix = Convert.ToBoolean(binaryReader.ReadString());
							currency[c].Decimals = Convert.ToInt16(binaryReader.ReadString());
							currency[c].Round = Convert.ToDouble(binaryReader.ReadString());
							currency[c].Divider = Convert.ToBoolean(binaryReader.ReadString());
							currency[c].StringDivider = binaryReader.ReadString();
							currency[c].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
							currency[c].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
							currency[c].Ignore = Convert.ToDouble(binaryReader.ReadString());
							currency[c].Redebit = Convert.ToDouble(binaryReader.ReadString());
							if (nr >= 10)
							{
								currency[c].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
								currency[c].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
							}
							if (nr >= 11)
							{
								currency[c].Default = Convert.ToBoolean(binaryReader.ReadString());
							}
						}
					}
					// Vats, countries and titles form one nested group for version 14 and older,
					// each stored as a count followed by its entries.
					if (nr <= 14)
					{
						var vatCount = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							vat = null;
						}
						catch
						{
						}
						vat = new Vats[vatCount];
						for (int v = 0; v < vat.Length; v++)
						{
							vat[v] = new Vats();
						}
						for (int v = 0; v < vatCount; v++)
						{
							vat[v].Name = binaryReader.ReadString();
							vat[v].Percentage = Convert.ToSingle(binaryReader.ReadString());
						}
						if (nr <= 14)
						{
							var countryCount = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								country = null;
							}
							catch
							{
							}
							country = new Countries[countryCount];
							for (int co = 0; co < country.Length; co++)
							{
								country[co] = new Countries();
							}
							for (int co = 0; co < countryCount; co++)
							{
								country[co].Name = binaryReader.ReadString();
								country[co].Currency = binaryReader.ReadString();
							}
							if (nr <= 14)
							{
								var titleCount = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									title = null;
								}
								catch
								{
								}
								title = new Titles[titleCount];
								for (int t = 0; t < title.Length; t++)
								{
									title[t] = new Titles();
								}
								for (int t = 0; t < titleCount; t++)
								{
									title[t].Name = binaryReader.ReadString();
								}
							}
						}
					}
					// These four fields are present in every version, placed between the sizes and
					// the numbering block.
					boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
					searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
					if (nr <= 14)
					{
						// Numbering, OCR, reminder and discount settings exist only in version 14
						// and older files; SaveSettings does not write them.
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
						ocrUse = Convert.ToBoolean(binaryReader.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
						minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
						fillOcrNumber = binaryReader.ReadString();
						maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
						feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
						maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
						boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
						strUpdateFeeDescription = binaryReader.ReadString();
						// Discounts are stored as a count followed by one percentage per entry.
						var discountCount = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							standardDiscount = null;
						}
						catch
						{
						}
						standardDiscount = new StandardDiscounts[discountCount];
						for (int d = 0; d < standardDiscount.Length; d++)
						{
							standardDiscount[d] = new StandardDiscounts();
						}
						for (int d = 0; d < discountCount; d++)
						{
							standardDiscount[d].Percent = Convert.ToSingle(binaryReader.ReadString());
						}
					}
					// From here on every field is read in file order, and the version checks only
					// decide whether a field is present. Fields from later versions can therefore
					// come before ones from earlier versions, as the culture (version 8) follows
					// the email credentials (version 17).
					saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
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
					// Each nr >= block holds fields that exist from that version on; older files
					// skip them, and those fields keep their prior values.
					if (nr >= 2)
					{
						saveFileNameDocumentCustomer = binaryReader.ReadString();
						saveFileNameDocumentAgreement = binaryReader.ReadString();
						saveFileNameDocumentCancel = binaryReader.ReadString();
						saveFilePathDocumentCustomer = binaryReader.ReadString();
						saveFilePathDocumentAgreement = binaryReader.ReadString();
						saveFilePathDocumentCancel = binaryReader.ReadString();
					}
					if (nr >= 3)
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
					if (nr >= 13)
					{
						saveFileNameOffer = binaryReader.ReadString();
						saveFilePathOffer = binaryReader.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
					}
					boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
					boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
					intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
					if (nr >= 4)
					{
						boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
					}
					maxDropDown = Convert.ToInt16(binaryReader.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
					customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
					if (nr >= 3)
					{
						boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
					}
					if (nr >= 4)
					{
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
					if (nr >= 6)
					{
						// Only "", "ASC" or "DESC" are kept, compared case-sensitively; a stored
						// "asc" or "Random" becomes "".
						var stringS = binaryReader.ReadString();
						sqlOrderResults = stringS;
						if (stringS != "" && sqlOrderResults != "ASC" && sqlOrderResults != "DESC")
						{
							sqlOrderResults = "";
						}
					}
					if (nr >= 7)
					{
						emailSmptServer = binaryReader.ReadString();
						emailPort = binaryReader.ReadString();
						emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
						emailPickupDirectoryLocation = binaryReader.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
						emailFileName = binaryReader.ReadString();
					}
					if (nr >= 9)
					{
						emailWait = Convert.ToInt16(binaryReader.ReadString());
						emailMax = Convert.ToInt16(binaryReader.ReadString());
					}
					if (nr >= 16)
					{
						emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
					}
					if (nr >= 17)
					{
						// The credentials pass through DeCryptString, which pairs with
						// EnCryptString in SaveSettings.
						emailUsername = DeCryptString(binaryReader.ReadString());
						emailPassword = DeCryptString(binaryReader.ReadString());
						emailSsl = Convert.ToBoolean(binaryReader.ReadString());
					}
					// The culture name and code page sit after the version 17 fields in the file,
					// even though they exist from version 8.
					if (nr >= 8)
					{
						cultureName = binaryReader.ReadString();
						encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
					}
					if (nr >= 12)
					{
						intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
					}
					if (nr >= 18)
					{
						saveFileNameTextDocument = binaryReader.ReadString();
						saveFilePathTextDocument = binaryReader.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
					}
					if (nr >= 19)
					{
						// Files before version 19 get fixed defaults for the city options:
						// suggestion on and both add options off.
						customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
						customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}
					if (nr >= 20)
					{
						customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						// Defaults to true when the file predates version 20.
						customerSuggestCountry = true;
					}
					// Out-of-range email values fall back to 1: a timeout stored as 0 or 10000
					// becomes 1, while 30 stays 30. The check also applies to older files that
					// lack these fields, where the fields still hold their previous values.
					emailTimeOut = emailTimeOut >= 1 && emailTimeOut <= 9999 ? emailTimeOut : (short)1;
					emailWait = emailWait >= 1 && emailWait <= 9999 ? emailWait : (short)1;
					emailMax = emailMax >= 1 && emailMax <= 9999 ? emailMax : (short)1;
					// The stream is closed here only on success; the catch closes it on failure.
					fileS.Close();
					Text = formTitle;
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						// fileS is null when the FileStream constructor threw on the first
						// attempt, and the resulting exception from Close is swallowed.
						fileS.Close();
					}
					catch
					{
					}
					// A missing file ends loading without a retry. Any other failure, such as a
					// locked file, a file that ends early or text that fails to parse, waits and
					// tries again.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					// timeBetweenSaveLoad is cast to int and passed to Thread.Sleep as
					// milliseconds.
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
				finally
				{
					ProcessStop();
				}
				attempt++;
			}
			// Reached only after every attempt failed with something other than a missing file.
			Text = formTitle;
			return false;
		}

		/// <summary>
		/// Writes only the header, the culture name and the code page to a separate file, replacing
		/// any existing one since FileMode.Create truncates it. Returns true on the first attempt
		/// that completes and false after maxSaveAttempts failures; with zero attempts the loop
		/// does not run and false is returned.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream fileStream = null;
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					var binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("Settings20");
					binaryWriter.Write(cultureName);
					// Like every number in these files, the code page is stored as text.
					binaryWriter.Write(encodingCodePage.ToString());
					fileStream.Close();
					return true;
				}
				catch
				{
					try
					{
						// Closing after a failed write releases the file before the wait, so the
						// next attempt can open it again.
						fileStream.Close();
					}
					catch
					{
					}
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// fileStream is null if no attempt opened the file, and the exception from Close is
			// swallowed.
			try
			{
				fileStream.Close();
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Writes the full settings file in the version 20 layout that LoadSettings reads,
		/// replacing the existing file. Returns true on the first complete write and false after
		/// maxSaveAttempts failures, restoring the form title in both cases.
		/// </summary>
		private bool SaveSettings()
		{
			var formTitle = Text;
			FileStream fileStream = null;
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					var binaryWriter = new BinaryWriter(fileStream);
					// This header makes LoadSettings parse nr 20, so it skips every nr <= 14
					// block; none of those fields are written here.
					binaryWriter.Write("Settings20");
					// The count goes before the pixel density, matching the read order in
					// LoadSettings.
					binaryWriter.Write(documentSize.Length.ToString());
					binaryWriter.Write(floatPixelPerCm.ToString());
					for (int j = 0; j < documentSize.Length; j++)
					{
						// Each size is three consecutive strings: X, Y and Name.
						binaryWriter.Write(documentSize[j].X.ToString());
						binaryWriter.Write(documentSize[j].Y.ToString());
						binaryWriter.Write(documentSize[j].Name);
					}
					// From here the order must match LoadSettings field for field. The file stores
					// no field names, so inserting or moving a write shifts every later value when
					// reading.
					binaryWriter.Write(boolMessageValidate.ToString());
					binaryWriter.Write(boolMessageDelete.ToString());
					binaryWriter.Write(boolMessageHelp.ToString());
					binaryWriter.Write(searchMaxResults.ToString());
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
					// The offer fields follow the document date flags, where LoadSettings reads
					// them for version 13 and later.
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
					// Written between the unmark days and maxDropDown, where LoadSettings reads it
					// for version 4 and later.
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
					// Written as is; on load, any value other than "", "ASC" or "DESC" is replaced
					// with "".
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
					// The username and password go through EnCryptString, which DeCryptString
					// reverses on load.
					binaryWriter.Write(EnCryptString(emailUsername));
					binaryWriter.Write(EnCryptString(emailPassword));
					binaryWriter.Write(emailSsl.ToString());
					// The culture and code page follow the credentials, mirroring the read order
					// rather than the version that added them.
					binaryWriter.Write(cultureName);
					binaryWriter.Write(encodingCodePage.ToString());
					binaryWriter.Write(intUpdateCurrentListMax.ToString());
					binaryWriter.Write(saveFileNameTextDocument);
					binaryWriter.Write(saveFilePathTextDocument);
					binaryWriter.Write(saveFileDateTextDocument.ToString());
					binaryWriter.Write(customerSuggestCity.ToString());
					binaryWriter.Write(customerAddCitiesCapital.ToString());
					binaryWriter.Write(customerAddCities.ToString());
					binaryWriter.Write(customerSuggestCountry.ToString());
					fileStream.Close();
					Text = formTitle;
					return true;
				}
				catch
				{
					try
					{
						fileStream.Close();
					}
					catch
					{
					}
					// During retries the title gains a Swedish suffix saying that settings are
					// being saved. A string field that is null makes Write throw and also ends up
					// here.
					Text = formTitle + " (Sparar Inställningar...)";
					Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			try
			{
				fileStream.Close();
			}
			catch
			{
			}
			// Restores the title after the last failed attempt, removing the retry suffix.
			Text = formTitle;
			return false;
		}
	}
}
