/*
 * Defines the types the Print form uses to describe printed layouts. PrintObject holds one box on
 * a page: its position, size, text, font, colours, display conditions, paging values and barcode
 * settings. It gets defaults in its constructor, can be filled from another instance with Copy,
 * and can be reset with Clear. TextTypes names what a box shows. The other enums and the small
 * BarcodePositions and BarcodeTypeValidation classes hold editor modes, barcode kinds and barcode
 * rules. StreamString frames UTF-16 strings on a stream behind a two-byte length, so ReadString
 * reads back what WriteString wrote.
 */
namespace Ekonomi {
    using BarcodeLib;
    using System;
    using System.Data;
    using System.IO;
    using System.Windows.Forms;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Drawing.Printing;
    using System.Security.Cryptography;
    using System.Text;
    using System.IO.Compression;
    public partial class Print : Form {

        /// <summary>
        /// Stored as short. Values are implicit, counting from None = 0 in declaration order, so
        /// inserting a member anywhere but the end renumbers every member after it.
        /// </summary>
        private enum TextTypes : short {
            None,
            FreeText,
            NoTextVertical,
            NoTextHorizontal,
            CompanyName,
            CompanyOrganisationNumber,
            CompanyAddress1,
            CompanyAddress2,
            CompanyZipCode,
            CompanyCity,
            CustomerName,
            CustomerNumber,
            CustomerOrganisationNumber,
            CustomerAddress1,
            CustomerAddress2,
            CustomerZipCode,
            CustomerCity,
            CustomerEmail,
            CustomerBillName,
            CustomerBillAddress1,
            CustomerBillAddress2,
            CustomerBillZipCode,
            CustomerBillCity,
            CustomerYourReference,
            CustomerOurReference,
            BillOcr,
            BillNumber,
            BillTotalAmountExcl,
            BillTotalAmountIncl,
            BillVat,
            PostNumber,
            PostName,
            PostDescription,
            PostEachPriceExcl,
            PostPriceExcl,
            PostPriceIncl,
            PostPriceExclDiscounted,
            PostPriceInclDiscounted,
            PostAmount,
            PostPriceVat,
            PostDiscount,
            PostBillPeriod,
            BillRound,
            BillDate,
            BillDueDate,
            BillCurrency,
            PostAgreementPeriod,
            Title,
            PostBillStart,
            PostBillEnd,
            PostAgreementStart,
            PostAgreementEnd,
            PostCanceled,
            PostCancelDate,
            PostDiscountAmountExcl,
            PostDiscountAmountIncl,
            PostEachPriceIncl,
            Page,
            BillFee,
            BillTotalAmountVat,
            PostUnit,
            BillRemindCount,
            BillRemindDate,
            BillRemindDueDate,
            BillRemindTotalExcl,
            BillRemindTotalIncl,
            BillRemindTotalVat,
            BillRemindTotalDueExcl,
            BillRemindTotalDueIncl,
            BillRemindTotalDueVat,
            BillRemindTotalFeeExcl,
            BillRemindTotalFeeIncl,
            BillRemindTotalFeeVat,
            BillRemindRound,
            BillRemindDaysDue,
            BillRemindInterest,
            PostAgreementFinalEnd,
            CustomerGroup,
            DateNow,
            VerificationNumber,
            VerificationText,
            VerificationDate,
            PostRow,
            BillPaid,
            BillCredited,
            PostOurReference,
            PostCampaign,
            PostSupplier,
            PostOther,
            DocumentTitle,
            DocumentText,
            CustomerCampaign,
            CustomerInterest,
            CustomerOther,
            CustomerTermDays,
            CustomerWeb,
            CustomerFax,
            Comment,
            BillTotalDiscountExcl,
            BillTotalDiscountIncl,
            CustomerCountry,
            CustomerBillCountry,
            CompanyCountry,
            CompanyEmail,
            CompanyWeb,
            CompanyPhone,
            CompanyFax,
            CompanyBankgiro,
            CompanyPlusGiro,
            CompanyAccount,
            OfferDeliveryDate,
            OfferDeliveryMethod,
            CustomerPhone,
            OfferDate,
            CompanyVatNumber,
            OfferNumber,
            DocumentPaymentTerm,
            DocumentDeliveryTerm,
            PostOrderNumber,
            PostOrderDate
        };

