/*
 * Nested helper types of the BillDivide form: field-only records for agreement posts, fee posts,
 * bills and bill exceptions, and enums for actions, SQL transaction kinds and user access. Each
 * record class's Copy overwrites the listed fields of an existing instance from another one, so
 * the target keeps its identity and anything holding it sees the new values. StreamString frames
 * strings on a stream as a two-byte length followed by UTF-16 bytes, and ReadString expects
 * exactly the layout WriteString produces.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class BillDivide : Form
	{
		/// <summary>
		/// Backed by short with implicit values starting at 0, so an unassigned field of this type
		/// reads as None.
		/// </summary>
		public enum Action : short
		{
			None,
			Copy,
			Divide
		}

		private partial class AgreementPosts
		{
			/// <summary>
			/// Assigns every field listed here from copy onto this instance in place rather than
			/// creating a new object, and copy must not be null.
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
		/// Record for one fee row with public fields that are filled by the constructor defaults
		/// and then overwritten, either directly or through Copy.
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

			/// <summary>
			/// The constructor starts this at 1 rather than 0.
			/// </summary>
			public short RowCount;

			public string Other;

			public DateTime OrderDate;

			public string OrderNumber;

			/// <summary>
			/// String fields start as empty strings rather than null and numeric fields at zero.
			/// Each of the three date fields reads DateTime.Now separately, so they can differ by a
			/// few ticks.
			/// </summary>
			public FeePosts()
			{
				this.HasBeenMerged = false;
				string text = "";
				this.OrderFeeID = text;
				this.CustomerID = text;
				this.CustomerNumber = text;
				this.OrganisationNumber = text;
				this.Number = text;
				this.Name = text;
				this.TermDays = 0;
				this.BillID = text;
				this.TemplateFeeID = text;
				this.Price = 0.0;
				this.Amount = 0.0;
				this.EachPriceExcl = 0.0;
				this.EachPriceIncl = 0.0;
				this.PriceExcl = 0.0;
				this.PriceIncl = 0.0;
				this.PriceExclDiscounted = 0.0;
				this.PriceInclDiscounted = 0.0;
				this.Description = text;
				this.BillFee = false;
				DateTime billDate = DateTime.Now;
				this.BillDate = billDate;
				string text2 = "";
				this.Currency = text2;
				this.VatText = text2;
				this.VatPercent = 0f;
				this.Vat = 0.0;
				this.CustomerSchedule = false;
				this.CustomerIntervall = 0;
				billDate = DateTime.Now;
				this.CustomerBillDate = billDate;
				this.DoThis = false;
				this.PostFinalised = false;
				this.RowCount = 1;
				string text3 = "";
				this.Other = text3;
				this.OrderNumber = text3;
				billDate = DateTime.Now;
				this.OrderDate = billDate;
			}

			/// <summary>
			/// Copies the same fields the constructor initialises, assigning each one directly, so
			/// the target ends up as a field-for-field duplicate of copy.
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
		/// Frames a string on a stream as two length bytes, high byte first, followed by that many
		/// bytes of UTF-16 text from the default UnicodeEncoding.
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
			/// The first byte is the high half of the length and the second the low half; for
			/// example, bytes 0x01 0x02 give 1 * 256 + 2 = 258 bytes to read next.
			/// </summary>
			public string ReadString()
			{
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int read = 0;
				while (read < num)
				{
					int count = this.ioStream.Read(array, read, num - read);
					// Stops if the stream returns no data before the full length has arrived, and
					// any bytes not yet filled stay zero in the buffer that gets decoded.
					if (count <= 0)
					{
						break;
					}
					read += count;
				}
				// The whole buffer is decoded as UTF-16, so a length prefix that is odd leaves a
				// trailing byte that cannot form a full character.
				return this.streamEncoding.GetString(array);
			}

			/// <summary>
			/// Writes the length prefix, then the payload, then flushes so the reader can see the
			/// complete frame at once.
			/// </summary>
			public int WriteString(string outString)
			{
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				int num = bytes.Length;
				int num2;
				// Two prefix bytes can hold at most 65535, so longer encodings are cut to their
				// first 65535 bytes.
				if (num <= 65535)
				{
					num2 = num;
				}
				else
				{
					num2 = 65535;
				}
				num = num2;
				this.ioStream.WriteByte((byte)(num / 256));
				this.ioStream.WriteByte((byte)num);
				this.ioStream.Write(bytes, 0, num);
				this.ioStream.Flush();
				// Computed from the full encoded length rather than the capped one; for example,
				// "AB" encodes to 4 bytes, so the method writes 0x00 0x04 plus 4 bytes and returns
				// 6.
				return bytes.Length + 2;
			}
		}

		/// <summary>
		/// Holds the identifiers, number, OCR string and date of one bill, with Copy overwriting
		/// all five fields in place.
		/// </summary>
		private class Bills
		{
			public string BillID;

			public string BillNumber;

			public string OCR;

			public string CustomerID;

			public DateTime BillDate;

			/// <summary>
			/// The strings start empty and the bill date starts at the moment of construction.
			/// </summary>
			public Bills()
			{
				string text = "";
				this.BillID = text;
				this.CustomerID = text;
				this.BillNumber = text;
				this.OCR = text;
				DateTime billDate = DateTime.Now;
				this.BillDate = billDate;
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
		/// Per-name and per-number flags that are read elsewhere, with all of them defaulting to
		/// false or zero.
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
				string text = "";
				this.Name = text;
				this.Number = text;
				this.LastBill = false;
				this.FirstBill = false;
				this.StartBill = false;
				this.BoolIncreaseBillDate = false;
				this.IntIncreaseBillDate = 0;
				this.IgnoreCustomer = false;
			}

			/// <summary>
			/// Assigns all eight fields from copy onto this instance.
			/// </summary>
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
		/// Backed by short, with None as the zero default; several operations have a single form
		/// and a multi form.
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

		/// <summary>
		/// Ordered from None (0) to Full (2), so the default value of a field of this type is None.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}
	}
}
