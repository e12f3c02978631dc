using System.Windows.Forms;
using System.Net.Mail;
using System.Drawing.Imaging;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class Print : Form
    {
        /// <summary>
        /// Declares some common parameters for the application
        /// </summary>
        private void DeclareCommonPrintParameters()
        {
            #region Barcode positions

            // Declare array of barcodePositions
            barcodePositions = new BarcodePositions[9];
            for (int i = 0; i < barcodePositions.Length; i++)
            {
                barcodePositions[i] = new BarcodePositions();
            }

            // Text of barcode
            barcodePositions[0].Text = "Vänster";
            // Alignment of barcode
            barcodePositions[0].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.LEFT;
            // Position of label
            barcodePositions[0].BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMLEFT;

            barcodePositions[1].Text = "Centrerad";
            barcodePositions[1].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.CENTER;
            barcodePositions[1].BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMCENTER;

            barcodePositions[2].Text = "Höger";
            barcodePositions[2].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.RIGHT;
            barcodePositions[2].BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMRIGHT;

            barcodePositions[3].Text = "Under Vänster";
            barcodePositions[3].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.LEFT;
            barcodePositions[3].BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMLEFT;

            barcodePositions[4].Text = "Under Centrerad";
            barcodePositions[4].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.CENTER;
            barcodePositions[4].BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMCENTER;

            barcodePositions[5].Text = "Under Höger";
            barcodePositions[5].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.RIGHT;
            barcodePositions[5].BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMRIGHT;

            barcodePositions[6].Text = "Över Vänster";
            barcodePositions[6].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.LEFT;
            barcodePositions[6].BarcodeLabelPositions = BarcodeLib.LabelPositions.TOPLEFT;

            barcodePositions[7].Text = "Över Centrerad";
            barcodePositions[7].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.CENTER;
            barcodePositions[7].BarcodeLabelPositions = BarcodeLib.LabelPositions.TOPCENTER;

            barcodePositions[8].Text = "Över Höger";
            barcodePositions[8].BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.RIGHT;
            barcodePositions[8].BarcodeLabelPositions = BarcodeLib.LabelPositions.TOPRIGHT;

            #endregion

            #region Barcode type validation

            // Declare array of barcode type validations
            barcodeTypeValidation = new BarcodeTypeValidation[43];
            for (int i = 0; i < barcodeTypeValidation.Length; i++)
            {
                barcodeTypeValidation[i] = new BarcodeTypeValidation();
            }

            barcodeTypeValidation[0].BarcodeType = BarcodeTypes.BOOKLAND;
            barcodeTypeValidation[0].MustStartWith = "978";
            barcodeTypeValidation[0].MinLength = 9;
            barcodeTypeValidation[0].MaxLength = 12;
            barcodeTypeValidation[0].SpecifiedLength1 = 9;
            barcodeTypeValidation[0].SpecifiedLength2 = 10;
            barcodeTypeValidation[0].SpecifiedLength3 = 12;
            barcodeTypeValidation[0].SpecifiedLength4 = 13;

            barcodeTypeValidation[1].BarcodeType = BarcodeTypes.Codabar;
            barcodeTypeValidation[1].MustStartWith = "A;B;C;D";
            barcodeTypeValidation[1].MustEndWith = "A;B;C;D";
            barcodeTypeValidation[1].NumericOnly = false;
            barcodeTypeValidation[1].MinLength = 1;
            barcodeTypeValidation[1].MaxLength = 999999;

            barcodeTypeValidation[2].BarcodeType = BarcodeTypes.CODE11;
            barcodeTypeValidation[2].MinLength = 1;
            barcodeTypeValidation[2].MaxLength = 999;

            barcodeTypeValidation[3].BarcodeType = BarcodeTypes.CODE128;
            barcodeTypeValidation[3].MinLength = 1;
            barcodeTypeValidation[3].MaxLength = 999;

            barcodeTypeValidation[4].BarcodeType = BarcodeTypes.CODE128A;
            barcodeTypeValidation[4].MinLength = 1;
            barcodeTypeValidation[4].MaxLength = 999;

            barcodeTypeValidation[5].BarcodeType = BarcodeTypes.CODE128B;
            barcodeTypeValidation[5].MinLength = 1;
            barcodeTypeValidation[5].MaxLength = 999;

            barcodeTypeValidation[6].BarcodeType = BarcodeTypes.CODE128C;
            barcodeTypeValidation[6].MinLength = 1;
            barcodeTypeValidation[6].MaxLength = 999;

            barcodeTypeValidation[7].BarcodeType = BarcodeTypes.CODE39;
            barcodeTypeValidation[7].MinLength = 1;
            barcodeTypeValidation[7].MaxLength = 999;

            barcodeTypeValidation[8].BarcodeType = BarcodeTypes.CODE39_Mod43;
            barcodeTypeValidation[8].MinLength = 1;
            barcodeTypeValidation[8].MaxLength = 999;

            barcodeTypeValidation[9].BarcodeType = BarcodeTypes.CODE39Extended;
            barcodeTypeValidation[9].NumericOnly = false;
            barcodeTypeValidation[9].ASCIIOnly = true;
            barcodeTypeValidation[9].MinLength = 1;
            barcodeTypeValidation[9].MaxLength = 999;

            barcodeTypeValidation[10].BarcodeType = BarcodeTypes.CODE93;
            barcodeTypeValidation[10].MinLength = 1;
            barcodeTypeValidation[10].MaxLength = 999;

            barcodeTypeValidation[11].BarcodeType = BarcodeTypes.EAN13;
            barcodeTypeValidation[11].MinLength = 12;
            barcodeTypeValidation[11].MaxLength = 999999;

            barcodeTypeValidation[12].BarcodeType = BarcodeTypes.EAN8;
            barcodeTypeValidation[12].MinLength = 7;
            barcodeTypeValidation[12].MaxLength = 8;

            barcodeTypeValidation[13].BarcodeType = BarcodeTypes.FIM;
            barcodeTypeValidation[13].MustStartWith = "A;B;C;D";
            barcodeTypeValidation[13].MustEndWith = "A;B;C;D";
            barcodeTypeValidation[13].NumericOnly = false;
            barcodeTypeValidation[13].MinLength = 1;
            barcodeTypeValidation[13].MaxLength = 1;

            barcodeTypeValidation[14].BarcodeType = BarcodeTypes.Industrial2of5;
            barcodeTypeValidation[14].MinLength = 1;
            barcodeTypeValidation[14].MaxLength = 999;

            barcodeTypeValidation[15].BarcodeType = BarcodeTypes.Interleaved2of5;
            barcodeTypeValidation[15].MinLength = 6;
            barcodeTypeValidation[15].MaxLength = 6;

            barcodeTypeValidation[16].BarcodeType = BarcodeTypes.ISBN;
            barcodeTypeValidation[16].MustStartWith = "978";
            barcodeTypeValidation[16].MinLength = 9;
            barcodeTypeValidation[16].MaxLength = 12;
            barcodeTypeValidation[16].SpecifiedLength1 = 9;
            barcodeTypeValidation[16].SpecifiedLength2 = 10;
            barcodeTypeValidation[16].SpecifiedLength3 = 12;
            barcodeTypeValidation[16].SpecifiedLength4 = 13;

            barcodeTypeValidation[17].BarcodeType = BarcodeTypes.ITF14;
            barcodeTypeValidation[17].MinLength = 13;
            barcodeTypeValidation[17].MaxLength = 14;

            barcodeTypeValidation[18].BarcodeType = BarcodeTypes.JAN13;
            barcodeTypeValidation[18].MustStartWith = "49";
            barcodeTypeValidation[18].MinLength = 1;
            barcodeTypeValidation[18].MaxLength = 999999;

            barcodeTypeValidation[19].BarcodeType = BarcodeTypes.LOGMARS;
            barcodeTypeValidation[19].MinLength = 1;
            barcodeTypeValidation[19].MaxLength = 999;

            barcodeTypeValidation[20].BarcodeType = BarcodeTypes.Modified_Plessey;
            barcodeTypeValidation[20].MinLength = 1;
            barcodeTypeValidation[20].MaxLength = 17;

            barcodeTypeValidation[21].BarcodeType = BarcodeTypes.MSI_2Mod10;
            barcodeTypeValidation[21].MinLength = 1;
            barcodeTypeValidation[21].MaxLength = 16;

            barcodeTypeValidation[22].BarcodeType = BarcodeTypes.MSI_Mod10;
            barcodeTypeValidation[22].MinLength = 1;
            barcodeTypeValidation[22].MaxLength = 17;

            barcodeTypeValidation[23].BarcodeType = BarcodeTypes.MSI_Mod11;
            barcodeTypeValidation[23].MinLength = 1;
            barcodeTypeValidation[23].MaxLength = 17;

            barcodeTypeValidation[24].BarcodeType = BarcodeTypes.MSI_Mod11_Mod10;
            barcodeTypeValidation[24].MinLength = 1;
            barcodeTypeValidation[24].MaxLength = 16;

            barcodeTypeValidation[25].BarcodeType = BarcodeTypes.PHARMACODE;
            barcodeTypeValidation[25].MinLength = 2;
            barcodeTypeValidation[25].MaxLength = 6;

            barcodeTypeValidation[26].BarcodeType = BarcodeTypes.PostNet;
            barcodeTypeValidation[26].MinLength = 5;
            barcodeTypeValidation[26].MaxLength = 11;
            barcodeTypeValidation[26].SpecifiedLength1 = 5;
            barcodeTypeValidation[26].SpecifiedLength2 = 6;
            barcodeTypeValidation[26].SpecifiedLength3 = 9;
            barcodeTypeValidation[26].SpecifiedLength4 = 11;

            barcodeTypeValidation[27].BarcodeType = BarcodeTypes.Standard2of5;
            barcodeTypeValidation[27].MinLength = 1;
            barcodeTypeValidation[27].MaxLength = 999;

            barcodeTypeValidation[28].BarcodeType = BarcodeTypes.TELEPEN;
            barcodeTypeValidation[28].MinLength = 1;
            barcodeTypeValidation[28].MaxLength = 999;

            barcodeTypeValidation[29].BarcodeType = BarcodeTypes.UCC12;
            barcodeTypeValidation[29].MinLength = 11;
            barcodeTypeValidation[29].MaxLength = 12;

            barcodeTypeValidation[30].BarcodeType = BarcodeTypes.UCC13;
            barcodeTypeValidation[30].MinLength = 12;
            barcodeTypeValidation[30].MaxLength = 999999;

            barcodeTypeValidation[31].BarcodeType = BarcodeTypes.UPC_SUPPLEMENTAL_2DIGIT;
            barcodeTypeValidation[31].MinLength = 2;
            barcodeTypeValidation[31].MaxLength = 2;

            barcodeTypeValidation[32].BarcodeType = BarcodeTypes.UPC_SUPPLEMENTAL_5DIGIT;
            barcodeTypeValidation[32].MinLength = 5;
            barcodeTypeValidation[32].MaxLength = 5;

            barcodeTypeValidation[33].BarcodeType = BarcodeTypes.UPCA;
            barcodeTypeValidation[33].MinLength = 11;
            barcodeTypeValidation[33].MaxLength = 12;

            barcodeTypeValidation[34].BarcodeType = BarcodeTypes.UPCE;
            barcodeTypeValidation[34].MinLength = 8;
            barcodeTypeValidation[34].MaxLength = 12;
            barcodeTypeValidation[34].SpecifiedLength1 = 8;
            barcodeTypeValidation[34].SpecifiedLength2 = 12;

            barcodeTypeValidation[35].BarcodeType = BarcodeTypes.USD8;
            barcodeTypeValidation[35].MinLength = 1;
            barcodeTypeValidation[35].MaxLength = 999;

            barcodeTypeValidation[36].BarcodeType = BarcodeTypes.QR_CODE;
            barcodeTypeValidation[36].NumericOnly = false;
            barcodeTypeValidation[36].MinLength = 1;
            barcodeTypeValidation[36].MaxLength = 99999;

            barcodeTypeValidation[37].BarcodeType = BarcodeTypes.DATA_MATRIX;
            barcodeTypeValidation[37].NumericOnly = false;
            barcodeTypeValidation[37].MinLength = 1;
            barcodeTypeValidation[37].MaxLength = 99999;

            barcodeTypeValidation[38].BarcodeType = BarcodeTypes.AZTEC;
            barcodeTypeValidation[38].NumericOnly = false;
            barcodeTypeValidation[38].MinLength = 1;
            barcodeTypeValidation[38].MaxLength = 99999;

            barcodeTypeValidation[39].BarcodeType = BarcodeTypes.MAXICODE;
            barcodeTypeValidation[39].MinLength = 1;
            barcodeTypeValidation[39].MaxLength = 99999;

            barcodeTypeValidation[40].BarcodeType = BarcodeTypes.RSS_14;
            barcodeTypeValidation[40].MinLength = 1;
            barcodeTypeValidation[40].MaxLength = 99999;

            barcodeTypeValidation[41].BarcodeType = BarcodeTypes.RSS_EXPANDED;
            barcodeTypeValidation[41].MinLength = 1;
            barcodeTypeValidation[41].MaxLength = 99999;

            barcodeTypeValidation[42].BarcodeType = BarcodeTypes.PDF_417;
            barcodeTypeValidation[42].MinLength = 1;
            barcodeTypeValidation[42].MaxLength = 99999;

            #endregion
        }
    }
}
