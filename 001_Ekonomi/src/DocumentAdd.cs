/*
 * Reads and writes the form's settings file in the bin directory as a sequence of length-prefixed
 * strings, and writes a second, smaller file holding only the culture name and encoding code page.
 * Both writers stamp the same header, and the full writer uses a fixed field order. The loader
 * takes a version number from the header and uses it to decide which blocks the file holds, so
 * older files still load. Fields a file lacks keep their current values or get defaults. Loading
 * and full saving retry a bounded number of times with a sleep between tries, and the form title
 * is captured first and put back before returning.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Drawing2D;
using System.Data.SqlClient;
using System.Resources;
using System.Threading;
using BarcodeLib;

namespace Ekonomi
{
	public partial class DocumentAdd : System.Windows.Forms.Form
	{
		/// <summary>
		/// Returns true once one full read succeeds. Returns false at once when the file does not
		/// exist, or after every attempt has failed. Each attempt opens the file again and reads
		/// from the beginning. Fields assigned during a failed attempt keep those values until a
		/// later attempt overwrites them. ProcessStart is called once before the loop, while the
		/// finally block calls ProcessStop after every attempt, including the successful one.
		/// </summary>
		private bool LoadSettings()
		{
			localIpAddress = GetInformationIpAddress();
			// The current title is kept so it can be restored on every exit path, whether the load
			// succeeds or fails.
			string message = this.Text;
			ProcessStart();
			FileStream fileStream = null;
			// Any failure except a missing file closes the stream, sleeps, and goes round again,
			// up to maxLoadAttempts times.
			for (int i = 0; i < maxLoadAttempts; i++)
			{
				try
				{
					// FileMode.Open needs the file to exist. If it does not, the
					// FileNotFoundException is caught below and ends the load with false instead
					// of retrying.
					fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					BinaryReader binaryReader = new BinaryReader(fileStream);
					string result = binaryReader.ReadString();
					short settingsVersion = 0;
					// The version is the text after the first eight characters of the header. The
					// header "Settings20" written below has length 10, so Substring(8, 2) gives
					// "20" and the version is 20. A nine-character header yields one digit. A
					// header of any other length leaves the version at 0, which takes every
					// old-format block below.
					if (result.Length == 9)
					{
						settingsVersion = Convert.ToInt16(result.Substring(8, 1));
					}
					else if (result.Length == 10)
					{
						settingsVersion = Convert.ToInt16(result.Substring(8, 2));
					}
					// The blocks gated by "<= 14" or "<= 13" exist only in old files. SaveSettings
					// never writes them, so in a version-20 file the document-size count follows
					// the header directly.
					if (settingsVersion <= 14)
					{
						try
						{
							priceGroup = null;
						}
						catch
						{
						}
						// Old files always hold exactly five price-group names, with no count
						// stored before them.
						priceGroup = new PriceGroup[5];
						for (int a = 0; a < priceGroup.Length; a++)
						{
							priceGroup[a] = new PriceGroup();
							priceGroup[a].Name = binaryReader.ReadString();
						}
					}
					// The count is read before the pixel-per-cm value, and the size entries follow
					// that value. SaveSettings writes them in this same order.
					short documentSize_length = Convert.ToInt16(binaryReader.ReadString());
					// The comma is swapped for a point and the string is parsed with the invariant
					// culture. Both "0,5" and "0.5" give 0.5, whatever culture the file was
					// written under.
					floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					try
					{
						documentSize = null;
					}
					catch
					{
					}
					// A stored count of zero gives an empty array. A negative count throws when
					// the array is created, and that exception is handled like any other read
					// failure.
					documentSize = new DocumentSize[documentSize_length];
					for (short a = 0; a < documentSize.Length; a++)
					{
						documentSize[a] = new DocumentSize();
					}
					// Each entry holds three strings in order: X, Y, and name.
					for (short a = 0; a < documentSize_length; a++)
					{
						double x = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[a].X = x;
						double y = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[a].Y = y;
						documentSize[a].Name = binaryReader.ReadString();
						// X and Y are clamped into 1 to 99 after parsing. For example, a stored X
						// of 120 becomes 99, and a stored Y of 0.5 becomes 1.
						if (documentSize[a].X > 99)
						{
							documentSize[a].X = 99;
						}
						if (documentSize[a].X < 1)
						{
							documentSize[a].X = 1;
						}
						if (documentSize[a].Y > 99)
						{
							documentSize[a].Y = 99;
						}
						if (documentSize[a].Y < 1)
						{
							documentSize[a].Y = 1;
						}
					}
					// Old files hold the payment terms, each as a name and a day count, followed
					// by the units, each as a name and an abbreviation. Each list is preceded by
					// its own count.
					if (settingsVersion <= 14)
					{
						short term_length = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							term = null;
						}
						catch
						{
						}
						term = new Terms[term_length];
						for (short a = 0; a < term.Length; a++)
						{
							term[a] = new Terms();
						}
						for (short a = 0; a < term_length; a++)
						{
							term[a].Name = binaryReader.ReadString();
							term[a].Days = Convert.ToInt16(binaryReader.ReadString());
						}
						if (settingsVersion <= 14)
						{
							short unit_length = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								unit = null;
							}
							catch
							{
							}
							unit = new Units[unit_length];
							for (short a = 0; a < unit.Length; a++)
							{
								unit[a] = new Units();
							}
							for (short a = 0; a < unit_length; a++)
							{
								unit[a].Name = binaryReader.ReadString();
								unit[a].Abbreviation = binaryReader.ReadString();
							}
						}
					}
					// The number of strings per currency depends on the version. Files up to
					// version 9 hold twelve per currency, version 10 adds RoundUp and RoundDown
					// for fourteen, and versions 11 to 13 add Default for fifteen.
					if (settingsVersion <= 13)
					{
						short currency_length = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							currency = null;
						}
						catch
						{
						}
						currency = new Currencies[currency_length];
						for (short a = 0; a < currency.Length; a++)
						{
							currency[a] = new Currencies();
						}
						for (int a = 0; a < currency_length; a++)
						{
							currency[a].International = binaryReader.ReadString();
							currency[a].Name = binaryReader.ReadString();
							currency[a].Abbreviation = binaryReader.ReadString();
							currency[a].Suffix = Convert.ToBoolean(binaryReader.ReadString());
							currency[a].Decimals = Convert.ToInt16(binaryReader.ReadString());
							currency[a].Round = Convert.ToDouble(binaryReader.ReadString());
							currency[a].Divider = Convert.ToBoolean(binaryReader.ReadString());
							currency[a].StringDivider = binaryReader.ReadString();
							currency[a].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
							currency[a].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
							currency[a].Ignore = Convert.ToDouble(binaryReader.ReadString());
							currency[a].Redebit = Convert.ToDouble(binaryReader.ReadString());
							if (settingsVersion >= 10)
							{
								currency[a].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
								currency[a].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
							}
							if (settingsVersion >= 11)
							{
								currency[a].Default = Convert.ToBoolean(binaryReader.ReadString());
							}
						}
					}
					// In old files the VAT list is followed by the countries and then the titles.
					// Each list has a count string in front.
					if (settingsVersion <= 14)
					{
						short vat_length = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							vat = null;
						}
						catch
						{
						}
						vat = new Vats[vat_length];
						for (short a = 0; a < vat.Length; a++)
						{
							vat[a] = new Vats();
						}
						for (short a = 0; a < vat_length; a++)
						{
							vat[a].Name = binaryReader.ReadString();
							// The percentage is parsed in the current culture with no comma
							// handling.
							vat[a].Percentage = Convert.ToSingle(binaryReader.ReadString());
						}
						if (settingsVersion <= 14)
						{
							short country_length = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								country = null;
							}
							catch
							{
							}
							country = new Countries[country_length];
							for (short a = 0; a < country.Length; a++)
							{
								country[a] = new Countries();
							}
							for (short a = 0; a < country_length; a++)
							{
								country[a].Name = binaryReader.ReadString();
								country[a].Currency = binaryReader.ReadString();
							}
							if (settingsVersion <= 14)
							{
								short title_length = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									title = null;
								}
								catch
								{
								}
								title = new Titles[title_length];
								for (short a = 0; a < title.Length; a++)
								{
									title[a] = new Titles();
								}
								for (short a = 0; a < title_length; a++)
								{
									title[a].Name = binaryReader.ReadString();
								}
							}
						}
					}
					// From here on, fields that every version holds are interleaved with
					// version-gated ones. The order must match SaveSettings exactly, because every
					// value is a positional string.
					boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
					searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
					// Number series, OCR options, reminder settings and standard discounts exist
					// only in old files. In newer files these fields are left untouched.
					if (settingsVersion <= 14)
					{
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
						// Each standard discount is a single percent string, parsed in the current
						// culture.
						short standardDiscount_length = Convert.ToInt16(binaryReader.ReadString());
						try
						{
							standardDiscount = null;
						}
						catch
						{
						}
						standardDiscount = new StandardDiscounts[standardDiscount_length];
						for (int a = 0; a < standardDiscount.Length; a++)
						{
							standardDiscount[a] = new StandardDiscounts();
						}
						for (short a = 0; a < standardDiscount_length; a++)
						{
							standardDiscount[a].Percent = Convert.ToSingle(binaryReader.ReadString());
						}
					}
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
					// A field behind a ">=" gate is read only from files at that version or later.
					// For older files the field keeps whatever value it already had.
					if (settingsVersion >= 2)
					{
						saveFileNameDocumentCustomer = binaryReader.ReadString();
						saveFileNameDocumentAgreement = binaryReader.ReadString();
						saveFileNameDocumentCancel = binaryReader.ReadString();
						saveFilePathDocumentCustomer = binaryReader.ReadString();
						saveFilePathDocumentAgreement = binaryReader.ReadString();
						saveFilePathDocumentCancel = binaryReader.ReadString();
					}
					if (settingsVersion >= 3)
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
					if (settingsVersion >= 13)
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
					// This flag comes from files of version 4 or later, and it sits between
					// intUnmarkNewDays and maxDropDown.
					if (settingsVersion >= 4)
					{
						boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
					}
					maxDropDown = Convert.ToInt16(binaryReader.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
					customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
					if (settingsVersion >= 3)
					{
						boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
					}
					if (settingsVersion >= 4)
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
					// Only "ASC", "DESC" or an empty string is kept. The comparison is
					// case-sensitive, so a stored "asc" becomes an empty string.
					if (settingsVersion >= 6)
					{
						string orderResults = binaryReader.ReadString();
						sqlOrderResults = orderResults;
						if (orderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
						{
							sqlOrderResults = "";
						}
					}
					if (settingsVersion >= 7)
					{
						emailSmptServer = binaryReader.ReadString();
						emailPort = binaryReader.ReadString();
						emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
						emailPickupDirectoryLocation = binaryReader.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
						emailFileName = binaryReader.ReadString();
					}
					if (settingsVersion >= 9)
					{
						emailWait = Convert.ToInt16(binaryReader.ReadString());
						emailMax = Convert.ToInt16(binaryReader.ReadString());
					}
					if (settingsVersion >= 16)
					{
						emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
					}
					// Username and password pass through DeCryptString here. SaveSettings writes
					// them through EnCryptString at the same position.
					if (settingsVersion >= 17)
					{
						emailUsername = DeCryptString(binaryReader.ReadString());
						emailPassword = DeCryptString(binaryReader.ReadString());
						emailSsl = Convert.ToBoolean(binaryReader.ReadString());
					}
					// The gates are not in ascending order. The culture and code page (version 8
					// and later) come after the version 17 email fields, because the file order,
					// not the version number, fixes where each value sits.
					if (settingsVersion >= 8)
					{
						cultureName = binaryReader.ReadString();
						encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
					}
					if (settingsVersion >= 12)
					{
						intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
					}
					if (settingsVersion >= 18)
					{
						saveFileNameTextDocument = binaryReader.ReadString();
						saveFilePathTextDocument = binaryReader.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
					}
					// Files older than version 19 do not hold these three flags, so they get fixed
					// defaults instead of keeping their previous values.
					if (settingsVersion >= 19)
					{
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
					if (settingsVersion >= 20)
					{
						customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						customerSuggestCountry = true;
					}

					// The email limits are checked after reading, so the check also covers files
					// too old to hold them. Any value outside 1 to 9999 becomes 1. For example, 0
					// and 10000 both become 1.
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
					// The stream is closed and the title restored before reporting success. The
					// finally block still runs ProcessStop afterwards.
					fileStream.Close();
					Text = message;
					return true;
				}
				catch (Exception ex)
				{
					// Close throws if the stream was never opened, for example when the
					// constructor itself failed. That exception is swallowed.
					try
					{
						fileStream.Close();
					}
					catch
					{
					}
					// A missing file is not retried. Every other exception, including a format or
					// overflow error from Convert, leads to a sleep and another attempt.
					if (ex is FileNotFoundException) return false;
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				finally
				{
					ProcessStop();
				}
			}
			// Reached only when every attempt failed with something other than a missing file.
			Text = message;
			return false;
		}

		/// <summary>
		/// Writes EEset_Simple.bin with the same header as the full file, followed only by the
		/// culture name and the code page. Returns true on the first successful write, or false
		/// after maxSaveAttempts failures, sleeping between them.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			FileStream fileStream = null;
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// FileMode.Create makes a new file or truncates an existing one. Each attempt
					// therefore starts from an empty file.
					fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("Settings20");
					binaryWriter.Write(cultureName);
					binaryWriter.Write(encodingCodePage.ToString());
					fileStream.Close();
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
					// After a failed attempt the method waits before trying again, using the same
					// delay as the loader.
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// After the final failure the last stream is closed again. A null stream throws here,
			// and that exception is swallowed.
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
		/// Writes every current-format setting to EEset.bin in the exact order LoadSettings reads a
		/// version-20 file. Returns true on the first attempt that completes. While retrying it
		/// shows a suffix in the form title, and it restores the original title on both success and
		/// failure.
		/// </summary>
		private bool SaveSettings()
		{
			string message = this.Text;
			FileStream fileStream = null;
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// Create truncates the file, so an attempt that fails midway leaves a partly
					// written file. The next attempt rewrites it from the start.
					fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(fileStream);
					// This header is ten characters long, which the loader parses as version 20.
					// It is also why the version-20 load path skips every "<= 14" and "<= 13"
					// block.
					binaryWriter.Write("Settings20");
					// Every value is written as a string. The loader converts each one back with
					// Convert, the decimal values with either a decimal comma or a point.
					binaryWriter.Write(documentSize.Length.ToString());
					// ToString uses the current culture and may write a decimal comma. The loader
					// handles this by swapping commas for points before parsing.
					binaryWriter.Write(floatPixelPerCm.ToString());
					for (short a = 0; a < documentSize.Length; a++)
					{
						binaryWriter.Write(documentSize[a].X.ToString());
						binaryWriter.Write(documentSize[a].Y.ToString());
						binaryWriter.Write(documentSize[a].Name);
					}
					// None of the old-format lists or number series are written, because this file
					// is always stamped version 20.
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
					// sqlOrderResults is written as it stands. The loader resets any value other
					// than "ASC", "DESC" or empty.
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
					// These two values are written at the position where the loader applies
					// DeCryptString (version 17 and later).
					binaryWriter.Write(EnCryptString(emailUsername));
					binaryWriter.Write(EnCryptString(emailPassword));
					binaryWriter.Write(emailSsl.ToString());
					// The culture and code page come after the email credentials here, matching
					// where the loader reads them.
					binaryWriter.Write(cultureName);
					binaryWriter.Write(encodingCodePage.ToString());
					binaryWriter.Write(intUpdateCurrentListMax.ToString());
					binaryWriter.Write(saveFileNameTextDocument);
					binaryWriter.Write(saveFilePathTextDocument);
					binaryWriter.Write(saveFileDateTextDocument.ToString());
					// These last four flags correspond to the version 19 and version 20 blocks in
					// the loader.
					binaryWriter.Write(customerSuggestCity.ToString());
					binaryWriter.Write(customerAddCitiesCapital.ToString());
					binaryWriter.Write(customerAddCities.ToString());
					binaryWriter.Write(customerSuggestCountry.ToString());
					// Closing the stream completes the write before the title is restored.
					fileStream.Close();
					Text = message;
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
					// The title shows a status suffix while retries continue. It is restored to
					// the saved text on return.
					Text = message + " (Sparar Inställningar...)";
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
			}
			// After the last failed attempt the stream is closed once more, and any exception from
			// that is ignored.
			try
			{
				fileStream.Close();
			}
			catch
			{
			}
			Text = message;
			return false;
		}
	}
}