        private partial class PrintObject {
            /// <summary>
            /// Sets the same defaults Clear sets, with two differences: BarcodeType starts as
            /// QR_CODE here but None after Clear, and a new TextStringFormat and TextBitmap are
            /// created here, while Clear keeps the existing ones.
            /// </summary>
            public PrintObject() {
                X = 0;
                Y = 0;
                Width = 70;
                Height = 20;
                Active = false;
                HasImage = false;
                // The chained assignment gives both TextRtf and Text the empty string.
                TextRtf = Text = "";
                TextIndex = 0;
                // A fresh StringFormat is created with both alignments set to Near, so text starts
                // at the top left of the box.
                TextStringFormat = new StringFormat();
                TextStringFormat.LineAlignment = StringAlignment.Near;
                TextStringFormat.Alignment = StringAlignment.Near;
                TextVertical = false;
                Type = TextTypes.None;
                Font = new Font("Times New Roman", 12, FontStyle.Regular);
                Rectangle = false;
                Circle = false;
                RectangleSmoothing = 0;
                TextColor = Color.Black;
                GraphicsColor = Color.Black;
                TextBitmap = new Bitmap(20 , 20);
                LineWidth = 2;
                Visible = true;
                Priority = 1;
                BillEqualsAgreement = false;
                BillNotEqualsAgreement = false;
                NumberContains = false;
                NumberContainsText = "";
                FormatOCR = false;
                Move = false;
                Expand = false;
                OnePage = false;
                Exact = false;
                MoveY = 0;
                CopyText = false;
                ExpandCopy = false;
                ExpandCopyMargin = 20;
                TextFormatFrom1 = 0;
                TextFormatFrom2 = 0;
                TextFormatTo1 = 0;
                TextFormatTo2 = 0;
                TextFormatChange1 = 0;
                TextFormatChange2 = 0;
                FirstPageAdd = 1;
                FirstPageMax = 1;
                FirstPageY = 50;
                NextPageAdd = 1;
                NextPageMax = 1;
                NextPageStartY = 50;
                NextPageY = 50;
                SecondPage = false;
                Rotate = 0;
                SumIsNotZero = false;
                SumIsNotZeroReplace = false;
                SumIsNotZeroReplaceText = "";
                DoesContain = false;
                DoesContainText = "";
                DoesntContain = false;
                DoesntContainText = "";
                FormatTextCapitals = false;
                FormatTextCase = false;
                FormatTextMax = 0;
                // The three ID values start at -1, which differs from the IDs an object is given
                // elsewhere.
                ID = -1;
                IDVisible = -1;
                IDNotVisible = -1;
                Barcode = false;
                BarcodeErrorEmpty = true;
                BarcodeErrorGeneric = false;
                BarcodeErrorMessage = false;
                BarcodeType = BarcodeTypes.QR_CODE;
                BarcodeFont = new Font("Times New Roman", 9f, FontStyle.Regular);
                BarcodeIncludeLabel = true;
                BarcodeForeColor = Color.Black;
                BarcodeBackColor = Color.White;
                BarcodeRotate = 0;
                BarcodeAlignmentPositions = AlignmentPositions.CENTER;
                BarcodeLabelPositions = LabelPositions.BOTTOMCENTER;
                BarcodeText = "";
            }
            /// <summary>
            /// Copies each setting from the given object into this one, replacing every property.
            /// Image, Font and TextStringFormat get their own copies. TextBitmap and BarcodeFont
            /// are reference assignments, so both objects then share one Bitmap and one Font.
            /// </summary>
            public void Copy(PrintObject @object) {
                X = @object.X;
                Y = @object.Y;
                Width = @object.Width;
                Height = @object.Height;
                Active = @object.Active;
                HasImage = @object.HasImage;
                // The image is cloned only when the source has HasImage set and an Image.
                // Otherwise this object's Image becomes null, even if the source still holds an
                // image object after DisposeImage.
                Image = @object.HasImage && @object.Image != null ? (Image)@object.Image.Clone() : null;
                TextRtf = @object.TextRtf;
                Text = @object.Text;
                TextIndex = @object.TextIndex;
                // Uses the StringFormat copy constructor so later alignment changes on one object
                // do not show up on the other.
                TextStringFormat = new StringFormat(@object.TextStringFormat);
                TextVertical = @object.TextVertical;
                Type = @object.Type;
                // Cloning matters because Clear disposes this object's Font. Had the reference
                // been shared, clearing the copy would dispose the source's font too.
                Font = @object.Font != null ? (Font)@object.Font.Clone() : null;
                Rectangle = @object.Rectangle;
                Circle = @object.Circle;
                RectangleSmoothing = @object.RectangleSmoothing;
                TextColor = @object.TextColor;
                GraphicsColor = @object.GraphicsColor;
                // Both objects now reference the same Bitmap instance, so disposing or drawing on
                // it through one is seen by the other.
                TextBitmap = @object.TextBitmap;
                LineWidth = @object.LineWidth;
                Visible = @object.Visible;
                Priority = @object.Priority;
                BillEqualsAgreement = @object.BillEqualsAgreement;
                BillNotEqualsAgreement = @object.BillNotEqualsAgreement;
                NumberContains = @object.NumberContains;
                NumberContainsText = @object.NumberContainsText;
                FormatOCR = @object.FormatOCR;
                Move = @object.Move;
                Expand = @object.Expand;
                OnePage = @object.OnePage;
                Exact = @object.Exact;
                MoveY = @object.MoveY;
                CopyText = @object.CopyText;
                ExpandCopy = @object.ExpandCopy;
                ExpandCopyMargin = @object.ExpandCopyMargin;
                TextFormatFrom1 = @object.TextFormatFrom1;
                TextFormatFrom2 = @object.TextFormatFrom2;
                TextFormatTo1 = @object.TextFormatTo1;
                TextFormatTo2 = @object.TextFormatTo2;
                TextFormatChange1 = @object.TextFormatChange1;
                TextFormatChange2 = @object.TextFormatChange2;
                FirstPageAdd = @object.FirstPageAdd;
                FirstPageMax = @object.FirstPageMax;
                FirstPageY = @object.FirstPageY;
                NextPageAdd = @object.NextPageAdd;
                NextPageMax = @object.NextPageMax;
                NextPageStartY = @object.NextPageStartY;
                NextPageY = @object.NextPageY;
                SecondPage = @object.SecondPage;
                Rotate = @object.Rotate;
                SumIsNotZero = @object.SumIsNotZero;
                SumIsNotZeroReplace = @object.SumIsNotZeroReplace;
                SumIsNotZeroReplaceText = @object.SumIsNotZeroReplaceText;
                DoesContain = @object.DoesContain;
                DoesContainText = @object.DoesContainText;
                DoesntContain = @object.DoesntContain;
                DoesntContainText = @object.DoesntContainText;
                FormatTextCapitals = @object.FormatTextCapitals;
                FormatTextCase = @object.FormatTextCase;
                FormatTextMax = @object.FormatTextMax;
                ID = @object.ID;
                IDVisible = @object.IDVisible;
                IDNotVisible = @object.IDNotVisible;
                Barcode = @object.Barcode;
                BarcodeErrorEmpty = @object.BarcodeErrorEmpty;
                BarcodeErrorGeneric = @object.BarcodeErrorGeneric;
                BarcodeErrorMessage = @object.BarcodeErrorMessage;
                BarcodeType = @object.BarcodeType;
                BarcodeFont = @object.BarcodeFont;
                BarcodeIncludeLabel = @object.BarcodeIncludeLabel;
                BarcodeForeColor = @object.BarcodeForeColor;
                BarcodeBackColor = @object.BarcodeBackColor;
                BarcodeRotate = @object.BarcodeRotate;
                BarcodeAlignmentPositions = @object.BarcodeAlignmentPositions;
                BarcodeLabelPositions = @object.BarcodeLabelPositions;
                BarcodeText = @object.BarcodeText;
            }
            /// <summary>
            /// Returns the object to its default state so it can be reused. It disposes the current
            /// image and font before replacing them.
            /// </summary>
            public void Clear() {
                X = 0;
                Y = 0;
                Width = 70;
                Height = 20;
                Active = false;
                HasImage = false;
                // Any exception thrown while disposing the image is caught and ignored, so the
                // rest of the reset still runs.
                try {
                    Image image = this.Image;
                    if (image != null) {
                        image.Dispose();
                    }
                } catch (Exception) {

                }
                TextRtf = "";
                Text = "";
                TextIndex = 0;
                Type = TextTypes.None;
                // The old font is disposed before the new default is created, releasing its GDI
                // handle. This is only safe because Copy gives each object its own cloned Font.
                Font font = this.Font;
                if (font != null) {
                    font.Dispose();
                }

                Font = new Font("Times New Roman", 12, FontStyle.Regular);
                // Only the two alignments of the existing StringFormat are reset; any other
                // settings it holds are kept.
                TextStringFormat.LineAlignment = StringAlignment.Near;
                TextStringFormat.Alignment = StringAlignment.Near;
                TextVertical = false;
                Rectangle = false;
                Circle = false;
                RectangleSmoothing = 0;
                TextColor = Color.Black;
                GraphicsColor = Color.Black;
                LineWidth = 2;
                Visible = true;
                Priority = 1;
                BillEqualsAgreement = false;
                BillNotEqualsAgreement = false;
                NumberContains = false;
                NumberContainsText = "";
                FormatOCR = false;
                Move = false;
                Expand = false;
                OnePage = false;
                Exact = false;
                MoveY = 0;
                CopyText = false;
                ExpandCopy = false;
                ExpandCopyMargin = 20;
                TextFormatFrom1 = 0;
                TextFormatFrom2 = 0;
                TextFormatTo1 = 0;
                TextFormatTo2 = 0;
                TextFormatChange1 = 0;
                TextFormatChange2 = 0;
                FirstPageAdd = 1;
                FirstPageMax = 1;
                FirstPageY = 50;
                NextPageAdd = 1;
                NextPageMax = 1;
                NextPageStartY = 50;
                NextPageY = 50;
                SecondPage = false;
                Rotate = 0;
                SumIsNotZero = false;
                SumIsNotZeroReplace = false;
                SumIsNotZeroReplaceText = "";
                DoesContain = false;
                DoesContainText = "";
                DoesntContain = false;
                DoesntContainText = "";
                FormatTextCapitals = false;
                FormatTextCase = false;
                FormatTextMax = 0;
                ID = -1;
                IDVisible = -1;
                IDNotVisible = -1;
                Barcode = false;
                BarcodeErrorEmpty = true;
                BarcodeErrorGeneric = false;
                BarcodeErrorMessage = false;
                // Unlike the constructor, which starts with QR_CODE, a cleared object has no
                // barcode type.
                BarcodeType = BarcodeTypes.None;
                BarcodeFont = new Font("Times New Roman", 9f, FontStyle.Regular);
                BarcodeIncludeLabel = true;
                BarcodeForeColor = Color.Black;
                BarcodeBackColor = Color.White;
                BarcodeRotate = 0;
                BarcodeAlignmentPositions = AlignmentPositions.CENTER;
                BarcodeLabelPositions = LabelPositions.BOTTOMCENTER;
                BarcodeText="";
            }
            /// <summary>
            /// Returns the top-left corner as a Point built from X and Y.
            /// </summary>
            public Point Location() {
                return new Point(this.X, this.Y);
            }
            /// <summary>
            /// Adds the size to the origin. For example, X = 10, Y = 5, Width = 70, Height = 20
            /// gives (80, 25); with constructor defaults the result is (70, 20).
            /// </summary>
            public Point LowerRightLocation() {
                return new Point(this.Width + this.X, this.Height + this.Y);
            }
            /// <summary>
            /// Plain read access to the Active flag that SetActive below writes.
            /// </summary>
            public bool GetActive() {
                return this.Active;
            }
            public void SetActive(bool active) {
                this.Active = active;
            }
            /// <summary>
            /// Clears HasImage first, so even if Dispose throws, which is caught and ignored, Copy
            /// will no longer clone this object's image.
            /// </summary>
            public void DisposeImage() {
                this.HasImage = false;
                try {
                    Image image = this.Image;
                    if (image != null) {
                        image.Dispose();
                    }
                } catch (Exception) {

                }
            }

        }

