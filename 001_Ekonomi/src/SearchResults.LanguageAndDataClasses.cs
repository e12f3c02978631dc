/*
 * Relabels the search-results form for a chosen language code, disposes the form, and declares
 * small private record classes that the form keeps its data in. SetSelectedLanguage picks one of
 * five fixed string sets by exact code match and writes each control's Text in turn. It can be
 * called again at any time, because each branch overwrites the same controls. Dispose releases
 * components, then the base form, then the wait timer, and each step is guarded so the later ones
 * still run. The nested classes hold plain fields: constructors set empty or zero defaults, and
 * the Copy methods, where present, overwrite every field from another instance.
 */
using System.ComponentModel;
using System.Data.Odbc;
using System.IO.Compression;
using System.Net.NetworkInformation;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class SearchResults : Form
	{
		/// <summary>
		/// Compares the code with ==, which is an ordinal, case-sensitive match, so only exactly
		/// "en", "no", "de" or "fi" select their own branches. Any other value, such as "EN" or
		/// null, falls through to the last branch without throwing. All five branches assign the
		/// same 58 targets in the same order. A control added to the form needs a line in every
		/// branch, or it keeps whatever text the designer or an earlier call left on it.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				// This label and labelOrderAgreementEndDate get "-" in every branch, so they look
				// the same whatever code is passed.
				labelOrderAgreementPeriodEnd.Text = "-";
				// label3 and label9 keep their designer names, but they are set here like any
				// other caption and must stay in every branch.
				label3.Text = "Next invoice period";
				checkBoxOrderAgreementTerminated.Text = "Canceled";
				checkBoxOrderAgreementCanceled.Text = "Terminated";
				labelOrderAgreementSupplier.Text = "Supplier";
				labelOrderAgreementReference.Text = "Contract reference";
				labelOrderAgreementCampaign.Text = "Campaign";
				labelOrderAgreementPerYear.Text = "Each year";
				labelOrderAgreementPerPeriod.Text = "Each invoice period";
				labelOrderAgreementPerMonth.Text = "Each month";
				labelOrderAgreementPeriod.Text = "Contract period";
				labelOrderAgreementEndDate.Text = "-";
				labelOrderAgreementCancelTime.Text = "Notice period (months)";
				labelOrderAgreementOurReference.Text = "Our reference";
				labelOrderAgreementBillIntervall.Text = "Billing intervall (months)";
				labelOrderAgreementLength.Text = "Contract period (months)";
				labelOrderAgreementVat.Text = "VAT";
				label9.Text = "Currency";
				labelOrderAgreementOther.Text = "Notes";
				labelOrderAgreementDescription.Text = "Description";
				checkBoxOrderAgreementRenew.Text = "Renew";
				checkBoxOrderAgreementUpdatePrice.Text = "Update price at renewal";
				labelOrderAgreementTotalPrice.Text = "Total price";
				labelOrderAgreementDiscount.Text = "Discount (%)";
				labelPrice.Text = "Price";
				labelOrderAgreementAmount.Text = "Number";
				labelOrderAgreementName.Text = "Name";
				labelOrderAgreementNumber.Text = "Number";
				labelOrderAgreementYourReference.Text = "Your reference";
				labelOrderAgreementCustomerNumber.Text = "Customer number";
				labelOrderAgreementCustomerName.Text = "Customer name";
				labelOrderAgreementOrganisationNumber.Text = "Organisation number";
				// columnHeader5, 6, 2, 3 and 4 get the same five captions that columnHeader1, 7,
				// 8, 9 and 10 get further down, so the two header sets always read alike after a
				// call.
				columnHeader5.Text = "Number";
				columnHeader6.Text = "New";
				columnHeader2.Text = "Customer number";
				columnHeader3.Text = "Customer name";
				columnHeader4.Text = "Contract number";
				groupBoxAgreement.Text = "Contract";
				buttonAgreement.Text = "Go to Contract";
				groupBoxMonitor.Text = "Follow-up";
				buttonDelete.Text = "Delete";
				buttonSaveChanges.Text = "Save Changes";
				checkBoxInactive.Text = "Inactive";
				checkBoxFinalised.Text = "Closed";
				checkBoxNew.Text = "New";
				labelNumber.Text = "Number";
				labelComment.Text = "Comment";
				groupBoxNotFinalised.Text = "Not closed";
				groupBoxFinalised.Text = "Closed";
				columnHeader1.Text = "Number";
				columnHeader7.Text = "New";
				columnHeader8.Text = "Customer number";
				columnHeader9.Text = "Customer name";
				columnHeader10.Text = "Contract number";
				// The inactive-filter checkbox is relabelled like the rest; this method changes
				// only Text and never touches Checked, so switching languages keeps the current
				// filter state.
				checkBoxIncludeInactive.Text = "Include inactive";
				buttonClose.Text = "Close";
				labelSearchCriteria.Text = "Search profile";
				// Text without a control name is the form's own title-bar caption, assigned last
				// in each branch.
				Text = "Search Results";
			}
			else if (selectedLanguage == "no")
			{
				// Branch for the exact code "no". The lines follow the same control order as the
				// first branch, so entries can be compared across branches line by line.
				labelOrderAgreementPeriodEnd.Text = "-";
				label3.Text = "Neste fakturaperiode";
				checkBoxOrderAgreementTerminated.Text = "Avlyst";
				checkBoxOrderAgreementCanceled.Text = "Oppsagt";
				labelOrderAgreementSupplier.Text = "Leverandør";
				labelOrderAgreementReference.Text = "Avtalsreferanse";
				labelOrderAgreementCampaign.Text = "Kampanje";
				labelOrderAgreementPerYear.Text = "Per år";
				labelOrderAgreementPerPeriod.Text = "Per fakturaperiode";
				labelOrderAgreementPerMonth.Text = "Per måned";
				labelOrderAgreementPeriod.Text = "Avtalsperiode";
				labelOrderAgreementEndDate.Text = "-";
				labelOrderAgreementCancelTime.Text = "Oppsigelsestid (måneder)";
				labelOrderAgreementOurReference.Text = "Vår referanse";
				labelOrderAgreementBillIntervall.Text = "Faktureringsintervall (måneder)";
				labelOrderAgreementLength.Text = "Avtalsperiode (måneder)";
				labelOrderAgreementVat.Text = "MVA";
				label9.Text = "Valuta";
				labelOrderAgreementOther.Text = "Notat";
				labelOrderAgreementDescription.Text = "Beskrivelse";
				checkBoxOrderAgreementRenew.Text = "Fornye";
				checkBoxOrderAgreementUpdatePrice.Text = "Oppdater pris ved fornyelse";
				labelOrderAgreementTotalPrice.Text = "Totalpris";
				labelOrderAgreementDiscount.Text = "Rabatt (%)";
				labelPrice.Text = "Pris";
				labelOrderAgreementAmount.Text = "Antal";
				labelOrderAgreementName.Text = "Navn";
				labelOrderAgreementNumber.Text = "Nummer";
				labelOrderAgreementYourReference.Text = "Deres referanse";
				labelOrderAgreementCustomerNumber.Text = "Kundenummer";
				labelOrderAgreementCustomerName.Text = "Kundenavn";
				labelOrderAgreementOrganisationNumber.Text = "Organisasjonsnummer";
				columnHeader5.Text = "Nummer";
				columnHeader6.Text = "Ny";
				columnHeader2.Text = "Kundenummer";
				columnHeader3.Text = "Kundenavn";
				columnHeader4.Text = "Avtalsnummer";
				groupBoxAgreement.Text = "Avtal";
				buttonAgreement.Text = "Gå til Avtale";
				groupBoxMonitor.Text = "Oppfølging";
				buttonDelete.Text = "Slette";
				buttonSaveChanges.Text = "Lagre Endring";
				checkBoxInactive.Text = "Inaktiv";
				checkBoxFinalised.Text = "Lukket";
				checkBoxNew.Text = "Ny";
				labelNumber.Text = "Nummer";
				labelComment.Text = "Kommentar";
				groupBoxNotFinalised.Text = "Ikke lukket";
				groupBoxFinalised.Text = "Lukket";
				columnHeader1.Text = "Nummer";
				columnHeader7.Text = "Ny";
				columnHeader8.Text = "Kundenummer";
				columnHeader9.Text = "Kundenavn";
				columnHeader10.Text = "Avtalsnummer";
				checkBoxIncludeInactive.Text = "Inkluder inaktive";
				buttonClose.Text = "Lukk";
				labelSearchCriteria.Text = "Søkeprofil";
				// The form caption is again the final assignment, matching the first branch.
				Text = "Søkresultater";
			}
			else if (selectedLanguage == "de")
			{
				// Branch for the exact code "de", with the same 58 assignments in the same order
				// as the branches above.
				labelOrderAgreementPeriodEnd.Text = "-";
				label3.Text = "Næste fakturaperiode";
				checkBoxOrderAgreementTerminated.Text = "Annuleret";
				checkBoxOrderAgreementCanceled.Text = "Opsagt";
				labelOrderAgreementSupplier.Text = "Leverandør";
				labelOrderAgreementReference.Text = "Aftalsreference";
				labelOrderAgreementCampaign.Text = "Kampagne";
				labelOrderAgreementPerYear.Text = "Per år";
				labelOrderAgreementPerPeriod.Text = "Per fakturaperiode";
				labelOrderAgreementPerMonth.Text = "Per måned";
				labelOrderAgreementPeriod.Text = "Aftalsperiode";
				labelOrderAgreementEndDate.Text = "-";
				labelOrderAgreementCancelTime.Text = "Opsigelsesvarsel (måneder)";
				labelOrderAgreementOurReference.Text = "Vores reference";
				labelOrderAgreementBillIntervall.Text = "Faktureringsintervall (måneder)";
				labelOrderAgreementLength.Text = "Aftalsperiode (måneder)";
				labelOrderAgreementVat.Text = "Moms";
				label9.Text = "Valuta";
				labelOrderAgreementOther.Text = "Notes";
				labelOrderAgreementDescription.Text = "Beskrivelse";
				checkBoxOrderAgreementRenew.Text = "Forny";
				checkBoxOrderAgreementUpdatePrice.Text = "Opdater pris ved fornyelse";
				labelOrderAgreementTotalPrice.Text = "Samlet pris";
				labelOrderAgreementDiscount.Text = "Rabat (%)";
				labelPrice.Text = "Pris";
				labelOrderAgreementAmount.Text = "Antal";
				labelOrderAgreementName.Text = "Navn";
				labelOrderAgreementNumber.Text = "Nummer";
				labelOrderAgreementYourReference.Text = "Deres reference";
				labelOrderAgreementCustomerNumber.Text = "Kundenummer";
				labelOrderAgreementCustomerName.Text = "Kundenavn";
				labelOrderAgreementOrganisationNumber.Text = "Organisationsnummer";
				columnHeader5.Text = "Nummer";
				columnHeader6.Text = "Ny";
				columnHeader2.Text = "Kundenummer";
				columnHeader3.Text = "Kundenavn";
				columnHeader4.Text = "Aftalsnummer";
				groupBoxAgreement.Text = "Aftal";
				buttonAgreement.Text = "Gå til Aftale";
				groupBoxMonitor.Text = "Opfølgning";
				buttonDelete.Text = "Slet";
				buttonSaveChanges.Text = "Gem Ændring";
				checkBoxInactive.Text = "Inaktiv";
				checkBoxFinalised.Text = "Lukket";
				checkBoxNew.Text = "Ny";
				labelNumber.Text = "Nummer";
				labelComment.Text = "Kommentar";
				groupBoxNotFinalised.Text = "Ikke lukket";
				groupBoxFinalised.Text = "Lukket";
				columnHeader1.Text = "Nummer";
				columnHeader7.Text = "Ny";
				columnHeader8.Text = "Kundenummer";
				columnHeader9.Text = "Kundenavn";
				columnHeader10.Text = "Aftalsnummer";
				checkBoxIncludeInactive.Text = "Inkluder inaktive";
				buttonClose.Text = "Lukk";
				labelSearchCriteria.Text = "Søgeprofil";
				Text = "Søgresultater";
			}
			else if (selectedLanguage == "fi")
			{
				// Branch for the exact code "fi". Every control gets a value, so nothing keeps
				// text from a previously selected code.
				labelOrderAgreementPeriodEnd.Text = "-";
				label3.Text = "Seuraava laskutuskausi";
				checkBoxOrderAgreementTerminated.Text = "Makulerad";
				checkBoxOrderAgreementCanceled.Text = "Päättynyt";
				labelOrderAgreementSupplier.Text = "Toimittaja";
				labelOrderAgreementReference.Text = "Sopimusviite";
				labelOrderAgreementCampaign.Text = "Kampanj";
				labelOrderAgreementPerYear.Text = "Per år";
				labelOrderAgreementPerPeriod.Text = "Per fakturaperiod";
				labelOrderAgreementPerMonth.Text = "Per månad";
				labelOrderAgreementPeriod.Text = "Sopimuskausi";
				labelOrderAgreementEndDate.Text = "-";
				labelOrderAgreementCancelTime.Text = "Uppsägningstid (månader)";
				labelOrderAgreementOurReference.Text = "Vår Referens";
				labelOrderAgreementBillIntervall.Text = "Laskutussintervall (månader)";
				labelOrderAgreementLength.Text = "Avtalstid (månader)";
				labelOrderAgreementVat.Text = "Moms";
				label9.Text = "Valuutta";
				labelOrderAgreementOther.Text = "Övrigt";
				labelOrderAgreementDescription.Text = "Beskrivning";
				checkBoxOrderAgreementRenew.Text = "Uudistaa";
				checkBoxOrderAgreementUpdatePrice.Text = "Päivitä hinta uusimisessa";
				labelOrderAgreementTotalPrice.Text = "Totalpris";
				labelOrderAgreementDiscount.Text = "Alennus (%)";
				labelPrice.Text = "Hinta";
				labelOrderAgreementAmount.Text = "Määrä";
				labelOrderAgreementName.Text = "Nimi";
				labelOrderAgreementNumber.Text = "Numero";
				labelOrderAgreementYourReference.Text = "Er referens";
				labelOrderAgreementCustomerNumber.Text = "Asiakasnumero";
				labelOrderAgreementCustomerName.Text = "Asiakkaan nimi";
				labelOrderAgreementOrganisationNumber.Text = "Organisationsnummer";
				columnHeader5.Text = "Numero";
				columnHeader6.Text = "Uusi";
				columnHeader2.Text = "Asiakasnumero";
				columnHeader3.Text = "Asiakkaan nimi";
				columnHeader4.Text = "Avtalsnummer";
				groupBoxAgreement.Text = "Avtal";
				buttonAgreement.Text = "Gå että Avtal";
				groupBoxMonitor.Text = "Uppföljning";
				buttonDelete.Text = "Poistaa";
				buttonSaveChanges.Text = "Säästä Muutos";
				checkBoxInactive.Text = "Inaktiv";
				checkBoxFinalised.Text = "Avslutad";
				checkBoxNew.Text = "Uusi";
				labelNumber.Text = "Numero";
				labelComment.Text = "Kommentti";
				groupBoxNotFinalised.Text = "Ej avslutade";
				groupBoxFinalised.Text = "Avslutade";
				columnHeader1.Text = "Numero";
				columnHeader7.Text = "Uusi";
				columnHeader8.Text = "Asiakasnumero";
				columnHeader9.Text = "Asiakkaan nimi";
				columnHeader10.Text = "Avtalsnummer";
				checkBoxIncludeInactive.Text = "Inkludera inaktiva";
				buttonClose.Text = "Kiinni";
				labelSearchCriteria.Text = "Haeprofil";
				Text = "Haeresultat";
			}
			else
			{
				// Reached for every code not matched above, including null and codes in another
				// letter case, so these strings are the fallback texts. They are also what the
				// form shows if the method is called with an unknown code after a known one.
				labelOrderAgreementPeriodEnd.Text = "-";
				label3.Text = "Nästa fakturaperiod";
				checkBoxOrderAgreementTerminated.Text = "Makulerad";
				checkBoxOrderAgreementCanceled.Text = "Uppsagd";
				labelOrderAgreementSupplier.Text = "Leverantör";
				labelOrderAgreementReference.Text = "Avtalsreferens";
				labelOrderAgreementCampaign.Text = "Kampanj";
				labelOrderAgreementPerYear.Text = "Per år";
				labelOrderAgreementPerPeriod.Text = "Per fakturaperiod";
				labelOrderAgreementPerMonth.Text = "Per månad";
				labelOrderAgreementPeriod.Text = "Avtalsperiod";
				labelOrderAgreementEndDate.Text = "-";
				labelOrderAgreementCancelTime.Text = "Uppsägningstid (månader)";
				labelOrderAgreementOurReference.Text = "Vår Referens";
				labelOrderAgreementBillIntervall.Text = "Faktureringsintervall (månader)";
				labelOrderAgreementLength.Text = "Avtalstid (månader)";
				labelOrderAgreementVat.Text = "Moms";
				label9.Text = "Valuta";
				labelOrderAgreementOther.Text = "Övrigt";
				labelOrderAgreementDescription.Text = "Beskrivning";
				checkBoxOrderAgreementRenew.Text = "Förnya automatiskt";
				checkBoxOrderAgreementUpdatePrice.Text = "Uppdatera pris vid förnyelse";
				labelOrderAgreementTotalPrice.Text = "Totalpris";
				labelOrderAgreementDiscount.Text = "Rabatt (%)";
				labelPrice.Text = "Pris";
				labelOrderAgreementAmount.Text = "Antal";
				labelOrderAgreementName.Text = "Namn";
				labelOrderAgreementNumber.Text = "Nummer";
				labelOrderAgreementYourReference.Text = "Er referens";
				labelOrderAgreementCustomerNumber.Text = "Kundnummer";
				labelOrderAgreementCustomerName.Text = "Kundnamn";
				labelOrderAgreementOrganisationNumber.Text = "Organisationsnummer";
				columnHeader5.Text = "Nummer";
				columnHeader6.Text = "Ny";
				columnHeader2.Text = "Kundnummer";
				columnHeader3.Text = "Kundnamn";
				columnHeader4.Text = "Avtalsnummer";
				groupBoxAgreement.Text = "Avtal";
				buttonAgreement.Text = "Gå till Avtal";
				groupBoxMonitor.Text = "Uppföljning";
				buttonDelete.Text = "Ta Bort";
				buttonSaveChanges.Text = "Spara Ändring";
				checkBoxInactive.Text = "Inaktiv";
				checkBoxFinalised.Text = "Avslutad";
				checkBoxNew.Text = "Ny";
				labelNumber.Text = "Nummer";
				labelComment.Text = "Kommentar";
				groupBoxNotFinalised.Text = "Ej avslutade";
				groupBoxFinalised.Text = "Avslutade";
				columnHeader1.Text = "Nummer";
				columnHeader7.Text = "Ny";
				columnHeader8.Text = "Kundnummer";
				columnHeader9.Text = "Kundnamn";
				columnHeader10.Text = "Avtalsnummer";
				checkBoxIncludeInactive.Text = "Inkludera inaktiva";
				buttonClose.Text = "Stäng";
				labelSearchCriteria.Text = "Sökprofil";
				// Sets the title-bar caption for the fallback branch, mirroring the other four.
				Text = "Sökresultat";
			}
		}

		/// <summary>
		/// With disposing true, managed resources are released in a fixed order: DisposeComponents,
		/// then the base Form, then timerWait. With disposing false, only the base class is called
		/// and the managed fields are left alone. The parameter is marked for one-byte marshalling
		/// of the bool.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// True when called through Dispose(), false when called from a finalizer; only the
			// true path may touch other managed objects such as timerWait.
			if (disposing)
			{
				// Each step sits in its own try/finally, so an exception from DisposeComponents
				// still lets the base dispose and the timer dispose run. The exception then
				// propagates after them.
				try
				{
					DisposeComponents();
				}
				finally
				{
					// The base dispose runs second, after DisposeComponents and before the timer
					// is released.
					try
					{
						base.Dispose(disposing: true);
					}
					finally
					{
						// The timer is disposed last, in the innermost finally, so it is released
						// even if both earlier steps threw.
						timerWait.Dispose();
					}
				}
			}
			else
			{
				// The finalizer path forwards only to the base class and skips DisposeComponents
				// and timerWait.
				base.Dispose(disposing: false);
			}
		}

		/// <summary>
		/// Pairs a Name with a ShowName. The constructor starts both as empty strings through one
		/// chained assignment, so neither is null on a new instance. There is no Copy method,
		/// unlike the sibling classes.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;

			public string ShowName;

			public MainDatabaseTables()
			{
				ShowName = (Name = "");
			}
		}

		/// <summary>
		/// Holds a Name with two double measurements, X and Y, all defaulting to zero or an empty
		/// string.
		/// </summary>
		private class DocumentSize
		{
			public double X;

			public double Y;

			public string Name;

			public DocumentSize()
			{
				X = 0.0;
				Y = 0.0;
				Name = "";
			}

			/// <summary>
			/// Overwrites all three fields from another instance, so this object becomes a value
			/// copy of it. A null argument throws NullReferenceException at the first read.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// A user record with short-typed levels per area and three bool flags. All fields start at
		/// empty strings, 0 or false.
		/// </summary>
		private class Users
		{
			public string Name;

			public string Password;

			/// <summary>
			/// Administrator, Customer, Product, Order and Bill are shorts, not bools. They start
			/// at 0, and the code here assigns no meaning to other values.
			/// </summary>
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
				// The chained assignment gives Name and Password the same empty-string starting
				// value.
				Name = (Password = "");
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
			/// Copies all ten fields, including Password, from the argument. Customer is assigned
			/// before Administrator, but since the fields are independent, the order has no effect
			/// on the result.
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
		/// A wider user record with a UserAccess value for each read, save-new, save-changes and
		/// delete action per area. It also has an int result limit for some areas and bool flags
		/// for general rights and logging. A field added here needs a line in both the constructor
		/// and Copy, because each lists every field by hand.
		/// </summary>
		private class Users2
		{
			public string UserName;

			public string FullName;

			public string Password;

			public bool Admin;

			/// <summary>
			/// PasswordCriteria is a short that starts at 0; its values are not interpreted
			/// anywhere in this code.
			/// </summary>
			public short PasswordCriteria;

			/// <summary>
			/// Each area has four UserAccess fields: Read, SaveNew, SaveChanges and Delete.
			/// Template, Verification, Company and Ticket have no MaxSearchResults field, while
			/// Customer, Order, Bill, Payment, Document and Offer do.
			/// </summary>
			public UserAccess CustomerRead;

			public UserAccess CustomerSaveNew;

			public UserAccess CustomerSaveChanges;

			public UserAccess CustomerDelete;

			/// <summary>
			/// The per-area result limits are ints that the constructor sets to 1, not 0.
			/// </summary>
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
			/// From here on, the general rights are plain bools with no UserAccess level.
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
			/// The Log flags come in single and Multi pairs for select, update, insert and delete,
			/// followed by single flags for export, print and email. All of them start at false.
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
			/// Starts every access field at UserAccess.None, every result limit at 1, every bool at
			/// false and the three strings at "". A new instance therefore grants nothing until it
			/// is filled in or copied over.
			/// </summary>
			public Users2()
			{
				// One chained assignment gives UserName, FullName and Password the same empty
				// string.
				UserName = (FullName = (Password = ""));
				Admin = false;
				PasswordCriteria = 0;
				CustomerRead = UserAccess.None;
				CustomerSaveNew = UserAccess.None;
				CustomerSaveChanges = UserAccess.None;
				CustomerDelete = UserAccess.None;
				// The limit defaults to 1 rather than 0; the same value is used for each of the
				// six MaxSearchResults fields.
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
			/// Overwrites every field from the argument, in the same order as the declarations, and
			/// copies strings by reference. A null argument throws NullReferenceException on the
			/// first line.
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
		/// Pairs a short day count with a Name, starting at 0 and "".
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
			/// Copies both fields from the argument; a null argument throws NullReferenceException.
			/// </summary>
			public void Copy(Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}

		private partial class Units
		{
			/// <summary>
			/// Name and Abbreviation are the only fields declared in this part of the partial
			/// class.
			/// </summary>
			public string Name;

			public string Abbreviation;

			/// <summary>
			/// Both strings start as the same empty string through one chained assignment, so
			/// neither is null on a new instance.
			/// </summary>
			public Units()
			{
				Name = (Abbreviation = "");
			}
		}
	}
}
