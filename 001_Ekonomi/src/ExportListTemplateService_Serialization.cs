/*
 * Saves the application's settings to binary files in binDirectory and loads them back on startup.
 * Each value is written as text with BinaryWriter.Write(string) and read back with
 * BinaryReader.ReadString plus a Convert call, so SaveSettings and LoadSettings must handle the
 * fields in exactly the same sequence. LoadSettings takes a version number from the header string.
 * It uses that number to skip fields newer than the file and to read sections that only older
 * files contain. Each method retries its file operation up to a configured number of attempts,
 * sleeping timeBetweenSaveLoad between tries, and reports success as a bool.
 * SaveSimplifiedSettings writes a smaller companion file holding only the header, the culture name
 * and the code page.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Ekonomi
{
    public partial class ExportListTemplateService : Form
    {
        /// <summary>
        /// Reads EEset.bin into the form's fields and returns true on success. It returns false
        /// when the file does not exist or when every attempt fails. Fields assigned before an
        /// exception keep their new values, because nothing is rolled back.
        /// </summary>
        private bool LoadSettings()
		{
			localIpAddress = GetInformationIpAddress();

			BinaryReader reader;
			short i;
			int j, k;
			short n;
			int p;
			int q;
            int r;
            int u;
			int x;
			int y;
            int z;
            short aa;
            int ab;
            int ac;
            int ad;
            short ae;
            short af;
            short ag;
            short ah;
            int aq;
            int ar;
            int at;
            int au;
            int av;
            ExportListTemplateService.DocumentSize documentSize2;
            ExportListTemplateService.DocumentSize documentSize3;
            ExportListTemplateService.DocumentSize documentSize4;
            ExportListTemplateService.DocumentSize documentSize5;
            short ax;
			// The window title is captured here and put back on both exit paths below.
			string text = base.Text;
			ProcessStart();
			FileStream fileStream = null;
			
			int attempt = 0;
			
			// A missing file ends the loop at once. Any other exception, including a failed parse,
			// waits timeBetweenSaveLoad and rereads the file from the start, so a malformed value
			// fails every attempt unless the file changes in between.
			while (attempt < maxLoadAttempts)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Open, FileAccess.Read);
					reader = new BinaryReader(fileStream);
				    
				    // Fix Compatibility for Settings Problems during different versions
				    string strSettingsHeaderVersion = reader.ReadString();
				    // SaveSettings writes "Settings20", and the header's characters from index 8
				    // onward hold the version. A nine-character header yields its last digit and
				    // the ten-character "Settings20" yields 20. Any other length leaves i at 0,
				    // which reads every i <= 14 section and skips every i >= n field; a
				    // three-digit version would therefore be read as 0.
				    i = 0;
				    if (strSettingsHeaderVersion.Length == 9)
				    {
				        i = Convert.ToInt16(strSettingsHeaderVersion.Substring(8, 1));
				    }
				    else if (strSettingsHeaderVersion.Length == 10)
				    {
				        i = Convert.ToInt16(strSettingsHeaderVersion.Substring(8, 2));
				    }
				    
				    // Sections guarded by i <= 14 exist only in files up to version 14, and
				    // SaveSettings no longer writes them. A version-20 file therefore goes
				    // straight from the header to the document sizes. This first section always
				    // holds five price group names.
				    if (i <= 14)
				    {
				        try
				        {
				            priceGroup = null;
				        }
				        catch (Exception e) { }
				        
				        priceGroup = new PriceGroup[5];

				        for (j = 0; j < priceGroup.Length; j += 1)
						{
                            priceGroup[j] = new PriceGroup();
							priceGroup[j].Name = reader.ReadString();
						}
				    }
                    
                    // The size count and the pixel-per-cm value come first, as in SaveSettings.
                    // Decimals may have been written with a comma in some cultures, so commas
                    // become points before parsing with the invariant culture: "37,8" is read as
                    // 37.8.
                    n = Convert.ToInt16(reader.ReadString());
					floatPixelPerCm = Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
					
					try
					{
						documentSize = null;
					}
					catch (Exception e) { }
					
					// A count of 0 gives an empty array and the loops below read nothing. A
					// negative count makes the allocation throw, which falls into the retry path.
					documentSize = new DocumentSize[(int) n];
					
					for (q = 0; q < documentSize.Length; q += 1)
					{
						documentSize[q] = new DocumentSize();
					}
					
					// Each size record is read as X, Y and then name, the order SaveSettings
					// writes them.
					for (r = 0; r < n; r += 1)
					{
						documentSize[r].X = (double) Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[r].Y = (double) Convert.ToSingle(reader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[r].Name = reader.ReadString();
						
						// Each dimension is compared with the range 1 to 99 on the local taken
						// from the element: 120 is set to 99, 0.5 is set to 1, and 21 is left
						// alone.
						documentSize5 = documentSize[r];
						
						if (documentSize5.X > 99)
						{
							documentSize5.X = 99;
						}
						
						documentSize4 = documentSize[r];
						
						if (documentSize4.X < 1)
						{
							documentSize4.X = 1;
						}
						
						documentSize3 = documentSize[r];
						
						if (documentSize3.Y > 99)
						{
							documentSize3.Y = 99;
						}
						
						documentSize2 = documentSize[r];
						
						if (documentSize2.Y < 1)
						{
							documentSize2.Y = 1;
						}
					}
				    
				    // Payment terms, units, VAT rates, countries and titles appear only in files
				    // up to version 14. Each is stored as a count followed by that many records.
				    if (i <= 14)
					{
						ax = Convert.ToInt16(reader.ReadString());
						
						try
						{
							term = null;
						}
						catch (Exception e) { }
						
						term = new Terms[(int) ax];
						
						for (y = 0; y < term.Length; y += 1)
						{
							term[y] = new Terms();
						}
						
						for (z = 0; z < ax; z += 1)
						{
							term[z].Name = reader.ReadString();
							term[z].Days = Convert.ToInt16(reader.ReadString());
						}
						
						if (i <= 14)
						{
							ah = Convert.ToInt16(reader.ReadString());

							try
							{
								unit = null;
							}
							catch (Exception e) { }
							
							unit = new Units[(int) ah];
							
							for (au = 0; au < unit.Length; au += 1)
							{
								unit[au] = new Units();
							}
							
							for (av = 0; av < ah; av += 1)
							{
								unit[av].Name = reader.ReadString();
								unit[av].Abbreviation = reader.ReadString();
							}
						}
					}
				    
				    // Currencies were stored only up to version 13. Within that range RoundUp and
				    // RoundDown appear from version 10 and Default from version 11, so each record
				    // in a version-12 file carries all three, while a version-9 file carries none.
				    if (i <= 13)
					{
						af = Convert.ToInt16(reader.ReadString());

						try
						{
							currency = null;
						}
						catch (Exception e) { }
						
						currency = new Currencies[(int) af];
						for (ab = 0; ab < currency.Length; ab += 1)
						{
							currency[ab] = new Currencies();
						}
						
						for (k = 0; k < af; k += 1)
						{
							currency[k].International = reader.ReadString();
							currency[k].Name = reader.ReadString();
							currency[k].Abbreviation = reader.ReadString();
							currency[k].Suffix = Convert.ToBoolean(reader.ReadString());
							currency[k].Decimals = Convert.ToInt16(reader.ReadString());
							// Round, Ignore and Redebit are parsed with the current culture,
							// unlike the size values, which are normalised to the invariant
							// culture above.
							currency[k].Round = Convert.ToDouble(reader.ReadString());
							currency[k].Divider = Convert.ToBoolean(reader.ReadString());
							currency[k].StringDivider = reader.ReadString();
							currency[k].UseInternational = Convert.ToBoolean(reader.ReadString());
							currency[k].UseAbbreviation = Convert.ToBoolean(reader.ReadString());
							currency[k].Ignore = Convert.ToDouble(reader.ReadString());
							currency[k].Redebit = Convert.ToDouble(reader.ReadString());
							
							if (i >= 10)
							{
								currency[k].RoundUp = Convert.ToBoolean(reader.ReadString());
								currency[k].RoundDown = Convert.ToBoolean(reader.ReadString());
							}
							
							if (i >= 11)
							{
								currency[k].Default = Convert.ToBoolean(reader.ReadString());
							}
						}
					}
				    
				    if (i <= 14)
					{
						ae = Convert.ToInt16(reader.ReadString());
						
						try
						{
							vat = null;
						}
						catch (Exception e) { }

						vat = new Vats[(int) ae];
						for (ag = 0; ag < vat.Length; ag += 1)
						{
							vat[ag] = new Vats();
						}

						
						for (x = 0; x < ae; x += 1)
						{
							vat[x].Name = reader.ReadString();
							vat[x].Percentage = Convert.ToSingle(reader.ReadString());
						}
						
						if (i <= 14)
						{
							// The country count is read into ag, the variable that served as the
							// VAT loop index above; that loop has already finished at this point.
							ag = Convert.ToInt16(reader.ReadString());

							try
							{
								country = null;
							}
							catch (Exception e) { }
							
							country = new Countries[(int) ag];
							
							for (ac = 0; ac < country.Length; ac += 1)
							{
								country[ac] = new Countries();
							}
							
							for (at = 0; at < ag; at += 1)
							{
								country[at].Name = reader.ReadString();
								country[at].Currency = reader.ReadString();
							}
							
							if (i <= 14)
							{
								ad = Convert.ToInt16(reader.ReadString());
					
							    try
							    {
							        title = null;
							    }
							    catch (Exception e) { }
							    
							    title = new Titles[ad];
							    for (aq = 0; aq < title.Length; aq += 1)
							    {
							        title[aq] = new Titles();
							    }
							    
							    for (ar = 0; ar < ad; ar += 1)
							    {
							        title[ar].Name = reader.ReadString();
							    }
							}
						}
					}
				    
				    // These four values are present in every version and sit between the size list
				    // and the old numbering block.
				    boolMessageValidate = Convert.ToBoolean(reader.ReadString());
					boolMessageDelete = Convert.ToBoolean(reader.ReadString());
					boolMessageHelp = Convert.ToBoolean(reader.ReadString());
					
					searchMaxResults = Convert.ToInt16(reader.ReadString());

					// Numbering ranges, OCR options, reminder settings and standard discounts are
					// read only from files up to version 14, and SaveSettings does not write them.
					// After loading a version-20 file, these fields keep whatever values they
					// already held in memory.
					if (i <= 14)
					{

						minimumOrderNumber = Convert.ToInt32(reader.ReadString());
						separateOrderNumber = Convert.ToBoolean(reader.ReadString());
						increamentOrderNumber = Convert.ToInt32(reader.ReadString());

						minimumTicketNumber = Convert.ToInt32(reader.ReadString());
						increamentTicketNumber = Convert.ToInt32(reader.ReadString());

						minimumAgreementNumber = Convert.ToInt32(reader.ReadString());
						increamentAgreementNumber = Convert.ToInt32(reader.ReadString());

						minimumCustomerNumber = Convert.ToInt32(reader.ReadString());
						increamentCustomerNumber = Convert.ToInt32(reader.ReadString());
						generateCustomerNumber = Convert.ToBoolean(reader.ReadString());

						minimumBillNumber = Convert.ToInt32(reader.ReadString());
						increamentBillNumber = Convert.ToInt32(reader.ReadString());

						minimumCreditBillNumber = Convert.ToInt32(reader.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(reader.ReadString());

						minimumFeeNumber = Convert.ToInt32(reader.ReadString());
						increamentFeeNumber = Convert.ToInt32(reader.ReadString());

						ocrUse = Convert.ToBoolean(reader.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(reader.ReadString());
						ocrBillNumber = Convert.ToBoolean(reader.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(reader.ReadString());
						ocrCustomerNumberOrder = Convert.ToInt16(reader.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(reader.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(reader.ReadString());

						maximumOcrNumber = Convert.ToInt16(reader.ReadString());
						minimumOcrNumber = Convert.ToInt16(reader.ReadString());
						fillOcrNumber = reader.ReadString();

						maxBillRemind = Convert.ToInt16(reader.ReadString());
						feeBillRemind = Convert.ToInt16(reader.ReadString());
						maxOneBillRemind = Convert.ToBoolean(reader.ReadString());

						boolRebillRees = Convert.ToBoolean(reader.ReadString());
						boolUpdateFeeDescription = Convert.ToBoolean(reader.ReadString());
						strUpdateFeeDescription = reader.ReadString();

						n = Convert.ToInt16(reader.ReadString());

						try
						{
							standardDiscount = null;
						}
						catch (Exception e) { }

						standardDiscount = new StandardDiscounts[(int) n];

						for (p = 0; p < standardDiscount.Length; p += 1)
						{
							standardDiscount[p] = new StandardDiscounts();
						}

						for (u = 0; u < n; u += 1)
						{
							standardDiscount[u].Percent = Convert.ToSingle(reader.ReadString());
						}
					}

					// From here on, fields are read in the order SaveSettings writes them. Each i
					// >= n guard skips fields that were added at version n, so an older file is
					// read without them and those fields keep their current values.
					saveFileAuto = Convert.ToBoolean(reader.ReadString());
					saveFileResolution = Convert.ToInt16(reader.ReadString());
					saveFileBit = Convert.ToInt16(reader.ReadString());
					saveFileFormat = reader.ReadString();
					saveFileTransparent = Convert.ToBoolean(reader.ReadString());

					saveFileNameBill = reader.ReadString();
					saveFileNameBillRemind = reader.ReadString();
					saveFileNameCreditBill = reader.ReadString();

					saveFilePathBill = reader.ReadString();
					saveFilePathBillRemind = reader.ReadString();
					saveFilePathCreditBill = reader.ReadString();

					// Version 2 added the customer, agreement and cancel document names and paths.
					if (i >= 2)
					{
						saveFileNameDocumentCustomer = reader.ReadString();
						saveFileNameDocumentAgreement = reader.ReadString();
						saveFileNameDocumentCancel = reader.ReadString();

						saveFilePathDocumentCustomer = reader.ReadString();
						saveFilePathDocumentAgreement = reader.ReadString();
						saveFilePathDocumentCancel = reader.ReadString();
					}

					if (i >= 3)
					{
						saveFileBillPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileBillRemindPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileCreditBillPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileDocumentCustomerPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileDocumentAgreementPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileDocumentCancelPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileBillDocumentDate = Convert.ToBoolean(reader.ReadString());
						saveFileBillRemindDocumentDate = Convert.ToBoolean(reader.ReadString());
						saveFileCreditBillDocumentDate = Convert.ToBoolean(reader.ReadString());
						saveFileDocumentCustomerDocumentDate = Convert.ToBoolean(reader.ReadString());
						saveFileDocumentAgreementDocumentDate = Convert.ToBoolean(reader.ReadString());
						saveFileDocumentCancelDocumentDate = Convert.ToBoolean(reader.ReadString());
					}
					
					// Offer file settings start at version 13 and follow the version-3 date flags
					// in the file.
					if (i >= 13)
					{
						saveFileNameOffer = reader.ReadString();
						saveFilePathOffer = reader.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(reader.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(reader.ReadString());
					}
				    
				    boolOptimizePerformance = Convert.ToBoolean(reader.ReadString());

					boolAdvancedSearchAuto = Convert.ToBoolean(reader.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(reader.ReadString());
					boolUnmarkNewAuto = Convert.ToBoolean(reader.ReadString());
					boolUnmarkNewDays = Convert.ToBoolean(reader.ReadString());
					intUnmarkNewDays = Convert.ToInt16(reader.ReadString());

					// Only boolIncludeAllSubstrings in this group depends on the version; its
					// neighbours are present in every file.
					if (i >= 4)
					{
						boolIncludeAllSubstrings = Convert.ToBoolean(reader.ReadString());
					}

					maxDropDown = Convert.ToInt16(reader.ReadString());
					fillCustomerComboBoxes = Convert.ToBoolean(reader.ReadString());
					customerSearchHistory = Convert.ToInt16(reader.ReadString());

					if (i >= 3)
					{
						boolInsertDocumentAgreement = Convert.ToBoolean(reader.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(reader.ReadString());

						boolInsertDocumentCancel = Convert.ToBoolean(reader.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(reader.ReadString());
					}

					if (i >= 4)
					{
						pdfTitle = reader.ReadString();
						pdfAuthor = reader.ReadString();
						pdfSubject = reader.ReadString();
						pdfKeywords = reader.ReadString();

						pdfSecurityBill = Convert.ToBoolean(reader.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(reader.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(reader.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(reader.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(reader.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(reader.ReadString());

						pdfUserPassword = reader.ReadString();
						pdfOwnerPassword = reader.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(reader.ReadString());
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(reader.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(reader.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(reader.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(reader.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(reader.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(reader.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(reader.ReadString());
						pdfPermitPrint = Convert.ToBoolean(reader.ReadString());
					}

					// Version 6 added the result sort order.
					if (i >= 6)
					{
						string tempOrder = reader.ReadString();

						sqlOrderResults = tempOrder;

						// Only the exact strings "ASC", "DESC" and the empty string are kept. The
						// comparison is case-sensitive, so "asc" or "Desc" is reset to the empty
						// string.
						if (sqlOrderResults != "ASC" && sqlOrderResults != "DESC" && sqlOrderResults != "")
						{
							sqlOrderResults = "";
						}
					}

					if (i >= 7)
					{
						emailSmptServer = reader.ReadString();
						emailPort = reader.ReadString();

						emailTimeOut = Convert.ToInt16(reader.ReadString());
						emailPickupDirectoryLocation = reader.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(reader.ReadString());
						emailFileName = reader.ReadString();
					}

					if (i >= 9)
					{
						emailWait = Convert.ToInt16(reader.ReadString());
						emailMax = Convert.ToInt16(reader.ReadString());
					}
					
					// The guards are in ascending order here only up to 17. The culture block at
					// version 8 and the list maximum at version 12 come after the version-17
					// credentials, because that is their position in the file.
					if (i >= 16)
                    {
						emailPreventSleepMode = Convert.ToBoolean(reader.ReadString());
					}

					if (i >= 17)
					{
						// SaveSettings stores the credentials through EnCryptString and they are
						// decoded here with DeCryptString, so the two calls must stay a matching
						// pair.
						emailUsername = DeCryptString(reader.ReadString());
						emailPassword = DeCryptString(reader.ReadString());
						emailSsl = Convert.ToBoolean(reader.ReadString());
					}

					if (i >= 8)
					{
						cultureName = reader.ReadString();
						encodingCodePage = Convert.ToInt32(reader.ReadString());
					}

					if (i >= 12)
					{
						intUpdateCurrentListMax = Convert.ToInt32(reader.ReadString());
					}

					if (i >= 18)
					{
						saveFileNameTextDocument = reader.ReadString();
						saveFilePathTextDocument = reader.ReadString();
						saveFileDateTextDocument = Convert.ToBoolean(reader.ReadString());
					}

					if (i >= 19)
					{
						customerSuggestCity = Convert.ToBoolean(reader.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(reader.ReadString());
						customerAddCities = Convert.ToBoolean(reader.ReadString());
					}
					else
					{
						// Files older than version 19 lack the city options, so fixed defaults are
						// assigned instead of keeping the values in memory. The country option
						// below is handled the same way for files before version 20.
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					if (i >= 20)
					{
						customerSuggestCountry = Convert.ToBoolean(reader.ReadString());
					}
					else
					{
						customerSuggestCountry = true;
					}
                    
					// The three email limits are checked even when the file was too old to contain
					// them, so values already in memory are validated too. Anything outside 1 to
					// 9999 becomes 1; for example, a timeout of 0 or 12000 is stored as 1.
					ab = emailTimeOut;

					if (ab < 1 || ab > 9999)
					{
						emailTimeOut = 1;
					}

					aa = emailWait;

					if (aa < 1 || aa > 9999)
					{
						emailWait = 1;
					}

					z = emailMax;

					if (z < 1 || z > 9999)
					{
						emailMax = 1;
					}

					// The stream is closed before returning true, so the file is not held open
					// after a successful load.
					fileStream.Close();
					base.Text = text;
					
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						// fileStream is still null if the constructor threw on the first attempt,
						// so Close sits in its own try.
						fileStream.Close();
					}
					catch (Exception e) { }
					
					// A missing file is not retried: the method returns false at once, still
					// passing through the finally block.
					if (ex is FileNotFoundException)
					{
						return false;
					}
					else
					{
						Thread.Sleep((int) timeBetweenSaveLoad);
					}
				}
				finally
				{
					// Runs on every pass through the try, including both return paths.
					ProcessStop();
				}
				
				attempt += 1;
			}
            
            base.Text = text;
			
			return false;
		}

		/// <summary>
		/// Writes EEset_Simple.bin with the same header, the culture name and the code page as
		/// text, in that order. Returns true once written, or false after maxSaveAttempts failures.
		/// FileMode.Create replaces any existing file.
		/// </summary>
		private bool SaveSimplifiedSettings()
		{
			BinaryWriter writer;
			
			FileStream fileStream = null;
			
			int attempt = 0;
			
			while (attempt < maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "EEset_Simple.bin", FileMode.Create);
					writer = new BinaryWriter(fileStream);
					
					writer.Write("Settings20");
					writer.Write(cultureName);
					// The code page is written as a decimal string, the same form LoadSettings
					// parses with Convert.ToInt32 for this value in EEset.bin.
					int temp = encodingCodePage; writer.Write(temp.ToString());

					fileStream.Close();
					
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception ex2) { }
					
					// Every failure, including a missing file or directory, is retried after the
					// delay; unlike LoadSettings, there is no early exit.
					Thread.Sleep((int) timeBetweenSaveLoad);
				}
				
				attempt += 1;
			}
			
			// The stream is closed once more after the last failed attempt. It may still be null,
			// and the surrounding try absorbs that.
			try
			{
				fileStream.Close();
			}
			catch (Exception ex) { }
			
			return false;
		}

		
		/// <summary>
		/// Writes every current setting to EEset.bin under the "Settings20" header, replacing the
		/// file. Only the fields LoadSettings reads for version 20 are written, in the same order.
		/// A new setting has to be appended both here and in LoadSettings, behind a new i &gt;=
		/// guard with a higher two-digit header version.
		/// </summary>
		private bool SaveSettings()
		{
			BinaryWriter writer;
			int i;
			FileStream fileStream;
			int j;
			string text = base.Text;
			fileStream = null;
			j = 0;
			while (j < maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(binDirectory + "EEset.bin", FileMode.Create);
					writer = new BinaryWriter(fileStream);
					writer.Write("Settings20");

					// Counts and numbers are written via ToString in the current culture.
					// LoadSettings turns commas back into points only for floatPixelPerCm and the
					// sizes.
					writer.Write(documentSize.Length.ToString());
					writer.Write(floatPixelPerCm.ToString());

					for (i = 0; i < documentSize.Length; i += 1)
					{
						writer.Write(documentSize[i].X.ToString());
						writer.Write(documentSize[i].Y.ToString());
						writer.Write(documentSize[i].Name);
					}
                    
					writer.Write(boolMessageValidate.ToString());
					writer.Write(boolMessageDelete.ToString());
					writer.Write(boolMessageHelp.ToString());
					writer.Write(searchMaxResults.ToString());

					writer.Write(saveFileAuto.ToString());
					writer.Write(saveFileResolution.ToString());
					writer.Write(saveFileBit.ToString());
					writer.Write(saveFileFormat);
					writer.Write(saveFileTransparent.ToString());

					writer.Write(saveFileNameBill);
					writer.Write(saveFileNameBillRemind);
					writer.Write(saveFileNameCreditBill);

					writer.Write(saveFilePathBill);
					writer.Write(saveFilePathBillRemind);
					writer.Write(saveFilePathCreditBill);

					writer.Write(saveFileNameDocumentCustomer);
					writer.Write(saveFileNameDocumentAgreement);
					writer.Write(saveFileNameDocumentCancel);

					writer.Write(saveFilePathDocumentCustomer);
					writer.Write(saveFilePathDocumentAgreement);
					writer.Write(saveFilePathDocumentCancel);
                    
					writer.Write(saveFileBillPrintDate.ToString());
					writer.Write(saveFileBillRemindPrintDate.ToString());
					writer.Write(saveFileCreditBillPrintDate.ToString());
					writer.Write(saveFileDocumentCustomerPrintDate.ToString());
					writer.Write(saveFileDocumentAgreementPrintDate.ToString());
					writer.Write(saveFileDocumentCancelPrintDate.ToString());
					writer.Write(saveFileBillDocumentDate.ToString());
					writer.Write(saveFileBillRemindDocumentDate.ToString());
					writer.Write(saveFileCreditBillDocumentDate.ToString());
					writer.Write(saveFileDocumentCustomerDocumentDate.ToString());
					writer.Write(saveFileDocumentAgreementDocumentDate.ToString());
					writer.Write(saveFileDocumentCancelDocumentDate.ToString());
					// Offer name and path follow the document date flags, matching where
					// LoadSettings reads its version-13 block.
					writer.Write(saveFileNameOffer);
					writer.Write(saveFilePathOffer);

					writer.Write(saveFileOfferPrintDate.ToString());
					writer.Write(saveFileOfferDocumentDate.ToString());
					writer.Write(boolOptimizePerformance.ToString());
					writer.Write(boolAdvancedSearchAuto.ToString());
					writer.Write(boolAdvancedSearchOpen.ToString());
					writer.Write(boolUnmarkNewAuto.ToString());
					writer.Write(boolUnmarkNewDays.ToString());
					writer.Write(intUnmarkNewDays.ToString());

					writer.Write(boolIncludeAllSubstrings.ToString());

					writer.Write(maxDropDown.ToString());
					writer.Write(fillCustomerComboBoxes.ToString());
					writer.Write(customerSearchHistory.ToString());

					writer.Write(boolInsertDocumentAgreement.ToString());
					writer.Write(boolInsertDocumentAgreementAsk.ToString());
					writer.Write(boolInsertDocumentCancel.ToString());
					writer.Write(boolInsertDocumentCancelAsk.ToString());

					writer.Write(pdfTitle);
					writer.Write(pdfAuthor);
					writer.Write(pdfSubject);
					writer.Write(pdfKeywords);
					writer.Write(pdfSecurityBill.ToString());
					writer.Write(pdfSecurityBillRemind.ToString());
					writer.Write(pdfSecurityCreditBill.ToString());
					writer.Write(pdfSecurityDocumentAgreement.ToString());
					writer.Write(pdfSecurityDocumentCustomer.ToString());
					writer.Write(pdfSecurityDocumentCancel.ToString());
					writer.Write(pdfUserPassword);
					writer.Write(pdfOwnerPassword);
					writer.Write(pdfEncrypted40Bit.ToString());
					writer.Write(pdfPermitAccessibilityExtractContent.ToString());
					writer.Write(pdfPermitAnnotations.ToString());
					writer.Write(pdfPermitAssembleDocument.ToString());
					writer.Write(pdfPermitExtractContent.ToString());
					writer.Write(pdfPermitFormsFill.ToString());
					writer.Write(pdfPermitFullQualityPrint.ToString());
					writer.Write(pdfPermitModifyDocument.ToString());
					writer.Write(pdfPermitPrint.ToString());

					// sqlOrderResults is written as it stands; on the way back in, LoadSettings
					// resets anything other than ASC, DESC or empty.
					writer.Write(sqlOrderResults);

					writer.Write(emailSmptServer);
					writer.Write(emailPort);
					writer.Write(emailTimeOut.ToString());
					writer.Write(emailPickupDirectoryLocation);
					writer.Write(emailSpecifiedPickupDirectory.ToString());
					writer.Write(emailFileName);
					writer.Write(emailWait.ToString());
					writer.Write(emailMax.ToString());
					writer.Write(emailPreventSleepMode.ToString());

					// Username and password pass through EnCryptString before writing, and
					// LoadSettings applies DeCryptString to the same two slots.
					writer.Write(EnCryptString(emailUsername));
					writer.Write(EnCryptString(emailPassword));
					writer.Write(emailSsl.ToString());

					// Culture name and code page sit after the email block, which is why
					// LoadSettings reads its version-8 block after the version-17 one.
					writer.Write(cultureName);
					int temp = encodingCodePage; writer.Write(temp.ToString());
					
					int temp2 = intUpdateCurrentListMax; writer.Write(temp2.ToString());

					writer.Write(saveFileNameTextDocument);
					writer.Write(saveFilePathTextDocument);
					writer.Write(saveFileDateTextDocument.ToString());

					writer.Write(customerSuggestCity.ToString());
					writer.Write(customerAddCitiesCapital.ToString());
					writer.Write(customerAddCities.ToString());
					writer.Write(customerSuggestCountry.ToString());

					// The stream is closed only after the last field. An exception partway through
					// leaves a partial file until a later attempt recreates it with
					// FileMode.Create.
					fileStream.Close();
					base.Text = text;
					return true;
				}
				catch (Exception ex)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception ex2) { }
					
					// While retrying, the window title gets a status suffix. It is replaced by the
					// captured title on success or after the last attempt.
					base.Text = text + " (Sparar Inställningar...)";
					Thread.Sleep((int) timeBetweenSaveLoad);
				}
				j += 1;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception ex) { }
			base.Text = text;
			return false;
		}
    }
}
