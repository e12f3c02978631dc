/*
 * Defines the data types the bill-printing form works with: a positioned layout element that can
 * be reset to defaults, copied and located on the page; plain record classes for service,
 * agreement and fee posts, bills and bill exceptions; a length-prefixed UTF-16 string reader and
 * writer over any Stream; and enumerations for text fields, barcode kinds, tables, access levels
 * and SQL operation kinds. The record classes share one pattern: the constructor fills every field
 * with a neutral value (empty string, zero, the text "-1" for some ids, DateTime.Now for dates)
 * and Copy overwrites every field from another instance, so a caller can create a blank object and
 * then copy into it. PrintObject has the same Clear and Copy shape, but it also holds disposable
 * drawing resources, which Clear and DisposeImage release. StreamString keeps no state beyond its
 * stream and encoding, so each ReadString on one end must match one WriteString on the other.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Text;
using System.Management;
using BarcodeLib;
namespace Ekonomi
{
	public partial class PrintBill : Form
	{
		/// <summary>
		/// Backed by short, with values following declaration order from 0, so Ask is also the
		/// default value of an unassigned field of this type.
		/// </summary>
		private enum PrintBillOption : short
		{
			Ask,
			Yes,
			No
		}
		private partial class PrintObject
		{
			/// <summary>
			/// Overwrites each member listed here with the source's value, one assignment per
			/// member, and calls no Clone. A null argument throws NullReferenceException at the
			/// first read. A member added to PrintObject is carried over only if a line for it is
			/// added here, and it is reset only if a line is added to Clear.
			/// </summary>
			public void Copy(PrintObject @object)
			{
				this.X = @object.X;
				this.Y = @object.Y;
				this.Width = @object.Width;
				this.Height = @object.Height;
				this.Active = @object.Active;
				this.HasImage = @object.HasImage;
				this.Image = @object.Image;
				this.TextRtf = @object.TextRtf;
				this.Text = @object.Text;
				this.TextIndex = @object.TextIndex;
				this.TextStringFormat = @object.TextStringFormat;
				this.TextVertical = @object.TextVertical;
				this.Type = @object.Type;
				this.Font = @object.Font;
				this.Rectangle = @object.Rectangle;
				this.Circle = @object.Circle;
				this.RectangleSmoothing = @object.RectangleSmoothing;
				this.TextColor = @object.TextColor;
				this.GraphicsColor = @object.GraphicsColor;
				this.TextBitmap = @object.TextBitmap;
				this.LineWidth = @object.LineWidth;
				this.Visible = @object.Visible;
				this.Priority = @object.Priority;
				this.BillEqualsAgreement = @object.BillEqualsAgreement;
				this.BillNotEqualsAgreement = @object.BillNotEqualsAgreement;
				this.NumberContains = @object.NumberContains;
				this.NumberContainsText = @object.NumberContainsText;
				this.FormatOCR = @object.FormatOCR;
				this.Move = @object.Move;
				this.Expand = @object.Expand;
				this.OnePage = @object.OnePage;
				this.Exact = @object.Exact;
				this.MoveY = @object.MoveY;
				this.CopyText = @object.CopyText;
				this.ExpandCopy = @object.ExpandCopy;
				this.ExpandCopyMargin = @object.ExpandCopyMargin;
				this.TextFormatFrom1 = @object.TextFormatFrom1;
				this.TextFormatFrom2 = @object.TextFormatFrom2;
				this.TextFormatTo1 = @object.TextFormatTo1;
				this.TextFormatTo2 = @object.TextFormatTo2;
				this.TextFormatChange1 = @object.TextFormatChange1;
				this.TextFormatChange2 = @object.TextFormatChange2;
				this.FirstPageAdd = @object.FirstPageAdd;
				this.FirstPageMax = @object.FirstPageMax;
				this.FirstPageY = @object.FirstPageY;
				this.NextPageAdd = @object.NextPageAdd;
				this.NextPageMax = @object.NextPageMax;
				this.NextPageStartY = @object.NextPageStartY;
				this.NextPageY = @object.NextPageY;
				this.SecondPage = @object.SecondPage;
				this.Rotate = @object.Rotate;
				this.SumIsNotZero = @object.SumIsNotZero;
				this.SumIsNotZeroReplace = @object.SumIsNotZeroReplace;
				this.SumIsNotZeroReplaceText = @object.SumIsNotZeroReplaceText;
				this.DoesContain = @object.DoesContain;
				this.DoesContainText = @object.DoesContainText;
				this.DoesntContain = @object.DoesntContain;
				this.DoesntContainText = @object.DoesntContainText;
				this.FormatTextCapitals = @object.FormatTextCapitals;
				this.FormatTextCase = @object.FormatTextCase;
				this.FormatTextMax = @object.FormatTextMax;
				this.ID = @object.ID;
				this.IDVisible = @object.IDVisible;
				this.IDNotVisible = @object.IDNotVisible;
				this.Barcode = @object.Barcode;
				this.BarcodeErrorEmpty = @object.BarcodeErrorEmpty;
				this.BarcodeErrorGeneric = @object.BarcodeErrorGeneric;
				this.BarcodeErrorMessage = @object.BarcodeErrorMessage;
				this.BarcodeType = @object.BarcodeType;
				this.BarcodeFont = @object.BarcodeFont;
				this.BarcodeIncludeLabel = @object.BarcodeIncludeLabel;
				this.BarcodeForeColor = @object.BarcodeForeColor;
				this.BarcodeBackColor = @object.BarcodeBackColor;
				this.BarcodeRotate = @object.BarcodeRotate;
				this.BarcodeAlignmentPositions = @object.BarcodeAlignmentPositions;
				this.BarcodeLabelPositions = @object.BarcodeLabelPositions;
				this.BarcodeText = @object.BarcodeText;
			}
			public void Clear()
			{
				this.X = 0;
				this.Y = 0;
				this.Width = 70;
				this.Height = 20;
				this.Active = false;
				this.HasImage = false;
				// Any exception from disposing the image is caught and ignored, so a failing
				// Dispose does not stop the remaining members from being reset.
				try
				{
					// Clear never assigns Image, so only HasImage, set false above, records that
					// the image is no longer usable.
					Image image = this.Image;
					bool flag = image != null;
					if (flag)
					{
						((IDisposable)image).Dispose();
					}
				}
				catch (Exception ex)
				{
				}
				this.TextRtf = "";
				this.Text = "";
				this.TextIndex = 0;
				this.Type = PrintBill.TextTypes.None;
				// The current Font is disposed before it is replaced so that its handle is
				// released. A null Font skips the Dispose call.
				bool flag2 = this.Font != null;
				if (flag2)
				{
					this.Font.Dispose();
				}
				this.Font = new Font("Times New Roman", 12f, FontStyle.Regular);
				// TextStringFormat is reset in place rather than replaced, so it must already be
				// non-null here or this line throws.
				this.TextStringFormat.LineAlignment = StringAlignment.Near;
				this.TextStringFormat.Alignment = StringAlignment.Near;
				this.TextVertical = false;
				this.Rectangle = false;
				this.Circle = false;
				this.RectangleSmoothing = 0;
				this.TextColor = Color.Black;
				this.GraphicsColor = Color.Black;
				this.LineWidth = 2f;
				this.Visible = true;
				this.Priority = 1;
				this.BillEqualsAgreement = false;
				this.BillNotEqualsAgreement = false;
				this.NumberContains = false;
				this.NumberContainsText = "";
				this.FormatOCR = false;
				this.Move = false;
				this.Expand = false;
				this.OnePage = false;
				this.Exact = false;
				this.MoveY = 0;
				this.CopyText = false;
				this.ExpandCopy = false;
				this.ExpandCopyMargin = 20;
				this.TextFormatFrom1 = 0;
				this.TextFormatFrom2 = 0;
				this.TextFormatTo1 = 0;
				this.TextFormatTo2 = 0;
				this.TextFormatChange1 = 0;
				this.TextFormatChange2 = 0;
				this.FirstPageAdd = 1;
				this.FirstPageMax = 1;
				this.FirstPageY = 50;
				this.NextPageAdd = 1;
				this.NextPageMax = 1;
				this.NextPageStartY = 50;
				this.NextPageY = 50;
				this.SecondPage = false;
				this.Rotate = 0;
				this.SumIsNotZero = false;
				this.SumIsNotZeroReplace = false;
				this.SumIsNotZeroReplaceText = "";
				this.DoesContain = false;
				this.DoesContainText = "";
				this.DoesntContain = false;
				this.DoesntContainText = "";
				this.FormatTextCapitals = false;
				this.FormatTextCase = false;
				this.FormatTextMax = 0;
				// All three id members start at -1, which cannot equal any non-negative id.
				this.ID = -1;
				this.IDVisible = -1;
				this.IDNotVisible = -1;
				this.Barcode = false;
				this.BarcodeErrorEmpty = true;
				this.BarcodeErrorGeneric = false;
				this.BarcodeErrorMessage = false;
				this.BarcodeType = PrintBill.BarcodeTypes.None;
				this.BarcodeFont = new Font("Times New Roman", 9f, FontStyle.Regular);
				this.BarcodeIncludeLabel = true;
				this.BarcodeForeColor = Color.Black;
				this.BarcodeBackColor = Color.White;
				this.BarcodeRotate = 0;
				// These barcode placement defaults match the BarcodePositions constructor: the
				// barcode is centred and the label sits at bottom centre.
				this.BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.CENTER;
				this.BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMCENTER;
				this.BarcodeText = "";
			}
			/// <summary>
			/// Gives the element's top-left corner. With X=15 and Y=40 the result is (15,40).
			/// </summary>
			public Point Location()
			{
				Point result = new Point((int)this.X, (int)this.Y);
				return result;
			}
			/// <summary>
			/// Adds the size to the origin to get the corner just past the bottom-right edge. After
			/// Clear, X=0, Y=0, Width=70 and Height=20 give (70,20); moving the element to X=10,
			/// Y=5 gives (80,25).
			/// </summary>
			public Point LowerRightLocation()
			{
				Point result = new Point(this.Width + this.X, this.Height + this.Y);
				return result;
			}
			/// <summary>
			/// MarshalAs U1 makes the bool cross an interop boundary as a single byte (0 or 1)
			/// instead of the default four-byte BOOL. In managed code these two accessors simply
			/// read and write Active.
			/// </summary>
			[return: MarshalAs(UnmanagedType.U1)]
			public bool GetActive()
			{
				return this.Active;
			}
			public void SetActive([MarshalAs(UnmanagedType.U1)] bool active)
			{
				this.Active = active;
			}
			/// <summary>
			/// Releases only the image and leaves every other setting alone, unlike Clear. HasImage
			/// is cleared first, so the element reads as having no image even if Dispose throws,
			/// and that exception is swallowed.
			/// </summary>
			public void DisposeImage()
			{
				this.HasImage = false;
				try
				{
					Image image = this.Image;
					bool flag = image != null;
					if (flag)
					{
						((IDisposable)image).Dispose();
					}
				}
				catch (Exception ex)
				{
				}
			}
		}
		/// <summary>
		/// Backed by short. None is 0, so it is the value of an unset field of this type.
		/// </summary>
		public enum ObjectTypes : short
		{
			None,
			Object
		}
		/// <summary>
		/// The numbers rise with the level (None=0, Limited=1, Full=2), so None &lt; Limited &lt;
		/// Full holds in a numeric comparison.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
		/// <summary>
		/// Seven kinds of document record, numbered 0 to 6 in declaration order.
		/// </summary>
		private enum Table : short
		{
			Bill,
			BillRemind,
			CreditBill,
			DocumentCancel,
			DocumentCustomer,
			DocumentAgreement,
			Offer
		}
		/// <summary>
		/// Names the data source held in a PrintObject's Type, covering company, customer, bill,
		/// reminder, post, offer and document values. Values are implicit and follow declaration
		/// order from 0 (None=0, FreeText=1, and so on). Inserting a member in the middle therefore
		/// shifts every later number and changes the meaning of any value already kept as a number,
		/// so new members belong at the end.
		/// </summary>
		private enum TextTypes : short
		{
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
		}
		/// <summary>
		/// Public holder for a barcode's text and its alignment and label positions. The
		/// constructor sets empty text and the same placement defaults that PrintObject.Clear uses.
		/// </summary>
		public class BarcodePositions
		{
			public string Text;
			public AlignmentPositions BarcodeAlignmentPositions;
			public LabelPositions BarcodeLabelPositions;
			public BarcodePositions()
			{
				this.Text = "";
				this.BarcodeAlignmentPositions = BarcodeLib.AlignmentPositions.CENTER;
				this.BarcodeLabelPositions = BarcodeLib.LabelPositions.BOTTOMCENTER;
			}
		}
		private partial class BarcodeTypeValidation
		{
			public string MustStartWith;
			public string MustEndWith;
			public bool NumericOnly;
			public bool ASCIIOnly;
			public int MinLength;
			public int MaxLength;
			/// <summary>
			/// Up to five exact lengths can be listed. The constructor sets each one to -1, which
			/// no string length can equal.
			/// </summary>
			public int SpecifiedLength1;
			public int SpecifiedLength2;
			public int SpecifiedLength3;
			public int SpecifiedLength4;
			public int SpecifiedLength5;
			/// <summary>
			/// Starts with BarcodeType None, both affix strings empty, NumericOnly on, ASCIIOnly
			/// off, a length range of 1 to 999999, and no exact lengths.
			/// </summary>
			public BarcodeTypeValidation()
			{
				this.BarcodeType = PrintBill.BarcodeTypes.None;
				string empty = "";
				this.MustStartWith = empty;
				this.MustEndWith = empty;
				this.NumericOnly = true;
				this.ASCIIOnly = false;
				this.MinLength = 1;
				this.MaxLength = 999999;
				this.SpecifiedLength1 = -1;
				this.SpecifiedLength2 = -1;
				this.SpecifiedLength3 = -1;
				this.SpecifiedLength4 = -1;
				this.SpecifiedLength5 = -1;
			}
		}
		/// <summary>
		/// Flat record of a service post: identifiers, quantity and price figures with and without
		/// VAT and discount, VAT data, scheduling flags, and order and offer references. Every
		/// field is public and is either a string or a value type.
		/// </summary>
		private class ServicePosts
		{
			public bool HasBeenMerged;
			public string OrderServiceID;
			public string CustomerID;
			public string CustomerNumber;
			public string OrganisationNumber;
			public string Number;
			public string Name;
			public short TermDays;
			public string BillID;
			public string TemplateServiceID;
			public double Amount;
			public double Price;
			public double EachPriceExcl;
			public double EachPriceIncl;
			public double PriceExcl;
			public double PriceIncl;
			public double PriceExclDiscounted;
			public double PriceInclDiscounted;
			public double Discount;
			public string Description;
			public DateTime BillDate;
			public string Unit;
			public string Currency;
			public string VatText;
			public float VatPercent;
			public double Vat;
			public bool CustomerSchedule;
			public short CustomerIntervall;
			public DateTime CustomerBillDate;
			public bool PostFinalised;
			public short RowCount;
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
			/// Every string starts empty except OfferID, TermID and TermDeliveryID, which start as
			/// the text "-1". Numbers start at 0 and RowCount starts at 1. Each date field reads
			/// DateTime.Now at the moment it is assigned, so two dates in one object can differ by
			/// a few ticks.
			/// </summary>
			public ServicePosts()
			{
				this.HasBeenMerged = false;
				string empty = "";
				this.OrderServiceID = empty;
				this.CustomerID = empty;
				this.CustomerNumber = empty;
				this.OrganisationNumber = empty;
				this.Number = empty;
				this.Name = empty;
				this.TermDays = 0;
				this.BillID = empty;
				this.TemplateServiceID = empty;
				this.Amount = 0.0;
				this.Price = 0.0;
				this.EachPriceExcl = 0.0;
				this.EachPriceIncl = 0.0;
				this.PriceExcl = 0.0;
				this.PriceIncl = 0.0;
				this.PriceExclDiscounted = 0.0;
				this.PriceInclDiscounted = 0.0;
				this.Discount = 0.0;
				this.Description = empty;
				this.BillDate = DateTime.Now;
				// The chained assignment sets VatText, Currency and Unit all to empty.
				this.Unit = (this.Currency = (this.VatText = ""));
				this.VatPercent = 0f;
				this.Vat = 0.0;
				this.CustomerSchedule = false;
				this.CustomerIntervall = 0;
				this.CustomerBillDate = DateTime.Now;
				this.PostFinalised = false;
				this.RowCount = 1;
				string text = "";
				this.OurReference = text;
				this.Campaign = text;
				this.Supplier = text;
				this.Other = text;
				string text2 = "-1";
				this.OfferID = text2;
				this.TermID = text2;
				this.TermDeliveryID = text2;
				this.OrderNumber = text;
				this.OrderDate = DateTime.Now;
			}
			/// <summary>
			/// Assigns every field declared in the class from the source. Each field is a string or
			/// a value type, and strings are immutable, so later changes to one object do not show
			/// in the other. A null argument throws NullReferenceException on the first read.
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
		/// Same shape as ServicePosts, plus agreement fields: length, billing interval and interval
		/// days, cancel time, renewal and price-update flags, start date, cancellation state, and
		/// renew or terminate markers.
		/// </summary>
		private class AgreementPosts
		{
			public bool HasBeenMerged;
			public string OrderAgreementID;
			public string CustomerID;
			public string CustomerNumber;
			public string OrganisationNumber;
			public string Number;
			public string Name;
			public short TermDays;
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
			public short Length;
			public short BillIntervall;
			public short BillIntervallDays;
			public short CancelTime;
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
			public float VatPercent;
			public double Vat;
			public bool ShouldBeRenewed;
			public bool ShouldBeTerminated;
			public bool CustomerSchedule;
			public short CustomerIntervall;
			public DateTime CustomerBillDate;
			public bool PostFinalised;
			public short RowCount;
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
			/// Shared fields get the same defaults as in ServicePosts. The agreement counters start
			/// at 0, every agreement flag starts false, and StartDate and CanceledDate take
			/// DateTime.Now.
			/// </summary>
			public AgreementPosts()
			{
				this.HasBeenMerged = false;
				string empty = "";
				this.OrderAgreementID = empty;
				this.CustomerID = empty;
				this.CustomerNumber = empty;
				this.OrganisationNumber = empty;
				this.Number = empty;
				this.Name = empty;
				this.TermDays = 0;
				this.BillID = empty;
				this.TemplateAgreementID = empty;
				this.Amount = 0.0;
				this.Price = 0.0;
				this.EachPriceExcl = 0.0;
				this.EachPriceIncl = 0.0;
				this.PriceExcl = 0.0;
				this.PriceIncl = 0.0;
				this.PriceExclDiscounted = 0.0;
				this.PriceInclDiscounted = 0.0;
				this.Discount = 0.0;
				this.Length = 0;
				this.BillIntervall = 0;
				this.BillIntervallDays = 0;
				this.CancelTime = 0;
				this.Renew = false;
				this.UpdatePrice = false;
				this.Description = empty;
				this.StartDate = DateTime.Now;
				this.BillDate = DateTime.Now;
				this.Canceled = false;
				this.CanceledDate = DateTime.Now;
				this.KeepBilling = false;
				this.Unit = (this.Currency = (this.VatText = ""));
				this.VatPercent = 0f;
				this.Vat = 0.0;
				this.ShouldBeRenewed = false;
				this.ShouldBeTerminated = false;
				this.CustomerSchedule = false;
				this.CustomerIntervall = 0;
				this.CustomerBillDate = DateTime.Now;
				this.PostFinalised = false;
				this.RowCount = 1;
				string text = "";
				this.OurReference = text;
				this.Campaign = text;
				this.Supplier = text;
				this.Other = text;
				string text2 = "-1";
				this.OfferID = text2;
				this.TermID = text2;
				this.TermDeliveryID = text2;
				this.OrderNumber = text;
				this.OrderDate = DateTime.Now;
			}
			/// <summary>
			/// Field-for-field copy covering every field of the class, including the agreement-only
			/// ones. The independence and null rules of ServicePosts.Copy apply here too.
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
		/// A smaller variant of the post records. It has no Discount, Unit, reference, campaign,
		/// supplier, offer or term fields, and it adds the BillFee and DoThis flags.
		/// </summary>
		private class FeePosts
		{
			public bool HasBeenMerged;
			public string OrderFeeID;
			public string CustomerID;
			public string CustomerNumber;
			public string OrganisationNumber;
			public string Number;
			public string Name;
			public short TermDays;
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
			public short CustomerIntervall;
			public DateTime CustomerBillDate;
			public bool DoThis;
			public bool PostFinalised;
			public short RowCount;
			public string Other;
			public DateTime OrderDate;
			public string OrderNumber;
			/// <summary>
			/// Shared fields get the same defaults as in the other post classes. BillFee and DoThis
			/// start false.
			/// </summary>
			public FeePosts()
			{
				this.HasBeenMerged = false;
				string empty = "";
				this.OrderFeeID = empty;
				this.CustomerID = empty;
				this.CustomerNumber = empty;
				this.OrganisationNumber = empty;
				this.Number = empty;
				this.Name = empty;
				this.TermDays = 0;
				this.BillID = empty;
				this.TemplateFeeID = empty;
				this.Price = 0.0;
				this.Amount = 0.0;
				this.EachPriceExcl = 0.0;
				this.EachPriceIncl = 0.0;
				this.PriceExcl = 0.0;
				this.PriceIncl = 0.0;
				this.PriceExclDiscounted = 0.0;
				this.PriceInclDiscounted = 0.0;
				this.Description = empty;
				this.BillFee = false;
				this.BillDate = DateTime.Now;
				// The chained assignment sets VatText and Currency both to empty.
				this.Currency = (this.VatText = "");
				this.VatPercent = 0f;
				this.Vat = 0.0;
				this.CustomerSchedule = false;
				this.CustomerIntervall = 0;
				this.CustomerBillDate = DateTime.Now;
				this.DoThis = false;
				this.PostFinalised = false;
				this.RowCount = 1;
				string text = "";
				this.Other = text;
				this.OrderNumber = text;
				this.OrderDate = DateTime.Now;
			}
			/// <summary>
			/// Copies every field. A new field must be added here as well as to the constructor, or
			/// a copy will not carry it.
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
		/// Minimal bill header holding the id, number, OCR reference, customer id and date. Copy
		/// assigns all five fields.
		/// </summary>
		private class Bills
		{
			public string BillID;
			public string BillNumber;
			public string OCR;
			public string CustomerID;
			public DateTime BillDate;
			public Bills()
			{
				string empty = "";
				this.BillID = empty;
				this.CustomerID = empty;
				this.BillNumber = empty;
				this.OCR = empty;
				this.BillDate = DateTime.Now;
			}
			public void Copy(Bills copy)
			{
				this.BillID = copy.BillID;
				this.CustomerID = copy.CustomerID;
				this.BillNumber = copy.BillNumber;
				this.OCR = copy.OCR;
				this.BillDate = copy.BillDate;
			}
		}
		/// <summary>
		/// A name and number with flags and a bill-date increase count. The constructor starts
		/// every flag false and IntIncreaseBillDate at 0, and Copy assigns all eight fields.
		/// </summary>
		private class BillExceptions
		{
			public string Name;
			public string Number;
			public bool LastBill;
			public bool FirstBill;
			public bool StartBill;
			public bool BoolIncreaseBillDate;
			public short IntIncreaseBillDate;
			public bool IgnoreCustomer;
			public BillExceptions()
			{
				string empty = "";
				this.Name = empty;
				this.Number = empty;
				this.LastBill = false;
				this.FirstBill = false;
				this.StartBill = false;
				this.BoolIncreaseBillDate = false;
				this.IntIncreaseBillDate = 0;
				this.IgnoreCustomer = false;
			}
			public void Copy(BillExceptions copy)
			{
				this.Name = copy.Name;
				this.Number = copy.Number;
				this.LastBill = copy.LastBill;
				this.FirstBill = copy.FirstBill;
				this.StartBill = copy.StartBill;
				this.BoolIncreaseBillDate = copy.BoolIncreaseBillDate;
				this.IntIncreaseBillDate = copy.IntIncreaseBillDate;
				this.IgnoreCustomer = copy.IgnoreCustomer;
			}
		}
		/// <summary>
		/// Frames strings over a Stream as a two-byte big-endian byte count followed by that many
		/// bytes of text. UnicodeEncoding built with its default constructor is little-endian
		/// UTF-16, and GetBytes adds no byte order mark, so both ends must use this class or the
		/// same framing.
		/// </summary>
		public class StreamString
		{
			public Stream ioStream;
			public UnicodeEncoding streamEncoding;
			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				this.streamEncoding = new UnicodeEncoding();
			}
			/// <summary>
			/// Reads the high prefix byte, then the low one. For example, bytes 0x01 0x2C give
			/// 1*256+44 = 300 bytes, which decode as 150 UTF-16 characters.
			/// </summary>
			public string ReadString()
			{
				// ReadByte returns -1 at end of stream. If no bytes are left, the length becomes
				// -256 + -1 = -257, and allocating the array throws OverflowException.
				int num = this.ioStream.ReadByte() * 256;
				num += this.ioStream.ReadByte();
				byte[] array = new byte[num];
				int offset = 0, read;
				// Read may return fewer bytes than requested, so the loop keeps reading until the
				// count is met or Read returns 0. If the stream ends early, the unfilled tail of
				// the array stays zero and decodes as U+0000 characters.
				while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				return this.streamEncoding.GetString(array);
			}
			/// <summary>
			/// Writes the framing that ReadString expects, then flushes so the whole message is
			/// pushed to the stream at once. For example, "Hi" encodes to 4 bytes, so the method
			/// writes 0x00 0x04 followed by those 4 bytes and returns 6.
			/// </summary>
			public int WriteString(string outString)
			{
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				int length = bytes.Length;
				int num;
				// The count is capped at 65535, the largest value a two-byte prefix can hold.
				// Longer text is cut to its first 65535 bytes.
				if (length <= 65535)
				{
					num = length;
				}
				else
				{
					num = 65535;
				}
				length = num;
				// The high byte goes first. The (byte) cast keeps only the low 8 bits, so a count
				// of 300 is sent as 0x01 then 0x2C.
				this.ioStream.WriteByte((byte)(length / 256));
				this.ioStream.WriteByte((byte)length);
				this.ioStream.Write(bytes, 0, length);
				this.ioStream.Flush();
				// Returns the full encoded size plus the two prefix bytes. When the cap applied,
				// this is larger than the number of bytes actually written.
				return bytes.Length + 2;
			}
		}
		/// <summary>
		/// Backed by short, with None as 0 and the other two members following as 1 and 2.
		/// </summary>
		private enum Action : short
		{
			None,
			PrintBillAdd,
			EmailAdd
		}
		/// <summary>
		/// Declares no base type, so unlike the other enums here it is backed by int. None=0
		/// matches the BarcodeType default set in PrintObject.Clear and in BarcodeTypeValidation.
		/// The remaining symbologies are also numbered by position, so their order must be kept.
		/// </summary>
		private enum BarcodeTypes
		{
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
		/// <summary>
		/// Kinds of database operation, each single form followed by its Multi form (Select=1
		/// through MultiDelete=8). The combined select-then-export and select-then-print kinds
		/// follow at 9 and 10.
		/// </summary>
		private enum SqlTransactionType : short
		{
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
	}
}
