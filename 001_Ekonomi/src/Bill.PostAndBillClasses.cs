/*
 * Defines the nested data types that the Bill form works with: enums for an action state, a user
 * access level and an SQL transaction kind, plain record classes for service, agreement and fee
 * posts, bills and bill exceptions, and a small framed-string reader/writer over a stream. Each
 * record class has a constructor that sets defaults and a Copy method that overwrites the target's
 * fields from another instance, so callers can reuse one object instead of allocating a new one.
 * StreamString frames each string as a two-byte big-endian length followed by UTF-16 bytes, and
 * ReadString expects exactly what WriteString produced.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;


namespace Ekonomi

{

    public partial class Bill : Form

    {
        #region Actions
        /// <summary>
        /// Backed by short with explicit values, so the numbers stay fixed even if members are
        /// reordered or new ones are inserted.
        /// </summary>
        enum Action : short
        {
            None = 0,
            CustomerSearch = 1,
            BillException = 2,
            CustomerSearchFinal = 3,
            Months = 4
        }
        #endregion

        #region Structures
        partial class ServicePosts

        {

            /// <summary>
            /// Overwrites the listed fields of this instance with the values from copy, field by
            /// field. Strings end up shared between the two objects, which is harmless because .NET
            /// strings are immutable; DateTime and numeric fields are value copies. A null copy
            /// throws NullReferenceException at the first field read.
            /// </summary>
            public void Copy(ServicePosts copy)

            {
                this.HasBeenMerged = copy.HasBeenMerged;
                this.OrderServiceID = copy.OrderServiceID;
                this.CustomerID = copy.CustomerID;
                this.CustomerNumber = copy.CustomerNumber;

                this.OrganisationNumber = copy.OrganisationNumber;

                this.Number = copy.Number;

            	this.Name = copy.Name;

                this.TermDays = copy.TermDays;

                this.BillID = copy.BillID;

            	this.TemplateServiceID = copy.TemplateServiceID;
                this.Amount = copy.Amount;
                this.Price = copy.Price;

                this.EachPriceExcl = copy.EachPriceExcl;
                this.EachPriceIncl = copy.EachPriceIncl;

                this.PriceExcl = copy.PriceExcl;
                this.PriceIncl = copy.PriceIncl;

                this.PriceExclDiscounted = copy.PriceExclDiscounted;
                this.PriceInclDiscounted = copy.PriceInclDiscounted;

            	this.Discount = copy.Discount;

            	this.Description = copy.Description;

            	this.BillDate = copy.BillDate;

            	this.Unit = copy.Unit;

            	this.Currency = copy.Currency;

            	this.VatText = copy.VatText;

            	this.VatPercent = copy.VatPercent;

            	this.Vat = copy.Vat;

            	this.CustomerSchedule = copy.CustomerSchedule;

            	this.CustomerIntervall = copy.CustomerIntervall;

            	this.CustomerBillDate = copy.CustomerBillDate;

            	this.PostFinalised = copy.PostFinalised;

            	this.RowCount = copy.RowCount;

            	this.OurReference = copy.OurReference;

            	this.Campaign = copy.Campaign;

            	this.Supplier = copy.Supplier;

            	this.Other = copy.Other;

            	this.OfferID = copy.OfferID;

            	this.TermID = copy.TermID;

            	this.TermDeliveryID = copy.TermDeliveryID;

                this.OrderNumber = copy.OrderNumber;

            	this.OrderDate = copy.OrderDate;

            }

        }

        /// <summary>
        /// Flat record for one agreement post, holding identifiers, pricing, VAT, term and renewal
        /// settings, and customer scheduling data. All members are public fields with no
        /// validation, so any range checks must be done by the code that fills them.
        /// </summary>
        class AgreementPosts

        {

            public bool HasBeenMerged;

            public string OrderAgreementID;

            public string CustomerID;
            public string CustomerNumber;

            public string OrganisationNumber;

            public string Number;

            public string Name;

            /// <summary>
            /// Int16 caps this at 32767; larger values must be rejected before assignment or they
            /// will not fit.
            /// </summary>
            public Int16 TermDays;

            public string BillID;

            public string TemplateAgreementID;

            public double Amount;

            public double Price;

            public double EachPriceExcl;

            public double EachPriceIncl;

            public double PriceExcl;
            public double PriceIncl;

            public double PriceExclDiscounted;
            public double PriceInclDiscounted;

            public double Discount;

            public Int16 Length;

            public Int16 BillIntervall;

            public Int16 BillIntervallDays;

            public Int16 CancelTime;

            public bool Renew;

            public bool UpdatePrice;

            public string Description;

            public DateTime StartDate;

            public DateTime BillDate;

            public bool Canceled;

            public DateTime CanceledDate;

            public bool KeepBilling;

            public string Unit;

            public string Currency;

            public string VatText;

            /// <summary>
            /// VatPercent is a float while Vat and every price field are double, so mixing them in
            /// arithmetic widens the float to double.
            /// </summary>
            public float VatPercent;

            public double Vat;

            public bool ShouldBeRenewed;

            public bool ShouldBeTerminated;

            public bool CustomerSchedule;

            public Int16 CustomerIntervall;

            public DateTime CustomerBillDate;

            public bool PostFinalised;

            public Int16 RowCount;

            public string OurReference;

            public string Campaign;

            public string Supplier;

            public string Other;

            public string OfferID;

            public string TermID;

            public string TermDeliveryID;

            public DateTime OrderDate;

            public string OrderNumber;

            /// <summary>
            /// Sets every field to a neutral starting value: empty strings, zero numbers and false
            /// flags, with a few deliberate exceptions noted below.
            /// </summary>
            public AgreementPosts()
            {
                HasBeenMerged = false;
                string emptyStr = "";
                OrderAgreementID = emptyStr;
                CustomerID = emptyStr;
                CustomerNumber = emptyStr;
                OrganisationNumber = emptyStr;
                Number = emptyStr;
                Name = emptyStr;
                TermDays = 0;
                BillID = emptyStr;
                TemplateAgreementID = emptyStr;
                Amount = 0;
                Price = 0;
                EachPriceExcl = 0;
                EachPriceIncl = 0;
                PriceExcl = 0;
                PriceIncl = 0;
                PriceExclDiscounted = 0;
                PriceInclDiscounted = 0;
                Discount = 0;
                Length = 0;
                BillIntervall = 0;
                BillIntervallDays = 0;
                CancelTime = 0;
                Renew = false;
                UpdatePrice = false;
                Description = emptyStr;
                // Each date defaults to the moment of construction, so two instances created at
                // different times start with different dates, and an unset date cannot be told
                // apart from a real one.
                StartDate = System.DateTime.Now;
                BillDate = System.DateTime.Now;
                Canceled = false;
                CanceledDate = System.DateTime.Now;
                KeepBilling = false;
                string zeroStr = "";
                Unit = zeroStr;
                Currency = zeroStr;
                VatText = zeroStr;
                VatPercent = 0;
                Vat = 0;
                ShouldBeRenewed = false;
                ShouldBeTerminated = false;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                CustomerBillDate = System.DateTime.Now;
                PostFinalised = false;
                // RowCount starts at 1 rather than 0, so a fresh post already counts as one row.
                RowCount = 1;
                string noEmptyStr = emptyStr;
                OurReference = noEmptyStr;
                Campaign = noEmptyStr;
                Supplier = noEmptyStr;
                Other = noEmptyStr;
                // These three IDs default to "-1" instead of an empty string, unlike the other
                // string fields, so code reading them sees a numeric-looking sentinel when nothing
                // has been assigned.
                string noEmptyZero = "-1";
                OfferID = noEmptyZero;
                TermID = noEmptyZero;
                TermDeliveryID = noEmptyZero;
                OrderNumber = noEmptyStr;
                OrderDate = System.DateTime.Now;
            }
            /// <summary>
            /// Overwrites all of the class's fields from copy in declaration order. Any field added
            /// to the class must also be added here, or Copy will silently leave it at its old
            /// value.
            /// </summary>
            public void Copy(AgreementPosts copy)

            {
                this.HasBeenMerged = copy.HasBeenMerged;
                this.OrderAgreementID = copy.OrderAgreementID;
            	this.CustomerID = copy.CustomerID;
                this.CustomerNumber = copy.CustomerNumber;

                this.OrganisationNumber = copy.OrganisationNumber;

                this.Number = copy.Number;

                this.Name = copy.Name;

                this.TermDays = copy.TermDays;

                this.BillID = copy.BillID;

            	this.TemplateAgreementID = copy.TemplateAgreementID;

                this.Amount = copy.Amount;

                this.Price = copy.Price;

                this.EachPriceExcl = copy.EachPriceExcl;
                this.EachPriceIncl = copy.EachPriceIncl;

                this.PriceExcl = copy.PriceExcl;
                this.PriceIncl = copy.PriceIncl;

                this.PriceExclDiscounted = copy.PriceExclDiscounted;
                this.PriceInclDiscounted = copy.PriceInclDiscounted;

                this.Discount = copy.Discount;

                this.Length = copy.Length;

                this.BillIntervall = copy.BillIntervall;

                this.BillIntervallDays = copy.BillIntervallDays;

            	this.CancelTime = copy.CancelTime;

            	this.Renew = copy.Renew;

            	this.UpdatePrice = copy.UpdatePrice;

            	this.Description = copy.Description;

            	this.StartDate = copy.StartDate;

            	this.BillDate = copy.BillDate;

            	this.Canceled = copy.Canceled;

            	this.CanceledDate = copy.CanceledDate;

            	this.KeepBilling = copy.KeepBilling;

            	this.Unit = copy.Unit;

            	this.Currency = copy.Currency;

            	this.VatText = copy.VatText;

            	this.VatPercent = copy.VatPercent;

            	this.Vat = copy.Vat;

            	this.ShouldBeRenewed = copy.ShouldBeRenewed;

            	this.ShouldBeTerminated = copy.ShouldBeTerminated;

            	this.CustomerSchedule = copy.CustomerSchedule;

            	this.CustomerIntervall = copy.CustomerIntervall;

            	this.CustomerBillDate = copy.CustomerBillDate;

            	this.PostFinalised = copy.PostFinalised;

            	this.RowCount = copy.RowCount;

            	this.OurReference = copy.OurReference;

            	this.Campaign = copy.Campaign;

            	this.Supplier = copy.Supplier;

            	this.Other = copy.Other;

            	this.OfferID = copy.OfferID;

            	this.TermID = copy.TermID;

            	this.TermDeliveryID = copy.TermDeliveryID;

                this.OrderNumber = copy.OrderNumber;

            	this.OrderDate = copy.OrderDate;

            }

        }

        /// <summary>
        /// Record for one fee post. It has the same identity and pricing fields as the agreement
        /// posts but no term, renewal or cancellation data, and it adds the BillFee and DoThis
        /// flags.
        /// </summary>
        class FeePosts

        {

            public bool HasBeenMerged;

            public string OrderFeeID;

            public string CustomerID;
            public string CustomerNumber;

            public string OrganisationNumber;

            public string Number;

            public string Name;

            public Int16 TermDays;

            public string BillID;

            public string TemplateFeeID;

            public double Price;

            public double Amount;

            public double EachPriceExcl;

            public double EachPriceIncl;

            public double PriceExcl;
            public double PriceIncl;

            public double PriceExclDiscounted;
            public double PriceInclDiscounted;

            public string Description;

            public bool BillFee;

            public DateTime BillDate;

            public string Currency;

            public string VatText;

            public float VatPercent;

            public double Vat;

            public bool CustomerSchedule;

            public Int16 CustomerIntervall;

            public DateTime CustomerBillDate;

            public bool DoThis;

            public bool PostFinalised;

            public Int16 RowCount;

            public string Other;

            public DateTime OrderDate;

            public string OrderNumber;

            /// <summary>
            /// Defaults mirror AgreementPosts: empty strings, zeros, false flags, and dates taken
            /// from DateTime.Now at construction.
            /// </summary>
            public FeePosts()
            {
                HasBeenMerged = false;
                string emptyStr = "";
                OrderFeeID = emptyStr;
                CustomerID = emptyStr;
                CustomerNumber = emptyStr;
                OrganisationNumber = emptyStr;
                Number = emptyStr;
                Name = emptyStr;
                TermDays = 0;
                BillID = emptyStr;
                TemplateFeeID = emptyStr;
                Price = 0;
                Amount = 0;
                EachPriceExcl = 0;
                EachPriceIncl = 0;
                PriceExcl = 0;
                PriceIncl = 0;
                PriceExclDiscounted = 0;
                PriceInclDiscounted = 0;
                Description = emptyStr;
                BillFee = false;
                string zeroStr = "";
                BillDate = System.DateTime.Now;
                Currency = zeroStr;
                VatText = zeroStr;
                VatPercent = 0;
                Vat = 0;
                CustomerSchedule = false;
                CustomerIntervall = 0;
                CustomerBillDate = System.DateTime.Now;
                DoThis = false;
                PostFinalised = false;
                // As with agreements, a new fee post starts with RowCount 1.
                RowCount = 1;
                string noEmptyStr = "";
                Other = noEmptyStr;
                OrderNumber = noEmptyStr;
                OrderDate = System.DateTime.Now;
            }
            /// <summary>
            /// Overwrites every FeePosts field from copy. A new field must be added here as well,
            /// or it will not be carried over.
            /// </summary>
            public void Copy(FeePosts copy)

            {
                this.HasBeenMerged = copy.HasBeenMerged;
                this.OrderFeeID = copy.OrderFeeID;
            	this.CustomerID = copy.CustomerID;
                this.CustomerNumber = copy.CustomerNumber;

                this.OrganisationNumber = copy.OrganisationNumber;

                this.Number = copy.Number;

                this.Name = copy.Name;

                this.TermDays = copy.TermDays;

                this.BillID = copy.BillID;

            	this.TemplateFeeID = copy.TemplateFeeID;

                this.Price = copy.Price;

                this.Amount = copy.Amount;

                this.EachPriceExcl = copy.EachPriceExcl;
                this.EachPriceIncl = copy.EachPriceIncl;

                this.PriceExcl = copy.PriceExcl;
                this.PriceIncl = copy.PriceIncl;

                this.PriceExclDiscounted = copy.PriceExclDiscounted;
                this.PriceInclDiscounted = copy.PriceInclDiscounted;

            	this.Description = copy.Description;

            	this.BillFee = copy.BillFee;

            	this.BillDate = copy.BillDate;

            	this.Currency = copy.Currency;

            	this.VatText = copy.VatText;

            	this.VatPercent = copy.VatPercent;

            	this.Vat = copy.Vat;

            	this.CustomerSchedule = copy.CustomerSchedule;

            	this.CustomerIntervall = copy.CustomerIntervall;

            	this.CustomerBillDate = copy.CustomerBillDate;

            	this.DoThis = copy.DoThis;

            	this.PostFinalised = copy.PostFinalised;

            	this.RowCount = copy.RowCount;

            	this.Other = copy.Other;

                this.OrderNumber = copy.OrderNumber;

            	this.OrderDate = copy.OrderDate;

            }

        }

        /// <summary>
        /// Minimal header record for one bill: its ID, number, OCR reference, customer and date.
        /// </summary>
        class Bills {

            public string BillID;
            public string BillNumber;
            public string OCR;
            public string CustomerID;
            public DateTime BillDate;

            /// <summary>
            /// The strings start empty and BillDate is set to the current time at construction.
            /// </summary>
            public Bills() {
                string empty = "";
                BillID = empty;
                CustomerID = empty;
                BillNumber = empty;
                OCR = empty;
                BillDate = System.DateTime.Now;
            }
            /// <summary>
            /// Copies all five fields from copy; a null argument throws NullReferenceException.
            /// </summary>
            public void Copy(Bills copy) {
                BillID = copy.BillID;
                CustomerID = copy.CustomerID;
                BillNumber = copy.BillNumber;
                OCR = copy.OCR;
                BillDate = copy.BillDate;
            }
        }

        /// <summary>
        /// Holds per-customer flags that alter billing, identified by Name and Number. The short
        /// IntIncreaseBillDate sits next to the BoolIncreaseBillDate flag.
        /// </summary>
        class BillExceptions {
            public string Name, Number;
            public Boolean LastBill, FirstBill, StartBill,
                           BoolIncreaseBillDate, IgnoreCustomer;
            public short IntIncreaseBillDate;
            /// <summary>
            /// All flags start false and the increase count starts at 0, so a fresh instance
            /// changes nothing until it is filled in.
            /// </summary>
            public BillExceptions() {
                string empty = "";
                Name = empty;
                Number = empty;
                LastBill = false;
                FirstBill = false;
                StartBill = false;
                BoolIncreaseBillDate = false;
                IntIncreaseBillDate = 0;
                IgnoreCustomer = false;
            }
            /// <summary>
            /// Copies all eight fields from copy into this instance.
            /// </summary>
            public void Copy(BillExceptions copy) {
                Name = copy.Name;
                Number = copy.Number;
                LastBill = copy.LastBill;
                FirstBill = copy.FirstBill;
                StartBill = copy.StartBill;
                BoolIncreaseBillDate = copy.BoolIncreaseBillDate;
                IntIncreaseBillDate = copy.IntIncreaseBillDate;
                IgnoreCustomer = copy.IgnoreCustomer;
            }
        }
        #endregion

        #region User access
        /// <summary>
        /// The values rise with access level (None 0, Limited 1, Full 2), so numeric comparisons
        /// between them follow that order.
        /// </summary>
        public enum UserAccess : short
        {
            None = 0,
            Limited = 1,
            Full = 2
        }
        #endregion


        #region StreamString Class
        /// <summary>
        /// Reads and writes length-prefixed UTF-16 strings on a stream; both ends must use this
        /// class or the same framing.
        /// </summary>
        public class StreamString
        {
            /// <summary>
            /// The stream is only stored here; StreamString never closes or disposes it, so the
            /// caller keeps ownership.
            /// </summary>
            public Stream ioStream;
            public UnicodeEncoding streamEncoding;

            /// <summary>
            /// UnicodeEncoding's default constructor uses little-endian UTF-16, which WriteString
            /// and ReadString share, and GetBytes adds no byte-order mark.
            /// </summary>
            public StreamString(Stream ioStream)
            {
                this.ioStream = ioStream;
                streamEncoding = new UnicodeEncoding();
            }

            /// <summary>
            /// Reads one frame: a two-byte length, then that many payload bytes decoded as UTF-16.
            /// </summary>
            public string ReadString()
            {
                int len;

                // The length is big-endian, high byte first. For example, bytes 0x01 then 0x2C
                // give 1*256 + 44 = 300 bytes, which is 150 UTF-16 characters.
                len = ioStream.ReadByte() * 256;
                len += ioStream.ReadByte();
                var inBuffer = new byte[len];
                int offset = 0;
                // Stream.Read may return fewer bytes than requested, for example on pipes and
                // sockets, so the loop keeps reading until the full declared length has arrived.
                while (offset < len)
                {
                    int read = ioStream.Read(inBuffer, offset, len - offset);
                    // A return of 0 means the stream has ended. The loop stops, and any bytes not
                    // yet filled stay zero and decode as '\0' characters.
                    if (read <= 0)
                    {
                        break;
                    }
                    offset += read;
                }

                // The whole buffer is decoded, so the result always has len/2 characters whether
                // or not every byte was actually received.
                return streamEncoding.GetString(inBuffer);
            }

            /// <summary>
            /// Encodes the string as UTF-16, writes the two-byte length header and then the
            /// payload, and flushes the stream.
            /// </summary>
            public int WriteString(string outString)
            {
                byte[] outBuffer = streamEncoding.GetBytes(outString);
                int len;

                len = outBuffer.Length;
                // The header holds at most 65535, so a longer payload is capped to that many bytes
                // and anything beyond is not written.
                if (len > UInt16.MaxValue)
                {
                    len = (int)UInt16.MaxValue;
                }
                // The length goes out high byte first, matching ReadString. For 300 bytes this
                // writes 300/256 = 1, then 300 & 255 = 44.
                ioStream.WriteByte((byte)(len / 256));
                ioStream.WriteByte((byte)(len & 255));
                ioStream.Write(outBuffer, 0, len);
                // Flush pushes the frame through to the underlying stream, so the reader is not
                // left waiting on buffered bytes.
                ioStream.Flush();

                // Returns the encoded length plus the two header bytes. For example, "Hej" encodes
                // to 6 bytes, the frame written is 00 06 followed by those 6 bytes, and the method
                // returns 8.
                return outBuffer.Length + 2;
            }
        }
        #endregion
        #region SqlTransactionType
        /// <summary>
        /// Private short-backed enum with fixed values 0 to 10 that names the kind of SQL
        /// operation: single or multi variants of select, update, insert and delete, plus select
        /// combined with export or print.
        /// </summary>
        private enum SqlTransactionType : short
        {
            None = 0,
            Select = 1,
            MultiSelect = 2,
            Update = 3,
            MultiUpdate = 4,
            Insert = 5,
            MultiInsert = 6,
            Delete = 7,
            MultiDelete = 8,
            SelectAndExport = 9,
            SelectAndPrint = 10
        }
        #endregion
    }
}
