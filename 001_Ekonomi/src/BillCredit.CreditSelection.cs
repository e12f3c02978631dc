/*
 * Restores the credit dialog's saved position, size and column widths, moves bill items between a
 * not-credited and a to-be-credited list view, and keeps the three radio choices and the OK button
 * consistent with what the lists hold. Items move one at a time when the user activates a row, and
 * all at once when the user picks "All" or "Selected items". ValidateForm recomputes OK's state
 * after every change and can switch the choice to "All". The "All" and "Selected" handlers act
 * only while their own button has focus, so Checked changes made in code (from ValidateForm,
 * ClearForm or an item move) never move items. The rest sets the control texts for a language
 * code, formats prices and digits, and declares small data holders with defaults and
 * field-by-field Copy methods.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class BillCredit : Form
	{
		/// <summary>
		/// Returns true only when every value was read and applied, false when the file is missing
		/// or every attempt failed; values applied before a failing read stay on the form.
		/// </summary>
		private bool LoadBillCreditForm()
		{
			FileStream fileStream = null;
			BinaryReader binaryReader;
			bool result = false;
			// Attempt counter from 1 to maxLoadAttempts; if maxLoadAttempts is below 1 the loop
			// never runs and the result is false.
			int num = 1;
			while (num <= maxLoadAttempts)
			{
				try
				{
					// This constructor overload shares the file for reading only, so opening fails
					// with an IOException while another stream holds it for writing; that failure
					// is retried below.
					fileStream = new FileStream(formDirectory + "BillCrdt.frm", FileMode.Open, FileAccess.Read);
					binaryReader = new BinaryReader(fileStream);
					// The first string in the file is read and skipped; the values that follow
					// must keep the exact order Location X, Y, Size width, height, then widths for
					// columnHeader1 through columnHeader26.
					binaryReader.ReadString();
					// Each value is stored as text and parsed with Convert.ToInt16: non-numeric
					// text throws a FormatException and anything outside -32768..32767 throws an
					// OverflowException, and both lead to a retry.
					Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					Size = new Size(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					// Widths go by header number, not by list view or display order; a file with
					// fewer strings ends in an EndOfStreamException and a retry.
					columnHeader1.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader2.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader3.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader4.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader5.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader6.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader7.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader8.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader9.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader10.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader11.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader12.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader13.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader14.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader15.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader16.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader17.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader18.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader19.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader20.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader21.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader22.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader23.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader24.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader25.Width = Convert.ToInt16(binaryReader.ReadString());
					columnHeader26.Width = Convert.ToInt16(binaryReader.ReadString());
					fileStream.Close();
					result = true;
					break;
				}
				catch (Exception ex)
				{
					// If the constructor threw on the first attempt, fileStream is still null and
					// the inner catch swallows the NullReferenceException; on later attempts it
					// may hold the previous attempt's stream, which is closed again.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// Only a missing file ends the loop early; a missing directory
					// (DirectoryNotFoundException is not a FileNotFoundException), a locked file
					// and unreadable values all wait and try again.
					if (ex is FileNotFoundException)
					{
						result = false;
						break;
					}
					// Blocks the calling thread for timeBetweenSaveLoad after each failed attempt,
					// so a file that never reads delays the caller maxLoadAttempts times.
					Thread.Sleep(timeBetweenSaveLoad);
				}
				num = checked(num + 1);
			}
			return result;
		}

		/// <summary>
		/// Hides the dialog through CloseForm instead of closing it, so the same instance can be
		/// shown again.
		/// </summary>
		private void buttonCancel_Click(object sender, EventArgs e)
		{
			CloseForm();
		}

		/// <summary>
		/// Activated fires each time the form regains focus; formOpen limits validation to the
		/// first activation after showing, until CloseForm clears the flag.
		/// </summary>
		private void BillCredit_Activated(object sender, EventArgs e)
		{
			if (!formOpen)
			{
				formOpen = true;
				ValidateForm();
			}
		}

		/// <summary>
		/// Uses the updating overload, so a checkbox or radio change can also switch the choice to
		/// "All".
		/// </summary>
		private void control_CheckedChanged(object sender, EventArgs e)
		{
			ValidateForm();
		}

		/// <summary>
		/// Moves only the first selected row (lowest index) to the credited list; if that empties
		/// the not-credited list, ValidateForm(true) switches the choice to "All".
		/// </summary>
		private void listViewNotCredited_ItemActivate(object sender, EventArgs e)
		{
			for (int num = 0; num < listViewNotCredited.Items.Count; num++)
			{
				if (listViewNotCredited.Items[num].Selected)
				{
					SwitchItemsBetweenListViews(num, listViewNotCredited, listViewCredited);
					ValidateForm();
					break;
				}
			}
		}

		private void listViewCredited_ItemActivate(object sender, EventArgs e)
		{
			for (int num = 0; num < listViewCredited.Items.Count; num++)
			{
				if (listViewCredited.Items[num].Selected)
				{
					// Moving an item back means not every item is credited, so "All" can no longer
					// hold; setting Checked here does not move items back, because the Selected
					// handler requires its button to have focus and focus is on the list view.
					SwitchItemsBetweenListViews(num, listViewCredited, listViewNotCredited);
					radioButtonSelected.Checked = true;
					ValidateForm();
					break;
				}
			}
		}

		/// <summary>
		/// Moves the item at index from listViewFrom to the end of listViewTo, keeping the same
		/// ListViewItem object.
		/// </summary>
		private void SwitchItemsBetweenListViews(int index, ListView listViewFrom, ListView listViewTo)
		{
			ListViewItem value = new ListViewItem();
			try
			{
				value = listViewFrom.Items[index];
			}
			catch (Exception)
			{
				// An index outside listViewFrom makes the indexer throw; the method then returns
				// without changing either list.
				return;
			}
			// The item must leave its source first, because WinForms will not add a ListViewItem
			// that still belongs to another ListView.
			listViewFrom.Items.RemoveAt(index);
			listViewTo.Items.Add(value);
			// Clears every selection in the target, including the moved item's, so the next
			// ItemActivate there does not pick it up as a stale selection.
			listViewTo.SelectedItems.Clear();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
		}

		private void radioButtonAll_CheckedChanged(object sender, EventArgs e)
		{
			// Focus means the user changed the button; changes made in code (ClearForm,
			// ValidateForm, an item move) leave the lists alone.
			if (radioButtonAll.Focused)
			{
				if (listViewNotCredited.Items.Count > 0)
				{
					// Walks from the last index down so removals never shift an index still to be
					// visited. Not credited A, B, C gives indices 2, 1, 0, so the credited list
					// gains C, B, A in that order.
					for (int num = listViewNotCredited.Items.Count - 1; num >= 0; num--)
					{
						SwitchItemsBetweenListViews(num, listViewNotCredited, listViewCredited);
					}
				}
				// false keeps ValidateForm from changing the choice the user just made.
				ValidateForm(false);
			}
		}

		private void radioButtonSelected_CheckedChanged(object sender, EventArgs e)
		{
			if (radioButtonSelected.Focused)
			{
				// Choosing "Selected items" empties the credited list back into the not-credited
				// list, so the user starts selecting from nothing and OK is disabled until an item
				// is moved.
				for (int num = listViewCredited.Items.Count - 1; num >= 0; num--)
				{
					SwitchItemsBetweenListViews(num, listViewCredited, listViewNotCredited);
				}
				ValidateForm(false);
			}
		}

		private void radioButtonAmount_CheckedChanged(object sender, EventArgs e)
		{
			// There is no focus check here, since nothing is moved; picking the remaining amount
			// enables OK even with no item credited. false keeps ValidateForm from switching to
			// "All" as the user moves away from this button.
			ValidateForm(false);
		}

		/// <summary>
		/// Matches only "en", "no" and "de", with case-sensitive string equality; every other
		/// value, including "fi", "" and "EN", gets the Swedish texts of the last branch.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				groupBoxPost.Text = "Items";
				labelCredited.Text = "Items to be credited";
				labelNotCredited.Text = "Not credited items";
				// Headers 13 to 24 plus 26, and 1 to 12 plus 25, are two parallel sets that
				// receive identical texts in every branch, with the product name column numbered
				// last in each set.
				columnHeader13.Text = "Order number";
				columnHeader14.Text = "Type";
				columnHeader15.Text = "Item";
				columnHeader16.Text = "Product number";
				columnHeader26.Text = "Product name";
				columnHeader17.Text = "Invoice period";
				columnHeader18.Text = "Contract period";
				columnHeader19.Text = "Description";
				columnHeader20.Text = "Number";
				columnHeader21.Text = "Price";
				columnHeader22.Text = "Discount";
				columnHeader23.Text = "Total amount excl VAT";
				columnHeader24.Text = "Total amount incl VAT";
				columnHeader1.Text = "Order number";
				columnHeader2.Text = "Type";
				columnHeader3.Text = "Item";
				columnHeader4.Text = "Product number";
				columnHeader25.Text = "Product name";
				columnHeader5.Text = "Invoice period";
				columnHeader6.Text = "Contract period";
				columnHeader7.Text = "Description";
				columnHeader8.Text = "Number";
				columnHeader9.Text = "Price";
				columnHeader10.Text = "Discount";
				columnHeader11.Text = "Total amount excl VAT";
				columnHeader12.Text = "Total amount incl VAT";
				radioButtonAll.Text = "All";
				radioButtonSelected.Text = "Selected items";
				radioButtonAmount.Text = "Remaining amount";
				checkBoxCreditBillFinalise.Text = "Check as finalised";
				checkBoxBillNote.Text = "Lägg to note to Invoice ";
				checkBoxCreditBillNote.Text = "Lägg to note to Credit invoice ";
				groupBoxNote.Text = "Note";
				buttonCancel.Text = "Cancel";
				buttonOK.Text = "Credit";
				groupBoxCreditBill.Text = "Credit invoice";
				labelDate.Text = "Date";
				labelDescription.Text = "Description";
				Text = "Credit invoice";
			}
			else if (selectedLanguage == "no")
			{
				groupBoxPost.Text = "Oppføringer";
				labelCredited.Text = "Oppføringer som skal krediteres";
				labelNotCredited.Text = "Ikke kreditert oppføringer";
				columnHeader13.Text = "Ordrenummer";
				columnHeader14.Text = "Type";
				columnHeader15.Text = "Element";
				columnHeader16.Text = "Produktnummer";
				columnHeader26.Text = "Produktnavn";
				columnHeader17.Text = "Fakturaperiode";
				columnHeader18.Text = "Avtalsperiode";
				columnHeader19.Text = "Beskrivelse";
				columnHeader20.Text = "Antal";
				columnHeader21.Text = "Pris";
				columnHeader22.Text = "Rabatt";
				columnHeader23.Text = "Totalt beløp eks.. moms";
				columnHeader24.Text = "Totalt beløp ink. moms";
				columnHeader1.Text = "Ordrenummer";
				columnHeader2.Text = "Type";
				columnHeader3.Text = "Element";
				columnHeader4.Text = "Produktnummer";
				columnHeader25.Text = "Produktnavn";
				columnHeader5.Text = "Fakturaperiode";
				columnHeader6.Text = "Avtalsperiode";
				columnHeader7.Text = "Beskrivelse";
				columnHeader8.Text = "Antal";
				columnHeader9.Text = "Pris";
				columnHeader10.Text = "Rabatt";
				columnHeader11.Text = "Totalt beløp eks.. moms";
				columnHeader12.Text = "Totalt beløp ink. moms";
				radioButtonAll.Text = "Alle";
				radioButtonSelected.Text = "Valgte oppføringer";
				radioButtonAmount.Text = "Resterende beløp";
				checkBoxCreditBillFinalise.Text = "Endre til fullført";
				checkBoxBillNote.Text = "Lägg til notat til Faktura ";
				checkBoxCreditBillNote.Text = "Lägg til notat til Kreditttfaktura ";
				groupBoxNote.Text = "Notat";
				buttonCancel.Text = "Avbryt";
				buttonOK.Text = "Kreditere";
				groupBoxCreditBill.Text = "Kredittfaktura";
				labelDate.Text = "Dato";
				labelDescription.Text = "Beskrivelse";
				Text = "Kreditere faktura";
			}
			else if (selectedLanguage == "de")
			{
				groupBoxPost.Text = "Elementer";
				labelCredited.Text = "Elementer som skal krediteres";
				labelNotCredited.Text = "Ej krediteret elementer";
				columnHeader13.Text = "Ordrenummer";
				columnHeader14.Text = "Type";
				columnHeader15.Text = "Element";
				columnHeader16.Text = "Produktnummer";
				columnHeader26.Text = "Produktnavn";
				columnHeader17.Text = "Fakturaperiode";
				columnHeader18.Text = "Aftalsperiode";
				columnHeader19.Text = "Beskrivelse";
				columnHeader20.Text = "Antal";
				columnHeader21.Text = "Pris";
				columnHeader22.Text = "Rabat";
				columnHeader23.Text = "Samlet beløb eks. moms";
				columnHeader24.Text = "Samlet beløb ink. moms";
				columnHeader1.Text = "Ordrenummer";
				columnHeader2.Text = "Type";
				columnHeader3.Text = "Element";
				columnHeader4.Text = "Produktnummer";
				columnHeader25.Text = "Produktnavn";
				columnHeader5.Text = "Fakturaperiode";
				columnHeader6.Text = "Aftalsperiode";
				columnHeader7.Text = "Beskrivelse";
				columnHeader8.Text = "Antal";
				columnHeader9.Text = "Pris";
				columnHeader10.Text = "Rabat";
				columnHeader11.Text = "Samlet beløb eks. moms";
				columnHeader12.Text = "Samlet beløb ink. moms";
				radioButtonAll.Text = "Alle";
				radioButtonSelected.Text = "Valgte elementer";
				radioButtonAmount.Text = "Resterende beløb";
				checkBoxCreditBillFinalise.Text = "Ændre til afsluttet";
				checkBoxBillNote.Text = "Lägg til note til Faktura ";
				checkBoxCreditBillNote.Text = "Lägg til note til Kreditfaktura ";
				groupBoxNote.Text = "Note";
				buttonCancel.Text = "Afbryd";
				buttonOK.Text = "Kreditere";
				groupBoxCreditBill.Text = "Kreditfaktura";
				labelDate.Text = "Dato";
				labelDescription.Text = "Beskrivelse";
				Text = "Kreditere faktura";
			}
			else
			{
				// The Swedish texts are the fallback for any unmatched language code.
				groupBoxPost.Text = "Poster";
				labelCredited.Text = "Poster att kreditera";
				labelNotCredited.Text = "Ej krediterade poster";
				columnHeader13.Text = "Ordernummer";
				columnHeader14.Text = "Typ";
				columnHeader15.Text = "Post";
				columnHeader16.Text = "Produktnummer";
				columnHeader26.Text = "Produktnamn";
				columnHeader17.Text = "Fakturaperiod";
				columnHeader18.Text = "Avtalsperiod";
				columnHeader19.Text = "Beskrivning";
				columnHeader20.Text = "Antal";
				columnHeader21.Text = "Pris";
				columnHeader22.Text = "Rabatt";
				columnHeader23.Text = "Totalbelopp exkl moms";
				columnHeader24.Text = "Totalbelopp inkl moms";
				columnHeader1.Text = "Ordernummer";
				columnHeader2.Text = "Typ";
				columnHeader3.Text = "Post";
				columnHeader4.Text = "Produktnummer";
				columnHeader25.Text = "Produktnamn";
				columnHeader5.Text = "Fakturaperiod";
				columnHeader6.Text = "Avtalsperiod";
				columnHeader7.Text = "Beskrivning";
				columnHeader8.Text = "Antal";
				columnHeader9.Text = "Pris";
				columnHeader10.Text = "Rabatt";
				columnHeader11.Text = "Totalbelopp exkl moms";
				columnHeader12.Text = "Totalbelopp inkl moms";
				radioButtonAll.Text = "Alla";
				radioButtonSelected.Text = "Utvalda poster";
				radioButtonAmount.Text = "Återstående belopp";
				checkBoxCreditBillFinalise.Text = "Markera som slutförd";
				checkBoxBillNote.Text = "Lägg till notering till Faktura ";
				checkBoxCreditBillNote.Text = "Lägg till notering till Kreditfaktura ";
				groupBoxNote.Text = "Notering";
				buttonCancel.Text = "Avbryt";
				buttonOK.Text = "Kreditera";
				groupBoxCreditBill.Text = "Kreditfaktura";
				labelDate.Text = "Datum";
				labelDescription.Text = "Beskrivning";
				Text = "Kreditera faktura";
			}
		}

		/// <summary>
		/// The nested finally blocks ensure base.Dispose(true) runs even if DisposeComponents
		/// throws, and that timerWait is disposed even if base.Dispose throws. The finalizer path
		/// (disposing false) only calls the base class.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeComponents();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						((IDisposable)timerWait).Dispose();
					}
				}
			}
			else
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Both names default to empty strings so that neither field is null.
		/// </summary>
		private class MainDatabaseTables
		{
			public string Name;
			public string ShowName;

			public MainDatabaseTables()
			{
				Name = "";
				ShowName = "";
			}
		}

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
			/// Overwrites all three fields from copy, which must not be null; Name ends up
			/// referring to the same string instance.
			/// </summary>
			public void Copy(DocumentSize copy)
			{
				X = copy.X;
				Y = copy.Y;
				Name = copy.Name;
			}
		}

		/// <summary>
		/// The five short fields default to 0 and the three flags to false, so a new user has no
		/// rights until Copy or assignment sets them.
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
				Name = "";
				Password = "";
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
			/// Copies all ten fields; copy must not be null.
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

		private class Users2
		{
			public string UserName;
			public string FullName;
			public string Password;
			public bool Admin;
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

			/// <summary>
			/// Every UserAccess starts at None, every flag at false and every MaxSearchResults at
			/// 1, so a fresh instance grants nothing.
			/// </summary>
			public Users2()
			{
				UserName = "";
				FullName = "";
				Password = "";
				Admin = false;
				PasswordCriteria = 0;
				CustomerRead = UserAccess.None;
				CustomerSaveNew = UserAccess.None;
				CustomerSaveChanges = UserAccess.None;
				CustomerDelete = UserAccess.None;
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
			/// Copies every field declared above, one by one; copy must not be null.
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

		private class Terms
		{
			public short Days;
			public string Name;

			public Terms()
			{
				Days = 0;
				Name = "";
			}

			public void Copy(Terms copy)
			{
				Days = copy.Days;
				Name = copy.Name;
			}
		}

		private class Units
		{
			public string Name;
			public string Abbreviation;

			public Units()
			{
				Name = "";
				Abbreviation = "";
			}

			public void Copy(Units copy)
			{
				Name = copy.Name;
				Abbreviation = copy.Abbreviation;
			}
		}

		/// <summary>
		/// Unlike the other holders here, this class is public.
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

			/// <summary>
			/// Defaults: the symbol goes after the amount, 2 decimals, Round 1, a single space as
			/// StringDivider, and the abbreviation is used rather than the international code.
			/// </summary>
			public Currencies()
			{
				International = "";
				Name = "";
				Abbreviation = "";
				Suffix = true;
				Decimals = 2;
				Default = false;
				Round = 1d;
				RoundUp = false;
				RoundDown = false;
				Divider = false;
				StringDivider = " ";
				UseInternational = false;
				UseAbbreviation = true;
				Ignore = 0d;
				Redebit = 0d;
			}

			/// <summary>
			/// Copies all fifteen fields; copy must not be null.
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

		private class Vats
		{
			public string Name;
			/// <summary>
			/// A float percentage that defaults to 0.
			/// </summary>
			public float Percentage;

			public Vats()
			{
				Name = "";
				Percentage = 0f;
			}

			public void Copy(Vats copy)
			{
				Name = copy.Name;
				Percentage = copy.Percentage;
			}
		}

		/// <summary>
		/// Holds a single name, which defaults to an empty string, and Copy overwrites that name
		/// from copy.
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
			public string Name;
			public string FileName;
			public string DataSource;
			public bool WindowsAuthentication;
			public string Username;
			public string Password;
			public bool IntegratedSecurity;
			public bool UserInstance;
			public short ConnectTimeOut;
			public bool UseUserForSQLAuth;

			/// <summary>
			/// The three authentication-related flags default to true, the two credential strings
			/// to empty, and ConnectTimeOut to 30.
			/// </summary>
			public DatabaseConnections()
			{
				Name = "";
				FileName = "";
				DataSource = "";
				WindowsAuthentication = true;
				Username = "";
				Password = "";
				IntegratedSecurity = true;
				UserInstance = true;
				ConnectTimeOut = 30;
				UseUserForSQLAuth = true;
			}
		}
		/// <summary>
		/// Empties the dialog before Form1 fills it with the posts of the next bill.
		/// </summary>
		public void ClearForm()
		{
			// Both lists are emptied before the choice is reset, so the Checked change on the next
			// line has no items to move even apart from its focus check.
			listViewNotCredited.Items.Clear();
			listViewCredited.Items.Clear();
			radioButtonSelected.Checked = true;
			checkBoxCreditBillFinalise.Checked = false;
			checkBoxBillNote.Checked = false;
			checkBoxCreditBillNote.Checked = false;
			textBoxNote.Text = "";
			textBoxDescription.Text = "";
			// Both date pickers restart at the current date and time.
			dateTimePickerNote.Value = DateTime.Now;
			dateTimePickerCreditBill.Value = DateTime.Now;
		}

		public void CloseForm()
		{
			// Clearing formOpen lets the next Activated run validation again once the dialog is
			// shown again.
			formOpen = false;
			Visible = false;
		}

		/// <summary>
		/// The default path: updates the radio choice as well as the OK button.
		/// </summary>
		public void ValidateForm()
		{
			ValidateForm(true);
		}

		/// <summary>
		/// Credit is possible when a post is to be credited, or the remaining amount. With
		/// updateChoice, a move that leaves no post uncredited sets the choice to all posts.
		/// </summary>
		public void ValidateForm(bool updateChoice)
		{
			// Example: not credited 0, credited 3, "Remaining amount" unchecked gives "All"
			// checked. With 1 item left uncredited, or with the remaining amount chosen, the
			// choice stays as it is.
			if (updateChoice && !radioButtonAmount.Checked && listViewNotCredited.Items.Count == 0 && listViewCredited.Items.Count > 0)
			{
				radioButtonAll.Checked = true;
			}
			// OK needs at least one item to credit, unless the remaining amount is chosen; two
			// empty lists with "All" leave it disabled.
			buttonOK.Enabled = listViewCredited.Items.Count > 0 || radioButtonAmount.Checked;
		}

		/// <summary>
		/// The language code the texts are chosen by, from the user interface culture: "en",
		/// "no", "de" (the Danish texts) or "fi"; any other culture gives "", the Swedish texts.
		/// </summary>
		private string GetSelectedLanguage()
		{
			switch (System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName)
			{
				case "en": return "en";
				// Bokmål and Nynorsk cultures share the Norwegian texts; the invariant culture's
				// code "iv" falls to the default.
				case "nb": case "nn": case "no": return "no";
				case "da": return "de";
				case "fi": return "fi";
				default: return "";
			}
		}

		/// <summary>
		/// The title of a message box for the given text: a question gets the question title,
		/// anything else the message title, in the selected language.
		/// </summary>
		private string GetMessageTitle(string message)
		{
			// Trailing whitespace is ignored, so "Delete? " counts as a question; a null message
			// gets the plain message title.
			if (message != null && message.TrimEnd().EndsWith("?"))
			{
				return strStandard_QuestionMessage;
			}
			return strStandard_Message;
		}

		/// <summary>
		/// The digits of the text, in order; every other character is dropped.
		/// </summary>
		private string OnlyKeepNumbersInString(string text)
		{
			System.Text.StringBuilder digits = new System.Text.StringBuilder();
			foreach (char c in text ?? "")
			{
				// Only ASCII digits are kept. Example: "08-123 45" gives "0812345", and a null
				// text gives an empty string.
				if (c >= '0' && c <= '9')
				{
					digits.Append(c);
				}
			}
			return digits.ToString();
		}

		/// <summary>
		/// A price as text with two decimals in the current culture, read with either ',' or '.'
		/// as decimal sign (text that is no number counts as 0). roundOff rounds to whole units,
		/// as a bill's total to pay is rounded; showCurrency adds the currency after the amount.
		/// </summary>
		private string ConvertToPrice(string currency, string price, bool roundOff, bool showCurrency)
		{
			string separator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			double value;
			// Both ',' and '.' become the culture's decimal sign before parsing. Example with ','
			// as the sign: "12.5" becomes "12,5" and reads as 12.5.
			if (!double.TryParse((price ?? "").Trim().Replace(",", separator).Replace(".", separator), out value))
			{
				value = 0;
			}
			// Midpoints round away from zero: 12.5 with roundOff gives 13 and -2.5 gives -3;
			// without roundOff, 12.345 gives 12.35.
			value = Math.Round(value, roundOff ? 0 : 2, MidpointRounding.AwayFromZero);
			// Always two decimals, with the culture's decimal sign and no thousands grouping: 13
			// becomes "13,00" in a culture that uses ','.
			string text = value.ToString("0.00");
			if (showCurrency)
			{
				// The currency follows after one space; a null currency leaves only the trailing
				// space.
				text += " " + currency;
			}
			return text;
		}
	}
}
