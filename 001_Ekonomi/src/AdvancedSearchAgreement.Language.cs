/*
 * Sets the captions of an agreement search form for a chosen language code, disposes the form in a
 * fixed order, and declares small nested record classes for tables, document sizes and users.
 * SetSelectedLanguage writes the texts of the labels, check boxes, buttons, group box and window
 * title in one pass, so calling it again switches the whole form to another language. Dispose runs
 * the managed cleanup first, then the base form's cleanup, then the wait timer, and uses finally
 * blocks so that a throw in one step does not skip the later ones. The nested classes hold plain
 * public fields that start as empty strings, zeros, false or UserAccess.None, and two of them
 * offer a Copy that overwrites every field from another instance.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;

namespace Ekonomi
{
	public partial class AdvancedSearchAgreement : System.Windows.Forms.Form
	{
		/// <summary>
		/// Chooses a branch by exact, case-sensitive string equality, so "EN" or "en-US" does not
		/// match "en" and falls through to the last branch. A null code also compares unequal
		/// without throwing and gets the last branch. Every branch assigns the same set of
		/// controls, so whichever runs leaves no caption from an earlier call behind. A control
		/// added to one branch needs the same assignment in all four, or it keeps the previous
		/// language's text after a switch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			// Captions for the "en" code. The labels set to "to" each belong to a range filter
			// whose check box is set next to them, as labelOrderDate goes with checkBoxOrderDate.
			if (selectedLanguage == "en")
			{
				labelRenew.Text = "Renew";
				labelUpdatePrice.Text = "Update price at renewal";
				labelCanceled.Text = "Canceled";
				labelTerminated.Text = "Terminated";
				checkBoxRenewYes.Text = "Yes";
				checkBoxRenewNo.Text = "No";
				checkBoxUpdatePriceYes.Text = "Yes";
				checkBoxUpdatePriceNo.Text = "No";
				checkBoxTerminatedYes.Text = "Yes";
				checkBoxTerminatedNo.Text = "No";
				checkBoxCanceledYes.Text = "Yes";
				checkBoxCanceledNo.Text = "No";
				labelCanceledTo.Text = "to";
				checkBoxOrderDate.Text = "Order";
				labelOrderDate.Text = "to";
				labelFirstStartDate.Text = "to";
				checkBoxFirstStartDate.Text = "First contract start";
				checkBoxStartDate.Text = "Current contract start";
				labelStartDate.Text = "to";
				checkBoxLength.Text = "Contract length (months)";
				labelLength.Text = "to";
				labelBillIntervall.Text = "to";
				checkBoxBillIntervall.Text = "Invoice period (months)";
				checkBoxCanceledDate.Text = "Terminated";
				labelEndDate.Text = "to";
				checkBoxEndDate.Text = "Current end of contract from";
				groupBoxStored.Text = "Stored search profiles";
				labelInactive.Text = "days";
				checkBoxInactive.Text = "Inactivate search results after";
				checkBoxAutoSearch.Text = "Search automatically";
				checkBoxUpdateDates.Text = "Update date";
				buttonDelete.Text = "Delete";
				buttonSaveChanges.Text = "Save Changes";
				labelName.Text = "Name";
				buttonSaveNew.Text = "Add";
				buttonSearch.Text = "Search";
				buttonCancel.Text = "Cancel";
				buttonClear.Text = "Clear";
				labelProduct.Text = "product";
				labelCustomer.Text = "Customer";
				labelCampaign.Text = "Campaign";
				labelSupplier.Text = "Supplier";
				labelAgreementReference.Text = "Contract referens";
				labelDescription.Text = "Description";
				labelOther.Text = "Notes";
				checkBoxCreated.Text = "Created";
				labelModified.Text = "to";
				checkBoxModified.Text = "Last changed";
				labelCreated.Text = "to";
				labelBillStart.Text = "to";
				checkBoxBillStart.Text = "Next invoice period";
				labelPriceMonth.Text = "to";
				checkBoxPriceMonth.Text = "Price (monthly)";
				labelPrice.Text = "to";
				checkBoxPrice.Text = "Price (annual)";
				labelDiscount.Text = "to";
				checkBoxDiscount.Text = "Discount";
				checkBoxCurrency.Text = "Currency";
				checkBoxBilledNo.Text = "No";
				checkBoxBilledYes.Text = "Yes";
				labelBilled.Text = "Billed";
				buttonMonth.Text = "Months";
				checkBoxKeepBillingNo.Text = "No";
				checkBoxKeepBillingYes.Text = "Yes";
				labelKeepBilling.Text = "Keep billing";
				// The form's own title is set after the child controls. Every branch ends with
				// this same step.
				this.Text = "Search order";
			}
			else
			{
				// Reached only when the code is not "en". The chain nests one if inside each else,
				// so exactly one of the four branches runs.
				if (selectedLanguage == "no")
				{
					labelRenew.Text = "Fornye";
					labelUpdatePrice.Text = "Oppdater pris ved fornyelse";
					labelCanceled.Text = "Avsluttet";
					labelTerminated.Text = "Avlyst";
					checkBoxRenewYes.Text = "Ja";
					checkBoxRenewNo.Text = "Nei";
					checkBoxUpdatePriceYes.Text = "Ja";
					checkBoxUpdatePriceNo.Text = "Nei";
					checkBoxTerminatedYes.Text = "Ja";
					checkBoxTerminatedNo.Text = "Nei";
					checkBoxCanceledYes.Text = "Ja";
					checkBoxCanceledNo.Text = "Nei";
					labelCanceledTo.Text = "til";
					checkBoxOrderDate.Text = "Ordre";
					labelOrderDate.Text = "til";
					labelFirstStartDate.Text = "til";
					checkBoxFirstStartDate.Text = "Første start på avtale";
					checkBoxStartDate.Text = "Nåværende start på avtale";
					labelStartDate.Text = "til";
					checkBoxLength.Text = "Avtalslengde (måneder)";
					labelLength.Text = "til";
					labelBillIntervall.Text = "til";
					checkBoxBillIntervall.Text = "Fakturaperiode";
					checkBoxCanceledDate.Text = "Avsluttet";
					labelEndDate.Text = "til";
					checkBoxEndDate.Text = "Nåværende avtalsslutt fra";
					groupBoxStored.Text = "Lagrede søkeprofiler";
					labelInactive.Text = "dager";
					checkBoxInactive.Text = "Inaktivere søkeresultater etter";
					checkBoxAutoSearch.Text = "Søk automatisk";
					checkBoxUpdateDates.Text = "Oppdatere dato";
					buttonDelete.Text = "Slett";
					buttonSaveChanges.Text = "Lagre Endring";
					labelName.Text = "Navn";
					buttonSaveNew.Text = "Lagre Ny";
					buttonSearch.Text = "Søk";
					buttonCancel.Text = "Avbryte";
					buttonClear.Text = "Tøm";
					labelProduct.Text = "produkt";
					labelCustomer.Text = "Kunde";
					labelCampaign.Text = "Kampanje";
					labelSupplier.Text = "Leverandør";
					labelAgreementReference.Text = "Avtalsreferanse";
					labelDescription.Text = "Beskrivelse";
					labelOther.Text = "Noteringer";
					checkBoxCreated.Text = "Opprettet";
					labelModified.Text = "til";
					checkBoxModified.Text = "Siste endret";
					labelCreated.Text = "til";
					labelBillStart.Text = "til";
					checkBoxBillStart.Text = "Neste fakturaperiode";
					labelPriceMonth.Text = "til";
					checkBoxPriceMonth.Text = "Pris per måned";
					labelPrice.Text = "til";
					checkBoxPrice.Text = "Pris per år";
					labelDiscount.Text = "til";
					checkBoxDiscount.Text = "Rabatt";
					checkBoxCurrency.Text = "Valuta";
					checkBoxBilledNo.Text = "Nei";
					checkBoxBilledYes.Text = "Ja";
					labelBilled.Text = "Fakturert";
					buttonMonth.Text = "Måneder";
					checkBoxKeepBillingNo.Text = "Nei";
					checkBoxKeepBillingYes.Text = "Ja";
					labelKeepBilling.Text = "Fakturere inntil videre";
					this.Text = "Søk ordre";
				}
				else
				{
					// Third code tested. Its strings are kept separate from the "no" branch even
					// where the words are the same, so a change to one branch does not change the
					// other.
					if (selectedLanguage == "de")
					{
						labelRenew.Text = "Forny";
						labelUpdatePrice.Text = "Opdater pris ved fornyelse";
						labelCanceled.Text = "opsagt";
						labelTerminated.Text = "Annuleret";
						checkBoxRenewYes.Text = "Ja";
						checkBoxRenewNo.Text = "Nej";
						checkBoxUpdatePriceYes.Text = "Ja";
						checkBoxUpdatePriceNo.Text = "Nej";
						checkBoxTerminatedYes.Text = "Ja";
						checkBoxTerminatedNo.Text = "Nej";
						checkBoxCanceledYes.Text = "Ja";
						checkBoxCanceledNo.Text = "Nej";
						labelCanceledTo.Text = "til";
						checkBoxOrderDate.Text = "Ordre";
						labelOrderDate.Text = "til";
						labelFirstStartDate.Text = "til";
						checkBoxFirstStartDate.Text = "Første start på aftale";
						checkBoxStartDate.Text = "Nuværende start på avtale";
						labelStartDate.Text = "til";
						checkBoxLength.Text = "Aftalslængde (måneder)";
						labelLength.Text = "til";
						labelBillIntervall.Text = "til";
						checkBoxBillIntervall.Text = "Fakturaperiode";
						checkBoxCanceledDate.Text = "opsagt";
						labelEndDate.Text = "til";
						checkBoxEndDate.Text = "Slutningen af aftale fra";
						groupBoxStored.Text = "Lagrede søgeprofiler";
						labelInactive.Text = "dage";
						checkBoxInactive.Text = "Inaktivere søgeresultaterne efter";
						checkBoxAutoSearch.Text = "Søg automatisk";
						checkBoxUpdateDates.Text = "Opdater dato";
						buttonDelete.Text = "Slet";
						buttonSaveChanges.Text = "Gem Ændring";
						labelName.Text = "Navn";
						buttonSaveNew.Text = "Gem Ny";
						buttonSearch.Text = "Søg";
						buttonCancel.Text = "Annullere";
						buttonClear.Text = "Tøm";
						labelProduct.Text = "produkt";
						labelCustomer.Text = "Kunde";
						labelCampaign.Text = "Kampagne";
						labelSupplier.Text = "Leverandør";
						labelAgreementReference.Text = "Avtalsreferanse";
						labelDescription.Text = "Beskrivelse";
						labelOther.Text = "Notes";
						checkBoxCreated.Text = "Oprettet";
						labelModified.Text = "til";
						checkBoxModified.Text = "Sidst ændret";
						labelCreated.Text = "til";
						labelBillStart.Text = "til";
						checkBoxBillStart.Text = "Næste fakturaperiode";
						labelPriceMonth.Text = "til";
						checkBoxPriceMonth.Text = "Pris per måned";
						labelPrice.Text = "til";
						checkBoxPrice.Text = "Pris per år";
						labelDiscount.Text = "til";
						checkBoxDiscount.Text = "Rabat";
						checkBoxCurrency.Text = "Valuta";
						checkBoxBilledNo.Text = "Nej";
						checkBoxBilledYes.Text = "Ja";
						labelBilled.Text = "Faktureret";
						buttonMonth.Text = "Måneder";
						checkBoxKeepBillingNo.Text = "Nej";
						checkBoxKeepBillingYes.Text = "Ja";
						labelKeepBilling.Text = "Fakturere indtil videre";
						this.Text = "Søg ordre";
					}
					else
					{
						// Default branch for any code not matched above, including null, the empty
						// string and unknown codes, so the form always ends up with a full set of
						// captions.
						labelRenew.Text = "Förnya automatiskt";
						labelUpdatePrice.Text = "Uppdatera pris vid förnyelse";
						labelCanceled.Text = "Uppsagd";
						labelTerminated.Text = "Makulerad";
						checkBoxRenewYes.Text = "Ja";
						checkBoxRenewNo.Text = "Nej";
						checkBoxUpdatePriceYes.Text = "Ja";
						checkBoxUpdatePriceNo.Text = "Nej";
						checkBoxTerminatedYes.Text = "Ja";
						checkBoxTerminatedNo.Text = "Nej";
						checkBoxCanceledYes.Text = "Ja";
						checkBoxCanceledNo.Text = "Nej";
						labelCanceledTo.Text = "till";
						checkBoxOrderDate.Text = "Order";
						labelOrderDate.Text = "till";
						labelFirstStartDate.Text = "till";
						checkBoxFirstStartDate.Text = "Första avtalsstart";
						checkBoxStartDate.Text = "Nuvarande avtalsstart från";
						labelStartDate.Text = "till";
						checkBoxLength.Text = "Avtalslängd (månader)";
						labelLength.Text = "till";
						labelBillIntervall.Text = "till";
						checkBoxBillIntervall.Text = "Faktureringsperiod (månader)";
						checkBoxCanceledDate.Text = "Uppsagd";
						labelEndDate.Text = "till";
						checkBoxEndDate.Text = "Nuvarande avtalsslut från";
						groupBoxStored.Text = "Lagrade sökprofiler";
						labelInactive.Text = "dagar";
						checkBoxInactive.Text = "Inaktivera sökresultat efter";
						checkBoxAutoSearch.Text = "Sök automatiskt";
						checkBoxUpdateDates.Text = "Uppdatera datum";
						buttonDelete.Text = "Ta Bort";
						buttonSaveChanges.Text = "Spara Ändring";
						labelName.Text = "Namn";
						buttonSaveNew.Text = "Spara Ny";
						buttonSearch.Text = "Sök";
						buttonCancel.Text = "Avbryt";
						buttonClear.Text = "Rensa";
						labelProduct.Text = "Produkt";
						labelCustomer.Text = "Kund";
						labelCampaign.Text = "Kampanj";
						labelSupplier.Text = "Leverantör";
						labelAgreementReference.Text = "Avtalsreferens";
						labelDescription.Text = "Beskrivning";
						labelOther.Text = "Övrigt";
						checkBoxCreated.Text = "Skapad";
						labelModified.Text = "till";
						checkBoxModified.Text = "Senast ändrad";
						labelCreated.Text = "till";
						labelBillStart.Text = "till";
						checkBoxBillStart.Text = "Nästa fakturaperiod";
						labelPriceMonth.Text = "till";
						checkBoxPriceMonth.Text = "Pris per månad";
						labelPrice.Text = "till";
						checkBoxPrice.Text = "Pris (per år)";
						labelDiscount.Text = "till";
						checkBoxDiscount.Text = "Rabatt";
						checkBoxCurrency.Text = "Valuta";
						checkBoxBilledNo.Text = "Nej";
						checkBoxBilledYes.Text = "Ja";
						labelBilled.Text = "Fakturerad";
						buttonMonth.Text = "Månader";
						checkBoxKeepBillingNo.Text = "Nej";
						checkBoxKeepBillingYes.Text = "Ja";
						labelKeepBilling.Text = "Fakturera tills vidare";
						// Window title for the default branch. The form's title always changes
						// with the language, like the child controls.
						this.Text = "Sök order";
					}
				}
			}
		}
		/// <summary>
		/// This attribute marks the method for process-corrupted-state exceptions under .NET
		/// Framework. The method has no catch block, so an exception from any step below still
		/// propagates once the finally blocks have run.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// disposing is true on an explicit Dispose call and false on the finalizer path. Only
			// the true path touches other managed objects.
			if (disposing)
			{
				try
				{
					// Runs first, while the form and its controls have not yet been disposed by
					// the base class.
					DisposeManagedResources();
				}
				finally
				{
					// With the outer finally, this inner try makes sure each of the three steps is
					// attempted in order: managed resources, then base.Dispose(true), then
					// timerWait. A throw in an earlier step does not skip a later one.
					try
					{
						base.Dispose(true);
					}
					finally
					{
						// The timer is disposed last, after the base form has done its own
						// cleanup.
						timerWait.Dispose();
					}
				}
			}
			else
			{
				// Finalizer path: only the base cleanup runs, with false. DisposeManagedResources
				// and timerWait are left alone because other managed objects may already be
				// finalized at this point.
				base.Dispose(false);
			}
		}
		/// <summary>
		/// Pairs a table Name with a ShowName. Both start as the same empty string, so neither is
		/// null before it is assigned.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				// One empty string serves both fields. Strings are immutable, so a later change to
				// one field does not affect the other.
				String s = "";
				this.Name = s;
				this.ShowName = s;
			}
		}
		/// <summary>
		/// Holds a named pair of double values X and Y. A new instance starts at 0, 0 with an empty
		/// name.
		/// </summary>
		private class DocumentSize
		{
			public double X;
			public double Y;
			public string Name;

			public DocumentSize()
			{
				this.X = 0;
				this.Y = 0;
				this.Name = "";
			}

			/// <summary>
			/// Overwrites all three fields from copy. A null copy throws a NullReferenceException
			/// before any field changes. Name then refers to the same string as copy.Name, which
			/// behaves like a value copy because strings are immutable.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}
		}
		/// <summary>
		/// Flat user record: short values for Administrator, Customer, Product, Order and Bill, and
		/// bool flags for Print, Settings and Backup. A new instance has empty strings, every
		/// number at 0 and every flag false.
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
				String s = "";
				this.Name = s;
				this.Password = s;
				this.Administrator = 0;
				this.Customer = 0;
				this.Product = 0;
				this.Order = 0;
				this.Bill = 0;
				this.Print = false;
				this.Settings = false;
				this.Backup = false;
			}

			/// <summary>
			/// Copies all ten fields from copy. The assignments are independent, so their order
			/// does not matter. A null copy throws on the first access, leaving this instance
			/// unchanged.
			/// </summary>
			public void Copy(Users copy)
			{
				this.Name = copy.Name;
				this.Password = copy.Password;
				this.Customer = copy.Customer;
				this.Administrator = copy.Administrator;
				this.Product = copy.Product;
				this.Order = copy.Order;
				this.Bill = copy.Bill;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
			}
		}
		private partial class Users2
		{
			/// <summary>
			/// Users2 groups its fields by record kind. Each of the ten kinds has Read, SaveNew,
			/// SaveChanges and Delete as UserAccess values. Customer, order, bill, payment,
			/// document and offer also carry an int limit on search results.
			/// </summary>
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
			/// <summary>
			/// Starts at 0 in the constructor.
			/// </summary>
			public short PasswordCriteria;

			/// <summary>
			/// Customer rights. Every group below repeats this four-field pattern.
			/// </summary>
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

			/// <summary>
			/// Feature switches for printing, settings, local and remote backup, print templates,
			/// mass update, export, email and password change. All start false.
			/// </summary>
			public bool Print;
			public bool Settings;
			public bool Backup;
			public bool BackupRemote;
			public bool PrintTemplate;
			public bool MassUpdate;
			public bool Export;
			public bool Email;
			public bool ChangePassword;

			/// <summary>
			/// Logging switches: single and multi variants of select, update, insert and delete,
			/// plus export, print and email. All start false.
			/// </summary>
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

			/// <summary>
			/// Starts every user with no rights: empty strings, Admin false, each UserAccess at
			/// None and each feature and log flag false. Access has to be granted field by field
			/// after construction.
			/// </summary>
			public Users2()
			{
				String s = "";
				this.UserName = s;
				this.FullName = s;
				this.Password = s;
				this.Admin = false;
				this.PasswordCriteria = 0;

				this.CustomerRead = UserAccess.None;
				this.CustomerSaveNew = UserAccess.None;
				this.CustomerSaveChanges = UserAccess.None;
				this.CustomerDelete = UserAccess.None;
				// Search-result limits start at 1 rather than 0. The same default is set in each
				// of the six groups that have a limit: customer, order, bill, payment, document
				// and offer.
				this.CustomerMaxSearchResults = 1;

				this.TemplateRead = UserAccess.None;
				this.TemplateSaveNew = UserAccess.None;
				this.TemplateSaveChanges = UserAccess.None;
				this.TemplateDelete = UserAccess.None;

				this.OrderRead = UserAccess.None;
				this.OrderSaveNew = UserAccess.None;
				this.OrderSaveChanges = UserAccess.None;
				this.OrderDelete = UserAccess.None;
				this.OrderMaxSearchResults = 1;

				this.BillRead = UserAccess.None;
				this.BillSaveNew = UserAccess.None;
				this.BillSaveChanges = UserAccess.None;
				this.BillDelete = UserAccess.None;
				this.BillMaxSearchResults = 1;

				this.PaymentRead = UserAccess.None;
				this.PaymentSaveNew = UserAccess.None;
				this.PaymentSaveChanges = UserAccess.None;
				this.PaymentDelete = UserAccess.None;
				this.PaymentMaxSearchResults = 1;

				this.VerificationRead = UserAccess.None;
				this.VerificationSaveNew = UserAccess.None;
				this.VerificationSaveChanges = UserAccess.None;
				this.VerificationDelete = UserAccess.None;

				this.CompanyRead = UserAccess.None;
				this.CompanySaveNew = UserAccess.None;
				this.CompanySaveChanges = UserAccess.None;
				this.CompanyDelete = UserAccess.None;

				this.TicketRead = UserAccess.None;
				this.TicketSaveNew = UserAccess.None;
				this.TicketSaveChanges = UserAccess.None;
				this.TicketDelete = UserAccess.None;

				this.DocumentRead = UserAccess.None;
				this.DocumentSaveNew = UserAccess.None;
				this.DocumentSaveChanges = UserAccess.None;
				this.DocumentDelete = UserAccess.None;
				this.DocumentMaxSearchResults = 1;

				this.OfferRead = UserAccess.None;
				this.OfferSaveNew = UserAccess.None;
				this.OfferSaveChanges = UserAccess.None;
				this.OfferDelete = UserAccess.None;
				this.OfferMaxSearchResults = 1;

				this.Print = false;
				this.Settings = false;
				this.Backup = false;
				this.BackupRemote = false;
				this.PrintTemplate = false;
				this.MassUpdate = false;
				this.Export = false;
				this.Email = false;
				this.ChangePassword = false;

				this.LogSelect = false;
				this.LogMultiSelect = false;
				this.LogUpdate = false;
				this.LogMultiUpdate = false;
				this.LogInsert = false;
				this.LogMultiInsert = false;
				this.LogDelete = false;
				this.LogMultiDelete = false;
				this.LogExport = false;
				this.LogPrint = false;
				this.LogEmail = false;
			}
		}
	}
}
