/*
 * Backs a form that lets the user choose list columns and an export file format, and holds the
 * helper types that form uses. When a format or text-type combo box is committed, its text is
 * matched against a string array and the matching index is stored in a shared int field. Column
 * combo boxes and their check boxes pass the combo they belong to into ValidateComboBoxes.
 * SetSelectedLanguage swaps every caption on the form for one of several fixed sets. The nested
 * classes are plain field holders: a constructor sets defaults and Copy overwrites every field
 * from another instance. StreamString reads and writes strings framed by a two-byte length.
 */
using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ExportListDocument : global::System.Windows.Forms.Form
	{
		/// <summary>
		/// The attribute enables handling of corrupted-state exceptions for this method, but the
		/// method has no catch block. An exception from any step still propagates once the finally
		/// blocks below have run.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			// On the disposing path, the nested finally blocks make each step run even if the one
			// before it throws. DisposeComponents runs first, then the base form is disposed, and timerWait is
			// disposed last.
			if (disposing)
			{
				try
				{
					this.DisposeComponents();
				}
				finally
				{
					try
					{
						base.Dispose(true);
					}
					finally
					{
						this.timerWait.Dispose();
					}
				}
			}
			else
			{
				// On the finalizer path (disposing is false), only the base form is released.
				// DisposeComponents and timerWait are not touched here.
				base.Dispose(false);
			}
		}

		/// <summary>
		/// Name/label pair for a database table. It has no Copy method, unlike most of the nested
		/// holders below.
		/// </summary>
		private class MainDatabaseTables
		{
			/// <summary>
			/// Both fields share one empty string, so neither starts out null.
			/// </summary>
			public MainDatabaseTables()
			{
				string text = "";
				this.Name = text;
				this.ShowName = text;
			}

			public string Name;

			public string ShowName;
		}

		/// <summary>
		/// Maps the committed text to its position in strDataType. The same index is stored as both
		/// the data type and the file type, so picking a data type also resets the file type to
		/// match.
		/// </summary>
		private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			// A linear search on exact, case-sensitive text. If nothing matches, intDataType and
			// intFileType keep their old values, but ValidateFileComboBoxes still runs.
			short num = 0;
			while (num < this.strDataType.Length)
			{
				if (this.comboBoxDataType.Text == this.strDataType[num])
				{
					// Example: if strDataType is {"A","B"} and the combo shows "B", num is 1, so
					// both fields become 1.
					this.intDataType = num;
					this.intFileType = num;
					break;
				}
				num += 1;
			}
			// Runs after the index update, so the validation sees the new intDataType and
			// intFileType.
			this.ValidateFileComboBoxes();
		}

		/// <summary>
		/// Same text-to-index search as the data type handler, against strTextType. It changes only
		/// intTextType and leaves the other combos alone.
		/// </summary>
		private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			short num = 0;
			while (num < this.strTextType.Length)
			{
				if (this.comboBoxTextType.Text == this.strTextType[num])
				{
					this.intTextType = num;
					break;
				}
				num += 1;
			}
		}

		/// <summary>
		/// Sets only intFileType. Choosing a data type afterwards overwrites this value, because
		/// that handler also writes intFileType.
		/// </summary>
		private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			short num = 0;
			while (num < this.strFileType.Length)
			{
				if (this.comboBoxFileType.Text == this.strFileType[num])
				{
					this.intFileType = num;
					break;
				}
				num += 1;
			}
		}

		/// <summary>
		/// Each column combo's handler passes its own combo to ValidateComboBoxes, so that one
		/// method handles every column selection.
		/// </summary>
		private void comboBoxNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxNumber);
		}

		private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCustomerNumber);
		}

		private void comboBoxName_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxName);
		}

		private void comboBoxAddress1_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxAddress1);
		}

		private void comboBoxAddress2_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxAddress2);
		}

		private void comboBoxZipCode_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxZipCode);
		}

		private void comboBoxCity_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCity);
		}

		private void comboBoxCountry_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCountry);
		}

		private void comboBoxDate_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxDate);
		}

		private void comboBoxPriceExcl_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxPriceExcl);
		}

		private void comboBoxPriceIncl_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxPriceIncl);
		}

		private void comboBoxTerminated_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTerminated);
		}

		private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCurrency);
		}

		/// <summary>
		/// Turning the option off disables its combo and clears its text before validation runs.
		/// Turning it back on only re-enables the combo, so the previous column choice is not
		/// restored.
		/// </summary>
		private void checkBoxOrganisationNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOrganisationNumber.Checked)
			{
				this.comboBoxOrganisationNumber.Enabled = false;
				this.comboBoxOrganisationNumber.Text = "";
			}
			else
			{
				this.comboBoxOrganisationNumber.Enabled = true;
			}
			// This is called on both branches, so the combo is validated with empty text after an
			// uncheck and with its current text after a check.
			this.ValidateComboBoxes(this.comboBoxOrganisationNumber);
		}

		private void comboBoxOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOrganisationNumber);
		}

		/// <summary>
		/// Same enable, clear and validate pattern as the organisation number option, applied to
		/// the finalised combo.
		/// </summary>
		private void checkBoxFinalised_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxFinalised.Checked)
			{
				this.comboBoxFinalised.Enabled = false;
				this.comboBoxFinalised.Text = "";
			}
			else
			{
				this.comboBoxFinalised.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxFinalised);
		}

		private void comboBoxFinalised_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxFinalised);
		}

		/// <summary>
		/// Same pattern again, applied to the title combo.
		/// </summary>
		private void checkBoxTitle_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTitle.Checked)
			{
				this.comboBoxTitle.Enabled = false;
				this.comboBoxTitle.Text = "";
			}
			else
			{
				this.comboBoxTitle.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxTitle);
		}

		private void comboBoxTitle_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTitle);
		}

		/// <summary>
		/// The language code is compared by exact, case-sensitive equality with three literals. Any
		/// other value, including null or an empty string, falls through to the last branch. Only
		/// the captions change: combo contents and selected indexes are not touched.
		/// </summary>
		public void SetSelectedLanguage(string selectedLanguage)
		{
			if (selectedLanguage == "en")
			{
				this.buttonCancel.Text = "Cancel";
				this.buttonOK.Text = "OK";
				this.checkBoxOrganisationNumber.Text = "Organisation number";
				this.checkBoxFinalised.Text = "Finalised";
				this.checkBoxCurrency.Text = "Currency";
				this.checkBoxDate.Text = "Date";
				this.checkBoxNumber.Text = "Number";
				this.checkBoxTerminated.Text = "Terminated";
				this.checkBoxPriceIncl.Text = "Amount (incl VAT)";
				this.checkBoxPriceExcl.Text = "Amount (excl VAT)";
				this.checkBoxCountry.Text = "Country";
				this.checkBoxCity.Text = "City";
				this.checkBoxZipCode.Text = "Zip code";
				this.checkBoxAddress2.Text = "Address 2";
				this.checkBoxAddress1.Text = "Address 1";
				this.checkBoxName.Text = "Customer name";
				this.checkBoxCustomerNumber.Text = "Customer number";
				this.groupBoxFile.Text = "File format";
				this.labelTextType.Text = "Delineate";
				this.labelFileType.Text = "File type";
				this.labelDataType.Text = "Type";
				this.checkBoxTitle.Text = "Title";
				// The form's Text property sets its window title, so each branch also retitles the
				// form.
				this.Text = "Export list";
			}
			else if (selectedLanguage == "no")
			{
				this.buttonCancel.Text = "Avbryt";
				this.buttonOK.Text = "OK";
				this.checkBoxOrganisationNumber.Text = "Organisasjonsnummer";
				this.checkBoxFinalised.Text = "Fullført";
				this.checkBoxCurrency.Text = "Valuta";
				this.checkBoxDate.Text = "Dato";
				this.checkBoxNumber.Text = "Nummer";
				this.checkBoxTerminated.Text = "Avlyst";
				this.checkBoxPriceIncl.Text = "Beløp (ink MVA)";
				this.checkBoxPriceExcl.Text = "Beløp (eks MVA)";
				this.checkBoxCountry.Text = "Land";
				this.checkBoxCity.Text = "By";
				this.checkBoxZipCode.Text = "Postnummer";
				this.checkBoxAddress2.Text = "Adresse 2";
				this.checkBoxAddress1.Text = "Adresse 1";
				this.checkBoxName.Text = "Kundenavn";
				this.checkBoxCustomerNumber.Text = "Kundenummer";
				this.groupBoxFile.Text = "Filformat";
				this.labelTextType.Text = "Avgrense";
				this.labelFileType.Text = "Filtype";
				this.labelDataType.Text = "Type";
				this.checkBoxTitle.Text = "Titel";
				this.Text = "Eksporter liste";
			}
			else if (selectedLanguage == "de")
			{
				this.buttonCancel.Text = "Afbryd";
				this.buttonOK.Text = "OK";
				this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
				this.checkBoxFinalised.Text = "Afsluttet";
				this.checkBoxCurrency.Text = "Valuta";
				this.checkBoxDate.Text = "Dato";
				this.checkBoxNumber.Text = "Nummer";
				this.checkBoxTerminated.Text = "Annuleret";
				this.checkBoxPriceIncl.Text = "Beløb (ink moms)";
				this.checkBoxPriceExcl.Text = "Beløb (eks moms)";
				this.checkBoxCountry.Text = "Land";
				this.checkBoxCity.Text = "By";
				this.checkBoxZipCode.Text = "Postnummer";
				this.checkBoxAddress2.Text = "Adresse 2";
				this.checkBoxAddress1.Text = "Adresse 1";
				this.checkBoxName.Text = "Kundenavn";
				this.checkBoxCustomerNumber.Text = "kundenummer";
				this.groupBoxFile.Text = "Filformat";
				this.labelTextType.Text = "Afgrænse";
				this.labelFileType.Text = "Filtype";
				this.labelDataType.Text = "Type";
				this.checkBoxTitle.Text = "Titel";
				this.Text = "Eksport liste";
			}
			else
			{
				// This default branch covers every code not matched above.
				this.buttonCancel.Text = "Avbryt";
				this.buttonOK.Text = "OK";
				this.checkBoxOrganisationNumber.Text = "Organisationsnummer";
				this.checkBoxFinalised.Text = "Slutförd";
				this.checkBoxCurrency.Text = "Valuta";
				this.checkBoxDate.Text = "Datum";
				this.checkBoxNumber.Text = "Nummer";
				this.checkBoxTerminated.Text = "Makulerad";
				this.checkBoxPriceIncl.Text = "Belopp (inkl moms)";
				this.checkBoxPriceExcl.Text = "Belopp (exkl moms)";
				this.checkBoxCountry.Text = "Land";
				this.checkBoxCity.Text = "Ort";
				this.checkBoxZipCode.Text = "Postnummer";
				this.checkBoxAddress2.Text = "Adress 2";
				this.checkBoxAddress1.Text = "Adress 1";
				this.checkBoxName.Text = "Kundnamn";
				this.checkBoxCustomerNumber.Text = "Kundnummer";
				this.groupBoxFile.Text = "Filformat";
				this.labelTextType.Text = "Avgränsa";
				this.labelFileType.Text = "Filtyp";
				this.labelDataType.Text = "Typ";
				this.checkBoxTitle.Text = "Titel";
				this.Text = "Exportera lista";
			}
		}

		/// <summary>
		/// Holds a named pair of doubles. Both start at 0.0 and the name starts empty.
		/// </summary>
		private class DocumentSize
		{
			public DocumentSize()
			{
				this.X = 0.0;
				this.Y = 0.0;
				this.Name = "";
			}

			/// <summary>
			/// Overwrites all three fields from the argument. A null argument throws
			/// NullReferenceException on the first read.
			/// </summary>
			public void Copy(ExportListDocument.DocumentSize copy)
			{
				this.X = copy.X;
				this.Y = copy.Y;
				this.Name = copy.Name;
			}

			public double X;

			public double Y;

			public string Name;
		}

		/// <summary>
		/// A user record whose permission levels are shorts and whose feature switches are bools.
		/// All numeric levels start at 0 and all switches start false.
		/// </summary>
		private class Users
		{
			public Users()
			{
				string text = "";
				this.Name = text;
				this.Password = text;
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
			/// Copies all ten fields. Strings are reference assignments, which is harmless because
			/// .NET strings are immutable.
			/// </summary>
			public void Copy(ExportListDocument.Users copy)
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
		}

		/// <summary>
		/// A finer-grained user record. Each entity has Read, SaveNew, SaveChanges and Delete
		/// levels of type UserAccess, and some entities also have a MaxSearchResults limit.
		/// Verification, Company, Ticket and Template have no limit field.
		/// </summary>
		private class Users2
		{
			public Users2()
			{
				string text = "";
				this.UserName = text;
				this.FullName = text;
				this.Password = text;
				this.Admin = false;
				this.PasswordCriteria = 0;
				// Every access level starts at UserAccess.None (value 0), which is also what an
				// unset field of this enum would hold.
				this.CustomerRead = ExportListDocument.UserAccess.None;
				this.CustomerSaveNew = ExportListDocument.UserAccess.None;
				this.CustomerSaveChanges = ExportListDocument.UserAccess.None;
				this.CustomerDelete = ExportListDocument.UserAccess.None;
				// Each MaxSearchResults field starts at 1, not 0.
				this.CustomerMaxSearchResults = 1;
				this.TemplateRead = ExportListDocument.UserAccess.None;
				this.TemplateSaveNew = ExportListDocument.UserAccess.None;
				this.TemplateSaveChanges = ExportListDocument.UserAccess.None;
				this.TemplateDelete = ExportListDocument.UserAccess.None;
				this.OrderRead = ExportListDocument.UserAccess.None;
				this.OrderSaveNew = ExportListDocument.UserAccess.None;
				this.OrderSaveChanges = ExportListDocument.UserAccess.None;
				this.OrderDelete = ExportListDocument.UserAccess.None;
				this.OrderMaxSearchResults = 1;
				this.BillRead = ExportListDocument.UserAccess.None;
				this.BillSaveNew = ExportListDocument.UserAccess.None;
				this.BillSaveChanges = ExportListDocument.UserAccess.None;
				this.BillDelete = ExportListDocument.UserAccess.None;
				this.BillMaxSearchResults = 1;
				this.PaymentRead = ExportListDocument.UserAccess.None;
				this.PaymentSaveNew = ExportListDocument.UserAccess.None;
				this.PaymentSaveChanges = ExportListDocument.UserAccess.None;
				this.PaymentDelete = ExportListDocument.UserAccess.None;
				this.PaymentMaxSearchResults = 1;
				this.VerificationRead = ExportListDocument.UserAccess.None;
				this.VerificationSaveNew = ExportListDocument.UserAccess.None;
				this.VerificationSaveChanges = ExportListDocument.UserAccess.None;
				this.VerificationDelete = ExportListDocument.UserAccess.None;
				this.CompanyRead = ExportListDocument.UserAccess.None;
				this.CompanySaveNew = ExportListDocument.UserAccess.None;
				this.CompanySaveChanges = ExportListDocument.UserAccess.None;
				this.CompanyDelete = ExportListDocument.UserAccess.None;
				this.TicketRead = ExportListDocument.UserAccess.None;
				this.TicketSaveNew = ExportListDocument.UserAccess.None;
				this.TicketSaveChanges = ExportListDocument.UserAccess.None;
				this.TicketDelete = ExportListDocument.UserAccess.None;
				this.DocumentRead = ExportListDocument.UserAccess.None;
				this.DocumentSaveNew = ExportListDocument.UserAccess.None;
				this.DocumentSaveChanges = ExportListDocument.UserAccess.None;
				this.DocumentDelete = ExportListDocument.UserAccess.None;
				this.DocumentMaxSearchResults = 1;
				this.OfferRead = ExportListDocument.UserAccess.None;
				this.OfferSaveNew = ExportListDocument.UserAccess.None;
				this.OfferSaveChanges = ExportListDocument.UserAccess.None;
				this.OfferDelete = ExportListDocument.UserAccess.None;
				this.OfferMaxSearchResults = 1;
				// All feature and logging switches, like Admin above, start false.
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

			/// <summary>
			/// Field-by-field overwrite from the argument. Any field added to the class must also
			/// be added here, or copies will keep their old value for it.
			/// </summary>
			public void Copy(ExportListDocument.Users2 copy)
			{
				this.UserName = copy.UserName;
				this.FullName = copy.FullName;
				this.Password = copy.Password;
				this.Admin = copy.Admin;
				this.PasswordCriteria = copy.PasswordCriteria;
				this.CustomerRead = copy.CustomerRead;
				this.CustomerSaveNew = copy.CustomerSaveNew;
				this.CustomerSaveChanges = copy.CustomerSaveChanges;
				this.CustomerDelete = copy.CustomerDelete;
				this.CustomerMaxSearchResults = copy.CustomerMaxSearchResults;
				this.TemplateRead = copy.TemplateRead;
				this.TemplateSaveNew = copy.TemplateSaveNew;
				this.TemplateSaveChanges = copy.TemplateSaveChanges;
				this.TemplateDelete = copy.TemplateDelete;
				this.OrderRead = copy.OrderRead;
				this.OrderSaveNew = copy.OrderSaveNew;
				this.OrderSaveChanges = copy.OrderSaveChanges;
				this.OrderDelete = copy.OrderDelete;
				this.OrderMaxSearchResults = copy.OrderMaxSearchResults;
				this.BillRead = copy.BillRead;
				this.BillSaveNew = copy.BillSaveNew;
				this.BillSaveChanges = copy.BillSaveChanges;
				this.BillDelete = copy.BillDelete;
				this.BillMaxSearchResults = copy.BillMaxSearchResults;
				this.PaymentRead = copy.PaymentRead;
				this.PaymentSaveNew = copy.PaymentSaveNew;
				this.PaymentSaveChanges = copy.PaymentSaveChanges;
				this.PaymentDelete = copy.PaymentDelete;
				this.PaymentMaxSearchResults = copy.PaymentMaxSearchResults;
				this.VerificationRead = copy.VerificationRead;
				this.VerificationSaveNew = copy.VerificationSaveNew;
				this.VerificationSaveChanges = copy.VerificationSaveChanges;
				this.VerificationDelete = copy.VerificationDelete;
				this.CompanyRead = copy.CompanyRead;
				this.CompanySaveNew = copy.CompanySaveNew;
				this.CompanySaveChanges = copy.CompanySaveChanges;
				this.CompanyDelete = copy.CompanyDelete;
				this.TicketRead = copy.TicketRead;
				this.TicketSaveNew = copy.TicketSaveNew;
				this.TicketSaveChanges = copy.TicketSaveChanges;
				this.TicketDelete = copy.TicketDelete;
				this.DocumentRead = copy.DocumentRead;
				this.DocumentSaveNew = copy.DocumentSaveNew;
				this.DocumentSaveChanges = copy.DocumentSaveChanges;
				this.DocumentDelete = copy.DocumentDelete;
				this.DocumentMaxSearchResults = copy.DocumentMaxSearchResults;
				this.OfferRead = copy.OfferRead;
				this.OfferSaveNew = copy.OfferSaveNew;
				this.OfferSaveChanges = copy.OfferSaveChanges;
				this.OfferDelete = copy.OfferDelete;
				this.OfferMaxSearchResults = copy.OfferMaxSearchResults;
				this.Print = copy.Print;
				this.Settings = copy.Settings;
				this.Backup = copy.Backup;
				this.BackupRemote = copy.BackupRemote;
				this.PrintTemplate = copy.PrintTemplate;
				this.MassUpdate = copy.MassUpdate;
				this.Export = copy.Export;
				this.Email = copy.Email;
				this.ChangePassword = copy.ChangePassword;
				this.LogSelect = copy.LogSelect;
				this.LogMultiSelect = copy.LogMultiSelect;
				this.LogUpdate = copy.LogUpdate;
				this.LogMultiUpdate = copy.LogMultiUpdate;
				this.LogInsert = copy.LogInsert;
				this.LogMultiInsert = copy.LogMultiInsert;
				this.LogDelete = copy.LogDelete;
				this.LogMultiDelete = copy.LogMultiDelete;
				this.LogExport = copy.LogExport;
				this.LogPrint = copy.LogPrint;
				this.LogEmail = copy.LogEmail;
			}

			public string UserName;

			public string FullName;

			public string Password;

			public bool Admin;

			public short PasswordCriteria;

			/// <summary>
			/// UserAccess is backed by a short, so this field holds 0, 1 or 2 for None, Limited or
			/// Full.
			/// </summary>
			public ExportListDocument.UserAccess CustomerRead;

			public ExportListDocument.UserAccess CustomerSaveNew;

			public ExportListDocument.UserAccess CustomerSaveChanges;

			public ExportListDocument.UserAccess CustomerDelete;

			public int CustomerMaxSearchResults;

			public ExportListDocument.UserAccess TemplateRead;

			public ExportListDocument.UserAccess TemplateSaveNew;

			public ExportListDocument.UserAccess TemplateSaveChanges;

			public ExportListDocument.UserAccess TemplateDelete;

			public ExportListDocument.UserAccess OrderRead;

			public ExportListDocument.UserAccess OrderSaveNew;

			public ExportListDocument.UserAccess OrderSaveChanges;

			public ExportListDocument.UserAccess OrderDelete;

			public int OrderMaxSearchResults;

			public ExportListDocument.UserAccess BillRead;

			public ExportListDocument.UserAccess BillSaveNew;

			public ExportListDocument.UserAccess BillSaveChanges;

			public ExportListDocument.UserAccess BillDelete;

			public int BillMaxSearchResults;

			public ExportListDocument.UserAccess PaymentRead;

			public ExportListDocument.UserAccess PaymentSaveNew;

			public ExportListDocument.UserAccess PaymentSaveChanges;

			public ExportListDocument.UserAccess PaymentDelete;

			public int PaymentMaxSearchResults;

			public ExportListDocument.UserAccess VerificationRead;

			public ExportListDocument.UserAccess VerificationSaveNew;

			public ExportListDocument.UserAccess VerificationSaveChanges;

			public ExportListDocument.UserAccess VerificationDelete;

			public ExportListDocument.UserAccess CompanyRead;

			public ExportListDocument.UserAccess CompanySaveNew;

			public ExportListDocument.UserAccess CompanySaveChanges;

			public ExportListDocument.UserAccess CompanyDelete;

			public ExportListDocument.UserAccess TicketRead;

			public ExportListDocument.UserAccess TicketSaveNew;

			public ExportListDocument.UserAccess TicketSaveChanges;

			public ExportListDocument.UserAccess TicketDelete;

			public ExportListDocument.UserAccess DocumentRead;

			public ExportListDocument.UserAccess DocumentSaveNew;

			public ExportListDocument.UserAccess DocumentSaveChanges;

			public ExportListDocument.UserAccess DocumentDelete;

			public int DocumentMaxSearchResults;

			public ExportListDocument.UserAccess OfferRead;

			public ExportListDocument.UserAccess OfferSaveNew;

			public ExportListDocument.UserAccess OfferSaveChanges;

			public ExportListDocument.UserAccess OfferDelete;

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
		}

		/// <summary>
		/// A named payment term counted in whole days, stored as a short. Days starts at 0.
		/// </summary>
		private class Terms
		{
			public Terms()
			{
				this.Days = 0;
				this.Name = "";
			}

			public void Copy(ExportListDocument.Terms copy)
			{
				this.Days = copy.Days;
				this.Name = copy.Name;
			}

			public short Days;

			public string Name;
		}

		/// <summary>
		/// Name and abbreviation pair. Both start empty.
		/// </summary>
		private class Units
		{
			public Units()
			{
				string text = "";
				this.Name = text;
				this.Abbreviation = text;
			}

			public void Copy(ExportListDocument.Units copy)
			{
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
			}

			public string Name;

			public string Abbreviation;
		}

		/// <summary>
		/// Named percentage stored as a float, starting at 0.
		/// </summary>
		private class Vats
		{
			public Vats()
			{
				this.Name = "";
				this.Percentage = 0f;
			}

			public void Copy(ExportListDocument.Vats copy)
			{
				this.Name = copy.Name;
				this.Percentage = copy.Percentage;
			}

			public string Name;

			public float Percentage;
		}

		/// <summary>
		/// Holds only a name. Copy overwrites it.
		/// </summary>
		private class PriceGroup
		{
			public PriceGroup()
			{
				this.Name = "";
			}

			public void Copy(ExportListDocument.PriceGroup copy)
			{
				this.Name = copy.Name;
			}

			public string Name;
		}

		/// <summary>
		/// Connection settings for one named database. A new instance starts with all four boolean
		/// options set to true and ConnectTimeOut set to 30.
		/// </summary>
		private class DatabaseConnections
		{
			public DatabaseConnections()
			{
				string text = "";
				this.Name = text;
				this.FileName = text;
				this.DataSource = text;
				this.WindowsAuthentication = true;
				this.Username = text;
				this.Password = text;
				this.IntegratedSecurity = true;
				this.UserInstance = true;
				this.ConnectTimeOut = 30;
				this.UseUserForSQLAuth = true;
			}

			/// <summary>
			/// Copies all ten fields, including Username and Password, as references.
			/// </summary>
			public void Copy(ExportListDocument.DatabaseConnections copy)
			{
				this.Name = copy.Name;
				this.FileName = copy.FileName;
				this.DataSource = copy.DataSource;
				this.WindowsAuthentication = copy.WindowsAuthentication;
				this.Username = copy.Username;
				this.Password = copy.Password;
				this.IntegratedSecurity = copy.IntegratedSecurity;
				this.UserInstance = copy.UserInstance;
				this.ConnectTimeOut = copy.ConnectTimeOut;
				this.UseUserForSQLAuth = copy.UseUserForSQLAuth;
			}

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
		}

		/// <summary>
		/// Country name with a currency string. Both start empty.
		/// </summary>
		private class Countries
		{
			public Countries()
			{
				string text = "";
				this.Name = text;
				this.Currency = text;
			}

			public void Copy(ExportListDocument.Countries copy)
			{
				this.Name = copy.Name;
				this.Currency = copy.Currency;
			}

			public string Name;

			public string Currency;
		}

		/// <summary>
		/// Settings for one named backup target. Frequency, Message and DatabaseNumber start at 0,
		/// and every flag starts false.
		/// </summary>
		private class Backups
		{
			public Backups()
			{
				string text = "";
				this.Name = text;
				this.Folder = text;
				this.Frequency = 0;
				this.Overwrite = false;
				this.Message = 0;
				this.Database = false;
				this.Settings = false;
				this.Users = false;
				this.DatabaseNumber = 0;
			}

			public void Copy(ExportListDocument.Backups copy)
			{
				this.Name = copy.Name;
				this.Folder = copy.Folder;
				this.Frequency = copy.Frequency;
				this.Overwrite = copy.Overwrite;
				this.Message = copy.Message;
				this.Database = copy.Database;
				this.Settings = copy.Settings;
				this.Users = copy.Users;
				this.DatabaseNumber = copy.DatabaseNumber;
			}

			public string Name;

			public string Folder;

			public short Frequency;

			public bool Overwrite;

			public short Message;

			public bool Database;

			public bool Settings;

			public bool Users;

			public short DatabaseNumber;
		}

		/// <summary>
		/// Holds only a name, which starts empty.
		/// </summary>
		private class Titles
		{
			public Titles()
			{
				this.Name = "";
			}

			public void Copy(ExportListDocument.Titles copy)
			{
				this.Name = copy.Name;
			}

			public string Name;
		}

		/// <summary>
		/// A single float percentage, starting at 0.
		/// </summary>
		private class StandardDiscounts
		{
			public StandardDiscounts()
			{
				this.Percent = 0f;
			}

			public void Copy(ExportListDocument.StandardDiscounts copy)
			{
				this.Percent = copy.Percent;
			}

			public float Percent;
		}

		/// <summary>
		/// Public, unlike most nested holders here, so it can be used outside this form. A new
		/// instance has Suffix and UseAbbreviation true, Decimals 2, Round 1.0, a one-space
		/// StringDivider, and Ignore and Redebit at 0.0.
		/// </summary>
		public class Currencies
		{
			public Currencies()
			{
				string text = "";
				this.International = text;
				this.Name = text;
				this.Abbreviation = text;
				this.Suffix = true;
				this.Decimals = 2;
				this.Default = false;
				this.Round = 1.0;
				this.RoundUp = false;
				this.RoundDown = false;
				this.Divider = false;
				this.StringDivider = " ";
				this.UseInternational = false;
				this.UseAbbreviation = true;
				this.Ignore = 0.0;
				this.Redebit = 0.0;
			}

			/// <summary>
			/// Copies all fifteen fields. The assignment order differs from the declaration order,
			/// which has no effect because each assignment is independent.
			/// </summary>
			public void Copy(ExportListDocument.Currencies copy)
			{
				this.International = copy.International;
				this.Name = copy.Name;
				this.Abbreviation = copy.Abbreviation;
				this.Suffix = copy.Suffix;
				this.Decimals = copy.Decimals;
				this.Default = copy.Default;
				this.Round = copy.Round;
				this.RoundUp = copy.RoundUp;
				this.RoundDown = copy.RoundDown;
				this.Divider = copy.Divider;
				this.StringDivider = copy.StringDivider;
				this.UseInternational = copy.UseInternational;
				this.UseAbbreviation = copy.UseAbbreviation;
				this.Ignore = copy.Ignore;
				this.Redebit = copy.Redebit;
			}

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
		}

		/// <summary>
		/// Stored as a short with None = 0, Limited = 1 and Full = 2. A cast from any other short
		/// still compiles and would not match any named member.
		/// </summary>
		public enum UserAccess : short
		{
			None,
			Limited,
			Full
		}

		/// <summary>
		/// Short-backed values from None = 0 to SelectAndPrint = 10.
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
		/// Frames strings on a stream as a two-byte big-endian byte count followed by that many
		/// UTF-16 little-endian bytes. Reads and writes must use this same framing on both ends.
		/// </summary>
		public class StreamString
		{
			public StreamString(Stream ioStream)
			{
				this.ioStream = ioStream;
				// A UnicodeEncoding created with no arguments is little-endian, and GetBytes adds
				// no byte-order mark, so each character in the basic plane takes two bytes.
				this.streamEncoding = new UnicodeEncoding();
			}

			/// <summary>
			/// Reads the high length byte first, then the low byte. Example: bytes 0x00 0x04 give
			/// num = 0 * 256 + 4 = 4, so four bytes are read and decoded to two characters.
			/// </summary>
			public string ReadString()
			{
				int num = this.ioStream.ReadByte() * 256;
				num = this.ioStream.ReadByte() + num;
				byte[] array = new byte[num];
				int offset = 0, read;
				// Stream.Read may return fewer bytes than requested, so the loop keeps reading
				// until num bytes arrive or Read returns 0 at end of stream. On an early end, the
				// unfilled tail of the array stays zero-filled and is decoded too.
				while (offset < num && (read = this.ioStream.Read(array, offset, num - offset)) > 0)
				{
					offset += read;
				}
				// The whole array is decoded, including any zero bytes left from a short read.
				return this.streamEncoding.GetString(array);
			}

			/// <summary>
			/// Writes the length prefix and then the encoded bytes, and returns the count of bytes
			/// it computed from the full encoding. Example: "Hi" encodes to 4 bytes, so the method
			/// writes 0x00, 0x04 and those 4 bytes, then returns 6.
			/// </summary>
			public int WriteString(string outString)
			{
				byte[] bytes = this.streamEncoding.GetBytes(outString);
				int num = bytes.Length;
				int value;
				// Two bytes can hold at most 65535, so a longer encoding is capped to that count.
				// Only the first 65535 bytes are then written.
				if (num <= 65535)
				{
					value = num;
				}
				else
				{
					value = 65535;
				}
				num = value;
				// Integer division gives the high byte, and the cast to byte keeps only the low
				// eight bits. Example: 300 is written as 1 and then 44.
				this.ioStream.WriteByte((byte)(num / 256));
				this.ioStream.WriteByte((byte)num);
				this.ioStream.Write(bytes, 0, num);
				// Flushes after every string so the bytes are passed on to the stream rather than
				// held in a buffer.
				this.ioStream.Flush();
				return bytes.Length + 2;
			}

			/// <summary>
			/// The wrapped stream is supplied by the caller and is not disposed by this class.
			/// </summary>
			public Stream ioStream;

			public UnicodeEncoding streamEncoding;
		}
	}
}
