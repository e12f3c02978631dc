/*
 * Event handlers that keep the invoice search form's filter controls consistent, a method that
 * relabels the form for a language code, and small nested data classes. Ticking a filter checkbox
 * enables or disables its date pickers or currency list. Each "from" date picker raises the
 * MinDate of its "to" partner. Each Yes/No checkbox pair clears its partner when the user ticks
 * one side. The paid filter is chained: Paid Yes gates checkBoxPaid, which in turn gates the two
 * paid date pickers. SetSelectedLanguage overwrites control captions, and the nested classes pair
 * default-setting constructors with Copy methods that overwrite an instance field by field.
 */
using System;
using System.Windows.Forms;
using System.Linq;

using System.Management;
using BarcodeLib;

namespace Ekonomi
{
	public partial class BillSearch : Form
	{		
		//Search from bill/invoice
		private void checkBoxPaid_CheckedChanged(object sender, EventArgs e)
		{
			// Runs on every change of checkBoxPaid, whether from a click or from code;
			// checkBoxPaidYes_CheckedChanged unticks this box when Paid Yes is cleared, so that
			// path also disables the paid date range.
			if(checkBoxPaid.Checked == true)
			{
				// Both ends of the paid range switch together, so the range is never left half
				// enabled.
				dateTimePickerPaidFrom.Enabled = true;
				dateTimePickerPaidTo.Enabled = true;
			}
			else
			{
				dateTimePickerPaidFrom.Enabled = false;
				dateTimePickerPaidTo.Enabled = false;
			}
		}
		/// <summary>
		/// Same pattern as the paid filter: the due date range can be edited only while checkBoxDue
		/// is ticked.
		/// </summary>
		private void checkBoxDue_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxDue.Checked == true)
			{
				dateTimePickerDueFrom.Enabled = true;
				dateTimePickerDueTo.Enabled = true;
			}
			else
			{
				dateTimePickerDueFrom.Enabled = false;
				dateTimePickerDueTo.Enabled = false;
			}
		}
		/// <summary>
		/// Only Enabled changes here, so the list keeps whatever currency was selected while it is
		/// disabled.
		/// </summary>
		private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxCurrency.Checked == true)
			{
				comboBoxCurrency.Enabled = true;
			}
			else
			{
				comboBoxCurrency.Enabled = false;
			}
		}

		/// <summary>
		/// Each From picker sets the MinDate of its To partner, so the To calendar refuses earlier
		/// values; if To already holds an earlier value, the DateTimePicker raises it to the new
		/// minimum. Example: moving From to day 20 while To shows day 12 makes To show day 20.
		/// </summary>
		private void dateTimePickerCreatedFrom_ValueChanged(object sender, EventArgs e)
		{
			DateTime date = dateTimePickerCreatedFrom.Value;
			// The full Value is used, time of day included, so the To picker's lower bound carries
			// that time as well.
			dateTimePickerCreatedTo.MinDate = date;
		}
		/// <summary>
		/// Same bound rule for the last-changed range.
		/// </summary>
		private void dateTimePickerModifiedFrom_ValueChanged(object sender, EventArgs e)
		{
			DateTime date = dateTimePickerModifiedFrom.Value;
			dateTimePickerModifiedTo.MinDate = date;
		}
		/// <summary>
		/// Same bound rule for the invoice date range.
		/// </summary>
		private void dateTimePickerBillFrom_ValueChanged(object sender, EventArgs e)
		{
			DateTime date = dateTimePickerBillFrom.Value;
			dateTimePickerBillTo.MinDate = date;
		}
		/// <summary>
		/// Same bound rule for the due date range; it applies even while the pickers are disabled
		/// by checkBoxDue.
		/// </summary>
		private void dateTimePickerDueFrom_ValueChanged(object sender, EventArgs e)
		{
			DateTime date = dateTimePickerDueFrom.Value;
			dateTimePickerDueTo.MinDate = date;
		}
		/// <summary>
		/// Same bound rule for the paid date range; the bound is kept in step even while
		/// checkBoxPaid has both pickers disabled.
		/// </summary>
		private void dateTimePickerPaidFrom_ValueChanged(object sender, EventArgs e)
		{
			DateTime date = dateTimePickerPaidFrom.Value;
			dateTimePickerPaidTo.MinDate = date;
		}

		/// <summary>
		/// The Yes and No boxes of a pair behave as alternatives for user clicks. The Focused test
		/// means only a tick made on this box itself clears its partner; when code sets Checked,
		/// the box normally lacks focus, so the partner handlers do not bounce back and forth. Both
		/// boxes may be unchecked at once; only both ticked by clicks is prevented.
		/// </summary>
		private void checkBoxBilledYes_CheckedChanged(object sender, EventArgs e)
		{
			// Unticking Yes leaves No unchanged; only a tick clears the partner.
			if(checkBoxBilledYes.Focused == true && checkBoxBilledYes.Checked == true)
			{
				checkBoxBilledNo.Checked = false;
			}
		}
		/// <summary>
		/// Paid Yes is the one Yes box whose handler does more than clear its partner: it also
		/// gates the paid date filter.
		/// </summary>
		private void checkBoxPaidYes_CheckedChanged(object sender, EventArgs e)
		{
			// This part runs on every change, focused or not. When a click on Paid No clears Paid
			// Yes from code, checkBoxPaid is therefore still disabled and unticked.
			if(checkBoxPaidYes.Checked == true)
			{
				checkBoxPaid.Enabled = true;
			}
			else
			{
				// Unticking checkBoxPaid raises checkBoxPaid_CheckedChanged, which disables both
				// paid date pickers, so the whole paid filter is switched off in one step.
				checkBoxPaid.Enabled = false;
				checkBoxPaid.Checked = false;
			}

			// Runs after the gating above, so a click that ticks Paid Yes both enables
			// checkBoxPaid and clears Paid No.
			if(checkBoxPaidYes.Focused == true && checkBoxPaidYes.Checked == true)
			{
				checkBoxPaidNo.Checked = false;
			}
		}
		/// <summary>
		/// Final invoice pair, same exclusive-click rule as the other pairs.
		/// </summary>
		private void checkBoxLastBillYes_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxLastBillYes.Focused == true && checkBoxLastBillYes.Checked == true)
			{
				checkBoxLastBillNo.Checked = false;
			}
		}
		/// <summary>
		/// Collect pair, same rule.
		/// </summary>
		private void checkBoxCollectYes_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxCollectYes.Focused == true && checkBoxCollectYes.Checked == true)
			{
				checkBoxCollectNo.Checked = false;
			}
		}
		/// <summary>
		/// Terminated pair, same rule.
		/// </summary>
		private void checkBoxTerminatedYes_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxTerminatedYes.Focused == true && checkBoxTerminatedYes.Checked == true)
			{
				checkBoxTerminatedNo.Checked = false;
			}
		}
		/// <summary>
		/// Accounted pair, same rule.
		/// </summary>
		private void checkBoxAccountedYes_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxAccountedYes.Focused == true && checkBoxAccountedYes.Checked == true)
			{
				checkBoxAccountedNo.Checked = false;
			}
		}

		/// <summary>
		/// The No side mirrors the Yes handlers, so a tick on either box clears the other.
		/// </summary>
		private void checkBoxBilledNo_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxBilledNo.Focused == true && checkBoxBilledNo.Checked == true)
			{
				checkBoxBilledYes.Checked = false;
			}
		}
		/// <summary>
		/// Trace: the user ticks Paid No, so this box has focus and Paid Yes is set false.
		/// checkBoxPaidYes_CheckedChanged then disables and unticks checkBoxPaid, whose handler
		/// disables both paid date pickers. Paid Yes lacks focus, so Paid No stays ticked.
		/// </summary>
		private void checkBoxPaidNo_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxPaidNo.Focused == true && checkBoxPaidNo.Checked == true)
			{
				checkBoxPaidYes.Checked = false;
			}
		}
		private void checkBoxLastBillNo_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxLastBillNo.Focused == true && checkBoxLastBillNo.Checked == true)
			{
				checkBoxLastBillYes.Checked = false;
			}
		}
		private void checkBoxCollectNo_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxCollectNo.Focused == true && checkBoxCollectNo.Checked == true)
			{
				checkBoxCollectYes.Checked = false;
			}
		}
		private void checkBoxTerminatedNo_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxTerminatedNo.Focused == true && checkBoxTerminatedNo.Checked == true)
			{
				checkBoxTerminatedYes.Checked = false;
			}
		}
		private void checkBoxAccountedNo_CheckedChanged(object sender, EventArgs e)
		{
			if(checkBoxAccountedNo.Focused == true && checkBoxAccountedNo.Checked == true)
			{
				checkBoxAccountedYes.Checked = false;
			}
		}
        /// <summary>
        /// The unpaid filter uses a single picker rather than a range and is editable only while
        /// checkBoxUnpaid is ticked.
        /// </summary>
        private void checkBoxUnpaid_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxUnpaid.Checked == true)
            {
                dateTimePickerUnpaid.Enabled = true;
            }
            else
            {
                dateTimePickerUnpaid.Enabled = false;
            }
        }
		/// <summary>
		/// Compares exact, case-sensitive codes, so "EN", an empty string or null all fall through
		/// to the last branch. Each branch sets the same controls, so calling this again with
		/// another code replaces every caption it sets. It changes only Text properties, never
		/// Checked or Enabled, so filter state survives a language switch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			//English
			if(selectedLanguage == "en")
			{
				checkBoxBilledNo.Text = "No";
				checkBoxBilledYes.Text = "Yes";
				labelBilled.Text = "Finalised";

				checkBoxCurrency.Text = "Currency";
				checkBoxCreated.Text = "Created";
				// The "to" labels sit between the two pickers of a range.
				labelModified.Text = "to";
				checkBoxModified.Text = "Last changed";
				labelCreated.Text = "to";

				labelComment.Text = "Comment";
				labelCustomer.Text = "Customer";

				checkBoxTerminatedNo.Text = "No";
				checkBoxTerminatedYes.Text = "Yes";
				labelTerminated.Text = "Terminated";

				checkBoxPaidNo.Text = "No";
				checkBoxPaidYes.Text = "Yes";
				labelPaid.Text = "Paid";
				checkBoxLastBillNo.Text = "No";
				checkBoxLastBillYes.Text = "Yes";
				labelLastBill.Text = "Final invoice";
				checkBoxCollectNo.Text = "No";
				checkBoxCollectYes.Text = "Yes";
				labelCollect.Text = "Collect";
				labelBill.Text = "to";
				checkBoxBill.Text = "Invoce date";
				labelDue.Text = "to";
				checkBoxDue.Text = "Due date";
				checkBoxAccountedNo.Text = "No";
				checkBoxAccountedYes.Text = "Yes";
				labelAccounted.Text = "Accounted";
				labelPaidDate.Text = "to";
				checkBoxPaid.Text = "Paid date";

				buttonSearch.Text = "Search";
				buttonCancel.Text = "Close";
				buttonClear.Text = "Clear";
				labelCustomerGroup.Text = "Customer group";
				labelCompany.Text = "Company";
                checkBoxUnpaid.Text = "Unpaid";
				// Text without a control name is the form's own caption in its title bar.
				Text = "Search invoice";
			}
			//Norwegian
			else if(selectedLanguage == "no")
			{
				// Reached only for exactly "no".
				checkBoxBilledNo.Text = "Nei";
				checkBoxBilledYes.Text = "Ja";
				labelBilled.Text = "Fullført";

				checkBoxCurrency.Text = "Valuta";
				checkBoxCreated.Text = "Opprettet";
				labelModified.Text = "til";
				checkBoxModified.Text = "Siste endret";
				labelCreated.Text = "til";

				labelComment.Text = "Kommentar";
				labelCustomer.Text = "Kunde";

				checkBoxTerminatedNo.Text = "Nei";
				checkBoxTerminatedYes.Text = "Ja";
				labelTerminated.Text = "Avlyst";

				checkBoxPaidNo.Text = "Nei";
				checkBoxPaidYes.Text = "Ja";
				labelPaid.Text = "Betald";
				checkBoxLastBillNo.Text = "Nei";
				checkBoxLastBillYes.Text = "Ja";
				labelLastBill.Text = "Sluttfaktura";
				checkBoxCollectNo.Text = "Nei";
				checkBoxCollectYes.Text = "Ja";
				labelCollect.Text = "Samling";
				labelBill.Text = "til";
				checkBoxBill.Text = "Fakturadato";
				labelDue.Text = "til";
				checkBoxDue.Text = "Forfallsdato";
				checkBoxAccountedNo.Text = "Nei";
				checkBoxAccountedYes.Text = "Ja";
				labelAccounted.Text = "Bokførd";
				labelPaidDate.Text = "til";
				checkBoxPaid.Text = "Betald dato";
				buttonSearch.Text = "Søk";
				buttonCancel.Text = "Lukk";
				buttonClear.Text = "Tøm";
				labelCustomerGroup.Text = "Kundegruppe";
				labelCompany.Text = "Bedrift";
                checkBoxUnpaid.Text = "Ubetalt";
				Text = "Søk faktura";
			}
            //Danish
            else if (selectedLanguage == "de")
            {
                // Reached only for exactly "de", the block the comment above labels Danish.
                checkBoxBilledNo.Text = "Nej";
                checkBoxBilledYes.Text = "Ja";
                labelBilled.Text = "Afsluttet";

                checkBoxCurrency.Text = "Valuta";
                checkBoxCreated.Text = "Oprettet";
                labelModified.Text = "til";
                checkBoxModified.Text = "Sidst ændret";
                labelCreated.Text = "til";

                labelComment.Text = "Kommentar";
                labelCustomer.Text = "Kunde";

                checkBoxTerminatedNo.Text = "Nej";
                checkBoxTerminatedYes.Text = "Ja";
                labelTerminated.Text = "Annuleret";

                checkBoxPaidNo.Text = "Nej";
                checkBoxPaidYes.Text = "Ja";
                labelPaid.Text = "Betald";
                checkBoxLastBillNo.Text = "Nej";
                checkBoxLastBillYes.Text = "Ja";
                labelLastBill.Text = "Endelige faktura";
                checkBoxCollectNo.Text = "Nej";
                checkBoxCollectYes.Text = "Ja";
                labelCollect.Text = "Samling";
                labelBill.Text = "til";
                checkBoxBill.Text = "Fakturadato";
                labelDue.Text = "til";
                checkBoxDue.Text = "Forfaldsdato";
                checkBoxAccountedNo.Text = "Nej";
                checkBoxAccountedYes.Text = "Ja";
                labelAccounted.Text = "Bogført";
                labelPaidDate.Text = "til";
                checkBoxPaid.Text = "Betald dato";
                buttonSearch.Text = "Søg";
                buttonCancel.Text = "Lukk";
                buttonClear.Text = "Tøm";
                labelCustomerGroup.Text = "Kundegruppe";
                labelCompany.Text = "Selskab";
                checkBoxUnpaid.Text = "Ubetalt";
                Text = "Søg faktura";
            }
			//Swedish
			else
			{
				// Fallback for any code other than the three above, null included.
				checkBoxBilledNo.Text = "Nej";
				checkBoxBilledYes.Text = "Ja";
				labelBilled.Text = "Slutförd";

				checkBoxCurrency.Text = "Valuta";
				checkBoxCreated.Text = "Skapad";
				labelModified.Text = "till";
				checkBoxModified.Text = "Senast ändrad";
				labelCreated.Text = "till";

				labelComment.Text = "Kommentar";
				labelCustomer.Text = "Kund";

				checkBoxTerminatedNo.Text = "Nej";
				checkBoxTerminatedYes.Text = "Ja";
				labelTerminated.Text = "Makulerad";

				checkBoxPaidNo.Text = "Nej";
				checkBoxPaidYes.Text = "Ja";
				labelPaid.Text = "Betald";
				checkBoxLastBillNo.Text = "Nej";
				checkBoxLastBillYes.Text = "Ja";
				labelLastBill.Text = "Slutfaktura";
				checkBoxCollectNo.Text = "Nej";
				checkBoxCollectYes.Text = "Ja";
				labelCollect.Text = "Inkasso";
				labelBill.Text = "till";
				checkBoxBill.Text = "Fakturadatum";
				labelDue.Text = "till";
				checkBoxDue.Text = "Förfallodatum";
				checkBoxAccountedNo.Text = "Nej";
				checkBoxAccountedYes.Text = "Ja";
				labelAccounted.Text = "Bokförd";
				labelPaidDate.Text = "till";
				checkBoxPaid.Text = "Betald datum";
				buttonSearch.Text = "Sök";
				buttonCancel.Text = "Stäng";
				buttonClear.Text = "Rensa";
				labelCustomerGroup.Text = "Kundgrupp";
				labelCompany.Text = "Företag";
                checkBoxUnpaid.Text = "Obetald";
				Text = "Sök faktura";
			}
		}

		/// <summary>
		/// A pair of table names; both start as the empty string, so a fresh instance never yields
		/// null here. Unlike its siblings it has no Copy method.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				string s = "";

				Name = s;
				ShowName = s;
			}
		}
        /// <summary>
        /// A named size with two double coordinates, both starting at 0 with an empty name.
        /// </summary>
        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                X = 0d;
                Y = 0d;
                Name = "";
            }
            /// <summary>
            /// Overwrites this instance in place rather than returning a new one. A null argument
            /// throws NullReferenceException at the first read, before any field changes. Name is
            /// assigned as a shared reference, and strings are immutable, so later changes to copy
            /// do not reach this instance.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
		/// <summary>
		/// Stores per-area levels as short values and three bool switches; a new instance has every
		/// level at 0 and every switch false.
		/// </summary>
		private class Users
		{
			public string Name;
			public string Password;
			public short Administrator;
			public short Customer;
			public short Product;
			public short Order;
			public short Bill;
			public bool Print;
			public bool Settings;
			public bool Backup;

			public Users()
			{
				string s = "";

				Name = s;
				Password = s;
				Administrator = 0;
				Customer = 0;
				Product = 0;
				Order = 0;
				Bill = 0;
				Print = false;
				Settings = false;
				Backup = false;
			}

			/// <summary>
			/// Copies all ten fields. Customer is assigned before Administrator, but each
			/// assignment is independent, so the order has no effect.
			/// </summary>
			public void Copy(Users copy)
			{
				Name = copy.Name;
				Password = copy.Password;
				Customer = copy.Customer;
				Administrator = copy.Administrator;
				Product = copy.Product;
				Order = copy.Order;
				Bill = copy.Bill;
				Print = copy.Print;
				Settings = copy.Settings;
				Backup = copy.Backup;
			}
        }
		/// <summary>
		/// A richer user record: each area has Read, SaveNew, SaveChanges and Delete fields of type
		/// UserAccess. Only Customer, Order, Bill, Payment, Document and Offer also carry a
		/// MaxSearchResults limit; Template, Verification, Company and Ticket have none.
		/// </summary>
		private class Users2
		{
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
			/// <summary>
			/// A short that defaults to 0 and is copied as is; no rule for its values is shown
			/// here.
			/// </summary>
			public short PasswordCriteria;
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;
            public bool Print;
			public bool Settings;
			public bool Backup;
            public bool BackupRemote;
            public bool PrintTemplate;
            public bool MassUpdate;
            public bool Export;
			public bool Email;
			public bool ChangePassword;
			public bool LogSelect;
			public bool LogMultiSelect;
			public bool LogUpdate;
			public bool LogMultiUpdate;
			public bool LogInsert;
			public bool LogMultiInsert;
			public bool LogDelete;
			public bool LogMultiDelete;
			public bool LogExport;
			public bool LogPrint;
			public bool LogEmail;

			public Users2()
			{
				string s = "";

				UserName = s;
				FullName = s;
				Password = s;
				Admin = false;
				PasswordCriteria = 0;
                // Every UserAccess field starts at UserAccess.None and every bool at false, so a
                // fresh instance has every access field at None until it is filled or copied into.
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                // Each MaxSearchResults starts at 1, not 0.
                CustomerMaxSearchResults = 1;
                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;
                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;
                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;
                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;
                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                OfferRead = UserAccess.None;
                OfferSaveNew = UserAccess.None;
                OfferSaveChanges = UserAccess.None;
                OfferDelete = UserAccess.None;
                OfferMaxSearchResults = 1;
                Print = false;
				Settings = false;
				Backup = false;
                BackupRemote = false;
                PrintTemplate = false;
                MassUpdate = false;
                Export = false;
				Email = false;
				ChangePassword = false;
				LogSelect = false;
				LogMultiSelect = false;
				LogUpdate = false;
				LogMultiUpdate = false;
				LogInsert = false;
				LogMultiInsert = false;
				LogDelete = false;
				LogMultiDelete = false;
				LogExport = false;
				LogPrint = false;
				LogEmail = false;
			}

			/// <summary>
			/// Copies all fields in declaration order. The UserAccess and bool fields are values,
			/// so later edits to copy do not affect this instance; the strings are shared,
			/// immutable references. A null argument throws before anything is assigned.
			/// </summary>
			public void Copy(Users2 copy)
			{
				UserName = copy.UserName;
				FullName = copy.FullName;
				Password = copy.Password;
				Admin = copy.Admin;
				PasswordCriteria = copy.PasswordCriteria;
                CustomerRead = copy.CustomerRead;
                CustomerSaveNew = copy.CustomerSaveNew;
                CustomerSaveChanges = copy.CustomerSaveChanges;
                CustomerDelete = copy.CustomerDelete;
                CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
                TemplateRead = copy.TemplateRead;
                TemplateSaveNew = copy.TemplateSaveNew;
                TemplateSaveChanges = copy.TemplateSaveChanges;
                TemplateDelete = copy.TemplateDelete;
                OrderRead = copy.OrderRead;
                OrderSaveNew = copy.OrderSaveNew;
                OrderSaveChanges = copy.OrderSaveChanges;
                OrderDelete = copy.OrderDelete;
                OrderMaxSearchResults = copy.OrderMaxSearchResults;
                BillRead = copy.BillRead;
                BillSaveNew = copy.BillSaveNew;
                BillSaveChanges = copy.BillSaveChanges;
                BillDelete = copy.BillDelete;
                BillMaxSearchResults = copy.BillMaxSearchResults;
                PaymentRead = copy.PaymentRead;
                PaymentSaveNew = copy.PaymentSaveNew;
                PaymentSaveChanges = copy.PaymentSaveChanges;
                PaymentDelete = copy.PaymentDelete;
                PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
                VerificationRead = copy.VerificationRead;
                VerificationSaveNew = copy.VerificationSaveNew;
                VerificationSaveChanges = copy.VerificationSaveChanges;
                VerificationDelete = copy.VerificationDelete;
                CompanyRead = copy.CompanyRead;
                CompanySaveNew = copy.CompanySaveNew;
                CompanySaveChanges = copy.CompanySaveChanges;
                CompanyDelete = copy.CompanyDelete;
                TicketRead = copy.TicketRead;
                TicketSaveNew = copy.TicketSaveNew;
                TicketSaveChanges = copy.TicketSaveChanges;
                TicketDelete = copy.TicketDelete;
                DocumentRead = copy.DocumentRead;
                DocumentSaveNew = copy.DocumentSaveNew;
                DocumentSaveChanges = copy.DocumentSaveChanges;
                DocumentDelete = copy.DocumentDelete;
                DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
                OfferRead = copy.OfferRead;
                OfferSaveNew = copy.OfferSaveNew;
                OfferSaveChanges = copy.OfferSaveChanges;
                OfferDelete = copy.OfferDelete;
                OfferMaxSearchResults = copy.OfferMaxSearchResults;
                Print = copy.Print;
				Settings = copy.Settings;
				Backup = copy.Backup;
                BackupRemote = copy.BackupRemote;
                PrintTemplate = copy.PrintTemplate;
                MassUpdate = copy.MassUpdate;
                Export = copy.Export;
				Email = copy.Email;
				ChangePassword = copy.ChangePassword;
				LogSelect = copy.LogSelect;
				LogMultiSelect = copy.LogMultiSelect;
				LogUpdate = copy.LogUpdate;
				LogMultiUpdate = copy.LogMultiUpdate;
				LogInsert = copy.LogInsert;
				LogMultiInsert = copy.LogMultiInsert;
				LogDelete = copy.LogDelete;
				LogMultiDelete = copy.LogMultiDelete;
				LogExport = copy.LogExport;
				LogPrint = copy.LogPrint;
				LogEmail = copy.LogEmail;
			}
        }
		/// <summary>
		/// A named term with a day count held as a short, 0 by default.
		/// </summary>
		private class Terms
		{
			public short Days;
			public string Name;

			public Terms()
			{
				Days = 0;
				Name = "";
			}

			/// <summary>
			/// Both fields are overwritten; copy must not be null.
			/// </summary>
			public void Copy(Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}
		/// <summary>
		/// A unit name with its abbreviation, both empty until set.
		/// </summary>
		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				string s = "";

				Name = s;
				Abbreviation = s;
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}
		/// <summary>
		/// Public, unlike the other nested classes. It holds how an amount in one currency is
		/// named, rounded and divided, plus Ignore and Redebit thresholds.
		/// </summary>
		public class Currencies
		{
			public string International;
			public string Name;
			public string Abbreviation;
			public bool Suffix;
			public short Decimals;
			public double Round;
			public bool RoundUp;
			public bool RoundDown;
			public bool Default;
			public bool Divider;
			public string StringDivider;
			public bool UseInternational;
			public bool UseAbbreviation;
			public double Ignore;
			public double Redebit;

			public Currencies()
			{
				string s = "";

				International = s;
				Name = s;
				Abbreviation = s;
				// Defaults: the symbol is placed after the amount (Suffix true), 2 decimals, Round
				// 1, the abbreviation is used and the international code is not, and StringDivider
				// is a single space while Divider is off.
				Suffix = true;
				Decimals = 2;
				Default = false;
				// Round starts at 1 with both RoundUp and RoundDown false.
				Round = 1;
				RoundUp = false;
				RoundDown = false;
				Divider = false;
				StringDivider = " ";
				UseInternational = false;
				UseAbbreviation = true;
				Ignore = 0;
				Redebit = 0;
			}

			/// <summary>
			/// Copies all fifteen fields, so the result matches copy exactly; the Default flag is
			/// copied too.
			/// </summary>
			public void Copy(Currencies copy)
			{
				International = copy.International;
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
				Suffix = copy.Suffix;
				Decimals = copy.Decimals;
				Default = copy.Default;
				Round = copy.Round;
				RoundUp = copy.RoundUp;
				RoundDown = copy.RoundDown;
				Divider = copy.Divider;
				StringDivider = copy.StringDivider;
				UseInternational = copy.UseInternational;
				UseAbbreviation = copy.UseAbbreviation;
				Ignore = copy.Ignore;
				Redebit = copy.Redebit;
			}
		}
		/// <summary>
		/// A named VAT rate held as a float, 0 until set.
		/// </summary>
		private class Vats
		{
			public string Name;
			public float Percentage;

			public Vats()
			{
				Name = "";
				Percentage = 0;
			}

			/// <summary>
			/// Overwrites both fields; copy must not be null.
			/// </summary>
			public void Copy(Vats copy)
			{
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}
		/// <summary>
		/// Holds only a name, empty by default; Copy replaces it.
		/// </summary>
		private class PriceGroup
		{
			public string Name;

			public PriceGroup()
			{
				Name = "";
			}

			public void Copy(PriceGroup copy)
			{
				Name = copy.Name;
			}
		}
		private partial class DatabaseConnections
		{
			/// <summary>
			/// Settings for one named database connection: a file name, a data source, credentials
			/// and flags.
			/// </summary>
			public string Name;
			public string FileName;
			public string DataSource;
			/// <summary>
			/// WindowsAuthentication, IntegratedSecurity and UseUserForSQLAuth are separate fields;
			/// nothing shown here keeps them consistent with each other.
			/// </summary>
			public bool WindowsAuthentication;
			public string Username;
			public string Password;
			public bool IntegratedSecurity;
			public bool UserInstance;
			/// <summary>
			/// Declared as short, so the largest timeout it can hold is 32767.
			/// </summary>
			public short ConnectTimeOut;
			public bool UseUserForSQLAuth;
		}
	}
}
