
/*
 * Reads a print template from a binary file into the form's print objects, and provides helpers
 * for object type codes, new object IDs and rectangle overlap tests. The file is a flat sequence
 * of BinaryReader strings: a version marker, page and margin settings, document titles, an object
 * count, and then one fixed-order record per object. Fields added in later versions are read only
 * when the version number is high enough. LoadTemplate clears the objects first, sizes the array
 * from the stored count and fills each entry in turn. Missing files fail at once; other errors are
 * retried.
 */
namespace Ekonomi
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.IO.Compression;
	using System.Windows.Forms;

    public partial class Print : Form
	{
		/// <summary>
		/// Returns true once every object record has been read; returns false for a missing file or
		/// after five failed attempts. editMode only decides which messages the user sees.
		/// </summary>
		bool LoadTemplate(string fileName, bool editMode)
		{
			int intRetries;
			BarcodePositions barcodePosition2;
			BarcodePositions barcodePosition1;
			Color color2;
			Color color1;
			FileStream fs = null;
			string strVersion;
			MemoryStream memoryStream1;

			try
			{
				// Errors other than a missing file, such as the file being locked or a bad value,
				// get up to five attempts with a 500 ms pause after each. That is at most 2.5
				// seconds of waiting before giving up.
				intRetries = 0;
				while (intRetries < 5)
				{
					try
					{
						// Each attempt opens a fresh stream and starts reading from the first
						// byte, so no read position carries over from a failed attempt.
						fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
						BinaryReader binaryReader1 = new BinaryReader(fs);
						// Runs inside the retry loop, so a record left half-read by a failed
						// attempt is wiped before the next one. It also blanks strCurrentFileName,
						// which therefore stays empty unless a load completes.
						this.ClearObjects();
						strVersion = binaryReader1.ReadString();
						short intVersion = 0;
						// The version number is the tail of the marker from index 13. A
						// 14-character marker ending in "7" gives version 7, and a 16-character
						// marker ending in "010" gives version 10.
						if (strVersion.Length == 14)
						{
							intVersion = Convert.ToInt16(strVersion.Substring(13, 1));
						}
						else if (strVersion.Length == 16)
						{
							intVersion = Convert.ToInt16(strVersion.Substring(13, 3));
						}
						else
						{
							// Any other marker length counts as version 0, so only the fields that
							// have no version check are read.
							intVersion = 0;
						}


						// Numbers are stored as text. A string that does not parse, or that falls
						// outside the short range, throws inside the try, so the whole attempt
						// fails and is retried.
						intNumberPages = Convert.ToInt16(binaryReader1.ReadString());
						intTemplateX = Convert.ToInt16(binaryReader1.ReadString());
						intTemplateY = Convert.ToInt16(binaryReader1.ReadString());
						rectangleMargin.X = Convert.ToInt16(binaryReader1.ReadString());
						rectangleMargin.Y = Convert.ToInt16(binaryReader1.ReadString());
						rectangleMargin.Width = Convert.ToInt16(binaryReader1.ReadString());
						rectangleMargin.Height = Convert.ToInt16(binaryReader1.ReadString());
						strDocumentTitleBill = binaryReader1.ReadString();
						strDocumentTitleBillRemind = binaryReader1.ReadString();
						strDocumentTitleCreditBill = binaryReader1.ReadString();
						strDocumentTitleLastBill = binaryReader1.ReadString();
						// Each version check must match the order in which the fields were
						// written. A field read in the wrong place shifts every later read and
						// throws a conversion error or loads the wrong values.
						if (intVersion >= 3)
						{
							strDocumentTitleCustomer = binaryReader1.ReadString();
							strDocumentTitleAgreement = binaryReader1.ReadString();
							strDocumentTitleCancelConfirm = binaryReader1.ReadString();
						}
						else
						{
							strDocumentTitleCustomer = "";
							strDocumentTitleAgreement = "";
							strDocumentTitleCancelConfirm = "";
						}
						if (intVersion >= 5)
						{
							strDocumentTitleOffer = binaryReader1.ReadString();
						}
						else
						{
							strDocumentTitleOffer = "";
						}
						// The number of object records that follow. The loop below fills exactly
						// this many entries.
						short num4 = Convert.ToInt16(binaryReader1.ReadString());
						// Asks for ten more entries than are stored. For example, 25 stored
						// objects give a request for 35, and only indexes 0 to 24 are loaded here.
						this.NewArrayPrintObjects(num4 + 10);

						// One variable serves both the text font and, from version 10, the barcode
						// font. Each switch assigns it in every case, so no style leaks from one
						// font to the other.
						FontStyle fontstyle1 = FontStyle.Regular;
						int intCounter1 = 0;
						// Each pass consumes one full object record. The record length depends on
						// the version and on whether the object has an image.
						while (intCounter1 < num4)
						{
							printObject[intCounter1].SetActive(Convert.ToBoolean(binaryReader1.ReadString()));
							string str3 = binaryReader1.ReadString();
							float single3 = Convert.ToSingle(binaryReader1.ReadString());
							// Style codes 0 to 4 each select a single FontStyle, so combined
							// styles such as bold italic cannot be expressed. An unknown code
							// falls back to Regular.
							switch (Convert.ToInt16(binaryReader1.ReadString()))
							{
								case 0:
									fontstyle1 = FontStyle.Regular;
									break;
								case 1:
									fontstyle1 = FontStyle.Bold;
									break;
								case 2:
									fontstyle1 = FontStyle.Italic;
									break;
								case 3:
									fontstyle1 = FontStyle.Underline;
									break;
								case 4:
									fontstyle1 = FontStyle.Strikeout;
									break;
								default:
									fontstyle1 = FontStyle.Regular;
									break;
							}
							// Creating the Font can throw, for example for a size of zero or less.
							// That fails the whole attempt.
							printObject[intCounter1].Font = new Font(str3, single3, fontstyle1);
							short red1 = Convert.ToInt16(binaryReader1.ReadString());
							short green1 = Convert.ToInt16(binaryReader1.ReadString());
							short blue1 = Convert.ToInt16(binaryReader1.ReadString());
							short alpha1 = Convert.ToInt16(binaryReader1.ReadString());
							// Color.FromArgb takes alpha first. So the first of the four values
							// read becomes the alpha channel and the fourth becomes blue. Any
							// value outside 0 to 255 throws and fails the attempt.
							printObject[intCounter1].GraphicsColor = Color.FromArgb(red1, green1, blue1, alpha1);
							short red2 = Convert.ToInt16(binaryReader1.ReadString());
							short green2 = Convert.ToInt16(binaryReader1.ReadString());
							short blue2 = Convert.ToInt16(binaryReader1.ReadString());
							short alpha2 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextColor = Color.FromArgb(red2, green2, blue2, alpha2);
							printObject[intCounter1].HasImage = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].Height = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].Rectangle = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].RectangleSmoothing = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextRtf = binaryReader1.ReadString();
							printObject[intCounter1].Text = binaryReader1.ReadString();
							printObject[intCounter1].TextIndex = Convert.ToInt16(binaryReader1.ReadString());
							// The stored type code is mapped to a TextTypes value. An unknown code
							// shows a message box but still yields None, so loading continues.
							short num10 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].Type = this.ConvertToTextType(num10);
							printObject[intCounter1].Width = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].X = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].Y = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].LineWidth = Convert.ToSingle(binaryReader1.ReadString());
							short num13 = Convert.ToInt16(binaryReader1.ReadString());
							short intAlignment = Convert.ToInt16(binaryReader1.ReadString());
							// Codes 0, 1 and 2 map to Near, Center and Far. Any other code leaves
							// the LineAlignment the object already has.
							if (num13 == 0)
							{
								printObject[intCounter1].TextStringFormat.LineAlignment = StringAlignment.Near;
							}
							else if (num13 == 1)
							{
								printObject[intCounter1].TextStringFormat.LineAlignment = StringAlignment.Center;
							}
							else if (num13 == 2)
							{
								printObject[intCounter1].TextStringFormat.LineAlignment = StringAlignment.Far;
							}
							// The horizontal alignment uses the same 0, 1 and 2 mapping, and
							// unknown codes likewise leave it as it is.
							if (intAlignment == 0)
							{
								printObject[intCounter1].TextStringFormat.Alignment = StringAlignment.Near;
							}
							else if (intAlignment == 1)
							{
								printObject[intCounter1].TextStringFormat.Alignment = StringAlignment.Center;
							}
							else if (intAlignment == 2)
							{
								printObject[intCounter1].TextStringFormat.Alignment = StringAlignment.Far;
							}
							printObject[intCounter1].Priority = Convert.ToInt16(binaryReader1.ReadString());
							// This version 7 block sits in the middle of the record, before
							// BillEqualsAgreement. Record order does not follow version numbers.
							if (intVersion >= 7)
							{
								printObject[intCounter1].FormatTextCapitals = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].FormatTextCase = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].FormatTextMax = Convert.ToInt32(binaryReader1.ReadString());
							}
							printObject[intCounter1].BillEqualsAgreement = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].BillNotEqualsAgreement = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].NumberContains = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].NumberContainsText = binaryReader1.ReadString();
							// The version 6 fields come right after NumberContainsText and before
							// FormatOCR, whatever version the file is.
							if (intVersion >= 6)
							{
								printObject[intCounter1].DoesContain = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].DoesContainText = binaryReader1.ReadString();
								printObject[intCounter1].DoesntContain = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].DoesntContainText = binaryReader1.ReadString();
							}
							printObject[intCounter1].FormatOCR = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].Move = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].Expand = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].OnePage = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].Exact = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].MoveY = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].CopyText = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].ExpandCopy = Convert.ToBoolean(binaryReader1.ReadString());
							printObject[intCounter1].ExpandCopyMargin = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextFormatFrom1 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextFormatFrom2 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextFormatTo1 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextFormatTo2 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextFormatChange1 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].TextFormatChange2 = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].FirstPageAdd = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].FirstPageMax = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].FirstPageY = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].NextPageAdd = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].NextPageMax = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].NextPageStartY = Convert.ToInt16(binaryReader1.ReadString());
							printObject[intCounter1].NextPageY = Convert.ToInt16(binaryReader1.ReadString());
							// Image bytes sit in the middle of the record, after NextPageY and
							// before the version 2 fields. They are present only when HasImage was
							// read as true.
							if (printObject[intCounter1].HasImage == true)
							{
								// The image length is written as a string, and that many raw bytes
								// follow it.
								int num22 = Convert.ToInt32(binaryReader1.ReadString());
								MemoryStream memoryStream = new MemoryStream();
								StreamReader sr1 = new StreamReader(memoryStream);
								BinaryWriter binaryWriter = new BinaryWriter(memoryStream);
								byte[] buffer = null;
								// ReadBytes returns fewer bytes if the file ends early. The bitmap
								// decode then fails and the attempt is retried.
								buffer = binaryReader1.ReadBytes(num22);
								binaryWriter.Write(buffer);
								// Writing leaves the position at the end of the stream. Without
								// rewinding, FromStream would find no data and throw.
								memoryStream.Position = 0;
								memoryStream1 = memoryStream;
								// The memory stream stays open. A GDI+ image loaded from a stream
								// keeps reading from that stream for as long as the image is used.
								printObject[intCounter1].Image = Bitmap.FromStream(memoryStream1);
							}
							// Files older than version 2 skip Circle, Rotate and SecondPage, so
							// those keep the values set when the objects were cleared.
							if (intVersion >= 2)
							{
								printObject[intCounter1].Circle = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].Rotate = Convert.ToInt16(binaryReader1.ReadString());
								printObject[intCounter1].SecondPage = Convert.ToBoolean(binaryReader1.ReadString());
							}
							if (intVersion >= 4)
							{
								printObject[intCounter1].SumIsNotZero = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].SumIsNotZeroReplace = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].SumIsNotZeroReplaceText = binaryReader1.ReadString();
							}
							// Before version 8 objects had no ID, so they get -1. That is below
							// the 1 that GetNewIDForObject starts from, so -1 never blocks a new
							// ID.
							if (intVersion >= 8)
							{
								printObject[intCounter1].ID = Convert.ToInt32(binaryReader1.ReadString());
							}
							else
							{
								printObject[intCounter1].ID = -1;
							}
							// Both visibility links default to -1 for older files, the same
							// placeholder used for missing IDs.
							if (intVersion >= 9)
							{
								printObject[intCounter1].IDVisible = Convert.ToInt32(binaryReader1.ReadString());
								printObject[intCounter1].IDNotVisible = Convert.ToInt32(binaryReader1.ReadString());
							}
							else
							{
								printObject[intCounter1].IDVisible = -1;
								printObject[intCounter1].IDNotVisible = -1;
							}
							// The version 10 barcode block holds a type, font, label flag, two
							// colours, rotation, two position indexes and the barcode text, in
							// that order.
							if (intVersion >= 10)
							{
								printObject[intCounter1].Barcode = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].BarcodeType = GetBarcodeType(binaryReader1.ReadString());
								string str4 = binaryReader1.ReadString();
								float single4 = Convert.ToSingle(binaryReader1.ReadString());
								// The barcode style code uses the same 0 to 4 mapping as the text
								// font above.
								switch (Convert.ToInt16(binaryReader1.ReadString()))
								{
									case 0:
										fontstyle1 = FontStyle.Regular;
										break;
									case 1:
										fontstyle1 = FontStyle.Bold;
										break;
									case 2:
										fontstyle1 = FontStyle.Italic;
										break;
									case 3:
										fontstyle1 = FontStyle.Underline;
										break;
									case 4:
										fontstyle1 = FontStyle.Strikeout;
										break;
									default:
										fontstyle1 = FontStyle.Regular;
										break;
								}
								printObject[intCounter1].BarcodeFont = new Font(str4, single4, fontstyle1);
								printObject[intCounter1].BarcodeIncludeLabel = Convert.ToBoolean(binaryReader1.ReadString());
								red1 = Convert.ToInt16(binaryReader1.ReadString());
								green1 = Convert.ToInt16(binaryReader1.ReadString());
								blue1 = Convert.ToInt16(binaryReader1.ReadString());
								alpha1 = Convert.ToInt16(binaryReader1.ReadString());
								// As above, the first value read is passed as alpha.
								color1 = Color.FromArgb(red1, green1, blue1, alpha1);
								printObject[intCounter1].BarcodeForeColor = color1;
								red1 = Convert.ToInt16(binaryReader1.ReadString());
								green1 = Convert.ToInt16(binaryReader1.ReadString());
								blue1 = Convert.ToInt16(binaryReader1.ReadString());
								alpha1 = Convert.ToInt16(binaryReader1.ReadString());
								color2 = Color.FromArgb(red1, green1, blue1, alpha1);
								printObject[intCounter1].BarcodeBackColor = color2;
								printObject[intCounter1].BarcodeRotate = Convert.ToInt32(binaryReader1.ReadString());
								// The stored numbers are indexes into barcodePositions. One entry
								// supplies the alignment and the other the label position. An
								// index outside the array throws and fails the attempt.
								barcodePosition1 = barcodePositions[Convert.ToInt32(binaryReader1.ReadString())];
								printObject[intCounter1].BarcodeAlignmentPositions = barcodePosition1.BarcodeAlignmentPositions;
								barcodePosition2 = barcodePositions[Convert.ToInt32(binaryReader1.ReadString())];
								printObject[intCounter1].BarcodeLabelPositions = barcodePosition2.BarcodeLabelPositions;
								printObject[intCounter1].BarcodeText = binaryReader1.ReadString();
							}
							// The version 11 fields are the last ones in each record.
							if (intVersion >= 11)
							{
								printObject[intCounter1].BarcodeErrorEmpty = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].BarcodeErrorGeneric = Convert.ToBoolean(binaryReader1.ReadString());
								printObject[intCounter1].BarcodeErrorMessage = Convert.ToBoolean(binaryReader1.ReadString());
							}

							intCounter1 += 1;
						}
						// Reached only after every record has been read. The file name is recorded
						// only on this path.
						fs.Close();
						strCurrentFileName = fileName;
						return true;
					}
					catch (Exception ex1)
					{
						// fs may be null if the very first open failed, or it may already be
						// closed. The empty catch absorbs either case.
						try
						{
							fs.Close();
						}
						catch (Exception)
						{
						}
						{
							// A missing file is not retried. DirectoryNotFoundException is a
							// different type, so a missing folder falls through to the retry
							// branch.
							if (ex1 is FileNotFoundException)
							{
								// When printing, the message tells the user to set the template
								// path in the company settings. In edit mode it asks them to check
								// the path they chose.
								if (editMode == false)
								{
									string strMessage = "Kunde inte hitta utskriftsmallen" + " för det dokument som ska skrivas ut. Sökväg till utskriftsmall måste anges i "
									                    + "inställnigar för Företag.";
									MessageBox.Show(strMessage, "Kunde inte hitta filen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								else
								{
									string strMessage = "Kunde inte hitta filen. Kontrollera att rätt sökväg har angivits.";
									MessageBox.Show(strMessage, "Kunde inte hitta filen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
								}
								return false;
							}
							else
							{
								// The pause gives a program holding the file time to release it
								// before the next attempt.
								System.Threading.Thread.Sleep(500);
							}
						}
					}
					intRetries += 1;
				}

				// All five attempts failed. Only edit mode reports this; when printing, the caller
				// just gets false.
				if (editMode == true)
				{
					string str5 = "Kunde inte öppna filen." + " Kontrollera att filen har rätt format och inte används av ett " + "annat program.";
					MessageBox.Show(str5, "Kunde inte öppna filen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
			finally
			{
				// This also runs on the return paths inside the loop, releasing whichever stream
				// was opened last.
				if (fs != null)
				{
					fs.Dispose();
				}
			}
			return false;
		}

		/// <summary>
		/// Loads in print mode: a missing template shows the message about company settings, and
		/// other failures stay silent.
		/// </summary>
		bool LoadTemplate(string fileName)
		{
			return this.LoadTemplate(fileName, false);
		}

		/// <summary>
		/// Resets the object array to ten cleared entries and blanks the current file name, leaving
		/// the form with an empty template.
		/// </summary>
		void ClearObjects()
		{
			Print.PrintObject[] printObjectArray1;
			int intCounter1;
			this.strCurrentFileName = "";
			// The array is replaced first, then every entry in it is cleared, so the loop runs
			// over the new array's full length.
			this.NewArrayPrintObjects(10);
			printObjectArray1 = this.printObject;
			intCounter1 = 0;
			while (intCounter1 < printObjectArray1.Length)
			{
				printObjectArray1[intCounter1].Clear();


				intCounter1 += 1;
			}
		}

		/// <summary>
		/// Maps a stored type code to a TextTypes value by position: 0 is None, 25 is BillOcr, 119
		/// is PostOrderNumber. The numbering must stay fixed, or existing template files load with
		/// the wrong field types.
		/// </summary>
		TextTypes ConvertToTextType(short i)
		{
			if (i == 0)
			{
				return TextTypes.None;
			}
			else if (i == 1)
			{
				return TextTypes.FreeText;
			}
			else if (i == 2)
			{
				return TextTypes.NoTextVertical;
			}
			else if (i == 3)
			{
				return TextTypes.NoTextHorizontal;
			}
			else if (i == 4)
			{
				return TextTypes.CompanyName;
			}
			else if (i == 5)
			{
				return TextTypes.CompanyOrganisationNumber;
			}
			else if (i == 6)
			{
				return TextTypes.CompanyAddress1;
			}
			else if (i == 7)
			{
				return TextTypes.CompanyAddress2;
			}
			else if (i == 8)
			{
				return TextTypes.CompanyZipCode;
			}
			else if (i == 9)
			{
				return TextTypes.CompanyCity;
			}
			else if (i == 10)
			{
				return TextTypes.CustomerName;
			}
			else if (i == 11)
			{
				return TextTypes.CustomerNumber;
			}
			else if (i == 12)
			{
				return TextTypes.CustomerOrganisationNumber;
			}
			else if (i == 13)
			{
				return TextTypes.CustomerAddress1;
			}
			else if (i == 14)
			{
				return TextTypes.CustomerAddress2;
			}
			else if (i == 15)
			{
				return TextTypes.CustomerZipCode;
			}
			else if (i == 16)
			{
				return TextTypes.CustomerCity;
			}
			else if (i == 17)
			{
				return TextTypes.CustomerEmail;
			}
			else if (i == 18)
			{
				return TextTypes.CustomerBillName;
			}
			else if (i == 19)
			{
				return TextTypes.CustomerBillAddress1;
			}
			else if (i == 20)
			{
				return TextTypes.CustomerBillAddress2;
			}
			else if (i == 21)
			{
				return TextTypes.CustomerBillZipCode;
			}
			else if (i == 22)
			{
				return TextTypes.CustomerBillCity;
			}
			else if (i == 23)
			{
				return TextTypes.CustomerYourReference;
			}
			else if (i == 24)
			{
				return TextTypes.CustomerOurReference;
			}
			else if (i == 25)
			{
				return TextTypes.BillOcr;
			}
			else if (i == 26)
			{
				return TextTypes.BillNumber;
			}
			else if (i == 27)
			{
				return TextTypes.BillTotalAmountExcl;
			}
			else if (i == 28)
			{
				return TextTypes.BillTotalAmountIncl;
			}
			else if (i == 29)
			{
				return TextTypes.BillVat;
			}
			else if (i == 30)
			{
				return TextTypes.PostNumber;
			}
			else if (i == 31)
			{
				return TextTypes.PostName;
			}
			else if (i == 32)
			{
				return TextTypes.PostDescription;
			}
			else if (i == 33)
			{
				return TextTypes.PostEachPriceExcl;
			}
			else if (i == 34)
			{
				return TextTypes.PostPriceExcl;
			}
			else if (i == 35)
			{
				return TextTypes.PostPriceIncl;
			}
			else if (i == 36)
			{
				return TextTypes.PostPriceExclDiscounted;
			}
			else if (i == 37)
			{
				return TextTypes.PostPriceInclDiscounted;
			}
			else if (i == 38)
			{
				return TextTypes.PostAmount;
			}
			else if (i == 39)
			{
				return TextTypes.PostPriceVat;
			}
			else if (i == 40)
			{
				return TextTypes.PostDiscount;
			}
			else if (i == 41)
			{
				return TextTypes.PostBillPeriod;
			}
			else if (i == 42)
			{
				return TextTypes.BillRound;
			}
			else if (i == 43)
			{
				return TextTypes.BillDate;
			}
			else if (i == 44)
			{
				return TextTypes.BillDueDate;
			}
			else if (i == 45)
			{
				return TextTypes.BillCurrency;
			}
			else if (i == 46)
			{
				return TextTypes.PostAgreementPeriod;
			}
			else if (i == 47)
			{
				return TextTypes.Title;
			}
			else if (i == 48)
			{
				return TextTypes.PostBillStart;
			}
			else if (i == 49)
			{
				return TextTypes.PostBillEnd;
			}
			else if (i == 50)
			{
				return TextTypes.PostAgreementStart;
			}
			else if (i == 51)
			{
				return TextTypes.PostAgreementEnd;
			}
			else if (i == 52)
			{
				return TextTypes.PostCanceled;
			}
			else if (i == 53)
			{
				return TextTypes.PostCancelDate;
			}
			else if (i == 54)
			{
				return TextTypes.PostDiscountAmountExcl;
			}
			else if (i == 55)
			{
				return TextTypes.PostDiscountAmountIncl;
			}
			else if (i == 56)
			{
				return TextTypes.PostEachPriceIncl;
			}
			else if (i == 57)
			{
				return TextTypes.Page;
			}
			else if (i == 58)
			{
				return TextTypes.BillFee;
			}
			else if (i == 59)
			{
				return TextTypes.BillTotalAmountVat;
			}
			else if (i == 60)
			{
				return TextTypes.PostUnit;
			}
			else if (i == 61)
			{
				return TextTypes.BillRemindCount;
			}
			else if (i == 62)
			{
				return TextTypes.BillRemindDate;
			}
			else if (i == 63)
			{
				return TextTypes.BillRemindDueDate;
			}
			else if (i == 64)
			{
				return TextTypes.BillRemindTotalExcl;
			}
			else if (i == 65)
			{
				return TextTypes.BillRemindTotalIncl;
			}
			else if (i == 66)
			{
				return TextTypes.BillRemindTotalVat;
			}
			else if (i == 67)
			{
				return TextTypes.BillRemindTotalDueExcl;
			}
			else if (i == 68)
			{
				return TextTypes.BillRemindTotalDueIncl;
			}
			else if (i == 69)
			{
				return TextTypes.BillRemindTotalDueVat;
			}
			else if (i == 70)
			{
				return TextTypes.BillRemindTotalFeeExcl;
			}
			else if (i == 71)
			{
				return TextTypes.BillRemindTotalFeeIncl;
			}
			else if (i == 72)
			{
				return TextTypes.BillRemindTotalFeeVat;
			}
			else if (i == 73)
			{
				return TextTypes.BillRemindRound;
			}
			else if (i == 74)
			{
				return TextTypes.BillRemindDaysDue;
			}
			else if (i == 75)
			{
				return TextTypes.BillRemindInterest;
			}
			else if (i == 76)
			{
				return TextTypes.PostAgreementFinalEnd;
			}
			else if (i == 77)
			{
				return TextTypes.CustomerGroup;
			}
			else if (i == 78)
			{
				return TextTypes.DateNow;
			}
			else if (i == 79)
			{
				return TextTypes.VerificationNumber;
			}
			else if (i == 80)
			{
				return TextTypes.VerificationText;
			}
			else if (i == 81)
			{
				return TextTypes.VerificationDate;
			}
			else if (i == 82)
			{
				return TextTypes.PostRow;
			}
			else if (i == 83)
			{
				return TextTypes.BillPaid;
			}
			else if (i == 84)
			{
				return TextTypes.BillCredited;
			}
			else if (i == 85)
			{
				return TextTypes.PostOurReference;
			}
			else if (i == 86)
			{
				return TextTypes.PostCampaign;
			}
			else if (i == 87)
			{
				return TextTypes.PostSupplier;
			}
			else if (i == 88)
			{
				return TextTypes.PostOther;
			}
			else if (i == 89)
			{
				return TextTypes.DocumentTitle;
			}
			else if (i == 90)
			{
				return TextTypes.DocumentText;
			}
			else if (i == 91)
			{
				return TextTypes.CustomerCampaign;
			}
			else if (i == 92)
			{
				return TextTypes.CustomerInterest;
			}
			else if (i == 93)
			{
				return TextTypes.CustomerOther;
			}
			else if (i == 94)
			{
				return TextTypes.CustomerTermDays;
			}
			else if (i == 95)
			{
				return TextTypes.CustomerWeb;
			}
			else if (i == 96)
			{
				return TextTypes.CustomerFax;
			}
			else if (i == 97)
			{
				return TextTypes.Comment;
			}
			else if (i == 98)
			{
				return TextTypes.BillTotalDiscountExcl;
			}
			else if (i == 99)
			{
				return TextTypes.BillTotalDiscountIncl;
			}
			else if (i == 100)
			{
				return TextTypes.CustomerCountry;
			}
			else if (i == 101)
			{
				return TextTypes.CustomerBillCountry;
			}
			else if (i == 102)
			{
				return TextTypes.CompanyCountry;
			}
			else if (i == 103)
			{
				return TextTypes.CompanyEmail;
			}
			else if (i == 104)
			{
				return TextTypes.CompanyWeb;
			}
			else if (i == 105)
			{
				return TextTypes.CompanyPhone;
			}
			else if (i == 106)
			{
				return TextTypes.CompanyFax;
			}
			else if (i == 107)
			{
				return TextTypes.CompanyBankgiro;
			}
			else if (i == 108)
			{
				return TextTypes.CompanyPlusGiro;
			}
			else if (i == 109)
			{
				return TextTypes.CompanyAccount;
			}
			else if (i == 110)
			{
				return TextTypes.OfferDeliveryDate;
			}
			else if (i == 111)
			{
				return TextTypes.OfferDeliveryMethod;
			}
			else if (i == 112)
			{
				return TextTypes.CustomerPhone;
			}
			else if (i == 113)
			{
				return TextTypes.OfferDate;
			}
			else if (i == 114)
			{
				return TextTypes.CompanyVatNumber;
			}
			else if (i == 115)
			{
				return TextTypes.OfferNumber;
			}
			else if (i == 116)
			{
				return TextTypes.DocumentPaymentTerm;
			}
			else if (i == 117)
			{
				return TextTypes.DocumentDeliveryTerm;
			}
			else if (i == 118)
			{
				return TextTypes.PostOrderNumber;
			}
			else if (i == 119)
			{
				return TextTypes.PostOrderDate;
			}

			// Codes outside 0 to 119 show an error box each time they occur and map to None. That
			// object then prints no data field, but loading goes on.
			MessageBox.Show("The value of TextTypes could not be found.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);

			return TextTypes.None;
		}


		/// <summary>
		/// Returns one more than the highest ID in the array, and never less than 1. IDs of -1, 3
		/// and 7 give 8; an empty array, or one holding only -1 IDs, gives 1. Gaps left by deleted
		/// objects are not reused.
		/// </summary>
		int GetNewIDForObject(PrintObject[] passedObjects)
		{
			int num2;
			int returnID = 1;
			num2 = 0;
			int length = passedObjects.Length;
			while (num2 < length)
			{
				int currentID = passedObjects[num2].ID;

				// Raising returnID whenever an ID reaches it keeps it above every ID seen so far,
				// in any order.
				if (currentID >= returnID)
				{
					returnID = currentID + 1;
				}

				num2 += 1;
			}
			return returnID;
		}

		/// <summary>
		/// Despite its name, this returns true for any overlap, not only for containment. Edges
		/// that merely touch count as overlapping, because every comparison is inclusive. The
		/// checks assume each upper-left point has the smaller X and Y of its pair.
		/// </summary>
		bool RectangleIsWithinRectangle(Point pointUpperLeft1, Point pointLoweRight1, Point pointUpperLeft2, Point pointLoweRight2)
		{
			// The X ranges overlap when an end of either rectangle falls inside the other's range.
			// For 0–10 against 10–20, the second's left edge of 10 lies within 0–10, so this test
			// passes.
			if ((pointUpperLeft1.X >= pointUpperLeft2.X) && (pointUpperLeft1.X <= pointLoweRight2.X) || ((pointLoweRight1.X >= pointUpperLeft2.X) && (pointLoweRight1.X <= pointLoweRight2.X)) || ((pointUpperLeft2.X >= pointUpperLeft1.X) && (pointUpperLeft2.X <= pointLoweRight1.X)) || ((pointLoweRight2.X >= pointUpperLeft1.X) && (pointLoweRight2.X <= pointLoweRight1.X)))
			{
				// The same endpoint test is applied to Y. Both axes must overlap, so two
				// rectangles side by side with separate Y ranges return false.
				if ((pointUpperLeft1.Y >= pointUpperLeft2.Y) && (pointUpperLeft1.Y <= pointLoweRight2.Y) || ((pointLoweRight1.Y >= pointUpperLeft2.Y) && (pointLoweRight1.Y <= pointLoweRight2.Y)) || ((pointUpperLeft2.Y >= pointUpperLeft1.Y) && (pointUpperLeft2.Y <= pointLoweRight1.Y)) || ((pointLoweRight2.Y >= pointUpperLeft1.Y) && (pointLoweRight2.Y <= pointLoweRight1.Y)))
				{
					return true;
				}
			}
			return false;
		}
	}
}