        /// <summary>
        /// Declared as short, with None = 0 and Object = 1.
        /// </summary>
        public enum ObjectTypes : short {
            None,
            Object
        }

        /// <summary>
        /// Stored as short with implicit values from None = 0. Reordering members changes their
        /// numbers.
        /// </summary>
        private enum DrawingModes : short {
            None,
            Add,
            AddHorizontal,
            AddVertical,
            AddRectangle,
            AddImage,
            AddBarcode,
            Move,
            Resize,
            Scroll,
            RightClickMenu,
            AdjustX,
            AdjustY,
            AdjustWidth,
            AdjustHeight

        }
        /// <summary>
        /// Three choices held as short: Both = 0, Vertical = 1, Horizontal = 2.
        /// </summary>
        private enum Margins : short {
            Both,
            Vertical,
            Horizontal
        }
        /// <summary>
        /// Holds a text together with BarcodeLib alignment and label positions, defaulting to an
        /// empty text, CENTER alignment and BOTTOMCENTER label.
        /// </summary>
        public class BarcodePositions {
            public string Text;
            public BarcodeLib.AlignmentPositions BarcodeAlignmentPositions;
            public BarcodeLib.LabelPositions BarcodeLabelPositions;
            public BarcodePositions() {
                Text = "";
                BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.CENTER;
                BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMCENTER;
            }
        }

