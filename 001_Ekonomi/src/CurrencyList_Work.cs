/*
 * Loads and saves the form's settings in binary files under binDirectory, storing every value as a
 * length-prefixed string, with numbers and booleans written as text. LoadSettings reads EEset.bin
 * and uses the version tag at its start to decide which sections follow. SaveSettings always
 * writes the tag "Settings20" and writes only the fields a version-20 reader consumes, in the same
 * order, so a field added to one method must go at the matching position in the other. Both
 * methods, and SaveSimplifiedSettings, which writes only culture and code page to
 * EEset_Simple.bin, retry failed attempts after a pause of timeBetweenSaveLoad. All values live in
 * shared fields of the partial CurrencyList form.
 */
using System;
using System.Data.SqlClient;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Net.Sockets;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Threading;
using System.Windows.Forms;
using System.Management;
using System.Management.Instrumentation;

using System.Runtime.InteropServices;

namespace Ekonomi
{
	public partial class CurrencyList : System.Windows.Forms.Form
	{
		#region Settings

		/// <summary>
		/// Fills the form's settings fields from EEset.bin and returns true after a complete read.
		/// Returns false at once if the file does not exist, or after maxLoadAttempts failed
		/// attempts otherwise. The local IP address is fetched and ProcessStart is called before
		/// any file access. The form title is captured first and restored on both the true and the
		/// final false return.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool LoadSettings()
		{
			// ## Samtliga

			// Hämta lokal IP-adress
			localIpAddress = GetInformationIpAddress();

			// Spara titeln på formen
			string formTitle = this.Text;

			// Starta timer
			ProcessStart();

			// Skapa ett filhandtag
			FileStream fileHandle = null;

			// Each attempt reopens the file and reads from its start. Any exception other than
			// FileNotFoundException leads to a pause and another attempt, including a
			// FormatException from a malformed value or an EndOfStreamException from a short file.
			// Fields assigned before the failing read keep the values they were just given.
			for (int iTries = 0; iTries < maxLoadAttempts; iTries++)
			{
				try
				{
					// *** Kopplar upp ***

					// Skapa stream mot EE\bin\EEset.bin
					fileHandle = new FileStream(binDirectory + @"EEset.bin", FileMode.Open, FileAccess.Read);

					// Skapa en binär läsare
					BinaryReader binaryReader = new BinaryReader(fileHandle);

					// ## 1

					// Läs aktuell version från fil
					string readVersion = binaryReader.ReadString();

					// Bestämm numret på versionen i filen
					short version = 0;
					// The tag is an 8-character prefix followed by one or two digits. The
					// 10-character "Settings20" yields 20, and a 9-character tag such as
					// "Settings9" yields 9. Any other length leaves version at 0, so the loader
					// expects every section guarded by version <= 14 and none of the newer ones.
					if ((readVersion.Length == 9))
						version = Convert.ToInt16(readVersion.Substring(8, 1));
					else if ((readVersion.Length == 10))
						version = Convert.ToInt16(readVersion.Substring(8, 2));

					// *** Priser ***
					if ((version <= 14))
					{
						// Standardvärden för priser
						try
						{
							priceGroup = null;
						}
						catch (Exception)
						{
						}
						// Files up to version 14 hold exactly five price-group names with no count
						// before them. Newer files have no such block, and priceGroup keeps its
						// current array.
						priceGroup = new PriceGroup[5];
						for (int i = 0; i < priceGroup.Length; i++)
						{
							priceGroup[i] = new PriceGroup();
							priceGroup[i].Name = binaryReader.ReadString();
						}
					}

					// ## Papper

					// Antal recnog i listan som ska laddas
					short count = Convert.ToInt16(binaryReader.ReadString());

					// Aktuellt antal pixlar per cm
					floatPixelPerCm = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);

					// Skapa minne av rätt storlek
					try
					{
						documentSize = null;
					}
					catch (Exception)
					{
					}
					// The paper list is read for every version. Its length is the count read just
					// before, and that count comes ahead of the pixels-per-cm value. A negative
					// count makes the array allocation throw, which sends the attempt into the
					// retry path.
					documentSize = new DocumentSize[count];

					// Skapa nya tomma recnog
					for (int i2 = 0; i2 < documentSize.Length; i2++)
						documentSize[i2] = new DocumentSize();

					// Loopa igenom och läs in recnogen
					for (int i = 0; i < count; i++)
					{
						// Läs in värdena
						documentSize[i].X = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						// Floats are written with the writer's current culture, so a value may be
						// stored as "2,5". Replacing the comma and then parsing with
						// InvariantCulture turns both "2,5" and "2.5" into 2.5.
						documentSize[i].Y = Convert.ToSingle(binaryReader.ReadString().Replace(',', '.'), System.Globalization.CultureInfo.InvariantCulture);
						documentSize[i].Name = binaryReader.ReadString();

						// Korrigera felaktiga värden
						if (documentSize[i].X > 99)
							documentSize[i].X = 99;

						// Sizes are clamped to 1..99 after reading: an X of 120 becomes 99 and an
						// X of 0.5 becomes 1. The clamped values are the ones SaveSettings later
						// writes back.
						if (documentSize[i].X < 1)
							documentSize[i].X = 1;

						if (documentSize[i].Y > 99)
							documentSize[i].Y = 99;

						if (documentSize[i].Y < 1)
							documentSize[i].Y = 1;
					}

					// *** Betalningsvillkor ***
					if ((version <= 14))
					{
						// Antal recnog i listan som ska laddas
						short count2 = Convert.ToInt16(binaryReader.ReadString());

						// Skapa minne av rätt storlek
						try
						{
							term = null;
						}
						catch (Exception)
						{
						}
						// Terms, units, VAT, countries and titles are present only in files of
						// version 14 or lower. Each inner version <= 14 test is nested in an outer
						// one with the same test, so it is always true when reached. Newer files
						// skip all of these blocks, and the arrays keep their previous contents.
						term = new Terms[count2];

						// Skapa nya tomma recnog
						for (int i2 = 0; i2 < term.Length; i2++)
							term[i2] = new Terms();

						// Loopa igenom och läs in recnogen
						for (int i2 = 0; i2 < count2; i2++)
						{
							// Läs in värdena
							term[i2].Name = binaryReader.ReadString();
							// Convert.ToInt16 throws OverflowException for values outside
							// -32768..32767, and that failure is retried like any other read
							// error.
							term[i2].Days = Convert.ToInt16(binaryReader.ReadString());
						}

						// *** Enheter ***
						if ((version <= 14))
						{
							// Antal recnog i listan som ska laddas
							short count3 = Convert.ToInt16(binaryReader.ReadString());

							// Skapa minne av rätt storlek
							try
							{
								unit = null;
							}
							catch (Exception)
							{
							}
							unit = new Units[count3];

							// Skapa nya tomma recnog
							for (int i2 = 0; i2 < unit.Length; i2++)
								unit[i2] = new Units();

							// Loopa igenom och läs in recnogen
							for (int i2 = 0; i2 < count3; i2++)
							{
								// Läs in värdena
								unit[i2].Name = binaryReader.ReadString();
								unit[i2].Abbreviation = binaryReader.ReadString();
							}
						}
					}

					// ## Valuta

					// *** Valuta ***
					if ((version <= 13))
					{
						// Antal recnog i listan som ska laddas
						short count4 = Convert.ToInt16(binaryReader.ReadString());

						// Skapa minne av rätt storlek
						try
						{
							currency = null;
						}
						catch (Exception)
						{
						}
						// Currencies are stored only in files of version 13 or lower. Every record
						// in one file has the same layout, which grows with the version: 12
						// strings before version 10, 14 strings in version 10, and 15 strings from
						// version 11.
						currency = new Currencies[count4];

						// Skapa nya tomma recnog
						for (int i2 = 0; i2 < currency.Length; i2++)
							currency[i2] = new Currencies();

						// Loopa igenom och läs in recnogen
						for (int i = 0; i < count4; i++)
						{
							// Läs in värdena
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
							if (version >= 10)
							{
								// From version 10, RoundUp and RoundDown follow Redebit. In a
								// version 9 file, the next record's International string comes
								// directly after Redebit.
								currency[i].RoundUp = Convert.ToBoolean(binaryReader.ReadString());
								currency[i].RoundDown = Convert.ToBoolean(binaryReader.ReadString());
							}
							if (version >= 11)
							{
								// From version 11, Default is appended after RoundDown.
								currency[i].Default = Convert.ToBoolean(binaryReader.ReadString());
							}
						}
					}

					// ## Moms mm

					// *** Moms ***
					if ((version <= 14))
					{
						// Antal recnog i listan som ska laddas
						short count5 = Convert.ToInt16(binaryReader.ReadString());

						// Skapa minne av rätt storlek
						try
						{
							vat = null;
						}
						catch (Exception)
						{
						}
						vat = new Vats[count5];

						// Skapa nya tomma recnog
						for (int i = 0; i < vat.Length; i++)
							vat[i] = new Vats();

						// Loopa igenom och läs in recnogen
						for (int i = 0; i < count5; i++)
						{
							// Läs in värdena
							vat[i].Name = binaryReader.ReadString();
							// Percentage uses the current culture, like the currency doubles.
							vat[i].Percentage = Convert.ToSingle(binaryReader.ReadString());
						}

						// ## Länder mm ##

						// *** Länder ***
						if ((version <= 14))
						{
							// Antal recnog i listan som ska laddas
							short count6 = Convert.ToInt16(binaryReader.ReadString());

							// Skapa minne av rätt storlek
							try
							{
								country = null;
							}
							catch (Exception)
							{
							}
							country = new Countries[count6];

							// Skapa nya tomma recnog
							for (int i = 0; i < country.Length; i++)
								country[i] = new Countries();

							// Loopa igenom och läs in recnogen
							for (int i = 0; i < count6; i++)
							{
								// Läs in värdena
								country[i].Name = binaryReader.ReadString();
								country[i].Currency = binaryReader.ReadString();
							}

							// ## Titlar mm ##

							// *** Titlar ***
							if ((version <= 14))
							{
								// Antal recnog i listan som ska laddas
								short count7 = Convert.ToInt16(binaryReader.ReadString());

								// Skapa minne av rätt storlek
								try
								{
									title = null;
								}
								catch (Exception)
								{
								}
								title = new Titles[count7];

								// Skapa nya tomma recnog
								for (int i = 0; i < title.Length; i++)
									title[i] = new Titles();

								// Loopa igenom och läs in recnogen
								for (int i = 0; i < count7; i++)
									title[i].Name = binaryReader.ReadString();
							}
						}
					}

					// ## Inställningar ##
					boolMessageValidate = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageDelete = Convert.ToBoolean(binaryReader.ReadString());
					boolMessageHelp = Convert.ToBoolean(binaryReader.ReadString());

					// **Filter**
					searchMaxResults = Convert.ToInt16(binaryReader.ReadString());

					// *** Ordning - Nummer ***
					if ((version <= 14))
					{
						// Number series, OCR, reminder, fee and default-discount settings are read
						// only for version 14 or lower, in this fixed order. SaveSettings does not
						// write them, so a version-20 file goes straight from searchMaxResults to
						// the save-file block.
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

						// Plusgiro
						minimumBillNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentBillNumber = Convert.ToInt32(binaryReader.ReadString());
						minimumCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentCreditBillNumber = Convert.ToInt32(binaryReader.ReadString());

						// Avgiftsfaktura
						minimumFeeNumber = Convert.ToInt32(binaryReader.ReadString());
						increamentFeeNumber = Convert.ToInt32(binaryReader.ReadString());

						// ## Ocr ##

						// Ocr - standard
						ocrUse = Convert.ToBoolean(binaryReader.ReadString());
						ocrCustomerNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrBillNumber = Convert.ToBoolean(binaryReader.ReadString());
						ocrOrganisationNumber = Convert.ToBoolean(binaryReader.ReadString());

						// Ocr - ordning
						ocrCustomerNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						ocrBillNumberOrder = Convert.ToInt16(binaryReader.ReadString());
						ocrOrganisationNumberOrder = Convert.ToInt16(binaryReader.ReadString());

						// Ocr - max
						maximumOcrNumber = Convert.ToInt16(binaryReader.ReadString());

						// Ocr - min
						minimumOcrNumber = Convert.ToInt16(binaryReader.ReadString());

						// Ocr - fyllsiffra
						fillOcrNumber = binaryReader.ReadString();

						// Påminnelsefakturan
						maxBillRemind = Convert.ToInt16(binaryReader.ReadString());
						feeBillRemind = Convert.ToInt16(binaryReader.ReadString());
						maxOneBillRemind = Convert.ToBoolean(binaryReader.ReadString());

						// Räntefaktura
						boolRebillRees = Convert.ToBoolean(binaryReader.ReadString());

						// Funktionen Uppdatera avgifter
						boolUpdateFeeDescription = Convert.ToBoolean(binaryReader.ReadString());
						strUpdateFeeDescription = binaryReader.ReadString();

						// Förvald rabattsats
						short count10 = Convert.ToInt16(binaryReader.ReadString());

						// Skapa minne av rätt storlek
						try
						{
							standardDiscount = null;
						}
						catch (Exception)
						{
						}
						// The discount array gets one entry per percentage. Its length is the
						// count read just before, and zero gives an empty array.
						standardDiscount = new StandardDiscounts[count10];
						for (int i = 0; i < standardDiscount.Length; i++)
							standardDiscount[i] = new StandardDiscounts();
						for (int i = 0; i < count10; i++)
							standardDiscount[i].Percent = Convert.ToSingle(binaryReader.ReadString());
					}

					// ## Spara PDF-fil / Utskrift ##
					saveFileAuto = Convert.ToBoolean(binaryReader.ReadString());
					saveFileResolution = Convert.ToInt16(binaryReader.ReadString());
					saveFileBit = Convert.ToInt16(binaryReader.ReadString());
					saveFileFormat = binaryReader.ReadString();
					saveFileTransparent = Convert.ToBoolean(binaryReader.ReadString());

					// Filnamn
					saveFileNameBill = binaryReader.ReadString();
					saveFileNameBillRemind = binaryReader.ReadString();
					saveFileNameCreditBill = binaryReader.ReadString();

					// Sökväg
					saveFilePathBill = binaryReader.ReadString();
					saveFilePathBillRemind = binaryReader.ReadString();
					saveFilePathCreditBill = binaryReader.ReadString();
					if (version >= 2)
					{
						// Filnamn
						saveFileNameDocumentCustomer = binaryReader.ReadString();
						saveFileNameDocumentAgreement = binaryReader.ReadString();
						saveFileNameDocumentCancel = binaryReader.ReadString();

						// Sökväg
						saveFilePathDocumentCustomer = binaryReader.ReadString();
						saveFilePathDocumentAgreement = binaryReader.ReadString();
						saveFilePathDocumentCancel = binaryReader.ReadString();
					}

					// Utskriftsdatum Dokumentet
					if (version >= 3)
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

					// ## TEXT DOKUMENT ##
					if (version >= 13)
					{
						saveFileNameOffer = binaryReader.ReadString();
						saveFilePathOffer = binaryReader.ReadString();
						saveFileOfferPrintDate = Convert.ToBoolean(binaryReader.ReadString());
						saveFileOfferDocumentDate = Convert.ToBoolean(binaryReader.ReadString());
					}

					// ## Prestanda ##
					boolOptimizePerformance = Convert.ToBoolean(binaryReader.ReadString());

					// ## Avancerad sökning ##
					boolAdvancedSearchAuto = Convert.ToBoolean(binaryReader.ReadString());
					boolAdvancedSearchOpen = Convert.ToBoolean(binaryReader.ReadString());

					// ## Nya kunder ##
					boolUnmarkNewAuto = Convert.ToBoolean(binaryReader.ReadString());

					// ## Nya kunder i bakgrunden ##
					boolUnmarkNewDays = Convert.ToBoolean(binaryReader.ReadString());
					intUnmarkNewDays = Convert.ToInt16(binaryReader.ReadString());

					// Sökningar sker i samtliga delsträngar i Kunder och Artiklar
					if (version >= 4)
						boolIncludeAllSubstrings = Convert.ToBoolean(binaryReader.ReadString());

					// Nedfall för autokomplett i textrutor
					maxDropDown = Convert.ToInt16(binaryReader.ReadString());

					// Fyll kundinformation i textrutor (autoifyllning)
					fillCustomerComboBoxes = Convert.ToBoolean(binaryReader.ReadString());

					// Historik som visas vid kundsökning
					customerSearchHistory = Convert.ToInt16(binaryReader.ReadString());

					// Lägg upp avtal
					if (version >= 3)
					{
						boolInsertDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentAgreementAsk = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());
						boolInsertDocumentCancelAsk = Convert.ToBoolean(binaryReader.ReadString());
					}

					// ## Sägerhet för PDF-dokument ##
					if (version >= 4)
					{
						// ## Dokumentinformation ##
						pdfTitle = binaryReader.ReadString();
						pdfAuthor = binaryReader.ReadString();
						pdfSubject = binaryReader.ReadString();
						pdfKeywords = binaryReader.ReadString();

						// ## Säkerhetsalternativ ##

						// **Dokument**
						pdfSecurityBill = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityBillRemind = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityCreditBill = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentAgreement = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentCustomer = Convert.ToBoolean(binaryReader.ReadString());
						pdfSecurityDocumentCancel = Convert.ToBoolean(binaryReader.ReadString());

						// **Lösenord**
						pdfUserPassword = binaryReader.ReadString();
						pdfOwnerPassword = binaryReader.ReadString();
						pdfEncrypted40Bit = Convert.ToBoolean(binaryReader.ReadString());

						// **Behörigheter**
						pdfPermitAccessibilityExtractContent = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitAnnotations = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitAssembleDocument = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitExtractContent = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitFormsFill = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitFullQualityPrint = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitModifyDocument = Convert.ToBoolean(binaryReader.ReadString());
						pdfPermitPrint = Convert.ToBoolean(binaryReader.ReadString());

						// ## Sortera resultat på sök ##
						if (version >= 6)
						{
							// Only "ASC", "DESC" and the empty string are kept. Any other text,
							// including lower-case "asc", becomes the empty string. This value is
							// read only when version is at least 6, inside the version >= 4 block.
							string readOrder = binaryReader.ReadString();
							sqlOrderResults = readOrder;
							switch (readOrder)
							{
								case ("ASC"):
									break;
								case ("DESC"):
									break;
								case (""):
									break;
								default:
									sqlOrderResults = "";
									break;
							}
						}
					}

					// ## E-mail ##
					if (version >= 7)
					{
						// E-mail settings arrive in stages. Server, port, timeout and
						// pickup-directory fields come from version 7, wait and max from 9, sleep
						// prevention from 16, and credentials with SSL from 17. For older files
						// these fields keep whatever values they already had.
						emailSmptServer = binaryReader.ReadString();
						emailPort = binaryReader.ReadString();

						// Timeout
						emailTimeOut = Convert.ToInt16(binaryReader.ReadString());

						// Inställningar för nätverksutskick
						emailPickupDirectoryLocation = binaryReader.ReadString();
						emailSpecifiedPickupDirectory = Convert.ToBoolean(binaryReader.ReadString());
						emailFileName = binaryReader.ReadString();
					}

					// ## E-mail ##
					if (version >= 9)
					{
						emailWait = Convert.ToInt16(binaryReader.ReadString());
						emailMax = Convert.ToInt16(binaryReader.ReadString());
					}

					// ## E-mail ##
					if (version >= 16)
						emailPreventSleepMode = Convert.ToBoolean(binaryReader.ReadString());

					// ## E-mail ##
					if (version >= 17)
					{
						// SaveSettings stores both credentials through EnCryptString, so the
						// DeCryptString calls here must stay paired with it.
						emailUsername = DeCryptString(binaryReader.ReadString());
						emailPassword = DeCryptString(binaryReader.ReadString());
						emailSsl = Convert.ToBoolean(binaryReader.ReadString());
					}

					// ## Datum mm ##
					if (version >= 8)
					{
						cultureName = binaryReader.ReadString();
						encodingCodePage = Convert.ToInt32(binaryReader.ReadString());
					}

					// ## Datum mm ##
					if (version >= 12)
						intUpdateCurrentListMax = Convert.ToInt32(binaryReader.ReadString());

					// ## Spara Textdokument / Utskrift ##
					if (version >= 18)
					{
						// Filnamn
						saveFileNameTextDocument = binaryReader.ReadString();

						// Sökväg
						saveFilePathTextDocument = binaryReader.ReadString();

						// Utskriftsdatum Dokumentet
						saveFileDateTextDocument = Convert.ToBoolean(binaryReader.ReadString());
					}

					// ## Autofyll postnummerort ##
					if (version >= 19)
					{
						customerSuggestCity = Convert.ToBoolean(binaryReader.ReadString());
						customerAddCitiesCapital = Convert.ToBoolean(binaryReader.ReadString());
						customerAddCities = Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						// Files before version 19 carry none of these three flags, so fixed values
						// are assigned instead: the first is true and the other two are false.
						customerSuggestCity = true;
						customerAddCitiesCapital = false;
						customerAddCities = false;
					}

					// ## Föreslå land när ort ändras ##
					if (version >= 20)
					{
						customerSuggestCountry = Convert.ToBoolean(binaryReader.ReadString());
					}
					else
					{
						// Files before version 20 carry no country flag, so it is set to true.
						customerSuggestCountry = true;
					}

					// ## Kontroller ##

					// **Email**
					if ((emailTimeOut < 1 || emailTimeOut > 9999))
						emailTimeOut = 1;

					// **Verifiering**
					if ((emailWait < 1 || emailWait > 9999))
						emailWait = 1;

					// **Verifiering**
					if ((emailMax < 1 || emailMax > 9999))
						emailMax = 1;

					// Stäng filen
					fileHandle.Close();

					// Återställ titeln på formen
					this.Text = formTitle;
					// The e-mail timeout, wait and max were just forced into 1..9999: a value of
					// 0, for example, left over from an older file, becomes 1.
					return true;
				}
				catch (Exception ex)
				{
					// Stäng filen, om den har öppnats
					try
					{
						// fileHandle is null if the constructor failed on the first attempt, or
						// else still refers to an earlier attempt's stream. The inner catch
						// swallows whatever Close throws, so the retry logic continues.
						fileHandle.Close();
					}
					catch (Exception)
					{
					}

					// A missing file is not retried. The method returns false immediately, and the
					// finally block still runs ProcessStop.
					if (ex is System.IO.FileNotFoundException)
						return false;

					// Other failures, such as an IOException while another process holds the file,
					// wait timeBetweenSaveLoad milliseconds before the next attempt.
					System.Threading.Thread.Sleep((int)(timeBetweenSaveLoad));
				}
				finally
				{
					// This block runs after every attempt, including one that returns. ProcessStop
					// is therefore called once per attempt, while ProcessStart was called only
					// once, before the loop.
					ProcessStop();
				}
			}

