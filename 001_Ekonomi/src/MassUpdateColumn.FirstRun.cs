/*
 * Builds the fixed lookup table that the mass-update form uses, with 206 Selections entries. Each
 * entry names a database table, a column, a display label, a key column, an extra SQL predicate, a
 * data type and a numeric range. LoadAtFirstRun first declares the shared parameters and loads the
 * language strings, because the labels copy those strings at the moment they are assigned. It then
 * resets the form-state fields, creates every slot, fills the slots by index, and only after that
 * loads the form and runs CheckFormValues on it. The Selection array, currentSelection, formOpen
 * and boolLoadFinished are fields shared with the rest of the partial class.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class MassUpdateColumn : System.Windows.Forms.Form
	{
		/// <summary>
		/// Runs the one-time setup of the form in a fixed order: parameters, then language strings,
		/// then the table, then the form load and the value check. Entries are addressed here only
		/// by their index, never by where their assignments appear in this method. To find or edit
		/// an entry, look for its index number, not its place in the code.
		/// </summary>
		private void LoadAtFirstRun()
		{
			// The flag is set to true before any other step. It is therefore already true while
			// DeclareCommonParameters, the table build, LoadMassUpdateColumnForm and
			// CheckFormValues run. Any code in the class that tests it during this method sees
			// true, not only after the method returns.
			boolLoadFinished = true;
			// ***** Declare common parameters
			DeclareCommonParameters();
			// Language strings must be loaded before the table is filled. Every Text below copies
			// a strCommon_ or strStandard_ value at assignment time, so a later load would not
			// reach these entries.
			SetCommonLanguageStrings();

			// Form load columns
			formOpen = false;
			// -1 stands for no entry chosen, because every valid index is 0 or higher.
			currentSelection = -1;
			// Each entry's index in this array is its identity, so an entry must keep its
			// position. Adding, removing or reordering entries shifts every later index. The array
			// holds 206 slots, numbered 0 to 205.
			Selection = new Selections[206];

			// Counter for the slot-creation loop. It starts at 0, so the first slot created is
			// index 0. The loop stops once i equals Selection.Length, which is just after index
			// 205 has been filled.
			short i = 0;
			// The do-while body runs before the test, which is fine here because the length is
			// 206. A short counter is enough, since 206 is far below the short limit.
			do {
				// Every slot is given its own Selections object before any field is set. Any index
				// that receives no settings below still holds a constructed object with default
				// fields, never null.
				Selection[i] = new Selections();
				// C# adds a short and an int as an int, so the sum must be cast back to short
				// before it can be stored in i. With 206 slots the counter never goes past 206,
				// far inside the short range, so the cast never wraps.
				i = (short)(i + 1);
			} while (i < Selection.Length);

			// Entries 0 to 17 all target OrderAgreement and use OrderNumber as their key column.
			// More OrderAgreement entries appear later, at 89, 90, 144 to 155, 175 and 186, so one
			// table's columns do not form a single run of indices.
			Selection[0].Table = "OrderAgreement";
			// Column holds a column name inside Table. Names such as BillDate, Terminated or
			// Comment recur across many tables, so Table and Column together, or simply the index,
			// identify an entry. Column alone does not.
			Selection[0].Column = "BillDate";
			// Entry 0 is the only BillDate entry labelled with strCommon_NextBillDate. The
			// BillDate entries for OrderService, OrderFee, Bill, BillRemind, CreditBill, Customer
			// and the joined entry 160 all use strCommon_BillDate.
			Selection[0].Text = strCommon_NextBillDate;
			// IDString names the key column of the row being changed. Order tables use
			// OrderNumber, and invoices and credit notes use BillNumber. Reminders, documents,
			// templates, tickets and offers use Number, customers use CustomerNumber and payments
			// use PaymentID. The joined entries 159 to 167 use the qualified BillRemind.Number.
			Selection[0].IDString = "OrderNumber";
			// Most entries carry an empty Condition. A non-empty one appears only on some Bill,
			// BillRemind, CreditBill and Payment entries and on all of the joined BillRemind and
			// Bill entries 159 to 167.
			Selection[0].Condition = "";
			// In this table, Date and Boolean entries always carry 0 for both MinValue and
			// MaxValue.
			Selection[0].DataType = DataTypes.Date;
			Selection[0].MinValue = 0;
			Selection[0].MaxValue = 0;

			Selection[1].Table = "OrderAgreement";
			// StartDate appears only in the OrderAgreement group. The service and fee groups that
			// follow begin directly with BillDate.
			Selection[1].Column = "StartDate";
			Selection[1].Text = strCommon_StartDateAgreement;
			Selection[1].IDString = "OrderNumber";
			Selection[1].Condition = "";
			Selection[1].DataType = DataTypes.Date;
			Selection[1].MinValue = 0;
			Selection[1].MaxValue = 0;

			Selection[2].Table = "OrderAgreement";
			Selection[2].Column = "Length";
			Selection[2].Text = strCommon_AgreementLength;
			Selection[2].IDString = "OrderNumber";
			// Every Int16 entry keeps its limits well inside the short range of -32768 to 32767.
			// The widest limits in the table are 999 and -999.
			Selection[2].DataType = DataTypes.Int16;
			Selection[2].Condition = "";
			// Length and interval start at 1, while cancel time below starts at 0.
			Selection[2].MinValue = 1;
			// Agreement length runs from 1 to 999. TemplateAgreement Length at 123 uses the same 1
			// to 999 range, so 0 lies outside both.
			Selection[2].MaxValue = 999;

			Selection[3].Table = "OrderAgreement";
			Selection[3].Column = "BillIntervall";
			Selection[3].Text = strCommon_BillIntervall;
			Selection[3].IDString = "OrderNumber";
			Selection[3].Condition = "";
			Selection[3].DataType = DataTypes.Int16;
			// BillIntervall also runs from 1 to 999 here, on Customer at 79 and on
			// TemplateAgreement at 124. An interval of 0 therefore falls outside every range given
			// for this column.
			Selection[3].MinValue = 1;
			Selection[3].MaxValue = 999;

			Selection[4].Table = "OrderAgreement";
			Selection[4].Column = "CancelTime";
			Selection[4].Text = strCommon_CancelTime;
			Selection[4].IDString = "OrderNumber";
			Selection[4].Condition = "";
			Selection[4].DataType = DataTypes.Int16;
			Selection[4].MinValue = 0;
			// Cancel time on an order stops at 99, while TemplateAgreement CancelTime at 125 goes
			// up to 999. Both start at 0.
			Selection[4].MaxValue = 99;

			Selection[5].Table = "OrderAgreement";
			Selection[5].Column = "Description";
			Selection[5].Text = strCommon_Description;
			Selection[5].IDString = "OrderNumber";
			Selection[5].Condition = "";
			// String entries put their limit in MaxValue and keep MinValue at 0. Description
			// fields on the order, service, fee and template tables all use 299, at 5, 19, 31,
			// 128, 137 and 141.
			Selection[5].DataType = DataTypes.String;
			Selection[5].MinValue = 0;
			Selection[5].MaxValue = 299;

			Selection[6].Table = "OrderAgreement";
			Selection[6].Column = "Other";
			Selection[6].Text = strCommon_Other;
			Selection[6].IDString = "OrderNumber";
			Selection[6].Condition = "";
			// MultiString marks the free-text columns Other, Comment and Text. Most of them use
			// 1999. Payment Comment and Text use 1995, and offer Text and Comment use 1998.
			Selection[6].DataType = DataTypes.MultiString;
			Selection[6].MinValue = 0;
			Selection[6].MaxValue = 1999;

			Selection[7].Table = "OrderAgreement";
			Selection[7].Column = "Supplier";
			Selection[7].Text = strCommon_Supplier;
			Selection[7].IDString = "OrderNumber";
			Selection[7].Condition = "";
			Selection[7].DataType = DataTypes.String;
			Selection[7].MinValue = 0;
			// Supplier, Campaign and the three reference strings on OrderAgreement, at 7 to 10 and
			// 17, all take strings up to 99.
			Selection[7].MaxValue = 99;

			Selection[8].Table = "OrderAgreement";
			Selection[8].Column = "Campaign";
			Selection[8].Text = strCommon_Campaign;
			Selection[8].IDString = "OrderNumber";
			Selection[8].Condition = "";
			Selection[8].DataType = DataTypes.String;
			Selection[8].MinValue = 0;
			Selection[8].MaxValue = 99;

			Selection[9].Table = "OrderAgreement";
			Selection[9].Column = "AgreementReference";
			Selection[9].Text = strCommon_AgreementReference;
			Selection[9].IDString = "OrderNumber";
			Selection[9].Condition = "";
			Selection[9].DataType = DataTypes.String;
			Selection[9].MinValue = 0;
			Selection[9].MaxValue = 99;

			Selection[10].Table = "OrderAgreement";
			Selection[10].Column = "OurReference";
			// Reference labels come from strStandard_ fields, not strCommon_. This holds for every
			// OurReference and YourReference entry in the table, and for the organisation number
			// at 194.
			Selection[10].Text = strStandard_OurReference;
			Selection[10].IDString = "OrderNumber";
			Selection[10].Condition = "";
			Selection[10].DataType = DataTypes.String;
			Selection[10].MinValue = 0;
			Selection[10].MaxValue = 99;

			Selection[11].Table = "OrderAgreement";
			Selection[11].Column = "Amount";
			Selection[11].Text = strCommon_Amount;
			Selection[11].IDString = "OrderNumber";
			Selection[11].Condition = "";
			// Money columns on orders, services, fees and payments run from 0 to 999999999, at 11,
			// 13, 25, 27, 33 and 83. Discount at 12 and 26 is held between 0 and 100 instead.
			Selection[11].DataType = DataTypes.Double;
			Selection[11].MinValue = 0;
			Selection[11].MaxValue = 999999999;

			Selection[12].Table = "OrderAgreement";
			Selection[12].Column = "Discount";
			Selection[12].Text = strCommon_Discount;
			Selection[12].IDString = "OrderNumber";
			Selection[12].Condition = "";
			Selection[12].DataType = DataTypes.Double;
			// The twelve month flags, 144 to 155, are separate Boolean columns on OrderAgreement,
			// one per month in calendar order.
			Selection[12].MinValue = 0;
			// OrderService Discount at 26 uses the same 0 to 100 limits.
			Selection[12].MaxValue = 100;

			Selection[13].Table = "OrderAgreement";
			Selection[13].Column = "Price";
			Selection[13].Text = strCommon_Price;
			Selection[13].IDString = "OrderNumber";
			Selection[13].Condition = "";
			Selection[13].DataType = DataTypes.Double;
			Selection[13].MinValue = 0;
			Selection[13].MaxValue = 999999999;

			Selection[14].Table = "OrderAgreement";
			Selection[14].Column = "Terminated";
			Selection[14].Text = strCommon_Terminated;
			Selection[14].IDString = "OrderNumber";
			Selection[14].Condition = "";
			// Terminated appears as a Boolean flag on orders, services, fees, invoices, reminders,
			// credit notes, the three document tables, the joined reminder entry 166 and offers.
			// It is at 14, 28, 34, 42, 48, 52, 98, 106, 114, 166 and 204.
			Selection[14].DataType = DataTypes.Boolean;
			Selection[14].MinValue = 0;
			Selection[14].MaxValue = 0;

			Selection[15].Table = "OrderAgreement";
			Selection[15].Column = "Canceled";
			Selection[15].Text = strCommon_Canceled;
			Selection[15].IDString = "OrderNumber";
			Selection[15].Condition = "";
			Selection[15].DataType = DataTypes.Boolean;
			Selection[15].MinValue = 0;
			Selection[15].MaxValue = 0;

			Selection[16].Table = "OrderAgreement";
			Selection[16].Column = "CanceledDate";
			Selection[16].Text = strCommon_CanceledDate;
			Selection[16].IDString = "OrderNumber";
			Selection[16].Condition = "";
			Selection[16].DataType = DataTypes.Date;
			Selection[16].MinValue = 0;
			Selection[16].MaxValue = 0;

			Selection[17].Table = "OrderAgreement";
			Selection[17].Column = "YourReference";
			Selection[17].Text = strStandard_YourReference;
			Selection[17].IDString = "OrderNumber";
			Selection[17].Condition = "";
			Selection[17].DataType = DataTypes.String;
			Selection[17].MinValue = 0;
			Selection[17].MaxValue = 99;

			// Entries 18 to 29 cover OrderService with the same key as the agreement group. This
			// group has no StartDate, Length, BillIntervall, CancelTime, Canceled or CanceledDate
			// entries, so its indices do not line up with those of 0 to 17.
			Selection[18].Table = "OrderService";
			Selection[18].Column = "BillDate";
			Selection[18].Text = strCommon_BillDate;
			Selection[18].IDString = "OrderNumber";
			Selection[18].Condition = "";
			Selection[18].DataType = DataTypes.Date;
			Selection[18].MinValue = 0;
			Selection[18].MaxValue = 0;

			Selection[19].Table = "OrderService";
			Selection[19].Column = "Description";
			Selection[19].Text = strCommon_Description;
			Selection[19].IDString = "OrderNumber";
			Selection[19].Condition = "";
			Selection[19].DataType = DataTypes.String;
			Selection[19].MinValue = 0;
			Selection[19].MaxValue = 299;

			Selection[20].Table = "OrderService";
			Selection[20].Column = "Other";
			Selection[20].Text = strCommon_Other;
			Selection[20].IDString = "OrderNumber";
			Selection[20].Condition = "";
			Selection[20].DataType = DataTypes.MultiString;
			Selection[20].MinValue = 0;
			Selection[20].MaxValue = 1999;

			Selection[21].Table = "OrderService";
			Selection[21].Column = "Supplier";
			Selection[21].Text = strCommon_Supplier;
			Selection[21].IDString = "OrderNumber";
			Selection[21].Condition = "";
			Selection[21].DataType = DataTypes.String;
			Selection[21].MinValue = 0;
			Selection[21].MaxValue = 99;

			Selection[22].Table = "OrderService";
			Selection[22].Column = "Campaign";
			Selection[22].Text = strCommon_Campaign;
			Selection[22].IDString = "OrderNumber";
			Selection[22].Condition = "";
			Selection[22].DataType = DataTypes.String;
			Selection[22].MinValue = 0;
			Selection[22].MaxValue = 99;

			Selection[23].Table = "OrderService";
			Selection[23].Column = "AgreementReference";
			Selection[23].Text = strCommon_AgreementReference;
			Selection[23].IDString = "OrderNumber";
			Selection[23].Condition = "";
			Selection[23].DataType = DataTypes.String;
			Selection[23].MinValue = 0;
			Selection[23].MaxValue = 99;

			Selection[24].Table = "OrderService";
			Selection[24].Column = "OurReference";
			Selection[24].Text = strStandard_OurReference;
			Selection[24].IDString = "OrderNumber";
			Selection[24].Condition = "";
			Selection[24].DataType = DataTypes.String;
			Selection[24].MinValue = 0;
			Selection[24].MaxValue = 99;

			Selection[25].Table = "OrderService";
			Selection[25].Column = "Amount";
			Selection[25].Text = strCommon_Amount;
			Selection[25].IDString = "OrderNumber";
			Selection[25].Condition = "";
			Selection[25].DataType = DataTypes.Double;
			Selection[25].MinValue = 0;
			Selection[25].MaxValue = 999999999;

			Selection[26].Table = "OrderService";
			Selection[26].Column = "Discount";
			Selection[26].Text = strCommon_Discount;
			Selection[26].IDString = "OrderNumber";
			Selection[26].Condition = "";
			Selection[26].DataType = DataTypes.Double;
			Selection[26].MinValue = 0;
			Selection[26].MaxValue = 100;

			Selection[27].Table = "OrderService";
			Selection[27].Column = "Price";
			Selection[27].Text = strCommon_Price;
			Selection[27].IDString = "OrderNumber";
			Selection[27].Condition = "";
			Selection[27].DataType = DataTypes.Double;
			Selection[27].MinValue = 0;
			Selection[27].MaxValue = 999999999;

			Selection[28].Table = "OrderService";
			Selection[28].Column = "Terminated";
			Selection[28].Text = strCommon_Terminated;
			Selection[28].IDString = "OrderNumber";
			Selection[28].Condition = "";
			Selection[28].DataType = DataTypes.Boolean;
			Selection[28].MinValue = 0;
			Selection[28].MaxValue = 0;

			Selection[29].Table = "OrderService";
			Selection[29].Column = "YourReference";
			Selection[29].Text = strStandard_YourReference;
			Selection[29].IDString = "OrderNumber";
			Selection[29].Condition = "";
			Selection[29].DataType = DataTypes.String;
			Selection[29].MinValue = 0;
			Selection[29].MaxValue = 99;

			// OrderFee, at entries 30 to 34, keeps only BillDate, Description, Other, Price and
			// Terminated.
			Selection[30].Table = "OrderFee";
			Selection[30].Column = "BillDate";
			Selection[30].Text = strCommon_BillDate;
			Selection[30].IDString = "OrderNumber";
			Selection[30].Condition = "";
			Selection[30].DataType = DataTypes.Date;
			Selection[30].MinValue = 0;
			Selection[30].MaxValue = 0;

			Selection[31].Table = "OrderFee";
			Selection[31].Column = "Description";
			Selection[31].Text = strCommon_Description;
			Selection[31].IDString = "OrderNumber";
			Selection[31].Condition = "";
			Selection[31].DataType = DataTypes.String;
			Selection[31].MinValue = 0;
			Selection[31].MaxValue = 299;

			Selection[32].Table = "OrderFee";
			Selection[32].Column = "Other";
			// The OrderFee Other column is labelled with strCommon_Comment. The Other entries for
			// OrderAgreement and OrderService use strCommon_Other.
			Selection[32].Text = strCommon_Comment;
			Selection[32].IDString = "OrderNumber";
			Selection[32].Condition = "";
			Selection[32].DataType = DataTypes.MultiString;
			Selection[32].MinValue = 0;
			Selection[32].MaxValue = 1999;

			Selection[33].Table = "OrderFee";
			Selection[33].Column = "Price";
			Selection[33].Text = strCommon_Price;
			Selection[33].IDString = "OrderNumber";
			Selection[33].Condition = "";
			Selection[33].DataType = DataTypes.Double;
			Selection[33].MinValue = 0;
			Selection[33].MaxValue = 999999999;

			Selection[34].Table = "OrderFee";
			Selection[34].Column = "Terminated";
			Selection[34].Text = strCommon_Terminated;
			Selection[34].IDString = "OrderNumber";
			Selection[34].Condition = "";
			Selection[34].DataType = DataTypes.Boolean;
			Selection[34].MinValue = 0;
			Selection[34].MaxValue = 0;

			// Entries 35 to 43 change invoices in Bill, keyed by BillNumber. Their nine columns,
			// from Billed to Comment, reappear in the same order as the joined BillRemind entries
			// 159 to 167. Entry 35 + k therefore matches entry 159 + k. For example, LastBill is
			// 41 here and 41 + 124 = 165 there.
			Selection[35].Table = "Bill";
			Selection[35].Column = "Billed";
			// This label is a fixed Swedish string, not a language string, so it does not follow
			// SetCommonLanguageStrings. The same applies to entries 39, 40, 41, 65, 66, 67, 82,
			// 116, 117, 130, 131, 138 and 139.
			Selection[35].Text = "Sluförd";
			// Invoices key on BillNumber, the same key column name that CreditBill uses at 50 to
			// 53.
			Selection[35].IDString = "BillNumber";
			// Every Condition string begins with AND, so it can only be joined after an existing
			// predicate. An empty Condition adds nothing. This one limits the update to invoices
			// whose Accounted flag is 'False'.
			Selection[35].Condition = " AND Bill.Accounted = 'False' ";
			Selection[35].DataType = DataTypes.Boolean;
			Selection[35].MinValue = 0;
			Selection[35].MaxValue = 0;

			Selection[36].Table = "Bill";
			Selection[36].Column = "BillDate";
			Selection[36].Text = strCommon_BillDate;
			Selection[36].IDString = "BillNumber";
			// BillDate may only change on unaccounted invoices. DueDate, Paid and PayDate, which
			// follow, have no such condition.
			Selection[36].Condition = " AND Bill.Accounted = 'False' ";
			Selection[36].DataType = DataTypes.Date;
			Selection[36].MinValue = 0;
			Selection[36].MaxValue = 0;

			Selection[37].Table = "Bill";
			Selection[37].Column = "DueDate";
			Selection[37].Text = strCommon_DueDate;
			Selection[37].IDString = "BillNumber";
			Selection[37].Condition = "";
			Selection[37].DataType = DataTypes.Date;
			Selection[37].MinValue = 0;
			Selection[37].MaxValue = 0;

			Selection[38].Table = "Bill";
			Selection[38].Column = "Paid";
			Selection[38].Text = strCommon_Paid;
			Selection[38].IDString = "BillNumber";
			Selection[38].Condition = "";
			Selection[38].DataType = DataTypes.Boolean;
			Selection[38].MinValue = 0;
			Selection[38].MaxValue = 0;

			Selection[39].Table = "Bill";
			Selection[39].Column = "PayDate";
			// PayDate here has a fixed label. The joined entry 163 for the same column name takes
			// strCommon_PayDate from the language strings.
			Selection[39].Text = "Betald datum";
			Selection[39].IDString = "BillNumber";
			Selection[39].Condition = "";
			Selection[39].DataType = DataTypes.Date;
			Selection[39].MinValue = 0;
			Selection[39].MaxValue = 0;

			Selection[40].Table = "Bill";
			Selection[40].Column = "Collect";
			Selection[40].Text = "Inkasso";
			Selection[40].IDString = "BillNumber";
			Selection[40].Condition = "";
			Selection[40].DataType = DataTypes.Boolean;
			Selection[40].MinValue = 0;
			Selection[40].MaxValue = 0;

			Selection[41].Table = "Bill";
			Selection[41].Column = "LastBill";
			Selection[41].Text = "Slutfaktura";
			Selection[41].IDString = "BillNumber";
			// LastBill brings back the Accounted limit after the unrestricted DueDate, Paid,
			// PayDate and Collect entries. Among the invoice entries, only Billed, BillDate and
			// LastBill are limited this way.
			Selection[41].Condition = " AND Bill.Accounted = 'False' ";
			Selection[41].DataType = DataTypes.Boolean;
			Selection[41].MinValue = 0;
			Selection[41].MaxValue = 0;

			Selection[42].Table = "Bill";
			Selection[42].Column = "Terminated";
			Selection[42].Text = strCommon_Terminated;
			Selection[42].IDString = "BillNumber";
			Selection[42].Condition = "";
			Selection[42].DataType = DataTypes.Boolean;
			Selection[42].MinValue = 0;
			Selection[42].MaxValue = 0;

			Selection[43].Table = "Bill";
			Selection[43].Column = "Comment";
			Selection[43].Text = strCommon_Comment;
			Selection[43].IDString = "BillNumber";
			Selection[43].Condition = "";
			Selection[43].DataType = DataTypes.MultiString;
			Selection[43].MinValue = 0;
			Selection[43].MaxValue = 1999;

			// Entries 44 to 49 work on reminders in BillRemind alone. Here Paid, at 47, is limited
			// to unaccounted reminders, while Paid on Bill at 38 has no condition.
			Selection[44].Table = "BillRemind";
			Selection[44].Column = "Billed";
			Selection[44].Text = strCommon_Billed;
			Selection[44].IDString = "Number";
			// Reminder entries use Number as their key rather than BillNumber.
			Selection[44].Condition = " AND BillRemind.Accounted = 'False' ";
			Selection[44].DataType = DataTypes.Boolean;
			Selection[44].MinValue = 0;
			Selection[44].MaxValue = 0;

			Selection[45].Table = "BillRemind";
			Selection[45].Column = "BillDate";
			Selection[45].Text = strCommon_BillDate;
			Selection[45].IDString = "Number";
			Selection[45].Condition = " AND BillRemind.Accounted = 'False' ";
			Selection[45].DataType = DataTypes.Date;
			Selection[45].MinValue = 0;
			Selection[45].MaxValue = 0;

			Selection[46].Table = "BillRemind";
			Selection[46].Column = "DueDate";
			Selection[46].Text = strCommon_DueDate;
			Selection[46].IDString = "Number";
			Selection[46].Condition = "";
			Selection[46].DataType = DataTypes.Date;
			Selection[46].MinValue = 0;
			Selection[46].MaxValue = 0;

			Selection[47].Table = "BillRemind";
			Selection[47].Column = "Paid";
			Selection[47].Text = strCommon_Paid;
			Selection[47].IDString = "Number";
			Selection[47].Condition = " AND BillRemind.Accounted = 'False' ";
			Selection[47].DataType = DataTypes.Boolean;
			Selection[47].MinValue = 0;
			Selection[47].MaxValue = 0;

			Selection[48].Table = "BillRemind";
			Selection[48].Column = "Terminated";
			Selection[48].Text = strCommon_Terminated;
			Selection[48].IDString = "Number";
			Selection[48].Condition = "";
			Selection[48].DataType = DataTypes.Boolean;
			Selection[48].MinValue = 0;
			Selection[48].MaxValue = 0;

			Selection[49].Table = "BillRemind";
			Selection[49].Column = "Comment";
			Selection[49].Text = strCommon_Comment;
			Selection[49].IDString = "Number";
			Selection[49].Condition = "";
			Selection[49].DataType = DataTypes.MultiString;
			Selection[49].MinValue = 0;
			Selection[49].MaxValue = 1999;

			// Entries 50 to 53 cover credit notes in CreditBill, keyed by BillNumber like
			// invoices. Their Condition names CreditBill.Accounted, not Bill.Accounted.
			Selection[50].Table = "CreditBill";
			Selection[50].Column = "Billed";
			Selection[50].Text = strCommon_Billed;
			Selection[50].IDString = "BillNumber";
			// Credit notes follow the invoice pattern: Billed and BillDate are limited to
			// unaccounted rows, while Terminated and Comment are not.
			Selection[50].Condition = " AND CreditBill.Accounted = 'False' ";
			Selection[50].DataType = DataTypes.Boolean;
			Selection[50].MinValue = 0;
			Selection[50].MaxValue = 0;

			Selection[51].Table = "CreditBill";
			Selection[51].Column = "BillDate";
			Selection[51].Text = strCommon_BillDate;
			Selection[51].IDString = "BillNumber";
			Selection[51].Condition = " AND CreditBill.Accounted = 'False' ";
			Selection[51].DataType = DataTypes.Date;
			Selection[51].MinValue = 0;
			Selection[51].MaxValue = 0;

			Selection[52].Table = "CreditBill";
			Selection[52].Column = "Terminated";
			Selection[52].Text = strCommon_Terminated;
			Selection[52].IDString = "BillNumber";
			Selection[52].Condition = "";
			Selection[52].DataType = DataTypes.Boolean;
			Selection[52].MinValue = 0;
			Selection[52].MaxValue = 0;

			Selection[53].Table = "CreditBill";
			Selection[53].Column = "Comment";
			Selection[53].Text = strCommon_Comment;
			Selection[53].IDString = "BillNumber";
			Selection[53].Condition = "";
			Selection[53].DataType = DataTypes.MultiString;
			Selection[53].MinValue = 0;
			Selection[53].MaxValue = 1999;

			// Entries 54 to 82 cover Customer, keyed by CustomerNumber, with two NOT_USED
			// placeholders at 65 and 66 inside the range. Three more Customer entries, 156 to 158,
			// come after the month flags.
			Selection[54].Table = "Customer";
			Selection[54].Column = "Address1";
			Selection[54].Text = strCommon_Address1;
			Selection[54].IDString = "CustomerNumber";
			Selection[54].Condition = "";
			Selection[54].DataType = DataTypes.String;
			Selection[54].MinValue = 0;
			// Customer address and contact strings, at 54 to 63 and 71 to 75, allow up to 100,
			// unlike the 99 used on the order tables.
			Selection[54].MaxValue = 100;

			Selection[55].Table = "Customer";
			Selection[55].Column = "Address2";
			Selection[55].Text = strCommon_Address2;
			Selection[55].IDString = "CustomerNumber";
			Selection[55].Condition = "";
			Selection[55].DataType = DataTypes.String;
			Selection[55].MinValue = 0;
			Selection[55].MaxValue = 100;

			Selection[56].Table = "Customer";
			Selection[56].Column = "ZipCode";
			Selection[56].Text = strCommon_ZipCode;
			Selection[56].IDString = "CustomerNumber";
			Selection[56].Condition = "";
			Selection[56].DataType = DataTypes.String;
			Selection[56].MinValue = 0;
			Selection[56].MaxValue = 100;

			Selection[57].Table = "Customer";
			Selection[57].Column = "City";
			Selection[57].Text = strCommon_City;
			Selection[57].IDString = "CustomerNumber";
			Selection[57].Condition = "";
			Selection[57].DataType = DataTypes.String;
			Selection[57].MinValue = 0;
			Selection[57].MaxValue = 100;

			Selection[58].Table = "Customer";
			Selection[58].Column = "Country";
			Selection[58].Text = strCommon_Country;
			Selection[58].IDString = "CustomerNumber";
			Selection[58].Condition = "";
			Selection[58].DataType = DataTypes.String;
			Selection[58].MinValue = 0;
			Selection[58].MaxValue = 100;

			Selection[59].Table = "Customer";
			Selection[59].Column = "Phone";
			Selection[59].Text = strCommon_Phone;
			Selection[59].IDString = "CustomerNumber";
			Selection[59].Condition = "";
			Selection[59].DataType = DataTypes.String;
			Selection[59].MinValue = 0;
			Selection[59].MaxValue = 100;

			Selection[60].Table = "Customer";
			Selection[60].Column = "Fax";
			Selection[60].Text = strCommon_Fax;
			Selection[60].IDString = "CustomerNumber";
			Selection[60].Condition = "";
			Selection[60].DataType = DataTypes.String;
			Selection[60].MinValue = 0;
			Selection[60].MaxValue = 100;

			Selection[61].Table = "Customer";
			Selection[61].Column = "Web";
			Selection[61].Text = strCommon_Web;
			Selection[61].IDString = "CustomerNumber";
			Selection[61].Condition = "";
			Selection[61].DataType = DataTypes.String;
			Selection[61].MinValue = 0;
			Selection[61].MaxValue = 100;

			Selection[62].Table = "Customer";
			Selection[62].Column = "Email";
			Selection[62].Text = strCommon_Email;
			Selection[62].IDString = "CustomerNumber";
			Selection[62].Condition = "";
			Selection[62].DataType = DataTypes.String;
			Selection[62].MinValue = 0;
			Selection[62].MaxValue = 100;

			Selection[63].Table = "Customer";
			Selection[63].Column = "Campaign";
			Selection[63].Text = strCommon_Campaign;
			Selection[63].IDString = "CustomerNumber";
			Selection[63].Condition = "";
			Selection[63].DataType = DataTypes.String;
			Selection[63].MinValue = 0;
			Selection[63].MaxValue = 100;

			Selection[64].Table = "Customer";
			Selection[64].Column = "Other";
			Selection[64].Text = strCommon_Other;
			Selection[64].IDString = "CustomerNumber";
			Selection[64].Condition = "";
			// Customer Other is typed String, not MultiString as Other is on the order tables, and
			// its limit is 1990.
			Selection[64].DataType = DataTypes.String;
			Selection[64].MinValue = 0;
			Selection[64].MaxValue = 1990;

			// NOT_USED is a literal table name. It keeps this index occupied so the entries after
			// it keep their numbers.
			Selection[65].Table = "NOT_USED";
			Selection[65].Column = "TermText";
			Selection[65].Text = "Betalningsvillkor (text)";
			// The placeholders are filled in like real entries, with key, type and range, so none
			// of their fields is left at its default.
			Selection[65].IDString = "CustomerNumber";
			Selection[65].Condition = "";
			Selection[65].DataType = DataTypes.String;
			Selection[65].MinValue = 0;
			Selection[65].MaxValue = 50;

			Selection[66].Table = "NOT_USED";
			Selection[66].Column = "TermDays";
			Selection[66].Text = "Betalningsvillkor (dagar)";
			Selection[66].IDString = "CustomerNumber";
			Selection[66].Condition = "";
			Selection[66].DataType = DataTypes.Int16;
			Selection[66].MinValue = 0;
			Selection[66].MaxValue = 999;

			Selection[67].Table = "Customer";
			Selection[67].Column = "NoVat";
			// NoVat, like Ignore at 82, carries a fixed label instead of a language string.
			Selection[67].Text = "Momsfritt";
			Selection[67].IDString = "CustomerNumber";
			Selection[67].Condition = "";
			Selection[67].DataType = DataTypes.Boolean;
			Selection[67].MinValue = 0;
			Selection[67].MaxValue = 0;

			Selection[68].Table = "Customer";
			Selection[68].Column = "Price";
			Selection[68].Text = strCommon_PriceGroup;
			Selection[68].IDString = "CustomerNumber";
			Selection[68].Condition = "";
			Selection[68].DataType = DataTypes.Int16;
			Selection[68].MinValue = 0;
			// The price group takes five values, 0 through 4. This matches the five Price1 to
			// Price5 columns on the template tables.
			Selection[68].MaxValue = 4;

			Selection[69].Table = "Customer";
			Selection[69].Column = "Interest";
			Selection[69].Text = strCommon_Interest;
			Selection[69].IDString = "CustomerNumber";
			Selection[69].Condition = "";
			Selection[69].DataType = DataTypes.Double;
			Selection[69].MinValue = 0;
			Selection[69].MaxValue = 999;

			Selection[70].Table = "Customer";
			// BillSameAddress is followed by five bill-address fields, 71 to 75. These mirror
			// Address1 to Country at 54 to 58 in the same order, 17 indices later. For example,
			// ZipCode at 56 pairs with BillZipCode at 73.
			Selection[70].Column = "BillSameAddress";
			Selection[70].Text = strCommon_BillSameAddress;
			Selection[70].IDString = "CustomerNumber";
			Selection[70].Condition = "";
			Selection[70].DataType = DataTypes.Boolean;
			Selection[70].MinValue = 0;
			Selection[70].MaxValue = 0;

			Selection[71].Table = "Customer";
			Selection[71].Column = "BillAddress1";
			Selection[71].Text = strCommon_BillAddress1;
			Selection[71].IDString = "CustomerNumber";
			Selection[71].Condition = "";
			Selection[71].DataType = DataTypes.String;
			Selection[71].MinValue = 0;
			Selection[71].MaxValue = 100;

			Selection[72].Table = "Customer";
			Selection[72].Column = "BillAddress2";
			Selection[72].Text = strCommon_BillAddress2;
			Selection[72].IDString = "CustomerNumber";
			Selection[72].Condition = "";
			Selection[72].DataType = DataTypes.String;
			Selection[72].MinValue = 0;
			Selection[72].MaxValue = 100;

			Selection[73].Table = "Customer";
			Selection[73].Column = "BillZipCode";
			Selection[73].Text = strCommon_BillZipCode;
			Selection[73].IDString = "CustomerNumber";
			Selection[73].Condition = "";
			Selection[73].DataType = DataTypes.String;
			Selection[73].MinValue = 0;
			Selection[73].MaxValue = 100;

			Selection[74].Table = "Customer";
			Selection[74].Column = "BillCity";
			Selection[74].Text = strCommon_BillCity;
			Selection[74].IDString = "CustomerNumber";
			Selection[74].Condition = "";
			Selection[74].DataType = DataTypes.String;
			Selection[74].MinValue = 0;
			Selection[74].MaxValue = 100;

			Selection[75].Table = "Customer";
			Selection[75].Column = "BillCountry";
			Selection[75].Text = strCommon_BillCountry;
			Selection[75].IDString = "CustomerNumber";
			Selection[75].Condition = "";
			Selection[75].DataType = DataTypes.String;
			Selection[75].MinValue = 0;
			Selection[75].MaxValue = 100;

			Selection[76].Table = "Customer";
			Selection[76].Column = "YourReference";
			Selection[76].Text = strStandard_YourReference;
			Selection[76].IDString = "CustomerNumber";
			Selection[76].Condition = "";
			Selection[76].DataType = DataTypes.String;
			Selection[76].MinValue = 0;
			Selection[76].MaxValue = 100;

			Selection[77].Table = "Customer";
			Selection[77].Column = "OurReference";
			Selection[77].Text = strStandard_OurReference;
			Selection[77].IDString = "CustomerNumber";
			Selection[77].Condition = "";
			Selection[77].DataType = DataTypes.String;
			Selection[77].MinValue = 0;
			Selection[77].MaxValue = 0;

			Selection[78].Table = "Customer";
			Selection[78].Column = "BillScheme";
			Selection[78].Text = strCommon_BillScheme;
			Selection[78].IDString = "CustomerNumber";
			Selection[78].Condition = "";
			Selection[78].DataType = DataTypes.Boolean;
			Selection[78].MinValue = 0;
			Selection[78].MaxValue = 0;

			Selection[79].Table = "Customer";
			Selection[79].Column = "BillIntervall";
			Selection[79].Text = strCommon_BillIntervall;
			Selection[79].IDString = "CustomerNumber";
			Selection[79].Condition = "";
			Selection[79].DataType = DataTypes.Int16;
			// Customer BillIntervall shares the 1 to 999 range of the agreement interval at 3.
			Selection[79].MinValue = 1;
			Selection[79].MaxValue = 999;

			Selection[80].Table = "Customer";
			Selection[80].Column = "BillDate";
			Selection[80].Text = strCommon_BillDate;
			Selection[80].IDString = "CustomerNumber";
			Selection[80].Condition = "";
			Selection[80].DataType = DataTypes.Date;
			Selection[80].MinValue = 0;
			Selection[80].MaxValue = 0;

			Selection[81].Table = "Customer";
			// Inactivated and Ignore, at 81 and 82, end the first Customer run. The next Customer
			// entries are at 156.
			Selection[81].Column = "Inactivated";
			Selection[81].Text = strCommon_Inactivated;
			Selection[81].IDString = "CustomerNumber";
			Selection[81].Condition = "";
			Selection[81].DataType = DataTypes.Boolean;
			Selection[81].MinValue = 0;
			Selection[81].MaxValue = 0;

			Selection[82].Table = "Customer";
			Selection[82].Column = "Ignore";
			Selection[82].Text = "Undanta fakturering";
			Selection[82].IDString = "CustomerNumber";
			Selection[82].Condition = "";
			Selection[82].DataType = DataTypes.Boolean;
			Selection[82].MinValue = 0;
			Selection[82].MaxValue = 0;

			// Payment entries are spread over 83 to 88, 176, 184, 185 and 187 to 196, all keyed by
			// PaymentID.
			Selection[83].Table = "Payment";
			// Payment Amount uses the same 0 to 999999999 range as the order amounts, but only on
			// unaccounted payments.
			Selection[83].Column = "Amount";
			Selection[83].Text = strCommon_Amount;
			Selection[83].IDString = "PaymentID";
			// Payment amount, date, accounts, Finalised and DoNotAccount are limited to
			// unaccounted payments. Name, address, text and Imported are not.
			Selection[83].Condition = " AND Payment.Accounted = 'False' ";
			Selection[83].DataType = DataTypes.Double;
			Selection[83].MinValue = 0;
			Selection[83].MaxValue = 999999999;

			Selection[84].Table = "Payment";
			Selection[84].Column = "PaymentDate";
			Selection[84].Text = strCommon_PaymentDate;
			Selection[84].IDString = "PaymentID";
			Selection[84].Condition = " AND Payment.Accounted = 'False' ";
			Selection[84].DataType = DataTypes.Date;
			Selection[84].MinValue = 0;
			Selection[84].MaxValue = 0;

			Selection[85].Table = "Payment";
			Selection[85].Column = "FromAccount";
			Selection[85].Text = strCommon_FromAccount;
			Selection[85].IDString = "PaymentID";
			Selection[85].Condition = " AND Payment.Accounted = 'False' ";
			Selection[85].DataType = DataTypes.String;
			Selection[85].MinValue = 0;
			// Account strings on Payment stop at 29, one below the 30 allowed for ToBGAccount at
			// 176.
			Selection[85].MaxValue = 29;

			Selection[86].Table = "Payment";
			Selection[86].Column = "ToAccount";
			Selection[86].Text = strCommon_ToAccount;
			Selection[86].IDString = "PaymentID";
			Selection[86].Condition = " AND Payment.Accounted = 'False' ";
			Selection[86].DataType = DataTypes.String;
			Selection[86].MinValue = 0;
			Selection[86].MaxValue = 29;


			// Entry 176 is assigned here, between 86 and 87, but it lives at index 176, because
			// the order of assignments has no effect on where an entry sits. Unlike the account
			// entries 85 and 86, it has no Accounted condition.
			Selection[176].Table = "Payment";
			Selection[176].Column = "ToBGAccount";
			Selection[176].Text = "Bankgironummer";
			Selection[176].IDString = "PaymentID";
			Selection[176].Condition = "";
			Selection[176].DataType = DataTypes.String;
			Selection[176].MinValue = 0;
			Selection[176].MaxValue = 30;

			Selection[87].Table = "Payment";
			Selection[87].Column = "Finalised";
			Selection[87].Text = strCommon_Finalised;
			Selection[87].IDString = "PaymentID";
			Selection[87].Condition = " AND Payment.Accounted = 'False' ";
			Selection[87].DataType = DataTypes.Boolean;
			Selection[87].MinValue = 0;
			Selection[87].MaxValue = 0;

			Selection[88].Table = "Payment";
			Selection[88].Column = "Comment";
			Selection[88].Text = strCommon_Comment;
			Selection[88].IDString = "PaymentID";
			Selection[88].Condition = "";
			Selection[88].DataType = DataTypes.MultiString;
			Selection[88].MinValue = 0;
			Selection[88].MaxValue = 1995;

			// Renew and UpdatePrice, at 89 and 90, are later OrderAgreement entries.
			// TemplateAgreement repeats the same two flags next to each other at 126 and 127.
			Selection[89].Table = "OrderAgreement";
			Selection[89].Column = "Renew";
			Selection[89].Text = strCommon_Renew;
			Selection[89].IDString = "OrderNumber";
			Selection[89].Condition = "";
			Selection[89].DataType = DataTypes.Boolean;
			Selection[89].MinValue = 0;
			Selection[89].MaxValue = 0;

			Selection[90].Table = "OrderAgreement";
			Selection[90].Column = "UpdatePrice";
			Selection[90].Text = strCommon_UpdatePrice;
			Selection[90].IDString = "OrderNumber";
			Selection[90].Condition = "";
			Selection[90].DataType = DataTypes.Boolean;
			Selection[90].MinValue = 0;
			Selection[90].MaxValue = 0;

			// The three document tables share the same eight columns in the same order with the
			// same limits: DocumentCustomer at 91 to 98, DocumentAgreement at 99 to 106 and
			// DocumentCancel at 107 to 114. Matching columns therefore sit 8 indices apart. Title,
			// for example, is 94, 102 and 110.
			Selection[91].Table = "DocumentCustomer";
			Selection[91].Column = "YourReference";
			Selection[91].Text = strStandard_YourReference;
			Selection[91].IDString = "Number";
			Selection[91].Condition = "";
			Selection[91].DataType = DataTypes.String;
			Selection[91].MinValue = 0;
			// Document references allow 50, against 99 on the order tables and 100 on Customer.
			Selection[91].MaxValue = 50;

			Selection[92].Table = "DocumentCustomer";
			Selection[92].Column = "Date";
			Selection[92].Text = strCommon_Date;
			Selection[92].IDString = "Number";
			Selection[92].Condition = "";
			Selection[92].DataType = DataTypes.Date;
			Selection[92].MinValue = 0;
			Selection[92].MaxValue = 0;

			Selection[93].Table = "DocumentCustomer";
			Selection[93].Column = "OurReference";
			Selection[93].Text = strStandard_OurReference;
			Selection[93].IDString = "Number";
			Selection[93].Condition = "";
			Selection[93].DataType = DataTypes.String;
			Selection[93].MinValue = 0;
			Selection[93].MaxValue = 50;

			Selection[94].Table = "DocumentCustomer";
			Selection[94].Column = "Title";
			Selection[94].Text = strCommon_Title;
			Selection[94].IDString = "Number";
			Selection[94].Condition = "";
			Selection[94].DataType = DataTypes.String;
			Selection[94].MinValue = 0;
			Selection[94].MaxValue = 299;

			Selection[95].Table = "DocumentCustomer";
			Selection[95].Column = "Text";
			Selection[95].Text = strCommon_Text;
			Selection[95].IDString = "Number";
			Selection[95].Condition = "";
			Selection[95].DataType = DataTypes.MultiString;
			Selection[95].MinValue = 0;
			Selection[95].MaxValue = 1999;

			Selection[96].Table = "DocumentCustomer";
			Selection[96].Column = "Comment";
			Selection[96].Text = strCommon_Comment;
			Selection[96].IDString = "Number";
			Selection[96].Condition = "";
			Selection[96].DataType = DataTypes.MultiString;
			Selection[96].MinValue = 0;
			Selection[96].MaxValue = 1999;

			Selection[97].Table = "DocumentCustomer";
			// Finalised appears as a Boolean on payments, the three document tables, tickets and
			// offers, at 87, 97, 105, 113, 171 and 203.
			Selection[97].Column = "Finalised";
			Selection[97].Text = strCommon_Finalised;
			Selection[97].IDString = "Number";
			Selection[97].Condition = "";
			Selection[97].DataType = DataTypes.Boolean;
			Selection[97].MinValue = 0;
			Selection[97].MaxValue = 0;

			Selection[98].Table = "DocumentCustomer";
			Selection[98].Column = "Terminated";
			Selection[98].Text = strCommon_Terminated;
			Selection[98].IDString = "Number";
			Selection[98].Condition = "";
			Selection[98].DataType = DataTypes.Boolean;
			Selection[98].MinValue = 0;
			Selection[98].MaxValue = 0;

			Selection[99].Table = "DocumentAgreement";
			Selection[99].Column = "YourReference";
			Selection[99].Text = strStandard_YourReference;
			Selection[99].IDString = "Number";
			Selection[99].Condition = "";
			Selection[99].DataType = DataTypes.String;
			Selection[99].MinValue = 0;
			Selection[99].MaxValue = 50;

			Selection[100].Table = "DocumentAgreement";
			Selection[100].Column = "Date";
			Selection[100].Text = strCommon_Date;
			Selection[100].IDString = "Number";
			Selection[100].Condition = "";
			Selection[100].DataType = DataTypes.Date;
			Selection[100].MinValue = 0;
			Selection[100].MaxValue = 0;

			Selection[101].Table = "DocumentAgreement";
			Selection[101].Column = "OurReference";
			Selection[101].Text = strStandard_OurReference;
			Selection[101].IDString = "Number";
			Selection[101].Condition = "";
			Selection[101].DataType = DataTypes.String;
			Selection[101].MinValue = 0;
			Selection[101].MaxValue = 50;

			Selection[102].Table = "DocumentAgreement";
			Selection[102].Column = "Title";
			Selection[102].Text = strCommon_Title;
			Selection[102].IDString = "Number";
			Selection[102].Condition = "";
			Selection[102].DataType = DataTypes.String;
			Selection[102].MinValue = 0;
			Selection[102].MaxValue = 299;

			Selection[103].Table = "DocumentAgreement";
			Selection[103].Column = "Text";
			Selection[103].Text = strCommon_Text;
			Selection[103].IDString = "Number";
			Selection[103].Condition = "";
			Selection[103].DataType = DataTypes.MultiString;
			Selection[103].MinValue = 0;
			Selection[103].MaxValue = 1999;

			Selection[104].Table = "DocumentAgreement";
			Selection[104].Column = "Comment";
			Selection[104].Text = strCommon_Comment;
			Selection[104].IDString = "Number";
			Selection[104].Condition = "";
			Selection[104].DataType = DataTypes.MultiString;
			Selection[104].MinValue = 0;
			Selection[104].MaxValue = 1999;

			Selection[105].Table = "DocumentAgreement";
			Selection[105].Column = "Finalised";
			Selection[105].Text = strCommon_Finalised;
			Selection[105].IDString = "Number";
			Selection[105].Condition = "";
			Selection[105].DataType = DataTypes.Boolean;
			Selection[105].MinValue = 0;
			Selection[105].MaxValue = 0;

			Selection[106].Table = "DocumentAgreement";
			Selection[106].Column = "Terminated";
			Selection[106].Text = strCommon_Terminated;
			Selection[106].IDString = "Number";
			Selection[106].Condition = "";
			Selection[106].DataType = DataTypes.Boolean;
			Selection[106].MinValue = 0;
			Selection[106].MaxValue = 0;

			Selection[107].Table = "DocumentCancel";
			Selection[107].Column = "YourReference";
			Selection[107].Text = strStandard_YourReference;
			Selection[107].IDString = "Number";
			Selection[107].Condition = "";
			Selection[107].DataType = DataTypes.String;
			Selection[107].MinValue = 0;
			Selection[107].MaxValue = 50;

			Selection[108].Table = "DocumentCancel";
			Selection[108].Column = "Date";
			Selection[108].Text = strCommon_Date;
			Selection[108].IDString = "Number";
			Selection[108].Condition = "";
			Selection[108].DataType = DataTypes.Date;
			Selection[108].MinValue = 0;
			Selection[108].MaxValue = 0;

			Selection[109].Table = "DocumentCancel";
			Selection[109].Column = "OurReference";
			Selection[109].Text = strStandard_OurReference;
			Selection[109].IDString = "Number";
			Selection[109].Condition = "";
			Selection[109].DataType = DataTypes.String;
			Selection[109].MinValue = 0;
			Selection[109].MaxValue = 50;

			Selection[110].Table = "DocumentCancel";
			Selection[110].Column = "Title";
			Selection[110].Text = strCommon_Title;
			Selection[110].IDString = "Number";
			Selection[110].Condition = "";
			Selection[110].DataType = DataTypes.String;
			Selection[110].MinValue = 0;
			Selection[110].MaxValue = 299;

			Selection[111].Table = "DocumentCancel";
			Selection[111].Column = "Text";
			Selection[111].Text = strCommon_Text;
			Selection[111].IDString = "Number";
			Selection[111].Condition = "";
			Selection[111].DataType = DataTypes.MultiString;
			Selection[111].MinValue = 0;
			Selection[111].MaxValue = 1999;

			Selection[112].Table = "DocumentCancel";
			Selection[112].Column = "Comment";
			Selection[112].Text = strCommon_Comment;
			Selection[112].IDString = "Number";
			Selection[112].Condition = "";
			Selection[112].DataType = DataTypes.MultiString;
			Selection[112].MinValue = 0;
			Selection[112].MaxValue = 1999;

			Selection[113].Table = "DocumentCancel";
			Selection[113].Column = "Finalised";
			Selection[113].Text = strCommon_Finalised;
			Selection[113].IDString = "Number";
			Selection[113].Condition = "";
			Selection[113].DataType = DataTypes.Boolean;
			Selection[113].MinValue = 0;
			Selection[113].MaxValue = 0;

			Selection[114].Table = "DocumentCancel";
			Selection[114].Column = "Terminated";
			Selection[114].Text = strCommon_Terminated;
			Selection[114].IDString = "Number";
			Selection[114].Condition = "";
			Selection[114].DataType = DataTypes.Boolean;
			Selection[114].MinValue = 0;
			Selection[114].MaxValue = 0;

			// Template entries are keyed by Number, while order entries use OrderNumber.
			Selection[115].Table = "TemplateAgreement";
			// TemplateAgreement occupies 115 and 118 to 128. The NOT_USED pair at 116 and 117 sits
			// between Unit and the prices.
			Selection[115].Column = "Unit";
			Selection[115].Text = strCommon_Unit;
			Selection[115].IDString = "Number";
			Selection[115].Condition = "";
			Selection[115].DataType = DataTypes.String;
			Selection[115].MinValue = 0;
			// Unit has a limit of 20 on both the agreement and the service templates, at 115 and
			// 129.
			Selection[115].MaxValue = 20;

			// Entries 116 and 117, 130 and 131, and 138 and 139 repeat the same NOT_USED VAT pair.
			// Each pair holds a slot in its own group so the group's indices stay fixed.
			Selection[116].Table = "NOT_USED";
			Selection[116].Column = "VatText";
			Selection[116].Text = "Moms (text)";
			Selection[116].IDString = "Number";
			Selection[116].Condition = "";
			Selection[116].DataType = DataTypes.String;
			// The three NOT_USED VAT pairs carry identical fields: a String limited to 50 and a
			// Double from 0 to 999.
			Selection[116].MinValue = 0;
			Selection[116].MaxValue = 50;

			Selection[117].Table = "NOT_USED";
			Selection[117].Column = "VatPercent";
			Selection[117].Text = "Moms (procent)";
			Selection[117].IDString = "Number";
			Selection[117].Condition = "";
			Selection[117].DataType = DataTypes.Double;
			Selection[117].MinValue = 0;
			Selection[117].MaxValue = 999;

			Selection[118].Table = "TemplateAgreement";
			// Price1 to Price5 take indices 118 to 122 here and 132 to 136 on TemplateService.
			// PriceN is therefore at 117 + N or 131 + N. Price3, for example, is 120 and 134.
			Selection[118].Column = "Price1";
			Selection[118].Text = strCommon_Price1;
			Selection[118].IDString = "Number";
			Selection[118].Condition = "";
			Selection[118].DataType = DataTypes.Double;
			// Template prices allow values from -999999999 to 999999999. Order, service and fee
			// prices on the order tables start at 0.
			Selection[118].MinValue = -999999999;
			Selection[118].MaxValue = 999999999;

			Selection[119].Table = "TemplateAgreement";
			Selection[119].Column = "Price2";
			Selection[119].Text = strCommon_Price2;
			Selection[119].IDString = "Number";
			Selection[119].Condition = "";
			Selection[119].DataType = DataTypes.Double;
			Selection[119].MinValue = -999999999;
			Selection[119].MaxValue = 999999999;

			Selection[120].Table = "TemplateAgreement";
			Selection[120].Column = "Price3";
			Selection[120].Text = strCommon_Price3;
			Selection[120].IDString = "Number";
			Selection[120].Condition = "";
			Selection[120].DataType = DataTypes.Double;
			Selection[120].MinValue = -999999999;
			Selection[120].MaxValue = 999999999;

			Selection[121].Table = "TemplateAgreement";
			Selection[121].Column = "Price4";
			Selection[121].Text = strCommon_Price4;
			Selection[121].IDString = "Number";
			Selection[121].Condition = "";
			Selection[121].DataType = DataTypes.Double;
			Selection[121].MinValue = -999999999;
			Selection[121].MaxValue = 999999999;

			Selection[122].Table = "TemplateAgreement";
			Selection[122].Column = "Price5";
			Selection[122].Text = strCommon_Price5;
			Selection[122].IDString = "Number";
			Selection[122].Condition = "";
			Selection[122].DataType = DataTypes.Double;
			Selection[122].MinValue = -999999999;
			Selection[122].MaxValue = 999999999;

			Selection[123].Table = "TemplateAgreement";
			Selection[123].Column = "Length";
			Selection[123].Text = strCommon_Length;
			Selection[123].IDString = "Number";
			Selection[123].Condition = "";
			Selection[123].DataType = DataTypes.Int16;
			Selection[123].MinValue = 1;
			Selection[123].MaxValue = 999;

			Selection[124].Table = "TemplateAgreement";
			Selection[124].Column = "BillIntervall";
			Selection[124].Text = strCommon_BillIntervall;
			Selection[124].IDString = "Number";
			Selection[124].Condition = "";
			Selection[124].DataType = DataTypes.Int16;
			Selection[124].MinValue = 1;
			Selection[124].MaxValue = 999;

			Selection[125].Table = "TemplateAgreement";
			Selection[125].Column = "CancelTime";
			Selection[125].Text = strCommon_CancelTime;
			Selection[125].IDString = "Number";
			Selection[125].Condition = "";
			Selection[125].DataType = DataTypes.Int16;
			Selection[125].MinValue = 0;
			Selection[125].MaxValue = 999;

			// Renew and UpdatePrice on the template sit at 126 and 127, next to each other as on
			// OrderAgreement at 89 and 90.
			Selection[126].Table = "TemplateAgreement";
			Selection[126].Column = "Renew";
			Selection[126].Text = strCommon_Renew;
			Selection[126].IDString = "Number";
			Selection[126].Condition = "";
			Selection[126].DataType = DataTypes.Boolean;
			Selection[126].MinValue = 0;
			Selection[126].MaxValue = 0;

			Selection[127].Table = "TemplateAgreement";
			Selection[127].Column = "UpdatePrice";
			Selection[127].Text = strCommon_UpdatePrice;
			Selection[127].IDString = "Number";
			Selection[127].Condition = "";
			Selection[127].DataType = DataTypes.Boolean;
			Selection[127].MinValue = 0;
			Selection[127].MaxValue = 0;

			Selection[128].Table = "TemplateAgreement";
			Selection[128].Column = "Description";
			Selection[128].Text = strCommon_Description;
			Selection[128].IDString = "Number";
			Selection[128].Condition = "";
			Selection[128].DataType = DataTypes.String;
			Selection[128].MinValue = 0;
			Selection[128].MaxValue = 299;

			// TemplateService, at 129 to 137, repeats the agreement template layout for Unit, the
			// VAT placeholders and Price1 to Price5. It then goes straight to Description, with no
			// length, interval, cancel or renewal entries.
			Selection[129].Table = "TemplateService";
			Selection[129].Column = "Unit";
			Selection[129].Text = strCommon_Unit;
			Selection[129].IDString = "Number";
			Selection[129].Condition = "";
			Selection[129].DataType = DataTypes.String;
			Selection[129].MinValue = 0;
			Selection[129].MaxValue = 20;

			Selection[130].Table = "NOT_USED";
			Selection[130].Column = "VatText";
			Selection[130].Text = "Moms (text)";
			Selection[130].IDString = "Number";
			Selection[130].Condition = "";
			Selection[130].DataType = DataTypes.String;
			Selection[130].MinValue = 0;
			Selection[130].MaxValue = 50;

			Selection[131].Table = "NOT_USED";
			Selection[131].Column = "VatPercent";
			Selection[131].Text = "Moms (procent)";
			Selection[131].IDString = "Number";
			Selection[131].Condition = "";
			Selection[131].DataType = DataTypes.Double;
			Selection[131].MinValue = 0;
			Selection[131].MaxValue = 999;

			Selection[132].Table = "TemplateService";
			Selection[132].Column = "Price1";
			Selection[132].Text = strCommon_Price1;
			Selection[132].IDString = "Number";
			Selection[132].Condition = "";
			Selection[132].DataType = DataTypes.Double;
			Selection[132].MinValue = -999999999;
			Selection[132].MaxValue = 999999999;

			Selection[133].Table = "TemplateService";
			Selection[133].Column = "Price2";
			Selection[133].Text = strCommon_Price2;
			Selection[133].IDString = "Number";
			Selection[133].Condition = "";
			Selection[133].DataType = DataTypes.Double;
			Selection[133].MinValue = -999999999;
			Selection[133].MaxValue = 999999999;

			Selection[134].Table = "TemplateService";
			Selection[134].Column = "Price3";
			Selection[134].Text = strCommon_Price3;
			Selection[134].IDString = "Number";
			Selection[134].Condition = "";
			Selection[134].DataType = DataTypes.Double;
			Selection[134].MinValue = -999999999;
			Selection[134].MaxValue = 999999999;

			Selection[135].Table = "TemplateService";
			Selection[135].Column = "Price4";
			Selection[135].Text = strCommon_Price4;
			Selection[135].IDString = "Number";
			Selection[135].Condition = "";
			Selection[135].DataType = DataTypes.Double;
			Selection[135].MinValue = -999999999;
			Selection[135].MaxValue = 999999999;

			Selection[136].Table = "TemplateService";
			Selection[136].Column = "Price5";
			Selection[136].Text = strCommon_Price5;
			Selection[136].IDString = "Number";
			Selection[136].Condition = "";
			Selection[136].DataType = DataTypes.Double;
			Selection[136].MinValue = -999999999;
			Selection[136].MaxValue = 999999999;

			Selection[137].Table = "TemplateService";
			Selection[137].Column = "Description";
			Selection[137].Text = strCommon_Description;
			Selection[137].IDString = "Number";
			Selection[137].Condition = "";
			Selection[137].DataType = DataTypes.String;
			Selection[137].MinValue = 0;
			Selection[137].MaxValue = 299;

			Selection[138].Table = "NOT_USED";
			Selection[138].Column = "VatText";
			Selection[138].Text = "Moms (text)";
			Selection[138].IDString = "Number";
			Selection[138].Condition = "";
			Selection[138].DataType = DataTypes.String;
			Selection[138].MinValue = 0;
			Selection[138].MaxValue = 50;

			Selection[139].Table = "NOT_USED";
			Selection[139].Column = "VatPercent";
			Selection[139].Text = "Moms (procent)";
			Selection[139].IDString = "Number";
			Selection[139].Condition = "";
			Selection[139].DataType = DataTypes.Double;
			Selection[139].MinValue = 0;
			Selection[139].MaxValue = 999;

			// For TemplateFee, BillFee and Interest are Boolean. On Customer, Interest is a Double
			// from 0 to 999.
			Selection[140].Table = "TemplateFee";
			// TemplateFee, at 140 to 143, has one Price instead of five. It keeps the signed range
			// of -999999999 to 999999999 used by the other template prices.
			Selection[140].Column = "Price";
			Selection[140].Text = strCommon_Price;
			Selection[140].IDString = "Number";
			Selection[140].Condition = "";
			Selection[140].DataType = DataTypes.Double;
			Selection[140].MinValue = -999999999;
			Selection[140].MaxValue = 999999999;

			Selection[141].Table = "TemplateFee";
			Selection[141].Column = "Description";
			Selection[141].Text = strCommon_Description;
			Selection[141].IDString = "Number";
			Selection[141].Condition = "";
			Selection[141].DataType = DataTypes.String;
			Selection[141].MinValue = 0;
			Selection[141].MaxValue = 299;

			Selection[142].Table = "TemplateFee";
			// BillFee and Interest are the two Boolean entries on TemplateFee. Price and
			// Description are its other two.
			Selection[142].Column = "BillFee";
			Selection[142].Text = strCommon_BillFee;
			Selection[142].IDString = "Number";
			Selection[142].Condition = "";
			Selection[142].DataType = DataTypes.Boolean;
			Selection[142].MinValue = 0;
			Selection[142].MaxValue = 0;

			Selection[143].Table = "TemplateFee";
			Selection[143].Column = "Interest";
			Selection[143].Text = strCommon_Interest;
			Selection[143].IDString = "Number";
			Selection[143].Condition = "";
			Selection[143].DataType = DataTypes.Boolean;
			Selection[143].MinValue = 0;
			Selection[143].MaxValue = 0;

			// Month n, counted from 1 for January, sits at index 143 + n. June, month 6, is 149,
			// and December, month 12, is 155. Each flag takes its label from its own strCommon_
			// month string.
			Selection[144].Table = "OrderAgreement";
			Selection[144].Column = "BillJan";
			Selection[144].Text = strCommon_Jan;
			Selection[144].IDString = "OrderNumber";
			Selection[144].Condition = "";
			Selection[144].DataType = DataTypes.Boolean;
			Selection[144].MinValue = 0;
			Selection[144].MaxValue = 0;

			Selection[145].Table = "OrderAgreement";
			Selection[145].Column = "BillFeb";
			Selection[145].Text = strCommon_Feb;
			Selection[145].IDString = "OrderNumber";
			Selection[145].Condition = "";
			Selection[145].DataType = DataTypes.Boolean;
			Selection[145].MinValue = 0;
			Selection[145].MaxValue = 0;

			Selection[146].Table = "OrderAgreement";
			Selection[146].Column = "BillMar";
			Selection[146].Text = strCommon_Mar;
			Selection[146].IDString = "OrderNumber";
			Selection[146].Condition = "";
			Selection[146].DataType = DataTypes.Boolean;
			Selection[146].MinValue = 0;
			Selection[146].MaxValue = 0;

			Selection[147].Table = "OrderAgreement";
			Selection[147].Column = "BillApr";
			Selection[147].Text = strCommon_Apr;
			Selection[147].IDString = "OrderNumber";
			Selection[147].Condition = "";
			Selection[147].DataType = DataTypes.Boolean;
			Selection[147].MinValue = 0;
			Selection[147].MaxValue = 0;

			Selection[148].Table = "OrderAgreement";
			Selection[148].Column = "BillMay";
			Selection[148].Text = strCommon_May;
			Selection[148].IDString = "OrderNumber";
			Selection[148].Condition = "";
			Selection[148].DataType = DataTypes.Boolean;
			Selection[148].MinValue = 0;
			Selection[148].MaxValue = 0;

			Selection[149].Table = "OrderAgreement";
			Selection[149].Column = "BillJun";
			Selection[149].Text = strCommon_Jun;
			Selection[149].IDString = "OrderNumber";
			Selection[149].Condition = "";
			Selection[149].DataType = DataTypes.Boolean;
			Selection[149].MinValue = 0;
			Selection[149].MaxValue = 0;

			Selection[150].Table = "OrderAgreement";
			Selection[150].Column = "BillJul";
			Selection[150].Text = strCommon_Jul;
			Selection[150].IDString = "OrderNumber";
			Selection[150].Condition = "";
			Selection[150].DataType = DataTypes.Boolean;
			Selection[150].MinValue = 0;
			Selection[150].MaxValue = 0;

			Selection[151].Table = "OrderAgreement";
			Selection[151].Column = "BillAug";
			Selection[151].Text = strCommon_Aug;
			Selection[151].IDString = "OrderNumber";
			Selection[151].Condition = "";
			Selection[151].DataType = DataTypes.Boolean;
			Selection[151].MinValue = 0;
			Selection[151].MaxValue = 0;

			Selection[152].Table = "OrderAgreement";
			Selection[152].Column = "BillSep";
			Selection[152].Text = strCommon_Sep;
			Selection[152].IDString = "OrderNumber";
			Selection[152].Condition = "";
			Selection[152].DataType = DataTypes.Boolean;
			Selection[152].MinValue = 0;
			Selection[152].MaxValue = 0;

			Selection[153].Table = "OrderAgreement";
			Selection[153].Column = "BillOct";
			Selection[153].Text = strCommon_Oct;
			Selection[153].IDString = "OrderNumber";
			Selection[153].Condition = "";
			Selection[153].DataType = DataTypes.Boolean;
			Selection[153].MinValue = 0;
			Selection[153].MaxValue = 0;

			Selection[154].Table = "OrderAgreement";
			Selection[154].Column = "BillNov";
			Selection[154].Text = strCommon_Nov;
			Selection[154].IDString = "OrderNumber";
			Selection[154].Condition = "";
			Selection[154].DataType = DataTypes.Boolean;
			Selection[154].MinValue = 0;
			Selection[154].MaxValue = 0;

			Selection[155].Table = "OrderAgreement";
			Selection[155].Column = "BillDec";
			Selection[155].Text = strCommon_Dec;
			Selection[155].IDString = "OrderNumber";
			Selection[155].Condition = "";
			Selection[155].DataType = DataTypes.Boolean;
			Selection[155].MinValue = 0;
			Selection[155].MaxValue = 0;

			Selection[156].Table = "Customer";
			// Entries 156 to 158 add three Customer ignore flags after the month block, keyed by
			// CustomerNumber like 54 to 82.
			Selection[156].Column = "IgnoreBillRemind";
			Selection[156].Text = strCommon_IgnoreBillRemind;
			Selection[156].IDString = "CustomerNumber";
			Selection[156].Condition = "";
			Selection[156].DataType = DataTypes.Boolean;
			Selection[156].MinValue = 0;
			Selection[156].MaxValue = 0;

			Selection[157].Table = "Customer";
			Selection[157].Column = "IgnorePrint";
			Selection[157].Text = strCommon_IgnorePrint;
			Selection[157].IDString = "CustomerNumber";
			Selection[157].Condition = "";
			Selection[157].DataType = DataTypes.Boolean;
			Selection[157].MinValue = 0;
			Selection[157].MaxValue = 0;

			Selection[158].Table = "Customer";
			Selection[158].Column = "IgnorePrintFile";
			Selection[158].Text = strCommon_IgnorePrintFile;
			Selection[158].IDString = "CustomerNumber";
			Selection[158].Condition = "";
			Selection[158].DataType = DataTypes.Boolean;
			Selection[158].MinValue = 0;
			Selection[158].MaxValue = 0;

			Selection[159].Table = "BillRemind";
			// This is the first entry that names two tables. Table2 and From bring Bill in beside
			// BillRemind. The Condition carries the BillRemind.BillID = Bill.BillID join, and
			// IDString is qualified with the table name because both tables are in the FROM list.
			Selection[159].Table2 = "Bill";
			// The joined entries use BillRemind as Table and Bill as Table2. The nine entries 159
			// to 167 are the only ones where Table2 and From are set. Every other slot keeps
			// whatever default a new Selections has for them.
			Selection[159].Column = "Billed";
			// Entry 159 takes strCommon_Billed as its label, while the Bill entry 35 for the same
			// column uses a fixed string.
			Selection[159].Text = strCommon_Billed;
			Selection[159].IDString = "BillRemind.Number";
			// From already includes the FROM keyword. Single-table entries never set it.
			Selection[159].From = "FROM Bill,BillRemind";
			// Unlike the single-table entries, this Condition starts with AND and no leading
			// space. Whatever it is appended to must already end in a space.
			Selection[159].Condition = "AND Bill.Accounted = 'False' AND BillRemind.BillID = Bill.BillID";
			Selection[159].DataType = DataTypes.Boolean;
			Selection[159].MinValue = 0;
			Selection[159].MaxValue = 0;

			Selection[160].Table = "BillRemind";
			// Entries 160 to 167 repeat Table, Table2, IDString and From from 159 unchanged. Only
			// Column, the label, Condition, the data type and the range vary between them.
			Selection[160].Table2 = "Bill";
			Selection[160].Column = "BillDate";
			Selection[160].Text = strCommon_BillDate;
			Selection[160].IDString = "BillRemind.Number";
			Selection[160].From = "FROM Bill,BillRemind";
			Selection[160].Condition = "AND Bill.Accounted = 'False' AND BillRemind.BillID = Bill.BillID";
			Selection[160].DataType = DataTypes.Date;
			Selection[160].MinValue = 0;
			Selection[160].MaxValue = 0;

			Selection[161].Table = "BillRemind";
			Selection[161].Table2 = "Bill";
			Selection[161].Column = "DueDate";
			Selection[161].Text = strCommon_DueDate;
			Selection[161].IDString = "BillRemind.Number";
			Selection[161].From = "FROM Bill,BillRemind";
			// Entries 161 to 164 and 166 to 167 only join the two tables, with no Accounted check.
			// Entries 159, 160 and 165 also require Bill.Accounted = 'False'.
			Selection[161].Condition = "AND BillRemind.BillID = Bill.BillID";
			Selection[161].DataType = DataTypes.Date;
			Selection[161].MinValue = 0;
			Selection[37].MaxValue = 0;

			Selection[162].Table = "BillRemind";
			Selection[162].Table2 = "Bill";
			Selection[162].Column = "Paid";
			Selection[162].Text = strCommon_Paid;
			Selection[162].IDString = "BillRemind.Number";
			Selection[162].From = "FROM Bill,BillRemind";
			Selection[162].Condition = "AND BillRemind.BillID = Bill.BillID";
			Selection[162].DataType = DataTypes.Boolean;
			Selection[162].MinValue = 0;
			Selection[162].MaxValue = 0;

			Selection[163].Table = "BillRemind";
			Selection[163].Table2 = "Bill";
			Selection[163].Column = "PayDate";
			Selection[163].Text = strCommon_PayDate;
			Selection[163].IDString = "BillRemind.Number";
			Selection[163].From = "FROM Bill,BillRemind";
			Selection[163].Condition = "AND BillRemind.BillID = Bill.BillID";
			Selection[163].DataType = DataTypes.Date;
			Selection[163].MinValue = 0;
			Selection[163].MaxValue = 0;

			Selection[164].Table = "BillRemind";
			Selection[164].Table2 = "Bill";
			Selection[164].Column = "Collect";
			Selection[164].Text = strCommon_Collect;
			Selection[164].IDString = "BillRemind.Number";
			Selection[164].From = "FROM Bill,BillRemind";
			Selection[164].Condition = "AND BillRemind.BillID = Bill.BillID";
			Selection[164].DataType = DataTypes.Boolean;
			Selection[164].MinValue = 0;
			Selection[164].MaxValue = 0;

			Selection[165].Table = "BillRemind";
			Selection[165].Table2 = "Bill";
			Selection[165].Column = "LastBill";
			Selection[165].Text = strCommon_LastBill;
			Selection[165].IDString = "BillRemind.Number";
			Selection[165].From = "FROM Bill,BillRemind";
			// Alone among the joined entries, this Condition starts with a space before AND, like
			// the single-table Conditions do.
			Selection[165].Condition = " AND Bill.Accounted = 'False' AND BillRemind.BillID = Bill.BillID";
			Selection[165].DataType = DataTypes.Boolean;
			Selection[165].MinValue = 0;
			Selection[165].MaxValue = 0;

			Selection[166].Table = "BillRemind";
			Selection[166].Table2 = "Bill";
			Selection[166].Column = "Terminated";
			Selection[166].Text = strCommon_Terminated;
			Selection[166].IDString = "BillRemind.Number";
			Selection[166].From = "FROM Bill,BillRemind";
			Selection[166].Condition = "AND BillRemind.BillID = Bill.BillID";
			Selection[166].DataType = DataTypes.Boolean;
			Selection[166].MinValue = 0;
			Selection[166].MaxValue = 0;

			Selection[167].Table = "BillRemind";
			Selection[167].Table2 = "Bill";
			Selection[167].Column = "Comment";
			Selection[167].Text = strCommon_Comment;
			Selection[167].IDString = "BillRemind.Number";
			Selection[167].From = "FROM Bill,BillRemind";
			Selection[167].Condition = "AND BillRemind.BillID = Bill.BillID";
			Selection[167].DataType = DataTypes.MultiString;
			Selection[167].MinValue = 0;
			Selection[167].MaxValue = 1999;

			// Ticket entries use Number as their key and carry no Condition.
			Selection[168].Table = "Ticket";
			// Ticket covers 168 to 174: a date, a title, a reference and two flag-and-date pairs,
			// Finalised with FinalisedDate and FollowUp with FollowUpDate.
			Selection[168].Column = "Date";
			Selection[168].Text = strCommon_Date;
			Selection[168].IDString = "Number";
			Selection[168].Condition = "";
			Selection[168].DataType = DataTypes.Date;
			Selection[168].MinValue = 0;
			Selection[168].MaxValue = 0;

			Selection[169].Table = "Ticket";
			Selection[169].Column = "Title";
			Selection[169].Text = strCommon_Title;
			Selection[169].IDString = "Number";
			Selection[169].Condition = "";
			Selection[169].DataType = DataTypes.String;
			Selection[169].MinValue = 0;
			// Ticket title and reference strings stop at 100.
			Selection[169].MaxValue = 100;

			Selection[170].Table = "Ticket";
			Selection[170].Column = "YourReference";
			Selection[170].Text = strStandard_YourReference;
			Selection[170].IDString = "Number";
			Selection[170].Condition = "";
			Selection[170].DataType = DataTypes.String;
			Selection[170].MinValue = 0;
			Selection[170].MaxValue = 100;

			Selection[171].Table = "Ticket";
			Selection[171].Column = "Finalised";
			Selection[171].Text = strCommon_Finalised;
			Selection[171].IDString = "Number";
			Selection[171].Condition = "";
			Selection[171].DataType = DataTypes.Boolean;
			Selection[171].MinValue = 0;
			Selection[171].MaxValue = 0;

			Selection[172].Table = "Ticket";
			Selection[172].Column = "FinalisedDate";
			Selection[172].Text = strCommon_FinalisedDate;
			Selection[172].IDString = "Number";
			Selection[172].Condition = "";
			Selection[172].DataType = DataTypes.Date;
			Selection[172].MinValue = 0;
			Selection[172].MaxValue = 0;

			Selection[173].Table = "Ticket";
			Selection[173].Column = "FollowUp";
			Selection[173].Text = strCommon_FollowUp;
			Selection[173].IDString = "Number";
			Selection[173].Condition = "";
			Selection[173].DataType = DataTypes.Boolean;
			Selection[173].MinValue = 0;
			Selection[173].MaxValue = 0;

			Selection[174].Table = "Ticket";
			Selection[174].Column = "FollowUpDate";
			Selection[174].Text = strCommon_FollowUpDate;
			Selection[174].IDString = "Number";
			Selection[174].Condition = "";
			Selection[174].DataType = DataTypes.Date;
			Selection[174].MinValue = 0;
			Selection[174].MaxValue = 0;

			Selection[175].Table = "OrderAgreement";
			// DaysBeforeBill is an OrderAgreement entry placed after the Ticket block, away from
			// the other order columns at 0 to 17.
			Selection[175].Column = "DaysBeforeBill";
			Selection[175].Text = strCommon_DaysBeforeBill;
			Selection[175].IDString = "OrderNumber";
			Selection[175].Condition = "";
			Selection[175].DataType = DataTypes.Int16;
			// Days before bill is the only order field that accepts negatives, from -999 to 999.
			Selection[175].MinValue = -999;
			// This is the only signed Int16 range in the table. From -999 to 999 it spans 1999
			// values, 0 included.
			Selection[175].MaxValue = 999;

			// Entries 184 and 185 cover the same two Payment columns as 85 and 86, but with an
			// empty Condition, so they also reach accounted payments.
			Selection[184].Table = "Payment";
			// Indices 177 to 183 get no settings anywhere in this method. Those slots keep the
			// default fields of a freshly constructed Selections object.
			Selection[184].Column = "FromAccount";
			Selection[184].Text = strCommon_FromAccount;
			Selection[184].IDString = "PaymentID";
			Selection[184].Condition = "";
			Selection[184].DataType = DataTypes.String;
			Selection[184].MinValue = 0;
			Selection[184].MaxValue = 29;

			Selection[185].Table = "Payment";
			Selection[185].Column = "ToAccount";
			Selection[185].Text = strCommon_ToAccount;
			Selection[185].IDString = "PaymentID";
			Selection[185].Condition = "";
			Selection[185].DataType = DataTypes.String;
			Selection[185].MinValue = 0;
			Selection[185].MaxValue = 29;

			Selection[186].Table = "OrderAgreement";
			// KeepBilling is another OrderAgreement flag, set between the two Payment runs at 184
			// to 185 and 187 to 196.
			Selection[186].Column = "KeepBilling";
			Selection[186].Text = strCommon_KeepBilling;
			Selection[186].IDString = "OrderNumber";
			Selection[186].Condition = "";
			Selection[186].DataType = DataTypes.Boolean;
			Selection[186].MinValue = 0;
			Selection[186].MaxValue = 0;

			Selection[187].Table = "Payment";
			// Entries 187 to 194 hold payer details: two names, text, address, zip code, city,
			// country and organisation number. None of them has an Accounted condition.
			Selection[187].Column = "Name1";
			Selection[187].Text = strCommon_Name1;
			Selection[187].IDString = "PaymentID";
			Selection[187].Condition = "";
			Selection[187].DataType = DataTypes.String;
			Selection[187].MinValue = 0;
			Selection[187].MaxValue = 50;

			Selection[188].Table = "Payment";
			Selection[188].Column = "Name2";
			Selection[188].Text = strCommon_Name2;
			Selection[188].IDString = "PaymentID";
			Selection[188].Condition = "";
			Selection[188].DataType = DataTypes.String;
			Selection[188].MinValue = 0;
			Selection[188].MaxValue = 50;

			Selection[189].Table = "Payment";
			Selection[189].Column = "Text";
			Selection[189].Text = strCommon_Text;
			Selection[189].IDString = "PaymentID";
			Selection[189].Condition = "";
			// Payment Text is a MultiString with a limit of 1995, matching payment Comment at 88.
			Selection[189].DataType = DataTypes.MultiString;
			Selection[189].MinValue = 0;
			Selection[189].MaxValue = 1995;

			Selection[190].Table = "Payment";
			Selection[190].Column = "Address";
			Selection[190].Text = strCommon_Address;
			Selection[190].IDString = "PaymentID";
			Selection[190].Condition = "";
			Selection[190].DataType = DataTypes.String;
			Selection[190].MinValue = 0;
			Selection[190].MaxValue = 50;

			Selection[191].Table = "Payment";
			Selection[191].Column = "ZipCode";
			Selection[191].Text = strCommon_ZipCode;
			Selection[191].IDString = "PaymentID";
			Selection[191].Condition = "";
			Selection[191].DataType = DataTypes.String;
			Selection[191].MinValue = 0;
			// Zip codes allow 20 on Payment, against 100 on Customer.
			Selection[191].MaxValue = 20;

			Selection[192].Table = "Payment";
			Selection[192].Column = "City";
			Selection[192].Text = strCommon_City;
			Selection[192].IDString = "PaymentID";
			Selection[192].Condition = "";
			Selection[192].DataType = DataTypes.String;
			Selection[192].MinValue = 0;
			Selection[192].MaxValue = 50;

			Selection[193].Table = "Payment";
			Selection[193].Column = "Country";
			Selection[193].Text = strCommon_Country;
			Selection[193].IDString = "PaymentID";
			Selection[193].Condition = "";
			Selection[193].DataType = DataTypes.String;
			Selection[193].MinValue = 0;
			Selection[193].MaxValue = 50;

			Selection[194].Table = "Payment";
			Selection[194].Column = "OrganisationNumber";
			Selection[194].Text = strStandard_OrgNr;
			Selection[194].IDString = "PaymentID";
			Selection[194].Condition = "";
			Selection[194].DataType = DataTypes.String;
			Selection[194].MinValue = 0;
			Selection[194].MaxValue = 20;

			Selection[195].Table = "Payment";
			Selection[195].Column = "DoNotAccount";
			Selection[195].Text = strCommon_DoNotAccount;
			Selection[195].IDString = "PaymentID";
			// DoNotAccount is the only payment entry after 87 that carries the Accounted limit.
			// Imported at 196 does not carry it.
			Selection[195].Condition = " AND Payment.Accounted = 'False' ";
			Selection[195].DataType = DataTypes.Boolean;
			Selection[195].MinValue = 0;
			Selection[195].MaxValue = 0;

			Selection[196].Table = "Payment";
			Selection[196].Column = "Imported";
			Selection[196].Text = strCommon_Imported;
			Selection[196].IDString = "PaymentID";
			Selection[196].Condition = "";
			Selection[196].DataType = DataTypes.Boolean;
			Selection[196].MinValue = 0;
			Selection[196].MaxValue = 0;

			// Offer text fields allow up to 1998 and the reference fields up to 49. These differ
			// from the document tables, which use 1999 and 50.
			Selection[197].Table = "Offer";
			// Offer, at 197 to 205, begins with OurReference before YourReference, the opposite
			// order from the document tables. It ends the table at index 205, the last valid index
			// of the 206-slot array.
			Selection[197].Column = "OurReference";
			Selection[197].Text = strStandard_OurReference;
			Selection[197].IDString = "Number";
			Selection[197].Condition = "";
			Selection[197].DataType = DataTypes.String;
			Selection[197].MinValue = 0;
			Selection[197].MaxValue = 49;

			Selection[198].Table = "Offer";
			Selection[198].Column = "YourReference";
			Selection[198].Text = strStandard_YourReference;
			Selection[198].IDString = "Number";
			Selection[198].Condition = "";
			Selection[198].DataType = DataTypes.String;
			Selection[198].MinValue = 0;
			Selection[198].MaxValue = 49;

			Selection[199].Table = "Offer";
			Selection[199].Column = "Date";
			Selection[199].Text = strCommon_Date;
			Selection[199].IDString = "Number";
			Selection[199].Condition = "";
			Selection[199].DataType = DataTypes.Date;
			Selection[199].MinValue = 0;
			Selection[199].MaxValue = 0;

			Selection[200].Table = "Offer";
			Selection[200].Column = "Title";
			Selection[200].Text = strCommon_Title;
			Selection[200].IDString = "Number";
			Selection[200].Condition = "";
			Selection[200].DataType = DataTypes.String;
			Selection[200].MinValue = 0;
			Selection[200].MaxValue = 299;

			Selection[201].Table = "Offer";
			Selection[201].Column = "Text";
			Selection[201].Text = strCommon_Text;
			Selection[201].IDString = "Number";
			Selection[201].Condition = "";
			Selection[201].DataType = DataTypes.MultiString;
			Selection[201].MinValue = 0;
			Selection[201].MaxValue = 1998;

			Selection[202].Table = "Offer";
			Selection[202].Column = "Comment";
			Selection[202].Text = strCommon_Comment;
			Selection[202].IDString = "Number";
			Selection[202].Condition = "";
			Selection[202].DataType = DataTypes.MultiString;
			Selection[202].MinValue = 0;
			Selection[202].MaxValue = 1998;

			Selection[203].Table = "Offer";
			Selection[203].Column = "Finalised";
			Selection[203].Text = strCommon_Finalised;
			Selection[203].IDString = "Number";
			Selection[203].Condition = "";
			Selection[203].DataType = DataTypes.Boolean;
			Selection[203].MinValue = 0;
			Selection[203].MaxValue = 0;

			Selection[204].Table = "Offer";
			Selection[204].Column = "Terminated";
			Selection[204].Text = strCommon_Terminated;
			Selection[204].IDString = "Number";
			Selection[204].Condition = "";
			Selection[204].DataType = DataTypes.Boolean;
			Selection[204].MinValue = 0;
			Selection[204].MaxValue = 0;

			Selection[205].Table = "Offer";
			// DueDate at 205 fills the final slot. A new entry would need an index of 206 or more,
			// which lies past the array created above.
			Selection[205].Column = "DueDate";
			Selection[205].Text = strCommon_DueDate;
			Selection[205].IDString = "Number";
			Selection[205].Condition = "";
			Selection[205].DataType = DataTypes.Date;
			Selection[205].MinValue = 0;
			Selection[205].MaxValue = 0;

			// The form is loaded only after all 206 entries are set, so that everything it reads
			// from Selection is already filled in. CheckFormValues then runs against the loaded
			// form.
			LoadMassUpdateColumnForm();
			// The form itself is passed in, so CheckFormValues works on this instance after the
			// form load has run.
			CheckFormValues(this);
		}
	}
}
