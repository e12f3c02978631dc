/*
 * Reads and writes the program's settings as sequences of length-prefixed strings in files under
 * binDirectory, retrying each file operation a set number of times with a pause between attempts.
 * LoadSettings reads a header that carries a format version, then reads values in a fixed order,
 * taking or skipping blocks by that version and clamping some values to ranges. SaveSettings
 * writes the fields in the order a version-20 read expects, and SaveSimplifiedSettings writes only
 * the culture name and code page to a second file. Numbers and flags are stored as their ToString
 * text and converted back with Convert on load, so reader and writer order must stay in step.
 */
namespace Ekonomi
{
	using System.Windows.Forms;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Threading;
	using System;

	public partial class CustomerGroups : Form
	{
		/// <summary>
		/// Loads EEset.bin into the form's fields and returns true on success. It returns false at
		/// once when the file does not exist, and after maxLoadAttempts tries when any other
		/// exception occurs. Each value is assigned as soon as it is read, so a failure partway
		/// through leaves the fields read before it already changed.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettings()
		{
			localIpAddress = GetInformationIpAddress();
			// The title read here is written back on both the success path and the final failure
			// path.
			string text1 = this.Text;

			// The address lookup and ProcessStart run once, before the retry loop, while
			// ProcessStop in the finally block below runs after every attempt.
			ProcessStart();

			FileStream input = (FileStream) null;
			// num1 counts attempts; if maxLoadAttempts is zero or less the loop body never runs
			// and the method returns false without opening the file.
			int num1 = 0;
			while (num1 < this.maxLoadAttempts)
			{
				try
				{
					try
					{
						// FileMode.Open throws FileNotFoundException when the file is absent, and
						// the catch below turns that into an immediate false instead of a retry.
						input = new FileStream(this.binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
						BinaryReader binaryReader = new BinaryReader((Stream) input);
						// The header's characters from index 8 on hold the format version:
						// "Settings20" has length 10, so Substring(8, 2) gives "20" and num2
						// becomes 20, while a nine-character header such as "Settings7" gives 7.
						// Any other length leaves num2 at 0, which takes every block gated on
						// version 14 or lower and skips every block gated on a minimum version.
						// Non-digit characters there make Convert.ToInt16 throw, which counts as a
						// failed attempt.
						string str1 = binaryReader.ReadString();
						short num2 = (short) 0;
						if (str1.Length == 9)
						{
							num2 = Convert.ToInt16(str1.Substring(8, 1));
						}
						else if (str1.Length == 10)
						{
							num2 = Convert.ToInt16(str1.Substring(8, 2));
						}
						// For version 14 or lower exactly five price group names follow; for
						// higher versions nothing is read here and priceGroup keeps the value it
						// had before the call.
						if ((int) num2 <= 14)
						{
							try
							{
								this.priceGroup = (CustomerGroups.PriceGroup[]) null;
							}
							catch (Exception ex)
							{
							}
							this.priceGroup = new CustomerGroups.PriceGroup[5];
							int index = 0;
							while (index < this.priceGroup.Length)
							{
								this.priceGroup[index] = new CustomerGroups.PriceGroup();
								this.priceGroup[index].Name = binaryReader.ReadString();
								++index;
							}
						}
						// The document size count is read before floatPixelPerCm, matching the
						// order SaveSettings writes. The count sizes the array, so a negative
						// value makes the allocation throw and the attempt is retried.
						short num3 = Convert.ToInt16(binaryReader.ReadString());
						this.floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						try
						{
							this.documentSize = (CustomerGroups.DocumentSize[]) null;
						}
						catch (Exception ex)
						{
						}
						// Every slot gets an object before the reading loop, so each index can
						// take its X, Y and Name values.
						this.documentSize = new CustomerGroups.DocumentSize[(int) num3];
						int index1 = 0;
						while (index1 < this.documentSize.Length)
						{
							this.documentSize[index1] = new CustomerGroups.DocumentSize();
							++index1;
						}
						for (int index2 = 0; index2 < (int) num3; ++index2)
						{
							double num4 = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
							this.documentSize[index2].X = num4;
							double num5 = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
							this.documentSize[index2].Y = num5;
							this.documentSize[index2].Name = binaryReader.ReadString();
							// Each dimension is clamped to the range 1 to 99 after reading: a
							// stored 120 becomes 99 and a stored 0.5 becomes 1.
							if (this.documentSize[index2].X > 99.0)
								this.documentSize[index2].X = 99.0;
							if (this.documentSize[index2].X < 1.0)
								this.documentSize[index2].X = 1.0;
							if (this.documentSize[index2].Y > 99.0)
								this.documentSize[index2].Y = 99.0;
							if (this.documentSize[index2].Y < 1.0)
								this.documentSize[index2].Y = 1.0;
						}
						// For version 14 or lower: a term count followed by name and days pairs,
						// then a unit count followed by name and abbreviation pairs.
						if ((int) num2 <= 14)
						{
							short num4 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.term = (CustomerGroups.Terms[]) null;
							}
							catch (Exception ex)
							{
							}
							this.term = new CustomerGroups.Terms[(int) num4];
							for (int index2 = 0; index2 < this.term.Length; ++index2)
								this.term[index2] = new CustomerGroups.Terms();
							for (int index2 = 0; index2 < (int) num4; ++index2)
							{
								this.term[index2].Name = binaryReader.ReadString();
								this.term[index2].Days = Convert.ToInt16(binaryReader.ReadString());
							}
							if ((int) num2 <= 14)
							{
								short num5 = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									this.unit = (CustomerGroups.Units[]) null;
								}
								catch (Exception ex)
								{
								}
								this.unit = new CustomerGroups.Units[(int) num5];
								int index2 = 0;
								while (index2 < this.unit.Length)
								{
									this.unit[index2] = new CustomerGroups.Units();
									++index2;
								}
								for (int index3 = 0; index3 < (int) num5; ++index3)
								{
									this.unit[index3].Name = binaryReader.ReadString();
									this.unit[index3].Abbreviation = binaryReader.ReadString();
								}
							}
						}
						// Currency entries are read only for version 13 or lower, twelve values
						// each, plus RoundUp and RoundDown from version 10 and Default from
						// version 11. Those extra reads therefore apply only to versions 10
						// through 13.
						if ((int) num2 <= 13)
						{
							short num4 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.currency = (CustomerGroups.Currencies[]) null;
							}
							catch (Exception ex)
							{
							}
							this.currency = new CustomerGroups.Currencies[(int) num4];
							int index2 = 0;
							while (index2 < this.currency.Length)
							{
								this.currency[index2] = new CustomerGroups.Currencies();
								++index2;
							}
							for (int index3 = 0; index3 < (int) num4; ++index3)
							{
								this.currency[index3].International = binaryReader.ReadString();
								this.currency[index3].Name = binaryReader.ReadString();
								this.currency[index3].Abbreviation = binaryReader.ReadString();
								this.currency[index3].Suffix = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[index3].Decimals = Convert.ToInt16(binaryReader.ReadString());
								this.currency[index3].Round = Convert.ToDouble(binaryReader.ReadString());
								this.currency[index3].Divider = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[index3].StringDivider = binaryReader.ReadString();
								this.currency[index3].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[index3].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
								this.currency[index3].Ignore = Convert.ToDouble(binaryReader.ReadString());
								this.currency[index3].Redebit = Convert.ToDouble(binaryReader.ReadString());
								if (num2 >= 10)
								{
									this.currency[index3].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
									this.currency[index3].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
								}
								if (num2 >= 11)
									this.currency[index3].Default = Convert.ToBoolean(binaryReader.ReadString());
							}
						}
						// For version 14 or lower: VAT rows of name and percentage, then countries
						// of name and currency text, then title names, each list preceded by its
						// count.
						if ((int) num2 <= 14)
						{
							short num4 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.vat = (CustomerGroups.Vats[]) null;
							}
							catch (Exception ex)
							{
							}
							this.vat = new CustomerGroups.Vats[(int) num4];
							int index2 = 0;
							while (index2 < this.vat.Length)
							{
								this.vat[index2] = new CustomerGroups.Vats();
								++index2;
							}
							for (int index3 = 0; index3 < (int) num4; ++index3)
							{
								this.vat[index3].Name = binaryReader.ReadString();
								this.vat[index3].Percentage = Convert.ToSingle(binaryReader.ReadString());
							}
							if ((int) num2 <= 14)
							{
								short num5 = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									this.country = (CustomerGroups.Countries[]) null;
								}
								catch (Exception ex)
								{
								}
								this.country = new CustomerGroups.Countries[(int) num5];
								for (int index3 = 0; index3 < this.country.Length; ++index3)
									this.country[index3] = new CustomerGroups.Countries();
								for (int index3 = 0; index3 < (int) num5; ++index3)
								{
									this.country[index3].Name = binaryReader.ReadString();
									this.country[index3].Currency = binaryReader.ReadString();
								}
								if ((int) num2 <= 14)
								{
									short num6 = Convert.ToInt16(binaryReader.ReadString());
									try
									{
										this.title = (CustomerGroups.Titles[]) null;
									}
									catch (Exception ex)
									{
									}
									this.title = new CustomerGroups.Titles[(int) num6];
									for (int index3 = 0; index3 < this.title.Length; ++index3)
										this.title[index3] = new CustomerGroups.Titles();
									for (int index3 = 0; index3 < (int) num6; ++index3)
										this.title[index3].Name = binaryReader.ReadString();
								}
							}
						}
						// These four values are read for every version, after whichever legacy
						// blocks the version selected.
						this.boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
						this.boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
						this.boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
						this.searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
						// Numbering, OCR, reminder and standard discount settings are read only
						// for version 14 or lower. SaveSettings writes none of them, so loading
						// its output leaves these fields as they were.
						if ((int) num2 <= 14)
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
							short num6 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								this.standardDiscount = (CustomerGroups.StandardDiscounts[]) null;
							}
							catch (Exception ex)
							{
							}
							this.standardDiscount = new CustomerGroups.StandardDiscounts[(int) num6];
							int index2 = 0;
							while (index2 < this.standardDiscount.Length)
							{
								this.standardDiscount[index2] = new CustomerGroups.StandardDiscounts();
								++index2;
							}
							for (int index3 = 0; index3 < (int) num6; ++index3)
								this.standardDiscount[index3].Percent = Convert.ToSingle(binaryReader.ReadString());
						}
						// From here on the reads are either unconditional or gated by a minimum
						// version, and a version-20 file holds every one of them in this order.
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
						if ((int) num2 >= 2)
						{
							this.saveFileNameDocumentCustomer = binaryReader.ReadString();
							this.saveFileNameDocumentAgreement = binaryReader.ReadString();
							this.saveFileNameDocumentCancel = binaryReader.ReadString();
							this.saveFilePathDocumentCustomer = binaryReader.ReadString();
							this.saveFilePathDocumentAgreement = binaryReader.ReadString();
							this.saveFilePathDocumentCancel = binaryReader.ReadString();
						}
						if ((int) num2 >= 3)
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
						if ((int) num2 >= 13)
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
						if ((int) num2 >= 4)
							this.boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
						this.maxDropDown = Convert.ToInt16(binaryReader.ReadString());
						this.fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
						this.customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
						if ((int) num2 >= 3)
						{
							this.boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
							this.boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
							this.boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
							this.boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int) num2 >= 4)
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
						// Only "ASC", "DESC" or an empty string is kept; the comparison is
						// case-sensitive and exact, so "asc" or "DESC " with a trailing space
						// becomes an empty string.
						if ((int) num2 >= 6)
						{
							string str2 = binaryReader.ReadString();
							this.sqlOrderResults = str2;
							if (!(str2 == "ASC") && !(this.sqlOrderResults == "DESC") && !(this.sqlOrderResults == ""))
								this.sqlOrderResults = "";
						}
						if ((int) num2 >= 7)
						{
							this.emailSmptServer = binaryReader.ReadString();
							this.emailPort = binaryReader.ReadString();
							this.emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
							this.emailPickupDirectoryLocation = binaryReader.ReadString();
							this.emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
							this.emailFileName = binaryReader.ReadString();
						}
						if ((int) num2 >= 9)
						{
							this.emailWait = Convert.ToInt16(binaryReader.ReadString());
							this.emailMax = Convert.ToInt16(binaryReader.ReadString());
						}
						// This block is gated on 16 but read before the version-8 culture block.
						// Reading is positional, so the order must match SaveSettings, where
						// emailPreventSleepMode also comes before the credentials and cultureName.
						if ((int) num2 >= 16)
						{
							this.emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int)num2 >= 17)
						{
							// The credentials pass through DeCryptString, the counterpart of the
							// EnCryptString calls in SaveSettings.
							emailUsername = DeCryptString(binaryReader.ReadString());
							emailPassword = DeCryptString(binaryReader.ReadString());
							emailSsl = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int)num2 >= 8)
						{
							this.cultureName = binaryReader.ReadString();
							this.encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
						}
						if ((int) num2 >= 12)
							this.intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
						if ((int) num2 >= 18)
						{
							saveFileNameTextDocument = binaryReader.ReadString();
							saveFilePathTextDocument = binaryReader.ReadString();
							saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
						}

						// Files older than version 19 set the three city flags to fixed defaults
						// rather than keeping earlier values. The country flag below works the
						// same way below version 20.
						if ((int)num2 >= 19)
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

						if ((int)num2 >= 20)
						{
							customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
						}
						else
						{
							customerSuggestCountry = true;
						}

						// The three e-mail values must lie in 1 to 9999. An out-of-range value is
						// reset to 1, not to the nearest bound, so both 0 and 10000 become 1. The
						// check also applies when an older file did not contain the value, because
						// it tests whatever the field already held.
						short num7 = this.emailTimeOut;
						if (num7 < (short) 1 || num7 > (short) 9999)
							this.emailTimeOut = (short) 1;
						short num8 = this.emailWait;
						if (num8 < (short) 1 || num8 > (short) 9999)
							this.emailWait = (short) 1;
						short num9 = this.emailMax;
						if (num9 < (short) 1 || num9 > (short) 9999)
							this.emailMax = (short) 1;
						input.Close();
						this.Text = text1;
						return true;
					}
					catch (Exception ex)
					{
						// The Close call is guarded because input is still null if the constructor
						// failed on the first attempt; any exception from Close is swallowed.
						try
						{
							input.Close();
						}
						catch (Exception ex1)
						{
						}
						// A missing file is not retried. Any other error, such as a
						// FormatException from a bad value or an EndOfStreamException from a short
						// file, waits timeBetweenSaveLoad milliseconds before the next attempt.
						if (ex is FileNotFoundException)
							return false;
						Thread.Sleep((int) this.timeBetweenSaveLoad);
					}
				}
				finally
				{
					// This runs after every attempt, including the attempts that return true or
					// return false for a missing file.
					ProcessStop();
				}
				++num1;
			}
			// Reached only when every attempt threw an exception other than FileNotFoundException.
			this.Text = text1;
			return false;
		}

		/// <summary>
		/// Writes EEset_Simple.bin with the same header as the full settings file, followed by
		/// cultureName and encodingCodePage as text. It returns true once the stream is closed
		/// after a full write, and false when all maxSaveAttempts attempts threw.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveSimplifiedSettings()
		{
			FileStream stream = null;
			int num = 0;
			while (num < this.maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates an existing file, so a failed attempt can leave it
					// empty or partly written until a later attempt succeeds.
					stream = new FileStream(this.binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter((Stream)stream);
					binaryWriter.Write("Settings20");
					binaryWriter.Write(this.cultureName);
					binaryWriter.Write(this.encodingCodePage.ToString());
					stream.Close();
					return true;
				}
				catch (Exception ex)
				{
					// The stream is null if the constructor threw on the first attempt; the
					// exception Close then throws is swallowed.
					try
					{
						stream.Close();
					}
					catch (Exception ex1)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				++num;
			}
			// After the loop, stream holds the last attempt's stream or null, so this guarded
			// Close covers both cases.
			try
			{
				stream.Close();
			}
			catch (Exception ex1)
			{
			}
			return false;
		}

		/// <summary>
		/// Rewrites EEset.bin with the version-20 layout and returns true on success. Only the
		/// fields LoadSettings reads for version 20 are written: the document sizes and the values
		/// after them. Price groups, terms, units, currencies, VAT rows, countries, titles,
		/// numbering, OCR settings and discounts are not written.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveSettings()
		{
			// The title is kept because failed attempts append a suffix to it, and both exit paths
			// restore it.
			string text = this.Text;
			FileStream fileStream = null;
			int num = 0;
			while (num < this.maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates the file at once, so an exception midway leaves it
					// short until a retry finishes. LoadSettings reading such a file hits the end
					// of the stream and retries.
					fileStream = new FileStream(this.binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(((Stream)fileStream));
					// The ten-character header "Settings20" parses as version 20 in LoadSettings.
					// Every write below follows that version's read order. Because reading is
					// positional, inserting, removing or reordering a write shifts every later
					// value.
					binaryWriter.Write("Settings20");
					// Numbers are written with ToString in the current culture. LoadSettings reads
					// decimal values such as floatPixelPerCm with either a decimal comma or a
					// point, so a culture change between save and load reads them the same.
					binaryWriter.Write(documentSize.Length.ToString());
					binaryWriter.Write(floatPixelPerCm.ToString());
					int num9;
					// The count written above and these entries come from the same array, so the
					// count always equals the number of entries that follow.
					for (num9 = 0; num9 < this.documentSize.Length; num9++)
					{
						binaryWriter.Write(this.documentSize[num9].X.ToString());
						binaryWriter.Write(this.documentSize[num9].Y.ToString());
						binaryWriter.Write(this.documentSize[num9].Name);
					}
					binaryWriter.Write(this.boolMessageValidate.ToString());
					binaryWriter.Write(this.boolMessageDelete.ToString());
					binaryWriter.Write(this.boolMessageHelp.ToString());
					binaryWriter.Write(this.searchMaxResults.ToString());
					binaryWriter.Write(this.saveFileAuto.ToString());
					binaryWriter.Write(this.saveFileResolution.ToString());
					binaryWriter.Write(this.saveFileBit.ToString());
					// String fields are written without conversion. A null one makes
					// BinaryWriter.Write throw, and since the field does not change between
					// attempts, every retry fails the same way.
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
					// The value is written as held, and LoadSettings replaces anything other than
					// "ASC", "DESC" or empty on the way back in.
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
					// The credentials pass through EnCryptString, and LoadSettings reverses this
					// with DeCryptString in its version-17 block.
					binaryWriter.Write(this.EnCryptString(this.emailUsername));
					binaryWriter.Write(this.EnCryptString(this.emailPassword));
					binaryWriter.Write(this.emailSsl.ToString());
					// The culture name and code page are also written by SaveSimplifiedSettings,
					// in the same text form.
					binaryWriter.Write(this.cultureName);
					binaryWriter.Write(this.encodingCodePage.ToString());
					binaryWriter.Write(this.intUpdateCurrentListMax.ToString());
					binaryWriter.Write(saveFileNameTextDocument);
					binaryWriter.Write(saveFilePathTextDocument);
					binaryWriter.Write(saveFileDateTextDocument.ToString());
					// The last four values match the reader's version-19 and version-20 blocks,
					// which are its final reads.
					binaryWriter.Write(customerSuggestCity.ToString());
					binaryWriter.Write(customerAddCitiesCapital.ToString());
					binaryWriter.Write(customerAddCities.ToString());
					binaryWriter.Write(customerSuggestCountry.ToString());
					fileStream.Close();
					this.Text = text;
					return true;
				}
				catch (Exception ex)
				{
					// fileStream is null if the constructor threw on the first attempt; any
					// exception from Close is swallowed.
					try
					{
						fileStream.Close();
					}
					catch (Exception ex1)
					{
					}
					// While retries are pending the window title carries this suffix after the
					// saved title.
					this.Text = text + " (Sparar Inställningar...)";
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				++num;
			}
			// After the loop, fileStream holds the last attempt's stream or null, so the Close is
			// guarded again.
			try
			{
				fileStream.Close();
			}
			catch (Exception ex1)
			{
			}
			// The failure path restores the title as well, removing the suffix added during the
			// retries.
			this.Text = text;
			return false;
		}
	}
}