			// Återställ titeln på formen
			this.Text = formTitle;
			// Reached only after maxLoadAttempts failed attempts, none of them with
			// FileNotFoundException. If maxLoadAttempts is 0 or less, the file is never opened.
			return false;
		}

		/// <summary>
		/// Writes EEset_Simple.bin with the same version tag, followed only by cultureName and the
		/// code page as text. Returns true once the file is closed after writing, and false after
		/// maxSaveAttempts failures. Unlike SaveSettings, it leaves the form title untouched.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveSimplifiedSettings()
		{
			// Skapa ett filhandtag
			FileStream fileHandle = null;

			// FileMode.Create creates the file or truncates an existing one, so each attempt
			// rewrites it from empty instead of appending.
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// *** Kopplar upp ***

					// Skapa stream mot EE\bin\EEset_Simple.bin
					fileHandle = new FileStream(binDirectory + @"EEset_Simple.bin", FileMode.Create);

					// Skapa en binär skrivare
					BinaryWriter binaryWriter = new BinaryWriter(fileHandle);

					// ## Version ##

					// Skriv senaste versionen
					binaryWriter.Write("Settings20");

					// ## Datum ##
					binaryWriter.Write(cultureName);
					// BinaryWriter.Write(string) throws ArgumentNullException for a null string. A
					// null cultureName therefore fails the attempt, which is retried like an I/O
					// error.
					binaryWriter.Write(encodingCodePage.ToString());
					fileHandle.Close();
					return true;
				}
				catch (Exception)
				{
					// Stäng filen, om den har öppnats
					try
					{
						fileHandle.Close();
					}
					catch (Exception)
					{
					}
					System.Threading.Thread.Sleep((int)(timeBetweenSaveLoad));
				}
			}

			// Stäng filen, om den har öppnats
			try
			{
				// After the last failed attempt, the handle is closed once more. If no stream was
				// ever created, the exception from the null reference is swallowed.
				fileHandle.Close();
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Writes the full settings to EEset.bin under the tag "Settings20", field by field in the
		/// order LoadSettings reads a version-20 file. Sections the loader reads only for version
		/// 14 or lower are not written, such as price groups, terms, units, currencies, VAT,
		/// countries, titles and number series. Returns true on success and false after
		/// maxSaveAttempts failures, and restores the form title either way.
		/// </summary>
		[return: MarshalAs(UnmanagedType.U1)]
		private bool SaveSettings()
		{
			// Spara titeln på formen
			string formTitle = this.Text;

			// Skapa ett filhandtag
			FileStream fileHandle = null;

			// Each attempt recreates the file from empty, so a retry never appends to data left by
			// a failed attempt.
			for (int i = 0; i < maxSaveAttempts; i++)
			{
				try
				{
					// *** Kopplar upp ***

					// Skapa stream mot EE\bin\EEset.bin
					fileHandle = new FileStream(binDirectory + @"EEset.bin", FileMode.Create);

					// Skapa en binär skrivare
					BinaryWriter binaryWriter = new BinaryWriter(fileHandle);

					// ## Version ##

					// Skriv senaste versionen
					binaryWriter.Write("Settings20");

					// ## Paper mm ##
					binaryWriter.Write(documentSize.Length.ToString());
					// The loader reads the count first and the pixel value second, so this order
					// must be kept. ToString uses the current culture, which is why the loader
					// replaces commas before parsing.
					binaryWriter.Write(floatPixelPerCm.ToString());

					// Spara papper
					for (int i2 = 0; i2 < documentSize.Length; i2++)
					{
						// Each entry is written as X, Y, Name. On reading, the loader clamps X and
						// Y to 1..99.
						binaryWriter.Write(documentSize[i2].X.ToString());
						binaryWriter.Write(documentSize[i2].Y.ToString());
						binaryWriter.Write(documentSize[i2].Name);
					}

					// ## Inställningar mm ##
					binaryWriter.Write(boolMessageValidate.ToString());
					binaryWriter.Write(boolMessageDelete.ToString());
					binaryWriter.Write(boolMessageHelp.ToString());
					binaryWriter.Write(searchMaxResults.ToString());
					// The save-file block follows searchMaxResults directly, matching a version-20
					// read, which skips the number-series block.
					binaryWriter.Write(saveFileAuto.ToString());
					binaryWriter.Write(saveFileResolution.ToString());
					binaryWriter.Write(saveFileBit.ToString());
					binaryWriter.Write(saveFileFormat);
					binaryWriter.Write(saveFileTransparent.ToString());

					// Filnamn
					binaryWriter.Write(saveFileNameBill);
					binaryWriter.Write(saveFileNameBillRemind);
					binaryWriter.Write(saveFileNameCreditBill);

					// Sökväg
					binaryWriter.Write(saveFilePathBill);
					binaryWriter.Write(saveFilePathBillRemind);
					binaryWriter.Write(saveFilePathCreditBill);

					// Filnamn
					binaryWriter.Write(saveFileNameDocumentCustomer);
					binaryWriter.Write(saveFileNameDocumentAgreement);
					binaryWriter.Write(saveFileNameDocumentCancel);

					// Sökväg
					binaryWriter.Write(saveFilePathDocumentCustomer);
					binaryWriter.Write(saveFilePathDocumentAgreement);
					binaryWriter.Write(saveFilePathDocumentCancel);

					// Utskriftsdatum Dokumentet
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

					// ## TEXT DOKUMENT ##
					binaryWriter.Write(saveFileNameOffer);
					// The loader reads the offer name, path and both flags only from version 13,
					// so a version-20 file always contains them.
					binaryWriter.Write(saveFilePathOffer);
					binaryWriter.Write(saveFileOfferPrintDate.ToString());
					binaryWriter.Write(saveFileOfferDocumentDate.ToString());

					// ## Prestanda ##
					binaryWriter.Write(boolOptimizePerformance.ToString());

					// ## Avancerad sökning ##
					binaryWriter.Write(boolAdvancedSearchAuto.ToString());
					binaryWriter.Write(boolAdvancedSearchOpen.ToString());

					// ## Nya kunder ##
					binaryWriter.Write(boolUnmarkNewAuto.ToString());

					// ## Nya kunder i bakgrunden ##
					binaryWriter.Write(boolUnmarkNewDays.ToString());
					binaryWriter.Write(intUnmarkNewDays.ToString());

					// Sökningar sker i samtliga delsträngar i Kunder och Artiklar
					binaryWriter.Write(boolIncludeAllSubstrings.ToString());

					// Nedfall för autokomplett i textrutor
					binaryWriter.Write(maxDropDown.ToString());

					// Fyll kundinformation i textrutor (autoifyllning)
					binaryWriter.Write(fillCustomerComboBoxes.ToString());

					// Historik som visas vid kundsökning
					binaryWriter.Write(customerSearchHistory.ToString());

					// Lägg upp avtal
					binaryWriter.Write(boolInsertDocumentAgreement.ToString());
					binaryWriter.Write(boolInsertDocumentAgreementAsk.ToString());
					binaryWriter.Write(boolInsertDocumentCancel.ToString());
					binaryWriter.Write(boolInsertDocumentCancelAsk.ToString());

					// ## Sägerhet för PDF-dokument ##

					// **Dokumentinformation**
					binaryWriter.Write(pdfTitle);
					binaryWriter.Write(pdfAuthor);
					binaryWriter.Write(pdfSubject);
					binaryWriter.Write(pdfKeywords);

					// **Dokument**
					binaryWriter.Write(pdfSecurityBill.ToString());
					binaryWriter.Write(pdfSecurityBillRemind.ToString());
					binaryWriter.Write(pdfSecurityCreditBill.ToString());
					binaryWriter.Write(pdfSecurityDocumentAgreement.ToString());
					binaryWriter.Write(pdfSecurityDocumentCustomer.ToString());
					binaryWriter.Write(pdfSecurityDocumentCancel.ToString());

					// **Lösenord**
					binaryWriter.Write(pdfUserPassword);
					binaryWriter.Write(pdfOwnerPassword);
					binaryWriter.Write(pdfEncrypted40Bit.ToString());

					// **Behörigheter**
					binaryWriter.Write(pdfPermitAccessibilityExtractContent.ToString());
					binaryWriter.Write(pdfPermitAnnotations.ToString());
					binaryWriter.Write(pdfPermitAssembleDocument.ToString());
					binaryWriter.Write(pdfPermitExtractContent.ToString());
					binaryWriter.Write(pdfPermitFormsFill.ToString());
					binaryWriter.Write(pdfPermitFullQualityPrint.ToString());
					binaryWriter.Write(pdfPermitModifyDocument.ToString());
					binaryWriter.Write(pdfPermitPrint.ToString());

					// ## Sortera resultat på sök ##
					binaryWriter.Write(sqlOrderResults);

					// ## E-mail ##
					binaryWriter.Write(emailSmptServer);
					binaryWriter.Write(emailPort);

					// Timeout
					binaryWriter.Write(emailTimeOut.ToString());

					// Inställningar för nätverksutskick
					binaryWriter.Write(emailPickupDirectoryLocation);
					binaryWriter.Write(emailSpecifiedPickupDirectory.ToString());
					binaryWriter.Write(emailFileName);

					// ## E-mail ##
					binaryWriter.Write(emailWait.ToString());
					binaryWriter.Write(emailMax.ToString());

					// ## E-mail ##
					binaryWriter.Write(emailPreventSleepMode.ToString());

					// ## E-mail ##
					binaryWriter.Write(EnCryptString(emailUsername));
					// Both credentials pass through EnCryptString before writing, the counterpart
					// of DeCryptString in LoadSettings. A null username or password fails the
					// attempt if either call or Write throws on it.
					binaryWriter.Write(EnCryptString(emailPassword));
					binaryWriter.Write(emailSsl.ToString());

					// ## Datum mm ##
					binaryWriter.Write(cultureName);
					// Culture name and code page are also written by SaveSimplifiedSettings, in
					// the same order after the tag.
					binaryWriter.Write(encodingCodePage.ToString());

					// ## Datum mm ##
					binaryWriter.Write(intUpdateCurrentListMax.ToString());

					// ## Spara Textdokument / Utskrift ##

					// Filnamn
					binaryWriter.Write(saveFileNameTextDocument);

					// Sökväg
					binaryWriter.Write(saveFilePathTextDocument);

					// Utskriftsdatum Dokumentet
					binaryWriter.Write(saveFileDateTextDocument.ToString());

					// ## Autofyll postnummerort ##
					binaryWriter.Write(customerSuggestCity.ToString());
					// The three city flags are the version-19 addition, and the loader reads them
					// just before the final country flag.
					binaryWriter.Write(customerAddCitiesCapital.ToString());
					binaryWriter.Write(customerAddCities.ToString());

					// ## Föreslå land när ort ändras ##
					binaryWriter.Write(customerSuggestCountry.ToString());

					// Stäng filen
					fileHandle.Close();

					// Återställ titeln på formen
					this.Text = formTitle;
					return true;
				}
				catch (Exception)
				{
					// Stäng filen, om den har öppnats
					try
					{
						// As in LoadSettings, any exception from closing a null or already closed
						// handle is swallowed.
						fileHandle.Close();
					}
					catch (Exception)
					{
					}

					// Talar om för användaren att inställningarna sparas
					this.Text = formTitle + " (Sparar Inställningar...)";

					// The pause gives another holder of the file time to release it before the
					// next attempt.
					System.Threading.Thread.Sleep((int)(timeBetweenSaveLoad));
				}
			}

			// Stäng filen, om den har öppnats
			try
			{
				fileHandle.Close();
			}
			catch (Exception)
			{
			}

			// Återställ titeln på formen
			this.Text = formTitle;
			// Reached only after every attempt has failed. The title has just been reset from the
			// "saving" text set in the catch block.
			return false;
		}

		#endregion
	}
}
