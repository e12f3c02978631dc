/*
 * Persists the form's settings as sequences of length-prefixed text strings in binary files under
 * binDirectory. SaveSettings always writes the "Settings20" layout to EEset.bin. LoadSettings
 * reads that file back in the same field order, and reads the blocks that exist only in older
 * layouts when the file's version number calls for them. SaveSimplifiedSettings writes only the
 * version stamp, culture name and code page to a separate file. Each method retries a set number
 * of times, sleeping timeBetweenSaveLoad milliseconds between attempts, and returns whether it
 * succeeded.
 */
using Microsoft.Win32;
using System;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.Globalization;
using System.IO;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class EmailList : Form
	{
		/// <summary>
		/// Turns a stored number string into a float whichever decimal mark it was written with.
		/// For example, "37,8" becomes "37.8", which parses to 37.8f, and "37.8" parses the same
		/// way. Callers that store the result in a double get the float-rounded value.
		/// </summary>
		private static float ParseStoredSingle(string value)
		{
			// The file holds the decimal mark of the culture it was written under.
			return Convert.ToSingle(value.Replace(',', '.'), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Reads EEset.bin into the form's fields and returns true on success. It returns false at
		/// once when the file does not exist, and returns false after maxLoadAttempts failed
		/// attempts for any other error. Fields assigned before a failure keep their new values,
		/// because nothing rolls them back. Each retry reads again from the start of a fresh
		/// stream.
		/// </summary>
		private bool LoadSettings()
		{
			// This runs before the file is touched, so localIpAddress is set even when loading
			// fails.
			localIpAddress = GetInformationIpAddress();

			string tempName = this.Text;

			// ProcessStart is called once here, while the finally block below calls ProcessStop
			// after every attempt, including the attempt that returns true.
			ProcessStart();

			FileStream loadFile = null;

			for (int c = 0; c < maxLoadAttempts; c++)
			{
				try
				{
					// Opening read-only with FileMode.Open makes a missing file throw
					// FileNotFoundException, which the catch turns into an immediate false instead
					// of a retry.
					loadFile = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);

					// ReadString reads a length-prefixed string, which matches
					// BinaryWriter.Write(string) in SaveSettings. Every value in the file, numbers
					// and booleans included, is stored as text and converted after reading.
					BinaryReader br = new BinaryReader(loadFile);

					// The stamp is "Settings" followed by one or two digits, and the number starts
					// at index 8.
					string version = br.ReadString();
					// A stamp of any other length leaves 0, which is handled like the oldest
					// layout: every "<= 14" and "<= 13" block is read and no ">=" block is. If the
					// characters are not digits, Convert.ToInt16 throws, and the attempt is
					// retried.
					short versionNum = 0;

					// For example, "Settings7" has length 9, so Substring(8, 1) gives "7".
					// "Settings20" has length 10, so Substring(8, 2) gives 20.
					if (version.Length == 9)
					{
						versionNum = Convert.ToInt16(version.Substring(8, 1));
					}
					else if (version.Length == 10)
					{
						versionNum = Convert.ToInt16(version.Substring(8, 2));
					}

					// The blocks guarded by "<= 14" exist only in files up to version 14. Files
					// from 15 on, including everything SaveSettings writes, skip them, and those
					// arrays keep whatever they held before.
					if (versionNum <= 14)
					{
						try
						{
							priceGroup = null;
						}
						catch { }

						// Exactly five price group names are stored, with no count in front of
						// them.
						priceGroup = new PriceGroup[5];

						for (int j = 0; j < priceGroup.Length; j++)
						{
							priceGroup[j] = new PriceGroup();

							priceGroup[j].Name = br.ReadString();
						}
					}

					// The count comes first and the pixels-per-centimetre value second, and only
					// then the entries. A negative count makes the array allocation below throw,
					// which is treated as a failed attempt.
					short documentSizeMax = Convert.ToInt16(br.ReadString());

					floatPixelPerCm = ParseStoredSingle(br.ReadString());

					try
					{
						documentSize = null;
					}
					catch { }

					documentSize = new DocumentSize[documentSizeMax];

					for (int k = 0; k < documentSize.Length; k++)
					{
						documentSize[k] = new DocumentSize();
					}

					// Each entry is stored as X, then Y, then Name. A count of 0 leaves an empty
					// array and reads nothing.
					for (int l = 0; l < documentSizeMax; l++)
					{
						double documentSizeMaxX = ParseStoredSingle(br.ReadString());
						documentSize[l].X = documentSizeMaxX;

						double documentSizeMaxY = ParseStoredSingle(br.ReadString());
						documentSize[l].Y = documentSizeMaxY;

						documentSize[l].Name = br.ReadString();

						// Both dimensions are clamped to the range 1 to 99. For example, a stored
						// X of 120 becomes 99, and 0.5 becomes 1.
						if (documentSize[l].X > 99)
						{
							documentSize[l].X = 99;
						}
						if (documentSize[l].X < 1)
						{
							documentSize[l].X = 1;
						}

						if (documentSize[l].Y > 99)
						{
							documentSize[l].Y = 99;
						}
						if (documentSize[l].Y < 1)
						{
							documentSize[l].Y = 1;
						}
					}

					if (versionNum <= 14)
					{
						// Each term is stored as a name followed by a day count.
						short termMax = Convert.ToInt16(br.ReadString());

						try
						{
							term = null;
						}
						catch { }

						term = new Terms[termMax];

						for (int m = 0; m < term.Length; m++)
						{
							term[m] = new Terms();
						}

						for (int n = 0; n < termMax; n++)
						{
							term[n].Name = br.ReadString();

							term[n].Days = Convert.ToInt16(br.ReadString());
						}
					}

					if (versionNum <= 14)
					{
						short unitMax = Convert.ToInt16(br.ReadString());

						try
						{
							unit = null;
						}
						catch { }

						unit = new Units[unitMax];

						for (int o = 0; o < unit.Length; o++)
						{
							unit[o] = new Units();
						}

						for (int p = 0; p < unitMax; p++)
						{
							unit[p].Name = br.ReadString();

							unit[p].Abbreviation = br.ReadString();
						}
					}

					// Currencies exist only up to version 13. Inside this block the record length
					// itself depends on the version: RoundUp and RoundDown are present from 10,
					// and Default from 11.
					if (versionNum <= 13)
					{
						short currencyMax = Convert.ToInt16(br.ReadString());

						try
						{
							currency = null;
						}
						catch { }

						currency = new Currencies[currencyMax];

						for (int q = 0; q < currency.Length; q++)
						{
							currency[q] = new Currencies();
						}

						for (int r = 0; r < currencyMax; r++)
						{
							currency[r].International = br.ReadString();

							currency[r].Name = br.ReadString();

							currency[r].Abbreviation = br.ReadString();

							currency[r].Suffix = Convert.ToBoolean(br.ReadString());

							currency[r].Decimals = Convert.ToInt16(br.ReadString());

							currency[r].Round = Convert.ToDouble(br.ReadString());

							currency[r].Divider = Convert.ToBoolean(br.ReadString());

							currency[r].StringDivider = br.ReadString();

							currency[r].UseInternational = Convert.ToBoolean(br.ReadString());

							currency[r].UseAbbreviation = Convert.ToBoolean(br.ReadString());

							currency[r].Ignore = Convert.ToDouble(br.ReadString());

							currency[r].Redebit = Convert.ToDouble(br.ReadString());

							// For a version 9 file, each currency record ends after Redebit, so
							// RoundUp, RoundDown and Default keep their previous values.
							if (versionNum >= 10)
							{
								currency[r].RoundUp = Convert.ToBoolean(br.ReadString());
								currency[r].RoundDown = Convert.ToBoolean(br.ReadString());
							}

							if (versionNum >= 11)
							{
								currency[r].Default = Convert.ToBoolean(br.ReadString());
							}
						}
					}

					if (versionNum <= 14)
					{
						short vatMax = Convert.ToInt16(br.ReadString());

						try
						{
							vat = null;
						}
						catch { }

						vat = new Vats[vatMax];

						for (int s = 0; s < vat.Length; s++)
						{
							vat[s] = new Vats();
						}

						for (int t = 0; t < vatMax; t++)
						{
							vat[t].Name = br.ReadString();

							// The VAT percentage is parsed under the current culture with
							// Convert.ToSingle.
							vat[t].Percentage = Convert.ToSingle(br.ReadString());
						}
					}

					if (versionNum <= 14)
					{
						short countryMax = Convert.ToInt16(br.ReadString());

						try
						{
							country = null;
						}
						catch { }

						country = new Countries[countryMax];

						for (int u = 0; u < country.Length; u++)
						{
							country[u] = new Countries();
						}

						for (int v = 0; v < countryMax; v++)
						{
							country[v].Name = br.ReadString();

							country[v].Currency = br.ReadString();
						}
					}

					if (versionNum <= 14)
					{
						short titleMax = Convert.ToInt16(br.ReadString());

						try
						{
							title = null;
						}
						catch { }

						title = new Titles[titleMax];

						for (int w = 0; w < title.Length; w++)
						{
							title[w] = new Titles();
						}

						for (int x = 0; x < titleMax; x++)
						{
							title[x].Name = br.ReadString();
						}
					}

					// From here until the save-file block, the message flags and searchMaxResults
					// are present in every version.
					boolMessageValidate = Convert.ToBoolean(br.ReadString());

					boolMessageDelete = Convert.ToBoolean(br.ReadString());

					boolMessageHelp = Convert.ToBoolean(br.ReadString());

					searchMaxResults = Convert.ToInt16(br.ReadString());

					// Document numbering, OCR, reminder and discount settings are present only in
					// files up to version 14.
					if (versionNum <= 14)
					{
						minimumOrderNumber = Convert.ToInt32(br.ReadString());
						separateOrderNumber = Convert.ToBoolean(br.ReadString());
						increamentOrderNumber = Convert.ToInt32(br.ReadString());
						minimumTicketNumber = Convert.ToInt32(br.ReadString());
						increamentTicketNumber = Convert.ToInt32(br.ReadString());
						minimumAgreementNumber = Convert.ToInt32(br.ReadString());
						increamentAgreementNumber = Convert.ToInt32(br.ReadString());

						minimumCustomerNumber = Convert.ToInt32(br.ReadString());
						increamentCustomerNumber = Convert.ToInt32(br.ReadString());
						generateCustomerNumber = Convert.ToBoolean(br.ReadString());

						minimumBillNumber = Convert.ToInt32(br.ReadString());
						increamentBillNumber = Convert.ToInt32(br.ReadString());

						minimumCreditBillNumber = Convert.ToInt32(br.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(br.ReadString());

						minimumFeeNumber = Convert.ToInt32(br.ReadString());
						increamentFeeNumber = Convert.ToInt32(br.ReadString());

						ocrUse = Convert.ToBoolean(br.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(br.ReadString());
						ocrBillNumber = Convert.ToBoolean(br.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(br.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(br.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(br.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(br.ReadString());
						maximumOcrNumber = Convert.ToInt16(br.ReadString());
						minimumOcrNumber = Convert.ToInt16(br.ReadString());
						fillOcrNumber = br.ReadString();

						maxBillRemind = Convert.ToInt16(br.ReadString());
						feeBillRemind = Convert.ToInt16(br.ReadString());
						maxOneBillRemind = Convert.ToBoolean(br.ReadString());
						boolRebillRees = Convert.ToBoolean(br.ReadString());

						boolUpdateFeeDescription = Convert.ToBoolean(br.ReadString());
						strUpdateFeeDescription = br.ReadString();

						// The discount count precedes the percentages, and each percentage is a
						// single string.
						short standardDiscountMax = Convert.ToInt16(br.ReadString());
						try
						{
							standardDiscount = null;
						}
						catch { }
						standardDiscount = new StandardDiscounts[standardDiscountMax];
						for (int y = 0; y < standardDiscount.Length; y++)
						{
							standardDiscount[y] = new StandardDiscounts();
						}

						for (int w = 0; w < standardDiscountMax; w++)
						{
							standardDiscount[w].Percent = Convert.ToSingle(br.ReadString());
						}
					}

					// The save-file settings are present in every version. Version 2 added the
					// document names and paths, and version 3 added the date flags.
					saveFileAuto = Convert.ToBoolean(br.ReadString());

					saveFileResolution = Convert.ToInt16(br.ReadString());

					saveFileBit = Convert.ToInt16(br.ReadString());

					saveFileFormat = br.ReadString();

					saveFileTransparent = Convert.ToBoolean(br.ReadString());

					saveFileNameBill = br.ReadString();
					saveFileNameBillRemind = br.ReadString();
					saveFileNameCreditBill = br.ReadString();

					saveFilePathBill = br.ReadString();
					saveFilePathBillRemind = br.ReadString();
					saveFilePathCreditBill = br.ReadString();

					// From here on, each block sits at its position in the file and is guarded by
					// the version that introduced it. As a result, the version checks are not in
					// ascending order: 16 and 17 are read before 8 and 12.
					if (versionNum >= 2)
					{
						saveFileNameDocumentCustomer = br.ReadString();
						saveFileNameDocumentAgreement = br.ReadString();
						saveFileNameDocumentCancel = br.ReadString();

						saveFilePathDocumentCustomer = br.ReadString();
						saveFilePathDocumentAgreement = br.ReadString();
						saveFilePathDocumentCancel = br.ReadString();
					}

					if (versionNum >= 3)
					{
						saveFileBillPrintDate = Convert.ToBoolean(br.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(br.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(br.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(br.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(br.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(br.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(br.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(br.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(br.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(br.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(br.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(br.ReadString());
					}

					if (versionNum >= 13)
					{
						saveFileNameOffer = br.ReadString();
						saveFilePathOffer = br.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(br.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(br.ReadString());
					}

					// När varje enskild kolumn i databasen ska uppdateras för att optimera prestanda
					boolOptimizePerformance = Convert.ToBoolean(br.ReadString());

					// Om avancerat sökläge ska aktiveras automatisk
					boolAdvancedSearchAuto = Convert.ToBoolean(br.ReadString());

					// Om avancerat sökläge ska visas vid programstart
					boolAdvancedSearchOpen = Convert.ToBoolean(br.ReadString());

					// Avmarkera nyligen visade kunder automatisk
					boolUnmarkNewAuto = Convert.ToBoolean(br.ReadString());

					// Avmarkera nyligen visade kunder beroende på antal dagar
					boolUnmarkNewDays = Convert.ToBoolean(br.ReadString());

					// Hur många dagar som ska gå mellan avmarkering av nyligen visade kunder
					intUnmarkNewDays = Convert.ToInt16(br.ReadString());

					// boolIncludeAllSubstrings sits between intUnmarkNewDays and maxDropDown, but
					// only in files of version 4 or later.
					if (versionNum >= 4)
					{
						boolIncludeAllSubstrings = Convert.ToBoolean(br.ReadString());
					}

					// Max antal rader i en kombinationsruta som innehåller mycket data
					maxDropDown = Convert.ToInt16(br.ReadString());

					// Fyll kombinationsrutorna med kundinformation automatisk
					fillCustomerComboBoxes = Convert.ToBoolean(br.ReadString());

					// Hur många kunder som ska loggas i historiken
					customerSearchHistory = Convert.ToInt16(br.ReadString());

					// The version-3 document-insert flags follow customerSearchHistory in the
					// file.
					if (versionNum >= 3)
					{
						// Om avtalsdokument ska infogas i mellanlagringsminnet automatisk
						boolInsertDocumentAgreement = Convert.ToBoolean(br.ReadString());

						// Om din ska ombedjas vilket avtalsdokumentet som ska infogas
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(br.ReadString());

						// Om avslutsdokument ska infogas i mellanlagringsminnet automatisk
						boolInsertDocumentCancel = Convert.ToBoolean(br.ReadString());

						// Om din ska ombedjas vilket avslutsdokumentet som ska infogas
						boolInsertDocumentCancelAsk = Convert.ToBoolean(br.ReadString());
					}

					// PDF metadata, per-document security flags, passwords and permission flags
					// are read in one run, in the same order SaveSettings writes them.
					if (versionNum >= 4)
					{
						pdfTitle = br.ReadString();
						pdfAuthor = br.ReadString();
						pdfSubject = br.ReadString();
						pdfKeywords = br.ReadString();

						pdfSecurityBill = Convert.ToBoolean(br.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(br.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(br.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(br.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(br.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(br.ReadString());

						pdfUserPassword = br.ReadString();
						pdfOwnerPassword = br.ReadString();

						pdfEncrypted40Bit = Convert.ToBoolean(br.ReadString());

						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(br.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(br.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(br.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(br.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(br.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(br.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(br.ReadString());
						pdfPermitPrint = Convert.ToBoolean(br.ReadString());
					}

					if (versionNum >= 6)
					{
						// Only "ASC", "DESC" or an empty string is kept; anything else becomes an
						// empty string. The comparison is ordinal and case-sensitive, so "asc" is
						// also reset to an empty string.
						string strSortOrder = br.ReadString();
						sqlOrderResults = strSortOrder;

						if (strSortOrder != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
						{
							sqlOrderResults = "";
						}
					}

					if (versionNum >= 7)
					{
						// The SMTP server, port, timeout, pickup directory settings and file name
						// arrived together in version 7.
						emailSmptServer = br.ReadString();
						emailPort = br.ReadString();
						emailTimeOut = Convert.ToInt16(br.ReadString());
						emailPickupDirectoryLocation = br.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(br.ReadString());
						emailFileName = br.ReadString();
					}

					if (versionNum >= 9)
					{
						emailWait = Convert.ToInt16(br.ReadString());
						emailMax = Convert.ToInt16(br.ReadString());
					}

					// The sleep-mode flag (16) and the credentials (17) are stored before the
					// culture fields (8), because that is their position in the file.
					if (versionNum >= 16)
					{
						emailPreventSleepMode = Convert.ToBoolean(br.ReadString());
					}

					if (versionNum >= 17)
					{
						// DeCryptString is applied to the strings that SaveSettings wrote through
						// EnCryptString.
						emailUsername = DeCryptString(br.ReadString());
						emailPassword = DeCryptString(br.ReadString());

						emailSsl = Convert.ToBoolean(br.ReadString());
					}

					if (versionNum >= 8)
					{
						// cultureName and encodingCodePage are also written, on their own, by
						// SaveSimplifiedSettings.
						cultureName = br.ReadString();
						encodingCodePage = Convert.ToInt32(br.ReadString());
					}

					if (versionNum >= 12)
					{
						intUpdateCurrentListMax = Convert.ToInt32(br.ReadString());
					}

					if (versionNum >= 18)
					{
						saveFileNameTextDocument = br.ReadString();
						saveFilePathTextDocument = br.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(br.ReadString());
					}

					// Files older than 19 get fixed defaults: suggest city on, both add-city
					// options off.
					if (versionNum >= 19)
					{
						customerSuggestCity = Convert.ToBoolean(br.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(br.ReadString());
						customerAddCities = Convert.ToBoolean(br.ReadString());
					}
					else
					{
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					// Files older than 20 default customerSuggestCountry to true.
					if (versionNum >= 20)
					{
						customerSuggestCountry = Convert.ToBoolean(br.ReadString());
					}
					else
					{
						customerSuggestCountry = true;
					}

					// These three values are clamped to 1 whenever they fall outside 1 to 9999.
					// For example, 0 and 10000 both become 1. The clamp also runs when the file is
					// too old to contain these fields, so a field still holding 0 ends up at 1.
					if (emailTimeOut < 1 || emailTimeOut > 9999)
					{
						emailTimeOut = 1;
					}

					if (emailWait < 1 || emailWait > 9999)
					{
						emailWait = 1;
					}

					if (emailMax < 1 || emailMax > 9999)
					{
						emailMax = 1;
					}

					// Close File

					loadFile.Close();

					// Restores the caption captured at the start before reporting success.
					this.Text = tempName;

					return true;
				}
				catch (Exception Ex)
				{
					// If the FileStream constructor threw, loadFile is null or still refers to an
					// earlier attempt's stream. The empty catch absorbs any error from closing it.
					try
					{
						loadFile.Close();
					}
					catch { }

					// A missing file is not retried, because waiting would not create it. A
					// missing directory throws DirectoryNotFoundException instead, which is not
					// this type, so that case is retried.
					if (Ex is FileNotFoundException)
					{
						return false;
					}

					// Any other failure, such as a locked file, a truncated stream or an
					// unparsable value, waits and then tries again from the beginning.
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				finally
				{
					// The finally block also runs when the try block returns, so ProcessStop is
					// called on success, on a missing file and after each retried failure.
					ProcessStop();
				}
			}

			// Reached only after every attempt failed with something other than a missing file.
			this.Text = tempName;

			return false;
		}

		/// <summary>
		/// Writes a small file holding only the version stamp, cultureName and the code page as
		/// text. It retries up to maxSaveAttempts times and returns false if every attempt fails. A
		/// null cultureName makes Write throw on every attempt, so the method ends with false.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream loadFile = null;

			for (int c = 0; c < maxSaveAttempts; c++)
			{
				try
				{
					// FileMode.Create truncates any existing file, so a failed attempt can leave
					// it partly written until a later attempt succeeds.
					loadFile = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);

					BinaryWriter br = new BinaryWriter(loadFile);

					// Version string
					br.Write("Settings20");

					// Språk
					br.Write(cultureName);

					// Standardteckenuppsättning
					br.Write(encodingCodePage.ToString());

					// Avsluta

					loadFile.Close();

					// The stream is closed before returning, so the data is flushed to disk.
					return true;
				}
				catch (Exception)
				{
					try
					{
						loadFile.Close();
					}
					catch { }

					// Waits timeBetweenSaveLoad milliseconds before the next attempt.
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}

			// This closes the last attempt's stream again, in case the catch did not close it. The
			// empty catch covers a stream that is null or already closed.
			try
			{
				loadFile.Close();
			}
			catch { }

			return false;
		}

		/// <summary>
		/// Writes every current setting to EEset.bin in the version-20 layout that LoadSettings
		/// reads. None of the blocks that only older versions contain is written. The method
		/// retries up to maxSaveAttempts times, shows a saving note in the window caption while it
		/// retries, and returns false if every attempt fails.
		/// </summary>
		private bool SaveSettings()
		{
			// Initialisera variabler

			BinaryWriter br;
			string tempName = this.Text;
			FileStream loadFile;
			// attempts counts failed tries. A successful try returns before the counter is
			// incremented.
			int attempts = 0;

			loadFile = null;

			while (attempts < maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates EEset.bin, so a failure partway through leaves a
					// partial file until a later attempt rewrites it.
					loadFile = new FileStream(binDirectory + "EEset.bin", FileMode.Create);

					// The stamp written next must stay "Settings" followed by one or two digits,
					// because LoadSettings reads the version from index 8 by the string's length.
					br = new BinaryWriter(loadFile);

					// Version string
					br.Write("Settings20");

					// * * * * * * * * * * * * * * * * * * *

					// Sidstorlekar
					br.Write(documentSize.Length.ToString());

					// Sidstorlekar
					float documentPixelPerCm = floatPixelPerCm;
					// ToString uses the current culture; LoadSettings reads either decimal mark.
					br.Write(documentPixelPerCm.ToString());

					// Sidstorlekar
					for (int i = 0; i < documentSize.Length; i++)
					{
						// Numbers are written with ToString under the current culture. The decimal
						// mark may therefore be ',' or '.', and LoadSettings accepts both through
						// ParseStoredSingle.
						double documentDimX = documentSize[i].X;
						br.Write(documentDimX.ToString());

						double documentDimY = documentSize[i].Y;
						br.Write(documentDimY.ToString());

						// A null Name throws here, which turns the attempt into a retry.
						br.Write(documentSize[i].Name.ToString());
					}

					// MeddelandeValidera
					bool messageValidate = boolMessageValidate;
					// Booleans are written as "True" or "False", which Convert.ToBoolean in
					// LoadSettings parses back.
					br.Write(messageValidate.ToString());

					// MeddelandeRadera
					bool messageDelete = boolMessageDelete;
					br.Write(messageDelete.ToString());

					// MeddelandeHjälp
					bool messageHelp = boolMessageHelp;
					br.Write(messageHelp.ToString());

					// SökMaxResultat
					short search = searchMaxResults;
					br.Write(search.ToString());

					// SparaFilAuto
					bool saveBmpAuto = saveFileAuto;
					br.Write(saveBmpAuto.ToString());

					// SparaFilUpplösning
					short savePngResolution = saveFileResolution;
					br.Write(savePngResolution.ToString());

					// SparaFilBit
					short savePngBit = saveFileBit;
					br.Write(savePngBit.ToString());

					// SparaFilMedAndraNamnPngFormat
					string savePngFormat = saveFileFormat;
					br.Write(savePngFormat.ToString());

					// SparaFilMedAndraNamnPngGenomskinlig
					bool savePngTransparent = saveFileTransparent;
					br.Write(savePngTransparent.ToString());

					// SparaFilMedAndraNamnFaktura
					br.Write(saveFileNameBill.ToString());

					// SparaFilMedAndraNamnFakturaPåminnelse
					br.Write(saveFileNameBillRemind.ToString());

					// SparaFilMedAndraNamnKreditFaktura
					br.Write(saveFileNameCreditBill.ToString());

					// SparaFilMedAndraKatalogerFaktura
					br.Write(saveFilePathBill.ToString());

					// SparaFilMedAndraKatalogerFakturaPåminnelse
					br.Write(saveFilePathBillRemind.ToString());

					// SparaFilMedAndraKatalogerKreditFaktura
					br.Write(saveFilePathCreditBill.ToString());

					// SparaFilMedAndraNamnDokumentKund
					br.Write(saveFileNameDocumentCustomer.ToString());

					// SparaFilMedAndraNamnAvtal
					br.Write(saveFileNameDocumentAgreement.ToString());

					// SparaFilMedAndraNamnAvslut
					br.Write(saveFileNameDocumentCancel.ToString());

					// SeparareFilMedAndraKatalogerDokumentKund
					br.Write(saveFilePathDocumentCustomer.ToString());

					// SparaFilMedAndraKatalogerAvtal
					br.Write(saveFilePathDocumentAgreement.ToString());

					// SparaFilMedAndraKatalogerAvslut
					br.Write(saveFilePathDocumentCancel.ToString());

					// SparaFilMedAndraNamnFaktura
					bool saveFileBillPrintDate = this.saveFileBillPrintDate;
					// These twelve flags follow the document paths in the same order that the
					// version-3 block in LoadSettings reads them.
					br.Write(saveFileBillPrintDate.ToString());

					// SparaFilMedAndraNamnFakturaPåminnelse
					bool saveFileBillRemindPrintDate = this.saveFileBillRemindPrintDate;
					br.Write(saveFileBillRemindPrintDate.ToString());

					// SparaFilMedAndraNamnKreditFaktura
					bool saveFileCreditBillPrintDate = this.saveFileCreditBillPrintDate;
					br.Write(saveFileCreditBillPrintDate.ToString());

					// SparaFilMedAndraNamnDokumentKund
					bool saveFileDocumentCustomerPrintDate = this.saveFileDocumentCustomerPrintDate;
					br.Write(saveFileDocumentCustomerPrintDate.ToString());

					// SparaFilMedAndraNamnAvtal
					bool saveFileDocumentAgreementPrintDate = this.saveFileDocumentAgreementPrintDate;
					br.Write(saveFileDocumentAgreementPrintDate.ToString());

					// SparaFilMedAndraNamnAvslut
					bool saveFileDocumentCancelPrintDate = this.saveFileDocumentCancelPrintDate;
					br.Write(saveFileDocumentCancelPrintDate.ToString());

					// SparaFilMedAndraNamnFaktura
					bool saveFileBillDocumentDate = this.saveFileBillDocumentDate;
					br.Write(saveFileBillDocumentDate.ToString());

					// SparaFilMedAndraNamnFakturaPåminnelse
					bool saveFileBillRemindDocumentDate = this.saveFileBillRemindDocumentDate;
					br.Write(saveFileBillRemindDocumentDate.ToString());

					// SparaFilMedAndraNamnKreditFaktura
					bool saveFileCreditBillDocumentDate = this.saveFileCreditBillDocumentDate;
					br.Write(saveFileCreditBillDocumentDate.ToString());

					// SparaFilMedAndraNamnDokumentKund
					bool saveFileDocumentCustomerDocumentDate = this.saveFileDocumentCustomerDocumentDate;
					br.Write(saveFileDocumentCustomerDocumentDate.ToString());

					// SparaFilMedAndraNamnAvtal
					bool saveFileDocumentAgreementDocumentDate = this.saveFileDocumentAgreementDocumentDate;
					br.Write(saveFileDocumentAgreementDocumentDate.ToString());

					// SparaFilMedAndraNamnAvslut
					bool saveFileDocumentCancelDocumentDate = this.saveFileDocumentCancelDocumentDate;
					br.Write(saveFileDocumentCancelDocumentDate.ToString());

					// Spara filnamn offert
					br.Write(saveFileNameOffer.ToString());

					// Spara filsökväg offert
					br.Write(saveFilePathOffer.ToString());

					// Spara och lägg till utskriftsdatum på utskriftssidan
					bool saveFileOfferPrintDate = this.saveFileOfferPrintDate;
					// The offer fields occupy the version-13 position, just before
					// boolOptimizePerformance.
					br.Write(saveFileOfferPrintDate.ToString());

					// Spara och lägg till utskriftsdatum i dokumentkatalogen
					bool saveFileOfferDocumentDate = this.saveFileOfferDocumentDate;
					br.Write(saveFileOfferDocumentDate.ToString());

					// När varje enskild kolumn i databasen ska uppdateras för att optimera prestanda
					bool optimizePerformance = boolOptimizePerformance;
					br.Write(optimizePerformance.ToString());

					// Om avancerat sökläge ska aktiveras automatisk
					bool advancedSearchAuto = boolAdvancedSearchAuto;
					br.Write(advancedSearchAuto.ToString());

					// Om avancerat sökläge ska visas vid programstart
					bool advancedSearchOpen = boolAdvancedSearchOpen;
					br.Write(advancedSearchOpen.ToString());

					// Avmarkera nyligen visade kunder automatisk
					bool sRmRecentlyShown = boolUnmarkNewAuto;
					br.Write(sRmRecentlyShown.ToString());

					// Avmarkera nyligen visade kunder beroende på antal dagar
					bool sRmRecentlyShownDays = boolUnmarkNewDays;
					br.Write(sRmRecentlyShownDays.ToString());

					// Hur många dagar som ska gå mellan avmarkering av nyligen visade kunder
					short sRmRecentlyShownInterval = intUnmarkNewDays;
					br.Write(sRmRecentlyShownInterval.ToString());

					// Om delsträng ska innehålla alla ord i fulltext-sökning
					bool fTText = boolIncludeAllSubstrings;
					// This flag is always written here, and LoadSettings reads it at this spot
					// only for version 4 or later.
					br.Write(fTText.ToString());

					// Max antal rader i en kombinationsruta som innehåller mycket data
					short maxrowDropDown = maxDropDown;
					br.Write(maxrowDropDown.ToString());

					// Fyll kombinationsrutorna med kundinformation automatisk
					bool fillCustomerBox = fillCustomerComboBoxes;
					br.Write(fillCustomerBox.ToString());

					// Hur många kunder som ska loggas i historiken
					int customerHistory = customerSearchHistory;
					// The value is widened to int for writing, but LoadSettings parses it back
					// with Convert.ToInt16.
					br.Write(customerHistory.ToString());

					// Om avtalsdokument ska infogas i mellanlagringsminnet automatisk
					bool iAgreementDocument = boolInsertDocumentAgreement;
					br.Write(iAgreementDocument.ToString());

					// Om din ska ombedjas vilket avtalsdokumentet som ska infogas
					bool iAgreementDocumentAsk = boolInsertDocumentAgreementAsk;
					br.Write(iAgreementDocumentAsk.ToString());

					// Om avslutsdokument ska infogas i mellanlagringsminnet automatisk
					bool iCancelDocument = boolInsertDocumentCancel;
					br.Write(iCancelDocument.ToString());

					// Om din ska ombedjas vilket avslutsdokumentet som ska infogas
					bool iCancelDocumentAsk = boolInsertDocumentCancelAsk;
					br.Write(iCancelDocumentAsk.ToString());

					//Titel
					br.Write(pdfTitle);

					//Upphovsman
					br.Write(pdfAuthor);

					//Ämne
					br.Write(pdfSubject);

					//Nyckelord
					br.Write(pdfKeywords);

					// The PDF flags, passwords and permissions are written in the exact order of
					// the version-4 block in LoadSettings.
					bool pdfSecurityBill = this.pdfSecurityBill;
					br.Write(pdfSecurityBill.ToString());

					bool pdfSecurityBillRemind = this.pdfSecurityBillRemind;
					br.Write(pdfSecurityBillRemind.ToString());

					bool pdfSecurityCreditBill = this.pdfSecurityCreditBill;
					br.Write(pdfSecurityCreditBill.ToString());

					bool pdfSecurityDocumentAgreement = this.pdfSecurityDocumentAgreement;
					br.Write(pdfSecurityDocumentAgreement.ToString());

					bool pdfSecurityDocumentCustomer = this.pdfSecurityDocumentCustomer;
					br.Write(pdfSecurityDocumentCustomer.ToString());

					bool pdfSecurityDocumentCancel = this.pdfSecurityDocumentCancel;
					br.Write(pdfSecurityDocumentCancel.ToString());

					// The PDF passwords are written as they are, without EnCryptString, unlike the
					// e-mail credentials.
					br.Write(pdfUserPassword);

					br.Write(pdfOwnerPassword);

					bool pdfEncrypted40Bit = this.pdfEncrypted40Bit;
					br.Write(pdfEncrypted40Bit.ToString());

					bool pdfPermitAccessibilityExtractContent = this.pdfPermitAccessibilityExtractContent;
					br.Write(pdfPermitAccessibilityExtractContent.ToString());

					bool pdfPermitAnnotations = this.pdfPermitAnnotations;
					br.Write(pdfPermitAnnotations.ToString());

					bool pdfPermitAssembleDocument = this.pdfPermitAssembleDocument;
					br.Write(pdfPermitAssembleDocument.ToString());

					bool pdfPermitExtractContent = this.pdfPermitExtractContent;
					br.Write(pdfPermitExtractContent.ToString());

					bool pdfPermitFormsFill = this.pdfPermitFormsFill;
					br.Write(pdfPermitFormsFill.ToString());

					bool pdfPermitFullQualityPrint = this.pdfPermitFullQualityPrint;
					br.Write(pdfPermitFullQualityPrint.ToString());

					bool pdfPermitModifyDocument = this.pdfPermitModifyDocument;
					br.Write(pdfPermitModifyDocument.ToString());

					bool pdfPermitPrint = this.pdfPermitPrint;
					br.Write(pdfPermitPrint.ToString());

					// Whatever the sort order holds is written here. LoadSettings resets any value
					// other than "ASC", "DESC" or an empty string. A null value throws and causes
					// a retry.
					br.Write(sqlOrderResults);

					// E-post

					br.Write(emailSmptServer);
					br.Write(emailPort);
					// The timeout, wait and max values are written without range checks, because
					// LoadSettings clamps them to 1 to 9999 when it reads them.
					short emailTimeOut = this.emailTimeOut;
					br.Write(emailTimeOut.ToString());

					br.Write(emailPickupDirectoryLocation);
					bool emailSpecifiedPickupDirectory = this.emailSpecifiedPickupDirectory;
					br.Write(emailSpecifiedPickupDirectory.ToString());
					br.Write(emailFileName);

					short emailWait = this.emailWait;
					br.Write(emailWait.ToString());

					short emailMax = this.emailMax;
					br.Write(emailMax.ToString());

					bool emailPreventSleepMode = this.emailPreventSleepMode;
					br.Write(emailPreventSleepMode.ToString());

					// Kryptera inloggninsuppgifter

					br.Write(EnCryptString(emailUsername));
					// The credentials are written through EnCryptString, and LoadSettings reverses
					// this with DeCryptString when the version is 17 or later.
					br.Write(EnCryptString(emailPassword));

					bool emailSsl = this.emailSsl;
					br.Write(emailSsl.ToString());

					// Internationalisering

					br.Write(cultureName);
					// The culture and code page follow the credentials, which is where
					// LoadSettings expects its version-8 block.
					int encoding = encodingCodePage;
					br.Write(encoding.ToString());

					// Avancerad uppdatering

					int updateCurrentListMax = this.intUpdateCurrentListMax;
					// This is read back by LoadSettings only when the version is 12 or later.
					br.Write(updateCurrentListMax.ToString());

					// Spara filnamn textdokument
					br.Write(saveFileNameTextDocument);

					// Spara filsökväg textdokument
					br.Write(saveFilePathTextDocument);

					// Spara och lägg till utskriftsdatum i dokumentkatalogen
					bool saveFileDateTextDocument = this.saveFileDateTextDocument;
					// The text-document fields correspond to the version-18 block in LoadSettings.
					br.Write(saveFileDateTextDocument.ToString());

					// Föreslå stad

					bool customerSuggestCity = this.customerSuggestCity;
					// The three city flags correspond to the version-19 block. Older files get the
					// defaults true, false and false.
					br.Write(customerSuggestCity.ToString());

					bool customerAddCitiesCapital = this.customerAddCitiesCapital;
					br.Write(customerAddCitiesCapital.ToString());

					bool customerAddCities = this.customerAddCities;
					br.Write(customerAddCities.ToString());

					// Föreslå land

					bool customerSuggestCountry = this.customerSuggestCountry;
					// This is the last field in the file. A new field needs to be written after it
					// and read at the same position in LoadSettings under a version check.
					br.Write(customerSuggestCountry.ToString());

					// Avsluta

					loadFile.Close();

					// Undoes the saving note that a failed earlier attempt may have put in the
					// caption.
					this.Text = tempName;

					return true;
				}
				catch (Exception)
				{
					try
					{
						loadFile.Close();
					}
					catch { }

					// Appends a saving note to the caption while retries continue. It is built
					// from the caption captured at the start, so repeated failures do not pile up
					// the suffix.
					this.Text = tempName + " (Sparar Inställningar...)";

					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}

				// Incremented only after a failed attempt, so at most maxSaveAttempts writes are
				// tried.
				attempts += 1;
			}

			// Closes the stream left by the last failed attempt, and absorbs a null or
			// already-closed stream.
			try
			{
				loadFile.Close();
			}
			catch { }

			// Restores the original caption before reporting the failure.
			this.Text = tempName;

			return false;
		}
	}
}
