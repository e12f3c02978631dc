/*
 * Builds two lookup tables on the PrintBill form: one of named barcode placements and one of
 * per-type rules for the length and content of barcode data. DeclareCommonPrintParameters replaces
 * both arrays each time it runs, so anything that reads barcodePositions or barcodeTypeValidation
 * needs it to have run first. The placement entries pair a Swedish caption with alignment and
 * label-position values from BarcodeLib. The rule entries tie each PrintBill.BarcodeTypes value to
 * a minimum and maximum length, plus optional prefixes, suffixes, exact lengths and character-set
 * flags.
 */
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
	public partial class PrintBill : Form
	{
		/// <summary>
		/// Fills the fields with new arrays and then sets entries by fixed index. Each array's
		/// length is fixed by the number of objects in its initializer, so a new entry needs both
		/// an extra constructor call there and its own assignments; an index past the end throws
		/// IndexOutOfRangeException.
		/// </summary>
		private void DeclareCommonPrintParameters()
		{
			// Nine placements: indexes 0–2 are plain left, centre and right, 3–5 are the same
			// three captioned "Under", and 6–8 are captioned "Över". The objects are created here
			// because the assignments below set properties on each element, and an empty slot
			// would throw NullReferenceException.
			this.barcodePositions = new PrintBill.BarcodePositions[]
			{
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions(),
				new PrintBill.BarcodePositions()
			};
			// Each placement sets Text, which is the visible caption, and two BarcodeLib settings:
			// where the bars are aligned and where the human-readable label goes.
			this.barcodePositions[0].Text = "Vänster";
			this.barcodePositions[0].BarcodeAlignmentPositions = AlignmentPositions.LEFT;
			this.barcodePositions[0].BarcodeLabelPositions = LabelPositions.BOTTOMLEFT;
			this.barcodePositions[1].Text = "Centrerad";
			this.barcodePositions[1].BarcodeAlignmentPositions = AlignmentPositions.CENTER;
			this.barcodePositions[1].BarcodeLabelPositions = LabelPositions.BOTTOMCENTER;
			this.barcodePositions[2].Text = "Höger";
			this.barcodePositions[2].BarcodeAlignmentPositions = AlignmentPositions.RIGHT;
			this.barcodePositions[2].BarcodeLabelPositions = LabelPositions.BOTTOMRIGHT;
			// Entries 3–5 carry the same alignment and label values as entries 0–2, for example
			// LEFT with BOTTOMLEFT at both index 0 and index 3. Code that must tell them apart can
			// only use the index or the Text.
			this.barcodePositions[3].Text = "Under Vänster";
			this.barcodePositions[3].BarcodeAlignmentPositions = AlignmentPositions.LEFT;
			this.barcodePositions[3].BarcodeLabelPositions = LabelPositions.BOTTOMLEFT;
			this.barcodePositions[4].Text = "Under Centrerad";
			this.barcodePositions[4].BarcodeAlignmentPositions = AlignmentPositions.CENTER;
			this.barcodePositions[4].BarcodeLabelPositions = LabelPositions.BOTTOMCENTER;
			this.barcodePositions[5].Text = "Under Höger";
			this.barcodePositions[5].BarcodeAlignmentPositions = AlignmentPositions.RIGHT;
			this.barcodePositions[5].BarcodeLabelPositions = LabelPositions.BOTTOMRIGHT;
			// Only entries 6–8 use the TOP label positions, so these are the only placements whose
			// label setting differs from a bottom variant.
			this.barcodePositions[6].Text = "Över Vänster";
			this.barcodePositions[6].BarcodeAlignmentPositions = AlignmentPositions.LEFT;
			this.barcodePositions[6].BarcodeLabelPositions = LabelPositions.TOPLEFT;
			this.barcodePositions[7].Text = "Över Centrerad";
			this.barcodePositions[7].BarcodeAlignmentPositions = AlignmentPositions.CENTER;
			this.barcodePositions[7].BarcodeLabelPositions = LabelPositions.TOPCENTER;
			this.barcodePositions[8].Text = "Över Höger";
			this.barcodePositions[8].BarcodeAlignmentPositions = AlignmentPositions.RIGHT;
			this.barcodePositions[8].BarcodeLabelPositions = LabelPositions.TOPRIGHT;
			// Forty-three rule objects, indexes 0 through 42, each filled below. Each entry stores
			// its own BarcodeType, so an entry can be found by that field rather than by its
			// position. Properties that an entry does not set keep the class's default values.
			this.barcodeTypeValidation = new PrintBill.BarcodeTypeValidation[]
			{
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation(),
				new PrintBill.BarcodeTypeValidation()
			};
			// BOOKLAND has a "978" prefix, a 9 to 12 length range and four exact lengths: 9, 10,
			// 12 and 13. The ISBN entry at index 16 repeats these values.
			this.barcodeTypeValidation[0].BarcodeType = PrintBill.BarcodeTypes.BOOKLAND;
			this.barcodeTypeValidation[0].MustStartWith = "978";
			this.barcodeTypeValidation[0].MinLength = 9;
			this.barcodeTypeValidation[0].MaxLength = 12;
			this.barcodeTypeValidation[0].SpecifiedLength1 = 9;
			this.barcodeTypeValidation[0].SpecifiedLength2 = 10;
			this.barcodeTypeValidation[0].SpecifiedLength3 = 12;
			this.barcodeTypeValidation[0].SpecifiedLength4 = 13;
			// Codabar stores its allowed first and last characters as one string, the letters A to
			// D separated by semicolons. NumericOnly is cleared explicitly so that those letters
			// are not limited to digits. The upper bound is 999999.
			this.barcodeTypeValidation[1].BarcodeType = PrintBill.BarcodeTypes.Codabar;
			this.barcodeTypeValidation[1].MustStartWith = "A;B;C;D";
			this.barcodeTypeValidation[1].MustEndWith = "A;B;C;D";
			this.barcodeTypeValidation[1].NumericOnly = false;
			this.barcodeTypeValidation[1].MinLength = 1;
			this.barcodeTypeValidation[1].MaxLength = 999999;
			// Most linear symbologies from here on share the plain range 1 to 999 and set no
			// prefix or character flags.
			this.barcodeTypeValidation[2].BarcodeType = PrintBill.BarcodeTypes.CODE11;
			this.barcodeTypeValidation[2].MinLength = 1;
			this.barcodeTypeValidation[2].MaxLength = 999;
			this.barcodeTypeValidation[3].BarcodeType = PrintBill.BarcodeTypes.CODE128;
			this.barcodeTypeValidation[3].MinLength = 1;
			this.barcodeTypeValidation[3].MaxLength = 999;
			this.barcodeTypeValidation[4].BarcodeType = PrintBill.BarcodeTypes.CODE128A;
			this.barcodeTypeValidation[4].MinLength = 1;
			this.barcodeTypeValidation[4].MaxLength = 999;
			this.barcodeTypeValidation[5].BarcodeType = PrintBill.BarcodeTypes.CODE128B;
			this.barcodeTypeValidation[5].MinLength = 1;
			this.barcodeTypeValidation[5].MaxLength = 999;
			this.barcodeTypeValidation[6].BarcodeType = PrintBill.BarcodeTypes.CODE128C;
			this.barcodeTypeValidation[6].MinLength = 1;
			this.barcodeTypeValidation[6].MaxLength = 999;
			this.barcodeTypeValidation[7].BarcodeType = PrintBill.BarcodeTypes.CODE39;
			this.barcodeTypeValidation[7].MinLength = 1;
			this.barcodeTypeValidation[7].MaxLength = 999;
			this.barcodeTypeValidation[8].BarcodeType = PrintBill.BarcodeTypes.CODE39_Mod43;
			this.barcodeTypeValidation[8].MinLength = 1;
			this.barcodeTypeValidation[8].MaxLength = 999;
			this.barcodeTypeValidation[9].BarcodeType = PrintBill.BarcodeTypes.CODE39Extended;
			// CODE39Extended is the one entry that sets ASCIIOnly, and it clears NumericOnly as
			// well, so its data may contain letters.
			this.barcodeTypeValidation[9].NumericOnly = false;
			this.barcodeTypeValidation[9].ASCIIOnly = true;
			this.barcodeTypeValidation[9].MinLength = 1;
			this.barcodeTypeValidation[9].MaxLength = 999;
			this.barcodeTypeValidation[10].BarcodeType = PrintBill.BarcodeTypes.CODE93;
			this.barcodeTypeValidation[10].MinLength = 1;
			this.barcodeTypeValidation[10].MaxLength = 999;
			// EAN13 and UCC13 at index 30 use the same rule: at least 12 characters, with 999999
			// as the upper bound.
			this.barcodeTypeValidation[11].BarcodeType = PrintBill.BarcodeTypes.EAN13;
			this.barcodeTypeValidation[11].MinLength = 12;
			this.barcodeTypeValidation[11].MaxLength = 999999;
			// EAN8 allows 7 or 8 characters, so a 6-character value falls below MinLength and a
			// 9-character value exceeds MaxLength.
			this.barcodeTypeValidation[12].BarcodeType = PrintBill.BarcodeTypes.EAN8;
			this.barcodeTypeValidation[12].MinLength = 7;
			this.barcodeTypeValidation[12].MaxLength = 8;
			// FIM has MinLength and MaxLength both set to 1, so the single character is both first
			// and last. The start and end lists therefore apply to the same character, one of A,
			// B, C or D.
			this.barcodeTypeValidation[13].BarcodeType = PrintBill.BarcodeTypes.FIM;
			this.barcodeTypeValidation[13].MustStartWith = "A;B;C;D";
			this.barcodeTypeValidation[13].MustEndWith = "A;B;C;D";
			this.barcodeTypeValidation[13].NumericOnly = false;
			this.barcodeTypeValidation[13].MinLength = 1;
			this.barcodeTypeValidation[13].MaxLength = 1;
			this.barcodeTypeValidation[14].BarcodeType = PrintBill.BarcodeTypes.Industrial2of5;
			this.barcodeTypeValidation[14].MinLength = 1;
			this.barcodeTypeValidation[14].MaxLength = 999;
			// Interleaved2of5 accepts exactly 6 characters, because its minimum and maximum are
			// equal.
			this.barcodeTypeValidation[15].BarcodeType = PrintBill.BarcodeTypes.Interleaved2of5;
			this.barcodeTypeValidation[15].MinLength = 6;
			this.barcodeTypeValidation[15].MaxLength = 6;
			this.barcodeTypeValidation[16].BarcodeType = PrintBill.BarcodeTypes.ISBN;
			this.barcodeTypeValidation[16].MustStartWith = "978";
			this.barcodeTypeValidation[16].MinLength = 9;
			this.barcodeTypeValidation[16].MaxLength = 12;
			this.barcodeTypeValidation[16].SpecifiedLength1 = 9;
			this.barcodeTypeValidation[16].SpecifiedLength2 = 10;
			this.barcodeTypeValidation[16].SpecifiedLength3 = 12;
			this.barcodeTypeValidation[16].SpecifiedLength4 = 13;
			// ITF14 allows 13 or 14 characters.
			this.barcodeTypeValidation[17].BarcodeType = PrintBill.BarcodeTypes.ITF14;
			this.barcodeTypeValidation[17].MinLength = 13;
			this.barcodeTypeValidation[17].MaxLength = 14;
			this.barcodeTypeValidation[18].BarcodeType = PrintBill.BarcodeTypes.JAN13;
			// JAN13 is the only entry with the two-character prefix "49". Its range is 1 to
			// 999999.
			this.barcodeTypeValidation[18].MustStartWith = "49";
			this.barcodeTypeValidation[18].MinLength = 1;
			this.barcodeTypeValidation[18].MaxLength = 999999;
			this.barcodeTypeValidation[19].BarcodeType = PrintBill.BarcodeTypes.LOGMARS;
			this.barcodeTypeValidation[19].MinLength = 1;
			this.barcodeTypeValidation[19].MaxLength = 999;
			// The Plessey and MSI variants have upper bounds of 16 or 17. MSI_2Mod10 and
			// MSI_Mod11_Mod10 allow 16, while the other three allow 17.
			this.barcodeTypeValidation[20].BarcodeType = PrintBill.BarcodeTypes.Modified_Plessey;
			this.barcodeTypeValidation[20].MinLength = 1;
			this.barcodeTypeValidation[20].MaxLength = 17;
			this.barcodeTypeValidation[21].BarcodeType = PrintBill.BarcodeTypes.MSI_2Mod10;
			this.barcodeTypeValidation[21].MinLength = 1;
			this.barcodeTypeValidation[21].MaxLength = 16;
			this.barcodeTypeValidation[22].BarcodeType = PrintBill.BarcodeTypes.MSI_Mod10;
			this.barcodeTypeValidation[22].MinLength = 1;
			this.barcodeTypeValidation[22].MaxLength = 17;
			this.barcodeTypeValidation[23].BarcodeType = PrintBill.BarcodeTypes.MSI_Mod11;
			this.barcodeTypeValidation[23].MinLength = 1;
			this.barcodeTypeValidation[23].MaxLength = 17;
			this.barcodeTypeValidation[24].BarcodeType = PrintBill.BarcodeTypes.MSI_Mod11_Mod10;
			this.barcodeTypeValidation[24].MinLength = 1;
			this.barcodeTypeValidation[24].MaxLength = 16;
			// PHARMACODE allows 2 to 6 characters.
			this.barcodeTypeValidation[25].BarcodeType = PrintBill.BarcodeTypes.PHARMACODE;
			this.barcodeTypeValidation[25].MinLength = 2;
			this.barcodeTypeValidation[25].MaxLength = 6;
			this.barcodeTypeValidation[26].BarcodeType = PrintBill.BarcodeTypes.PostNet;
			this.barcodeTypeValidation[26].MinLength = 5;
			this.barcodeTypeValidation[26].MaxLength = 11;
			// PostNet allows 5 to 11 characters and also lists 5, 6, 9 and 11 as exact lengths,
			// all of which fall within that range. A 7-character value is inside the range but is
			// not among the listed lengths.
			this.barcodeTypeValidation[26].SpecifiedLength1 = 5;
			this.barcodeTypeValidation[26].SpecifiedLength2 = 6;
			this.barcodeTypeValidation[26].SpecifiedLength3 = 9;
			this.barcodeTypeValidation[26].SpecifiedLength4 = 11;
			this.barcodeTypeValidation[27].BarcodeType = PrintBill.BarcodeTypes.Standard2of5;
			this.barcodeTypeValidation[27].MinLength = 1;
			this.barcodeTypeValidation[27].MaxLength = 999;
			this.barcodeTypeValidation[28].BarcodeType = PrintBill.BarcodeTypes.TELEPEN;
			this.barcodeTypeValidation[28].MinLength = 1;
			this.barcodeTypeValidation[28].MaxLength = 999;
			// UCC12 and UPCA at index 33 both allow 11 or 12 characters.
			this.barcodeTypeValidation[29].BarcodeType = PrintBill.BarcodeTypes.UCC12;
			this.barcodeTypeValidation[29].MinLength = 11;
			this.barcodeTypeValidation[29].MaxLength = 12;
			this.barcodeTypeValidation[30].BarcodeType = PrintBill.BarcodeTypes.UCC13;
			this.barcodeTypeValidation[30].MinLength = 12;
			this.barcodeTypeValidation[30].MaxLength = 999999;
			// The two UPC supplemental entries each fix a single length, 2 and 5, by setting
			// MinLength equal to MaxLength.
			this.barcodeTypeValidation[31].BarcodeType = PrintBill.BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT;
			this.barcodeTypeValidation[31].MinLength = 2;
			this.barcodeTypeValidation[31].MaxLength = 2;
			this.barcodeTypeValidation[32].BarcodeType = PrintBill.BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT;
			this.barcodeTypeValidation[32].MinLength = 5;
			this.barcodeTypeValidation[32].MaxLength = 5;
			this.barcodeTypeValidation[33].BarcodeType = PrintBill.BarcodeTypes.UPCA;
			this.barcodeTypeValidation[33].MinLength = 11;
			this.barcodeTypeValidation[33].MaxLength = 12;
			this.barcodeTypeValidation[34].BarcodeType = PrintBill.BarcodeTypes.UPCE;
			this.barcodeTypeValidation[34].MinLength = 8;
			this.barcodeTypeValidation[34].MaxLength = 12;
			// UPCE lists only two exact lengths, 8 and 12, which are also its MinLength and
			// MaxLength, so a value of 9 to 11 characters is within the range but is neither
			// listed length.
			this.barcodeTypeValidation[34].SpecifiedLength1 = 8;
			this.barcodeTypeValidation[34].SpecifiedLength2 = 12;
			this.barcodeTypeValidation[35].BarcodeType = PrintBill.BarcodeTypes.USD8;
			this.barcodeTypeValidation[35].MinLength = 1;
			this.barcodeTypeValidation[35].MaxLength = 999;
			// QR_CODE, DATA_MATRIX and AZTEC clear NumericOnly and use the range 1 to 99999.
			this.barcodeTypeValidation[36].BarcodeType = PrintBill.BarcodeTypes.QR_CODE;
			this.barcodeTypeValidation[36].NumericOnly = false;
			this.barcodeTypeValidation[36].MinLength = 1;
			this.barcodeTypeValidation[36].MaxLength = 99999;
			this.barcodeTypeValidation[37].BarcodeType = PrintBill.BarcodeTypes.DATA_MATRIX;
			this.barcodeTypeValidation[37].NumericOnly = false;
			this.barcodeTypeValidation[37].MinLength = 1;
			this.barcodeTypeValidation[37].MaxLength = 99999;
			this.barcodeTypeValidation[38].BarcodeType = PrintBill.BarcodeTypes.AZTEC;
			this.barcodeTypeValidation[38].NumericOnly = false;
			this.barcodeTypeValidation[38].MinLength = 1;
			this.barcodeTypeValidation[38].MaxLength = 99999;
			// MAXICODE, the two RSS entries and PDF_417 also use the range 1 to 99999 but leave
			// NumericOnly at its default. This is the final entry set, index 42, which matches the
			// 43 objects created above.
			this.barcodeTypeValidation[39].BarcodeType = PrintBill.BarcodeTypes.MAXICODE;
			this.barcodeTypeValidation[39].MinLength = 1;
			this.barcodeTypeValidation[39].MaxLength = 99999;
			this.barcodeTypeValidation[40].BarcodeType = PrintBill.BarcodeTypes.RSS_14;
			this.barcodeTypeValidation[40].MinLength = 1;
			this.barcodeTypeValidation[40].MaxLength = 99999;
			this.barcodeTypeValidation[41].BarcodeType = PrintBill.BarcodeTypes.RSS_EXPANDED;
			this.barcodeTypeValidation[41].MinLength = 1;
			this.barcodeTypeValidation[41].MaxLength = 99999;
			this.barcodeTypeValidation[42].BarcodeType = PrintBill.BarcodeTypes.PDF_417;
			this.barcodeTypeValidation[42].MinLength = 1;
			this.barcodeTypeValidation[42].MaxLength = 99999;
		}
	}
}