        public partial class BarcodeTypeValidation {
            public string MustStartWith;
            public string MustEndWith;
            public bool NumericOnly;
            public bool ASCIIOnly;
            public int MinLength;
            public int MaxLength;
            public int SpecifiedLength1;
            public int SpecifiedLength2;
            public int SpecifiedLength3;
            public int SpecifiedLength4;
            public int SpecifiedLength5;
            /// <summary>
            /// Defaults allow any digits-only string from 1 to 999999 characters long, with no
            /// required start or end text.
            /// </summary>
            public BarcodeTypeValidation() {
                BarcodeType = Print.BarcodeTypes.None;
                MustStartWith = "";
                MustEndWith = "";
                NumericOnly = true;
                ASCIIOnly = false;
                MinLength = 1;
                MaxLength = 999999;
                // The five specified lengths start at -1, a value no string length can have.
                SpecifiedLength1 = -1;
                SpecifiedLength2 = -1;
                SpecifiedLength3 = -1;
                SpecifiedLength4 = -1;
                SpecifiedLength5 = -1;
            }
        }

        /// <summary>
        /// Backed by int with implicit values from None = 0 upward in declaration order, so QR_CODE
        /// and the names after it shift if a member is inserted before them.
        /// </summary>
        public enum BarcodeTypes : int {
            None,
            BOOKLAND,
            Codabar,
            CODE11,
            CODE128,
            CODE128A,
            CODE128B,
            CODE128C,
            CODE39,
            CODE39_Mod43,
            CODE39Extended,
            CODE93,
            EAN13,
            EAN8,
            FIM,
            Industrial2of5,
            Interleaved2of5,
            ISBN,
            ITF14,
            JAN13,
            LOGMARS,
            Modified_Plessey,
            MSI_2Mod10,
            MSI_Mod10,
            MSI_Mod11,
            MSI_Mod11_Mod10,
            PHARMACODE,
            PostNet,
            Standard2of5,
            TELEPEN,
            UCC12,
            UCC13,
            UNSPECIFIED,
            UPC_SUPPLEMENTAL_2DIGIT,
            UPC_SUPPLEMENTAL_5DIGIT,
            UPCA,
            UPCE,
            USD8,
            QR_CODE,
            DATA_MATRIX,
            AZTEC,
            PDF_417,
            MAXICODE,
            RSS_14,
            RSS_EXPANDED
        }
        #region StreamString
        /// <summary>
        /// Sends strings over any Stream as a two-byte big-endian byte count followed by the UTF-16
        /// bytes. Both ends must use this class, or the same framing, for messages to line up.
        /// </summary>
        public class StreamString {
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;
            /// <summary>
            /// The stream is not owned here. It is stored as given and never closed or disposed by
            /// this class.
            /// </summary>
            public StreamString(Stream ioStream) {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }
            /// <summary>
            /// Reads one framed string. The two length bytes give the byte count, that many bytes
            /// are read, and the buffer is decoded as UTF-16.
            /// </summary>
            public string ReadString() {
                int len = 0;
                // The high byte comes first. For example, bytes 0x01 then 0x02 give 1 * 256 + 2 =
                // 258 bytes, which decodes to 129 UTF-16 characters. At end of stream ReadByte
                // returns -1, so the computed length is negative and allocating the buffer throws.
                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0, read;
                // Read may return fewer bytes than requested, so the loop keeps reading until len
                // bytes arrive or Read returns 0. If the stream ends early, the unfilled tail of
                // the buffer stays zero and is decoded with the rest.
                while (offset < len && (read = ioStream.Read(inBuffer, offset, len - offset)) > 0) {
                    offset += read;
                }

                // Decodes with the same UnicodeEncoding WriteString uses, so both sides agree on
                // UTF-16 little-endian byte order.
                return streamEncoding.GetString(inBuffer);
            }
            /// <summary>
            /// Writes one framed string and returns a byte count: the full encoded length plus the
            /// two prefix bytes. For example, "ab" encodes to 4 bytes, writes 0x00 0x04 and then
            /// the 4 bytes, and returns 6.
            /// </summary>
            public int WriteString(string outString) {
                int len=0;
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                len = outBuffer.Length;
                // Two bytes can express at most 65535. An encoding longer than that is written
                // only up to 65535 bytes, and the prefix becomes 0xFF 0xFF.
                if (len > UInt16.MaxValue) {
                    len = (int)UInt16.MaxValue;
                }
                // Writes the high byte, then the low byte, in the order ReadString expects. For
                // 300 bytes this writes 1 and then 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flushes each message immediately so a reader waiting on the other end of the
                // stream receives it without further writes.
                ioStream.Flush();

                return outBuffer.Length + 2;
            }
        }
        #endregion
        /// <summary>
        /// Held as short with None = 0, and values follow declaration order.
        /// </summary>
        private enum SqlTransactionType : short {
            None,
            Select,
            MultiSelect,
            Update,
            MultiUpdate,
            Insert,
            MultiInsert,
            Delete,
            MultiDelete,
            SelectAndExport,
            SelectAndPrint
        }

        /// <summary>
        /// Three levels stored as short: None = 0, Limited = 1 and Full = 2.
        /// </summary>
        public enum UserAccess : short {
            None,
            Limited,
            Full
        }
    }
}
