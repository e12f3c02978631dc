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
		/// Reads EEset.bin into the static settings and returns true on success. It returns false
		/// right away if the file does not exist, or after maxLoadAttempts failed tries. Fields are
		/// untagged strings read in sequence, so every read must match the order in SaveSettings
		/// exactly.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettings()
		{
			// This happens before the file is opened, so it runs even when the load later fails.
			localIpAddress = GetInformationIpAddress();
			// The caption is saved here so it can be put back on every exit path.
			string text1 = this.Text;

			// This is called once, but ProcessStop in the finally block runs after every attempt,
			// including the one that returns.
			ProcessStart();

			FileStream input = (FileStream) null;
			int num1 = 0;
			// Any read or parse error sends control to the catch, which waits and retries. A
			// missing file does not retry.
			while (num1 < CustomerGroups.maxLoadAttempts)
			{
				try
				{
					try
					{
						input = new FileStream(CustomerGroups.binDirectory + "EEset.bin", FileMode.Open);
						BinaryReader binaryReader = new BinaryReader((Stream) input);
						// The header is "Settings" followed by the version number. For example,
						// "Settings9" has length 9 and gives version 9, and "Settings20" has
						// length 10 and gives version 20. Any other length leaves the version at
						// 0, so every block gated on version 14 or lower is read.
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
						// Version 14 and lower stored price groups and several other lists.
						// SaveSettings no longer writes them, so a file from it skips all of these
						// blocks.
						if ((int) num2 <= 14)
						{
							try
							{
								CustomerGroups.priceGroup = (CustomerGroups.PriceGroup[]) null;
							}
							catch (Exception ex)
							{
							}
							// The count is fixed at five, because older files stored no count for
							// this list.
							CustomerGroups.priceGroup = new CustomerGroups.PriceGroup[5];
							int index = 0;
							while (index < CustomerGroups.priceGroup.Length)
							{
								CustomerGroups.priceGroup[index] = new CustomerGroups.PriceGroup();
								CustomerGroups.priceGroup[index].Name = binaryReader.ReadString();
								++index;
							}
						}
						// The document-size count comes before the pixel-per-cm value, in the same
						// order as the writer.
						short num3 = Convert.ToInt16(binaryReader.ReadString());
						CustomerGroups.floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString());
						try
						{
							CustomerGroups.documentSize = (CustomerGroups.DocumentSize[]) null;
						}
						catch (Exception ex)
						{
						}
						// If the count is zero or negative, the loops below do nothing, so the
						// array is empty. A negative count throws here and triggers a retry.
						CustomerGroups.documentSize = new CustomerGroups.DocumentSize[(int) num3];
						int index1 = 0;
						while (index1 < CustomerGroups.documentSize.Length)
						{
							CustomerGroups.documentSize[index1] = new CustomerGroups.DocumentSize();
							++index1;
						}
						for (int index2 = 0; index2 < (int) num3; ++index2)
						{
							// The value is parsed as a float and then widened to double, so it
							// keeps only float precision.
							double num4 = Convert.ToSingle(binaryReader.ReadString());
							CustomerGroups.documentSize[index2].X = num4;
							double num5 = Convert.ToSingle(binaryReader.ReadString());
							CustomerGroups.documentSize[index2].Y = num5;
							CustomerGroups.documentSize[index2].Name = binaryReader.ReadString();
							// Sizes are clamped to 1..99. For example, a stored 120 loads as 99
							// and a stored 0.5 loads as 1.
							if (CustomerGroups.documentSize[index2].X > 99.0)
								CustomerGroups.documentSize[index2].X = 99.0;
							if (CustomerGroups.documentSize[index2].X < 1.0)
								CustomerGroups.documentSize[index2].X = 1.0;
							if (CustomerGroups.documentSize[index2].Y > 99.0)
								CustomerGroups.documentSize[index2].Y = 99.0;
							if (CustomerGroups.documentSize[index2].Y < 1.0)
								CustomerGroups.documentSize[index2].Y = 1.0;
						}
						if ((int) num2 <= 14)
						{
							short num4 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								CustomerGroups.term = (CustomerGroups.Terms[]) null;
							}
							catch (Exception ex)
							{
							}
							// Each element is created before any reads, so a read that throws
							// partway still leaves no null entries.
							CustomerGroups.term = new CustomerGroups.Terms[(int) num4];
							for (int index2 = 0; index2 < CustomerGroups.term.Length; ++index2)
								CustomerGroups.term[index2] = new CustomerGroups.Terms();
							for (int index2 = 0; index2 < (int) num4; ++index2)
							{
								CustomerGroups.term[index2].Name = binaryReader.ReadString();
								CustomerGroups.term[index2].Days = Convert.ToInt16(binaryReader.ReadString());
							}
							if ((int) num2 <= 14)
							{
								short num5 = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									CustomerGroups.unit = (CustomerGroups.Units[]) null;
								}
								catch (Exception ex)
								{
								}
								CustomerGroups.unit = new CustomerGroups.Units[(int) num5];
								int index2 = 0;
								while (index2 < CustomerGroups.unit.Length)
								{
									CustomerGroups.unit[index2] = new CustomerGroups.Units();
									++index2;
								}
								for (int index3 = 0; index3 < (int) num5; ++index3)
								{
									CustomerGroups.unit[index3].Name = binaryReader.ReadString();
									CustomerGroups.unit[index3].Abbreviation = binaryReader.ReadString();
								}
							}
						}
						// Currencies exist only up to version 13, one version earlier than the
						// other old lists.
						if ((int) num2 <= 13)
						{
							short num4 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								CustomerGroups.currency = (CustomerGroups.Currencies[]) null;
							}
							catch (Exception ex)
							{
							}
							CustomerGroups.currency = new CustomerGroups.Currencies[(int) num4];
							int index2 = 0;
							while (index2 < CustomerGroups.currency.Length)
							{
								CustomerGroups.currency[index2] = new CustomerGroups.Currencies();
								++index2;
							}
							for (int index3 = 0; index3 < (int) num4; ++index3)
							{
								CustomerGroups.currency[index3].International = binaryReader.ReadString();
								CustomerGroups.currency[index3].Name = binaryReader.ReadString();
								CustomerGroups.currency[index3].Abbreviation = binaryReader.ReadString();
								CustomerGroups.currency[index3].Suffix = Convert.ToBoolean(binaryReader.ReadString());
								CustomerGroups.currency[index3].Decimals = Convert.ToInt16(binaryReader.ReadString());
								CustomerGroups.currency[index3].Round = Convert.ToDouble(binaryReader.ReadString());
								CustomerGroups.currency[index3].Divider = Convert.ToBoolean(binaryReader.ReadString());
								CustomerGroups.currency[index3].StringDivider = binaryReader.ReadString();
								CustomerGroups.currency[index3].UseInternational = Convert.ToBoolean(binaryReader.ReadString());
								CustomerGroups.currency[index3].UseAbbreviation = Convert.ToBoolean(binaryReader.ReadString());
								CustomerGroups.currency[index3].Ignore = Convert.ToDouble(binaryReader.ReadString());
								CustomerGroups.currency[index3].Redebit = Convert.ToDouble(binaryReader.ReadString());
								// RoundUp and RoundDown were added in version 10 and Default in
								// version 11. In older files these fields keep whatever values
								// they held before the load.
								if (num2 >= 10)
								{
									CustomerGroups.currency[index3].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
									CustomerGroups.currency[index3].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
								}
								if (num2 >= 11)
									CustomerGroups.currency[index3].Default = Convert.ToBoolean(binaryReader.ReadString());
							}
						}
						if ((int) num2 <= 14)
						{
							short num4 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								CustomerGroups.vat = (CustomerGroups.Vats[]) null;
							}
							catch (Exception ex)
							{
							}
							CustomerGroups.vat = new CustomerGroups.Vats[(int) num4];
							int index2 = 0;
							while (index2 < CustomerGroups.vat.Length)
							{
								CustomerGroups.vat[index2] = new CustomerGroups.Vats();
								++index2;
							}
							for (int index3 = 0; index3 < (int) num4; ++index3)
							{
								CustomerGroups.vat[index3].Name = binaryReader.ReadString();
								CustomerGroups.vat[index3].Percentage = Convert.ToSingle(binaryReader.ReadString());
							}
							if ((int) num2 <= 14)
							{
								short num5 = Convert.ToInt16(binaryReader.ReadString());
								try
								{
									CustomerGroups.country = (CustomerGroups.Countries[]) null;
								}
								catch (Exception ex)
								{
								}
								CustomerGroups.country = new CustomerGroups.Countries[(int) num5];
								for (int index3 = 0; index3 < CustomerGroups.country.Length; ++index3)
									CustomerGroups.country[index3] = new CustomerGroups.Countries();
								for (int index3 = 0; index3 < (int) num5; ++index3)
								{
									CustomerGroups.country[index3].Name = binaryReader.ReadString();
									CustomerGroups.country[index3].Currency = binaryReader.ReadString();
								}
								if ((int) num2 <= 14)
								{
									short num6 = Convert.ToInt16(binaryReader.ReadString());
									try
									{
										CustomerGroups.title = (CustomerGroups.Titles[]) null;
									}
									catch (Exception ex)
									{
									}
									CustomerGroups.title = new CustomerGroups.Titles[(int) num6];
									for (int index3 = 0; index3 < CustomerGroups.title.Length; ++index3)
										CustomerGroups.title[index3] = new CustomerGroups.Titles();
									for (int index3 = 0; index3 < (int) num6; ++index3)
										CustomerGroups.title[index3].Name = binaryReader.ReadString();
								}
							}
						}
						// These message flags and searchMaxResults are present in every version,
						// between the old lists and the numbering block.
						CustomerGroups.boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.searchMaxResults = Convert.ToInt16(binaryReader.ReadString());
						// This block covers the numbering series, OCR references, reminder
						// settings and standard discounts. It is read only for version 14 and
						// lower, and SaveSettings never writes it.
						if ((int) num2 <= 14)
						{
							CustomerGroups.minimumOrderNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.separateOrderNumber = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.increamentOrderNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.minimumTicketNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.increamentTicketNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.minimumAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.increamentAgreementNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.minimumCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.increamentCustomerNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.generateCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());
							CustomerGroups.ocrUse = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.fillOcrNumber = binaryReader.ReadString();
							CustomerGroups.maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.strUpdateFeeDescription = binaryReader.ReadString();
							short num6 = Convert.ToInt16(binaryReader.ReadString());
							try
							{
								CustomerGroups.standardDiscount = (CustomerGroups.StandardDiscounts[]) null;
							}
							catch (Exception ex)
							{
							}
							CustomerGroups.standardDiscount = new CustomerGroups.StandardDiscounts[(int) num6];
							int index2 = 0;
							while (index2 < CustomerGroups.standardDiscount.Length)
							{
								CustomerGroups.standardDiscount[index2] = new CustomerGroups.StandardDiscounts();
								++index2;
							}
							for (int index3 = 0; index3 < (int) num6; ++index3)
								CustomerGroups.standardDiscount[index3].Percent = Convert.ToSingle(binaryReader.ReadString());
						}
						// From here on, fields are read only when the file's version is at least
						// the version given in each check. Fields that are not read keep their
						// current values, except where an else branch sets a default.
						CustomerGroups.saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
						CustomerGroups.saveFileBit = Convert.ToInt16(binaryReader.ReadString());
						CustomerGroups.saveFileFormat = binaryReader.ReadString();
						CustomerGroups.saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.saveFileNameBill = binaryReader.ReadString();
						CustomerGroups.saveFileNameBillRemind = binaryReader.ReadString();
						CustomerGroups.saveFileNameCreditBill = binaryReader.ReadString();
						CustomerGroups.saveFilePathBill = binaryReader.ReadString();
						CustomerGroups.saveFilePathBillRemind = binaryReader.ReadString();
						CustomerGroups.saveFilePathCreditBill = binaryReader.ReadString();
						// These blocks appear in the file in position order, not version order.
						// For example, the version 16 and 17 e-mail fields come before the version
						// 8 culture fields because SaveSettings writes them in that order.
						if ((int) num2 >= 2)
						{
							CustomerGroups.saveFileNameDocumentCustomer = binaryReader.ReadString();
							CustomerGroups.saveFileNameDocumentAgreement = binaryReader.ReadString();
							CustomerGroups.saveFileNameDocumentCancel = binaryReader.ReadString();
							CustomerGroups.saveFilePathDocumentCustomer = binaryReader.ReadString();
							CustomerGroups.saveFilePathDocumentAgreement = binaryReader.ReadString();
							CustomerGroups.saveFilePathDocumentCancel = binaryReader.ReadString();
						}
						if ((int) num2 >= 3)
						{
							CustomerGroups.saveFileBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileBillRemindPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileCreditBillPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileDocumentCustomerPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileDocumentAgreementPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileDocumentCancelPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileBillRemindDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileCreditBillDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileDocumentCancelDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int) num2 >= 13)
						{
							CustomerGroups.saveFileNameOffer = binaryReader.ReadString();
							CustomerGroups.saveFilePathOffer = binaryReader.ReadString();
							CustomerGroups.saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
						}
						CustomerGroups.boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());
						if ((int) num2 >= 4)
							CustomerGroups.boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.maxDropDown = Convert.ToInt16(binaryReader.ReadString());
						CustomerGroups.fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());
						CustomerGroups.customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());
						if ((int) num2 >= 3)
						{
							CustomerGroups.boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int) num2 >= 4)
						{
							CustomerGroups.pdfTitle = binaryReader.ReadString();
							CustomerGroups.pdfAuthor = binaryReader.ReadString();
							CustomerGroups.pdfSubject = binaryReader.ReadString();
							CustomerGroups.pdfKeywords = binaryReader.ReadString();
							CustomerGroups.pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfUserPassword = binaryReader.ReadString();
							CustomerGroups.pdfOwnerPassword = binaryReader.ReadString();
							CustomerGroups.pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int) num2 >= 6)
						{
							// Only "ASC", "DESC" or an empty string are accepted. Any other stored
							// value becomes empty, so it cannot be passed on as a sort order.
							string str2 = binaryReader.ReadString();
							CustomerGroups.sqlOrderResults = str2;
							if (!(str2 == "ASC") && !(CustomerGroups.sqlOrderResults == "DESC") && !(CustomerGroups.sqlOrderResults == ""))
								CustomerGroups.sqlOrderResults = "";
						}
						if ((int) num2 >= 7)
						{
							CustomerGroups.emailSmptServer = binaryReader.ReadString();
							CustomerGroups.emailPort = binaryReader.ReadString();
							CustomerGroups.emailTimeOut = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.emailPickupDirectoryLocation = binaryReader.ReadString();
							CustomerGroups.emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
							CustomerGroups.emailFileName = binaryReader.ReadString();
						}
						if ((int) num2 >= 9)
						{
							CustomerGroups.emailWait = Convert.ToInt16(binaryReader.ReadString());
							CustomerGroups.emailMax = Convert.ToInt16(binaryReader.ReadString());
						}
						if ((int) num2 >= 16)
						{
							CustomerGroups.emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int)num2 >= 17)
						{
							// Credentials are stored through EnCryptString and restored through
							// DeCryptString. The two must stay matched, or existing files will
							// load unreadable values.
							emailUsername = DeCryptString(binaryReader.ReadString());
							emailPassword = DeCryptString(binaryReader.ReadString());
							emailSsl = Convert.ToBoolean(binaryReader.ReadString());
						}
						if ((int)num2 >= 8)
						{
							CustomerGroups.cultureName = binaryReader.ReadString();
							CustomerGroups.encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
						}
						if ((int) num2 >= 12)
							CustomerGroups.intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());
						if ((int) num2 >= 18)
						{
							saveFileNameTextDocument = binaryReader.ReadString();
							saveFilePathTextDocument = binaryReader.ReadString();
							saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
						}

						if ((int)num2 >= 19)
						{
							customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
							customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
							customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
						}
						else
						{
							// These defaults apply to files older than version 19, so the city
							// options have defined values even when the file does not hold them.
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

						// The e-mail timeout, wait and max values are forced into 1..9999, and
						// anything outside becomes 1. For example, a stored 0 or 10000 loads as 1.
						// This also applies to old files that never stored them, using whatever
						// value is already in memory.
						short num7 = CustomerGroups.emailTimeOut;
						if (num7 < (short) 1 || num7 > (short) 9999)
							CustomerGroups.emailTimeOut = (short) 1;
						short num8 = CustomerGroups.emailWait;
						if (num8 < (short) 1 || num8 > (short) 9999)
							CustomerGroups.emailWait = (short) 1;
						short num9 = CustomerGroups.emailMax;
						if (num9 < (short) 1 || num9 > (short) 9999)
							CustomerGroups.emailMax = (short) 1;
						// The stream is closed only on success. Failures close it in the catch.
						input.Close();
						this.Text = text1;
						return true;
					}
					catch (Exception ex)
					{
						try
						{
							// input may still be null if the FileStream constructor threw. That
							// NullReferenceException is swallowed here.
							input.Close();
						}
						catch (Exception ex1)
						{
						}
						if (ex is FileNotFoundException)
							return false;
						// The wait before the next attempt gives another process time to release
						// the file.
						Thread.Sleep((int) CustomerGroups.timeBetweenSaveLoad);
					}
				}
				finally
				{
					ProcessStop();
				}
				++num1;
			}
			// All attempts failed with errors other than a missing file.
			this.Text = text1;
			return false;
		}

		/// <summary>
		/// Writes EEset_Simple.bin, which holds only the header, the culture name and the code
		/// page. This lets the culture be known without reading the full settings file. Returns
		/// false after maxSaveAttempts failures.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveSimplifiedSettings()
		{
			FileStream stream = null;
			int num = 0;
			while (num < CustomerGroups.maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates any existing file, so a failed write can leave a
					// partial file until a retry succeeds.
					stream = new FileStream(CustomerGroups.binDirectory + "EEset_Simple.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter((Stream)stream);
					// The header must have the same form as in SaveSettings, so the version parse
					// in LoadSettings accepts it.
					binaryWriter.Write("Settings20");
					binaryWriter.Write(CustomerGroups.cultureName);
					binaryWriter.Write(CustomerGroups.encodingCodePage.ToString());
					stream.Close();
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						stream.Close();
					}
					catch (Exception ex1)
					{
					}
					Thread.Sleep((int)CustomerGroups.timeBetweenSaveLoad);
				}
				++num;
			}
			try
			{
				// After the loop the stream is already closed or null, so this call either does
				// nothing or throws and is ignored.
				stream.Close();
			}
			catch (Exception ex1)
			{
			}
			return false;
		}

		/// <summary>
		/// Writes the full settings in the current version 20 layout, with no old lists or
		/// numbering block. Every value is written as a string, and a change in order here must be
		/// matched in LoadSettings. Returns false after maxSaveAttempts failures.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveSettings()
		{
			string text = this.Text;
			FileStream fileStream = null;
			int num = 0;
			while (num < CustomerGroups.maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(CustomerGroups.binDirectory + "EEset.bin", FileMode.Create);
					BinaryWriter binaryWriter = new BinaryWriter(((Stream)fileStream));
					// Raising this version means adding matching ">= n" reads in LoadSettings. The
					// header must stay 9 or 10 characters long to be parsed there.
					binaryWriter.Write("Settings20");
					// Numbers are written with ToString and read back with Convert using the
					// current culture. A culture change between save and load can therefore change
					// how decimal values such as floatPixelPerCm parse.
					binaryWriter.Write(documentSize.Length.ToString());
					binaryWriter.Write(floatPixelPerCm.ToString());
					int num9;
					for (num9 = 0; num9 < CustomerGroups.documentSize.Length; num9++)
					{
						binaryWriter.Write(CustomerGroups.documentSize[num9].X.ToString());
						binaryWriter.Write(CustomerGroups.documentSize[num9].Y.ToString());
						binaryWriter.Write(CustomerGroups.documentSize[num9].Name);
					}
					binaryWriter.Write(CustomerGroups.boolMessageValidate.ToString());
					binaryWriter.Write(CustomerGroups.boolMessageDelete.ToString());
					binaryWriter.Write(CustomerGroups.boolMessageHelp.ToString());
					binaryWriter.Write(CustomerGroups.searchMaxResults.ToString());
					binaryWriter.Write(CustomerGroups.saveFileAuto.ToString());
					binaryWriter.Write(CustomerGroups.saveFileResolution.ToString());
					binaryWriter.Write(CustomerGroups.saveFileBit.ToString());
					binaryWriter.Write(CustomerGroups.saveFileFormat);
					binaryWriter.Write(CustomerGroups.saveFileTransparent.ToString());
					binaryWriter.Write(CustomerGroups.saveFileNameBill);
					binaryWriter.Write(CustomerGroups.saveFileNameBillRemind);
					binaryWriter.Write(CustomerGroups.saveFileNameCreditBill);
					binaryWriter.Write(CustomerGroups.saveFilePathBill);
					binaryWriter.Write(CustomerGroups.saveFilePathBillRemind);
					binaryWriter.Write(CustomerGroups.saveFilePathCreditBill);
					binaryWriter.Write(CustomerGroups.saveFileNameDocumentCustomer);
					binaryWriter.Write(CustomerGroups.saveFileNameDocumentAgreement);
					binaryWriter.Write(CustomerGroups.saveFileNameDocumentCancel);
					binaryWriter.Write(CustomerGroups.saveFilePathDocumentCustomer);
					binaryWriter.Write(CustomerGroups.saveFilePathDocumentAgreement);
					binaryWriter.Write(CustomerGroups.saveFilePathDocumentCancel);
					binaryWriter.Write(CustomerGroups.saveFileBillPrintDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileBillRemindPrintDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileCreditBillPrintDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileDocumentCustomerPrintDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileDocumentAgreementPrintDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileDocumentCancelPrintDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileBillDocumentDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileBillRemindDocumentDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileCreditBillDocumentDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileDocumentCustomerDocumentDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileDocumentAgreementDocumentDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileDocumentCancelDocumentDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileNameOffer);
					binaryWriter.Write(CustomerGroups.saveFilePathOffer);
					binaryWriter.Write(CustomerGroups.saveFileOfferPrintDate.ToString());
					binaryWriter.Write(CustomerGroups.saveFileOfferDocumentDate.ToString());
					binaryWriter.Write(CustomerGroups.boolOptimizePerformance.ToString());
					binaryWriter.Write(CustomerGroups.boolAdvancedSearchAuto.ToString());
					binaryWriter.Write(CustomerGroups.boolAdvancedSearchOpen.ToString());
					binaryWriter.Write(CustomerGroups.boolUnmarkNewAuto.ToString());
					binaryWriter.Write(CustomerGroups.boolUnmarkNewDays.ToString());
					binaryWriter.Write(CustomerGroups.intUnmarkNewDays.ToString());
					binaryWriter.Write(CustomerGroups.boolIncludeAllSubstrings.ToString());
					binaryWriter.Write(CustomerGroups.maxDropDown.ToString());
					binaryWriter.Write(CustomerGroups.fillCustomerComboBoxes.ToString());
					binaryWriter.Write(CustomerGroups.customerSearchHistory.ToString());
					binaryWriter.Write(CustomerGroups.boolInsertDocumentAgreement.ToString());
					binaryWriter.Write(CustomerGroups.boolInsertDocumentAgreementAsk.ToString());
					binaryWriter.Write(CustomerGroups.boolInsertDocumentCancel.ToString());
					binaryWriter.Write(CustomerGroups.boolInsertDocumentCancelAsk.ToString());
					binaryWriter.Write(CustomerGroups.pdfTitle);
					binaryWriter.Write(CustomerGroups.pdfAuthor);
					binaryWriter.Write(CustomerGroups.pdfSubject);
					binaryWriter.Write(CustomerGroups.pdfKeywords);
					binaryWriter.Write(CustomerGroups.pdfSecurityBill.ToString());
					binaryWriter.Write(CustomerGroups.pdfSecurityBillRemind.ToString());
					binaryWriter.Write(CustomerGroups.pdfSecurityCreditBill.ToString());
					binaryWriter.Write(CustomerGroups.pdfSecurityDocumentAgreement.ToString());
					binaryWriter.Write(CustomerGroups.pdfSecurityDocumentCustomer.ToString());
					binaryWriter.Write(CustomerGroups.pdfSecurityDocumentCancel.ToString());
					binaryWriter.Write(CustomerGroups.pdfUserPassword);
					binaryWriter.Write(CustomerGroups.pdfOwnerPassword);
					binaryWriter.Write(CustomerGroups.pdfEncrypted40Bit.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitAccessibilityExtractContent.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitAnnotations.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitAssembleDocument.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitExtractContent.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitFormsFill.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitFullQualityPrint.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitModifyDocument.ToString());
					binaryWriter.Write(CustomerGroups.pdfPermitPrint.ToString());
					binaryWriter.Write(CustomerGroups.sqlOrderResults);
					binaryWriter.Write(CustomerGroups.emailSmptServer);
					binaryWriter.Write(CustomerGroups.emailPort);
					binaryWriter.Write(CustomerGroups.emailTimeOut.ToString());
					binaryWriter.Write(CustomerGroups.emailPickupDirectoryLocation);
					binaryWriter.Write(CustomerGroups.emailSpecifiedPickupDirectory.ToString());
					binaryWriter.Write(CustomerGroups.emailFileName);
					binaryWriter.Write(CustomerGroups.emailWait.ToString());
					binaryWriter.Write(CustomerGroups.emailMax.ToString());
					binaryWriter.Write(CustomerGroups.emailPreventSleepMode.ToString());
					// Credentials are written encrypted, the counterpart of DeCryptString in
					// LoadSettings.
					binaryWriter.Write(CustomerGroups.EnCryptString(CustomerGroups.emailUsername));
					binaryWriter.Write(CustomerGroups.EnCryptString(CustomerGroups.emailPassword));
					binaryWriter.Write(CustomerGroups.emailSsl.ToString());
					binaryWriter.Write(CustomerGroups.cultureName);
					binaryWriter.Write(CustomerGroups.encodingCodePage.ToString());
					binaryWriter.Write(CustomerGroups.intUpdateCurrentListMax.ToString());
					binaryWriter.Write(saveFileNameTextDocument);
					binaryWriter.Write(saveFilePathTextDocument);
					binaryWriter.Write(saveFileDateTextDocument.ToString());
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
					try
					{
						fileStream.Close();
					}
					catch (Exception ex1)
					{
					}
					// While retries continue, the title bar shows that settings are being saved.
					// The original caption is restored on both exit paths.
					this.Text = text + " (Sparar Inställningar...)";
					Thread.Sleep((int)CustomerGroups.timeBetweenSaveLoad);
				}
				++num;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception ex1)
			{
			}
			this.Text = text;
			return false;
		}
	}
}
