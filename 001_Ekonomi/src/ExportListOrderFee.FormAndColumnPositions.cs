/*
 * Runs the options dialog for exporting the order fee list. It fills the delimiter, file type and
 * text type lists in the chosen language, and pairs each of ten field checkboxes with a combo box
 * that holds that field's column position. Those positions are kept unique and gapless as boxes
 * are checked or renumbered. On first load it fills the lists, restores the shared export indexes
 * and then this dialog's own saved layout. Each activation reloads settings, connection and user
 * and checks the database; every way of closing saves both settings files and hides the form, with
 * Export set true only by OK.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ExportListOrderFee : Form
	{
		/// <summary>
		/// When the logged-in user's Admin flag is set, this overwrites every listed right with
		/// Full access, raises the search result caps and switches on all feature flags, so stored
		/// per-user limits never restrict an administrator. A user without the Admin flag is left
		/// exactly as loaded.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			bool admin = true;
			ExportListOrderFee.Users2 structure2 = this.loggedInUser; 
			if (structure2.Admin == admin)
			{
				this.loggedInUser.CustomerRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.CustomerSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.CustomerSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.CustomerDelete = ExportListOrderFee.UserAccess.Full; 
				// Only the Customer, Order, Bill, Payment, Document and Offer areas get a search
				// cap here, each set to 32766; Template, Verification, Company and Ticket have no
				// cap assigned.
				this.loggedInUser.CustomerMaxSearchResults = 32766; 
				this.loggedInUser.TemplateRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.TemplateSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.TemplateSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.TemplateDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OrderRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OrderSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OrderSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OrderDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OrderMaxSearchResults = 32766; 
				this.loggedInUser.BillRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.BillSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.BillSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.BillDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.BillMaxSearchResults = 32766; 
				this.loggedInUser.PaymentRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.PaymentSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.PaymentSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.PaymentDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.PaymentMaxSearchResults = 32766; 
				this.loggedInUser.VerificationRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.VerificationSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.VerificationSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.VerificationDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.CompanyRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.CompanySaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.CompanySaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.CompanyDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.TicketRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.TicketSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.TicketSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.TicketDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.DocumentRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.DocumentSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.DocumentSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.DocumentDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.DocumentMaxSearchResults = 32766; 
				this.loggedInUser.OfferRead = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OfferSaveNew = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OfferSaveChanges = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OfferDelete = ExportListOrderFee.UserAccess.Full; 
				this.loggedInUser.OfferMaxSearchResults = 32766; 
				// The remaining rights are plain on/off switches and all of them are turned on.
				this.loggedInUser.Print = true; 
				this.loggedInUser.Settings = true; 
				this.loggedInUser.Backup = true; 
				this.loggedInUser.PrintTemplate = true; 
				this.loggedInUser.MassUpdate = true; 
				this.loggedInUser.Export = true; 
				this.loggedInUser.Email = true;
			}
		}

		/// <summary>
		/// Resets the three selected indexes to 0 and builds the label arrays the combo boxes show:
		/// three delimiter labels, four file extensions and three text-quoting labels. The
		/// delimiter and file arrays share indexes, so 0 pairs semicolon with SKV, 1 colon with CSV
		/// and 2 tab with TSV; TXT at index 3 has no delimiter of its own. It must run before
		/// LoadAtFirstRun copies the arrays into the combo boxes.
		/// </summary>
		private void DeclareCommonExportVariables() 
		{
			this.intDataType = 0; 
			this.intFileType = 0; 
			this.intTextType = 0;
			this.strDataType = new string[3];
			// Any language code other than en, no, de or fi, including null, falls through to the
			// final set of labels.
			if (this.selectedLanguage == "en")
			{
				this.strDataType[0] = "Semi-colon delimited"; 
				this.strDataType[1] = "Colon delimited"; 
				this.strDataType[2] = "Tab delimited";
			} 
			else if (this.selectedLanguage == "no")
			{
				this.strDataType[0] = "Semikolonavgrenset"; 
				this.strDataType[1] = "Kolonavgrenset"; 
				this.strDataType[2] = "Tabavgrenset";
			}
			else if (this.selectedLanguage == "de")
			{
				this.strDataType[0] = "Semikolonsepareret"; 
				this.strDataType[1] = "Kolonsepareret"; 
				this.strDataType[2] = "Tabulatorsepareret";
			}
			else if (this.selectedLanguage == "fi")
			{
				this.strDataType[0] = "Semi-colon rajoitettu"; 
				this.strDataType[1] = "Colon rajoitettu"; 
				this.strDataType[2] = "Tab rajoitettu";
			} 
			else 
			{
				this.strDataType[0] = "Semikolonavgränsad"; 
				this.strDataType[1] = "Kolonavgränsad"; 
				this.strDataType[2] = "Tabbavgränsad";
			}
			// The extension list is the same in every language, unlike the two label arrays around
			// it.
			this.strFileType = new string[] { "SKV", "CSV", "TSV", "TXT" };
			this.strTextType = new string[3];
			if (this.selectedLanguage == "en")
			{
				this.strTextType[0] = "None"; 
				this.strTextType[1] = "Number starting with 0"; 
				this.strTextType[2] = "All text";
			} 
			else if (this.selectedLanguage == "no")
			{
				this.strTextType[0] = "Ingen"; 
				this.strTextType[1] = "Nummer som begynner med 0"; 
				this.strTextType[2] = "All tekst";
			}
			else if (this.selectedLanguage == "de")
			{
				this.strTextType[0] = "Ingen"; 
				this.strTextType[1] = "Nummer begyndende med 0"; 
				this.strTextType[2] = "Al tekst";
			}
			else if (this.selectedLanguage == "fi")
			{
				this.strTextType[0] = "Ei mitään"; 
				this.strTextType[1] = "Numero, joka alkaa 0"; 
				this.strTextType[2] = "Kaikki teksti";
			}
			else
			{
				this.strTextType[0] = "Ingen"; 
				this.strTextType[1] = "Nummer som börjar på 0"; 
				this.strTextType[2] = "All text";
			}
		}

		/// <summary>
		/// Load can be raised again on the same instance because closing only hides the form, so
		/// boolLoadFinished makes the first-run setup happen once.
		/// </summary>
		private void ExportListOrderFee_Load(object sender, EventArgs e)
		{
			if (!this.boolLoadFinished)
			{
				this.LoadAtFirstRun();
			}
		}

		/// <summary>
		/// Builds the dialog once, in an order the steps depend on. First come the labels and
		/// lists, then the stored export indexes, and only then the form's own saved layout.
		/// ValidateFileComboBoxes needs both the arrays and the indexes read by
		/// LoadExportListCommonForm. The position combo boxes must hold their items before saved
		/// numbers are written into their Text.
		/// </summary>
		private void LoadAtFirstRun() 
		{
			this.boolLoadFinished = true; 
			this.DeclareCommonExportVariables();
			short i = 0;
			// Copies the delimiter labels in array order, so a combo item's position equals its
			// array index; the two loops after it do the same for file and text types.
			if (0 < (int)this.strDataType.Length)
			{
				do
				{
					this.comboBoxDataType.Items.Add(this.strDataType[i]);
					i = (short)(i + 1);
				}
				while (i < (int)this.strDataType.Length);
			}
			short l = 0;
			if (0 < (int)this.strFileType.Length)
			{
				do
				{
					this.comboBoxFileType.Items.Add(this.strFileType[l]);
					l = (short)(l + 1);
				}
				while (l < (int)this.strFileType.Length);
			}
			short j = 0;
			if (0 < (int)this.strTextType.Length)
			{
				do
				{
					this.comboBoxTextType.Items.Add(this.strTextType[j]);
					j = (short)(j + 1);
				}
				while (j < (int)this.strTextType.Length);
			}
			this.DeclareCommonParameters(); 
			// formOpen is cleared so that the Activated handler that follows runs its full reload.
			this.formOpen = false;
			string stringType = "";
			// Adds eleven items to each position combo box: an empty entry at k = 0, while
			// stringType is still blank, and then "1" to "10", one possible column per field.
			short k = 0;
			do
			{
				if (k > 0)
				{
					short localType = k;
					stringType = localType.ToString();
				}
				this.comboBoxOrderNumber.Items.Add(stringType);
				this.comboBoxCustomerOrganisationNumber.Items.Add(stringType);
				this.comboBoxCustomerName.Items.Add(stringType);
				this.comboBoxCustomerNumber.Items.Add(stringType);
				this.comboBoxOrderDate.Items.Add(stringType);
				this.comboBoxTemplateName.Items.Add(stringType);
				this.comboBoxPrice.Items.Add(stringType);
				this.comboBoxTemplateNumber.Items.Add(stringType);
				this.comboBoxDescription.Items.Add(stringType);
				this.comboBoxOther.Items.Add(stringType);
				k = (short)(k + 1);
			}
			while (k < 11);
			this.LoadExportListCommonForm(); 
			this.ValidateFileComboBoxes();
			// A position combo box is usable only while its field's checkbox is checked; this
			// applies the checkbox states as they stand before the saved layout is read.
			if (!this.checkBoxOrderNumber.Checked)
			{
				this.comboBoxOrderNumber.Enabled = false;
			}
			if (!this.checkBoxCustomerOrganisationNumber.Checked)
			{
				this.comboBoxCustomerOrganisationNumber.Enabled = false;
			}
			if (!this.checkBoxCustomerName.Checked)
			{
				this.comboBoxCustomerName.Enabled = false;
			}
			if (!this.checkBoxCustomerNumber.Checked)
			{
				this.comboBoxCustomerNumber.Enabled = false;
			}
			if (!this.checkBoxOrderDate.Checked)
			{
				this.comboBoxOrderDate.Enabled = false;
			}
			if (!this.checkBoxTemplateName.Checked)
			{
				this.comboBoxTemplateName.Enabled = false;
			}
			if (!this.checkBoxPrice.Checked)
			{
				this.comboBoxPrice.Enabled = false;
			}
			if (!this.checkBoxTemplateNumber.Checked)
			{
				this.comboBoxTemplateNumber.Enabled = false;
			}
			if (!this.checkBoxDescription.Checked)
			{
				this.comboBoxDescription.Enabled = false;
			}
			if (!this.checkBoxOther.Checked)
			{
				this.comboBoxOther.Enabled = false;
			}
			// Restores location, checkbox states and position numbers from ExpListOrdFee.frm; when
			// that file is missing the designer values stay in place.
			this.LoadExportListOrderFeeForm(); 
			this.ResizeFormOnce(this); 
			this.CheckFormValues(this);
		}

		/// <summary>
		/// Shows the labels at the stored indexes. Each index must lie within its array (0–2, 0–3
		/// and 0–2), because it is used directly as a subscript.
		/// </summary>
		private void ValidateFileComboBoxes() 
		{
			this.comboBoxDataType.Text = this.strDataType[this.intDataType]; 
			this.comboBoxFileType.Text = this.strFileType[this.intFileType]; 
			this.comboBoxTextType.Text = this.strTextType[this.intTextType];
		}

		/// <summary>
		/// The reload runs only while formOpen is false, which holds after first load and after
		/// each CloseForm, so repeated activations while the dialog is shown do nothing. Export is
		/// reset so a new showing starts out unconfirmed.
		/// </summary>
		private void ExportListOrderFee_Activated(object sender, EventArgs e)
		{
			bool @true = true; 
			if (this.formOpen != @true)
			{
				this.formOpen = true; 
				this.Export = false; 
				this.LoadFileSettings(); 
				this.LoadSettings(); 
				this.LoadCurrentServer(); 
				this.LoadCurrentConnection(); 
				this.LoadCurrentUser();
				// The database lookup and then the user's settings must both succeed; the first
				// one that fails shows the no-connection message, and the user settings are not
				// tried after a failed lookup.
				if (!this.GetDatabaseFromServer(this.currentConnectionName))
				{
					this.NoConnectionToServerMessage();
				}
				else if (!this.LoadUserSettings(this.currentUserName, this.currentUserPassword))
				{
					this.NoConnectionToServerMessage();
				}
			}
		}

		private void ExportListOrderFee_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A user's close is cancelled and the dialog is only hidden. The same instance is
			// reused, so the settings are saved on every close and loaded again on the next
			// activation.
			e.Cancel = e.CloseReason == CloseReason.UserClosing; 
			// Any close that reaches this handler leaves Export false, so only buttonOK_Click
			// reports a confirmed export.
			this.Export = false; 
			this.CloseForm();
		}

		/// <summary>
		/// Shared by OK, Cancel and the closing handler. It saves this form's layout, then the
		/// common export indexes, and hides the form. Both save results are ignored, so a failed
		/// save never keeps the dialog open. Clearing formOpen makes the next activation reload
		/// everything.
		/// </summary>
		private void CloseForm() 
		{
			this.SaveExportListOrderFeeForm(); 
			this.SaveExportListCommonForm(); 
			this.formOpen = false; 
			this.Visible = false;
		}

		/// <summary>
		/// Writes the layout to ExpListOrdFee.frm as length-prefixed strings: a header, then X and
		/// Y, ten checkbox states as True/False, and ten position texts. LoadExportListOrderFeeForm
		/// reads the same fields in the same order, and checkbox order differs from combo order, so
		/// any change here must be mirrored there. It makes up to maxSaveAttempts tries, waiting
		/// timeBetweenSaveLoad milliseconds after each failure, and returns true after the first
		/// complete write.
		/// </summary>
		private bool SaveExportListOrderFeeForm() 
		{
			BinaryWriter binaryWriter = null;
			FileStream fileStream = null;
			int saveAttempts = 0;
			while (saveAttempts < (int)this.maxSaveAttempts)
			{
				try
				{
					// FileMode.Create truncates an existing file, so a failed attempt can leave a
					// partial file, which the next attempt overwrites from the start.
					fileStream = new FileStream(string.Concat(this.formDirectory, "ExpListOrdFee.frm"), FileMode.Create);					
					binaryWriter = new BinaryWriter(fileStream);
					binaryWriter.Write("ExpListOrdFee");
					Point point = this.Location;
					int x = point.X;
					binaryWriter.Write(x.ToString());					
					point = this.Location;
					int Y = point.Y;
					binaryWriter.Write(Y.ToString());					
					bool @checked = this.checkBoxOrderNumber.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxOrderDate.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxCustomerNumber.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxPrice.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxTemplateName.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxTemplateNumber.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxCustomerName.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxCustomerOrganisationNumber.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxOther.Checked;
					binaryWriter.Write(@checked.ToString());					
					@checked = this.checkBoxDescription.Checked;
					binaryWriter.Write(@checked.ToString());					
					binaryWriter.Write(this.comboBoxOrderNumber.Text);					
					binaryWriter.Write(this.comboBoxCustomerOrganisationNumber.Text);					
					binaryWriter.Write(this.comboBoxCustomerName.Text);					
					binaryWriter.Write(this.comboBoxCustomerNumber.Text);					
					binaryWriter.Write(this.comboBoxOrderDate.Text);					
					binaryWriter.Write(this.comboBoxTemplateName.Text);					
					binaryWriter.Write(this.comboBoxPrice.Text);					
					binaryWriter.Write(this.comboBoxTemplateNumber.Text);					
					binaryWriter.Write(this.comboBoxDescription.Text);					
					binaryWriter.Write(this.comboBoxOther.Text);					
					fileStream.Close(); 
					return true;
				}
				catch (Exception)
				{
					// fileStream may still be null here, or may still hold a stream from an
					// earlier attempt; any error from closing it is swallowed so the retry loop
					// can continue.
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				saveAttempts = saveAttempts + 1;
			}
			// Reached only when every attempt failed; the last stream is closed once more with
			// errors ignored, and false is returned.
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}

			return false;
		}
		
		/// <summary>
		/// Saves the three shared export indexes (delimiter, file type, text type) as strings after
		/// a header in ExpListCom.frm. It uses the same truncate, retry and wait rules as
		/// SaveExportListOrderFeeForm. LoadExportListCommonForm reads the values back in exactly
		/// this order.
		/// </summary>
		private bool SaveExportListCommonForm() 
		{
			FileStream fileStream = null;
			BinaryWriter binaryWriter = null;
			int saveAttempts = 0;
			while (saveAttempts < (int)this.maxSaveAttempts)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "ExpListCom.frm"), FileMode.Create);					
					binaryWriter = new BinaryWriter(fileStream); 
					binaryWriter.Write("ExpListCom"); 
					int intType = this.intDataType;
					binaryWriter.Write(intType.ToString()); 
					intType = this.intFileType;
					binaryWriter.Write(intType.ToString()); 
					intType = this.intTextType;
					binaryWriter.Write(intType.ToString()); 
					fileStream.Close(); 
					return true;
				}
				catch (Exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}					
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				saveAttempts = saveAttempts + 1;
			}
			try
			{
				fileStream.Close();
			}
			catch (Exception)
			{
			}			
			return false;
		}

		/// <summary>
		/// Reads ExpListOrdFee.frm in the order SaveExportListOrderFeeForm wrote it and applies
		/// each value to the form as it goes. A missing file returns false at once, without
		/// retrying. Any other error, such as a malformed value, closes the stream, waits and
		/// retries up to maxLoadAttempts times. Values applied before a failure stay on the form.
		/// </summary>
		private bool LoadExportListOrderFeeForm()
		{
			FileStream fileStream = null;
			BinaryReader binaryReader = null;			
			int loadAttempts = 0;
			while (loadAttempts < (int)this.maxLoadAttempts)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "ExpListOrdFee.frm"), FileMode.Open, FileAccess.Read);					
					binaryReader = new BinaryReader(fileStream);
					// The header string is read only to skip it; its content is not checked.
					binaryReader.ReadString();
					// Coordinates are parsed as 16-bit numbers, so a stored X or Y outside -32768
					// to 32767 throws and counts as a failed attempt.
					Point point = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					this.Location = point;					
					this.checkBoxOrderNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxOrderDate.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxCustomerNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxPrice.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxTemplateName.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxTemplateNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxCustomerName.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxCustomerOrganisationNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxOther.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.checkBoxDescription.Checked = Convert.ToBoolean(binaryReader.ReadString());					
					this.comboBoxOrderNumber.Text = binaryReader.ReadString();					
					this.comboBoxCustomerOrganisationNumber.Text = binaryReader.ReadString();					
					this.comboBoxCustomerName.Text = binaryReader.ReadString();					
					this.comboBoxCustomerNumber.Text = binaryReader.ReadString();					
					this.comboBoxOrderDate.Text = binaryReader.ReadString();					
					this.comboBoxTemplateName.Text = binaryReader.ReadString();					
					this.comboBoxPrice.Text = binaryReader.ReadString();					
					this.comboBoxTemplateNumber.Text = binaryReader.ReadString();					
					this.comboBoxDescription.Text = binaryReader.ReadString();					
					this.comboBoxOther.Text = binaryReader.ReadString(); 
					fileStream.Close();					
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}
					// A missing file, as on the first run, ends the load at once instead of
					// waiting through every retry.
					if (exception is FileNotFoundException)
					{
						return false;
					}					
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}			
				loadAttempts = loadAttempts + 1;
			}			
			return false;
		}

		/// <summary>
		/// Restores the three shared export indexes from ExpListCom.frm after skipping its header,
		/// with the same missing-file and retry rules as LoadExportListOrderFeeForm. The indexes
		/// are not range-checked here, yet ValidateFileComboBoxes uses them directly afterwards.
		/// </summary>
		private bool LoadExportListCommonForm()
		{
			FileStream fileStream = null;
			BinaryReader binaryReader = null;
			int loadAttempts = 0;
			while (loadAttempts < (int)this.maxLoadAttempts)
			{
				try
				{
					fileStream = new FileStream(string.Concat(this.formDirectory, "ExpListCom.frm"), FileMode.Open, FileAccess.Read);
					binaryReader = new BinaryReader(fileStream);
					binaryReader.ReadString();
					// Each index is parsed as a 16-bit number; a non-numeric value throws and is
					// retried like any other read error.
					this.intDataType = Convert.ToInt16(binaryReader.ReadString());
					this.intFileType = Convert.ToInt16(binaryReader.ReadString());
					this.intTextType = Convert.ToInt16(binaryReader.ReadString());
					fileStream.Close();
					return true;
				}
				catch (Exception exception)
				{
					try
					{
						fileStream.Close();
					}
					catch (Exception)
					{
					}					
					if (exception is FileNotFoundException)
					{
						return false;
					}
					Thread.Sleep((int)this.timeBetweenSaveLoad);
				}
				loadAttempts = loadAttempts + 1;
			}			
			return false;
		}

		/// <summary>
		/// Export stays true after the form hides, unlike every other way of closing, which sets it
		/// to false.
		/// </summary>
		private void buttonOK_Click(object sender, EventArgs e)
		{
			this.Export = true; 
			this.CloseForm();
		}

		private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Export = false; 
			this.CloseForm();
		}

		/// <summary>
		/// Keeps the position numbers of the enabled boxes unique and gapless after comboBoxMain
		/// changed. It collects enabled boxes in a fixed order and clamps the main number to their
		/// count. Any other box with that number is blanked, each blank box gets the smallest
		/// unused number, and higher numbers drop to close gaps. Example: A=1, B=2, C=3 and A is
		/// set to 3; C is blanked and refilled with 1, giving A=3, B=2, C=1.
		/// </summary>
		private void ValidateComboBoxes(ComboBox comboBoxMain) 
		{
			bool @true = true;
			short numberOfEnabled;
			// The first pass counts the enabled boxes into i; disabled boxes take no part in
			// numbering, and with none enabled every later loop is skipped.
			short i = 0;
			if (this.comboBoxOrderNumber.Enabled != @true)
			{
				i = 0;
			}
			else
			{
				i = 1;
			}
			if (this.comboBoxCustomerOrganisationNumber.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxCustomerName.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxCustomerNumber.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxOrderDate.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxTemplateName.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxPrice.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxTemplateNumber.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxDescription.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			if (this.comboBoxOther.Enabled == @true)
			{
				i = (short)(i + 1);
			}
			// The second pass fills the array in the same fixed field order, so numberOfEnabled
			// ends equal to i.
			ComboBox[] comboType = new ComboBox[i]; 
			numberOfEnabled = 0;
			if (this.comboBoxOrderNumber.Enabled == @true) 
			{
				comboType[0] = this.comboBoxOrderNumber;
				numberOfEnabled = 1;
			}
			if (this.comboBoxCustomerOrganisationNumber.Enabled == @true) 
			{
				comboType[(int)numberOfEnabled] = this.comboBoxCustomerOrganisationNumber; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxCustomerName.Enabled == @true) 
			{
				comboType[(int)numberOfEnabled] = this.comboBoxCustomerName; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxCustomerNumber.Enabled == @true) 
			{
				comboType[(int)numberOfEnabled] = this.comboBoxCustomerNumber; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxOrderDate.Enabled == @true) 
			{
				comboType[(int)numberOfEnabled] = this.comboBoxOrderDate; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxTemplateName.Enabled == @true) 
			{
				comboType[(int)numberOfEnabled] = this.comboBoxTemplateName; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxPrice.Enabled == @true)
			{
				comboType[(int)numberOfEnabled] = this.comboBoxPrice; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxTemplateNumber.Enabled == @true)
			{
				comboType[(int)numberOfEnabled] = this.comboBoxTemplateNumber; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxDescription.Enabled == @true) 
			{
				comboType[(int)numberOfEnabled] = this.comboBoxDescription; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			if (this.comboBoxOther.Enabled == @true)
			{
				comboType[(int)numberOfEnabled] = this.comboBoxOther; 
				numberOfEnabled = (short)(numberOfEnabled + 1);
			}
			// A number above the enabled count is cut down to the count, so 7 with three enabled
			// boxes becomes 3. An empty main box is left empty here and is filled further down.
			if (!string.IsNullOrEmpty(comboBoxMain.Text) && Convert.ToInt16(comboBoxMain.Text) > numberOfEnabled)
			{
				short enabledToString = numberOfEnabled;
				comboBoxMain.Text = enabledToString.ToString();
			}
			// Clears every other box holding the main box's number, so the user's new choice wins.
			// When the main box is empty, blank boxes match it and are set blank again, which
			// changes nothing.
			short j = 0;
			if (0 < i)
			{
				do
				{
					if (comboType[j].Name != comboBoxMain.Name && comboType[j].Text == comboBoxMain.Text)
					{
						comboType[j].Text = "";
					}
					j = (short)(j + 1);
				}
				while (j < i);
			}
			// For each blank enabled box it tries num = 1, 2 and so on up to i, taking the first
			// number no box holds. The inner loop walks all boxes: reaching the end without a
			// match sets freeNumberFound, while a match moves on to the next num. If every number
			// up to i is taken, the box stays blank.
			short k = 0;
			if (0 < i)
			{
				do
				{
					if (string.IsNullOrEmpty(comboType[k].Text) && comboType[k].Enabled == @true)
					{
						short num = 1;
						// Candidates run from 1 to i inclusive, because parameterNumber is one
						// past the count.
						int parameterNumber = i + 1;
						if (1 < parameterNumber)
						{
							bool freeNumberFound = false;
							while (true)
							{
								short l = 0;
								while (string.IsNullOrEmpty(comboType[l].Text) || Convert.ToInt16(comboType[l].Text) != num)
								{
									l = (short)(l + 1);
									if (l >= i)
									{
										freeNumberFound = true;
										break;
									}
								}
								if (freeNumberFound)
								{
									break;
								}
								num = (short)(num + 1);
								if (num >= parameterNumber)
								{
									break;
								}
							}
							if (freeNumberFound)
							{
								short parameterNumberToString = num;
								comboType[(int)k].Text = parameterNumberToString.ToString();
							}
						}
					}
					k = (short)(k + 1);
				}
				while (k < i);
			}
			// Closes gaps: for each m from 1 to the enabled count that no box holds, every number
			// above m is lowered by one. Example: two boxes holding 1 and 3 leave 2 unused, so 3
			// becomes 2.
			short m = 1;
			int numberOfEnabledFilled = numberOfEnabled + 1;
			if (1 < numberOfEnabledFilled)
			{
				do
				{
					bool numberInUse = false;
					short n = 0;
					if (0 < i)
					{
						do
						{
							if (!string.IsNullOrEmpty(comboType[n].Text) && Convert.ToInt16(comboType[n].Text) == m)
							{
								numberInUse = true;
								break;
							}
							n = (short)(n + 1);
						}
						while (n < i);
					}
					if (!numberInUse)
					{
						short o = 0;
						if (0 < i)
						{
							do
							{
								if (!string.IsNullOrEmpty(comboType[o].Text) && Convert.ToInt16(comboType[o].Text) > m)
								{
									int Number = Convert.ToInt16(comboType[o].Text) - 1;
									comboType[o].Text = Number.ToString();
								}
								o = (short)(o + 1);
							}
							while (o < i);
						}
					}
					m = (short)(m + 1);
				}
				while (m < numberOfEnabledFilled);
			}
		}

		/// <summary>
		/// Finds the chosen label's index by linear search and stores it as both the delimiter and
		/// the file type index, so picking a delimiter also picks its paired extension (tab, index
		/// 2, gives TSV). ValidateFileComboBoxes then shows that file type. Text matching no label
		/// leaves both indexes unchanged.
		/// </summary>
		private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			short i = 0;
			if (0 < (int)this.strDataType.Length)
			{
				bool found = false;
				do
				{
					if (this.comboBoxDataType.Text == this.strDataType[i])
					{
						found = true;
						break;
					}
					i = (short)(i + 1);
				}
				while (i < (int)this.strDataType.Length);
				if (found)
				{
					this.intDataType = i;
					this.intFileType = i;
				}
			}
			this.ValidateFileComboBoxes();
		}

		/// <summary>
		/// Stores the index of the chosen quoting label, or keeps the previous index when the text
		/// matches no label; no other combo box depends on it, so nothing is refreshed.
		/// </summary>
		private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			short i = 0;
			if (0 < (int)this.strTextType.Length)
			{
				bool found = false;
				do
				{
					if (this.comboBoxTextType.Text == this.strTextType[i])
					{
						found = true;
						break;
					}
					i = (short)(i + 1);
				}
				while (i < (int)this.strTextType.Length);
				if (found)
				{
					this.intTextType = i;
				}
			}
		}

		/// <summary>
		/// Stores the chosen extension's index, which may be 3 (TXT) with no paired delimiter; the
		/// delimiter index is left as it was.
		/// </summary>
		private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
		{
			short i = 0;
			if (0 < (int)this.strFileType.Length)
			{
				bool found = false;
				do
				{
					if (this.comboBoxFileType.Text == this.strFileType[i])
					{
						found = true;
						break;
					}
					i = (short)(i + 1);
				}
				while (i < (int)this.strFileType.Length);
				if (found)
				{
					this.intFileType = i;
				}
			}
		}

		/// <summary>
		/// Each position combo box passes itself to ValidateComboBoxes, so its new number is kept
		/// and the other boxes give way.
		/// </summary>
		private void comboBoxOrderNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOrderNumber);
		}

		private void comboBoxOrderDate_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOrderDate);
		}

		private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCustomerNumber);
		}

		private void comboBoxCustomerName_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCustomerName);
		}

		private void comboBoxCustomerOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxCustomerOrganisationNumber);
		}

		private void comboBoxTemplateNumber_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTemplateNumber);
		}

		private void comboBoxTemplateName_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxTemplateName);
		}

		private void comboBoxPrice_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxPrice);
		}

		private void comboBoxDescription_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxDescription);
		}

		private void comboBoxOther_SelectionChangeCommitted(object sender, EventArgs e)
		{
			this.ValidateComboBoxes(this.comboBoxOther);
		}

		/// <summary>
		/// Unchecking disables the box and blanks its number, so ValidateComboBoxes treats it as
		/// absent and closes the gap. Checking enables the still blank box, which then gets the
		/// smallest free number. Example: boxes at 1, 2, 3; unchecking the one at 2 turns 3 into 2,
		/// and checking it again gives it 3. The nine handlers below work the same way for their
		/// own fields.
		/// </summary>
		private void checkBoxOrderNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOrderNumber.Checked)
			{
				this.comboBoxOrderNumber.Enabled = false;
				this.comboBoxOrderNumber.Text = "";
			}
			else
			{
				this.comboBoxOrderNumber.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxOrderNumber);
		}

		private void checkBoxOrderDate_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOrderDate.Checked)
			{
				this.comboBoxOrderDate.Enabled = false;
				this.comboBoxOrderDate.Text = "";
			}
			else
			{
				this.comboBoxOrderDate.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxOrderDate);
		}

		private void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCustomerNumber.Checked)
			{
				this.comboBoxCustomerNumber.Enabled = false;
				this.comboBoxCustomerNumber.Text = "";
			}
			else
			{
				this.comboBoxCustomerNumber.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxCustomerNumber);
		}

		private void checkBoxCustomerName_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCustomerName.Checked)
			{
				this.comboBoxCustomerName.Enabled = false;
				this.comboBoxCustomerName.Text = "";
			}
			else
			{
				this.comboBoxCustomerName.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxCustomerName);
		}

		private void checkBoxCustomerOrganisationNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxCustomerOrganisationNumber.Checked)
			{
				this.comboBoxCustomerOrganisationNumber.Enabled = false;
				this.comboBoxCustomerOrganisationNumber.Text = "";
			}
			else
			{
				this.comboBoxCustomerOrganisationNumber.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxCustomerOrganisationNumber);
		}

		private void checkBoxTemplateNumber_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTemplateNumber.Checked)
			{
				this.comboBoxTemplateNumber.Enabled = false;
				this.comboBoxTemplateNumber.Text = "";
			}
			else
			{
				this.comboBoxTemplateNumber.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxTemplateNumber);
		}

		private void checkBoxTemplateName_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxTemplateName.Checked)
			{
				this.comboBoxTemplateName.Enabled = false;
				this.comboBoxTemplateName.Text = "";
			}
			else
			{
				this.comboBoxTemplateName.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxTemplateName);
		}

		private void checkBoxPrice_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxPrice.Checked)
			{
				this.comboBoxPrice.Enabled = false;
				this.comboBoxPrice.Text = "";
			}
			else
			{
				this.comboBoxPrice.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxPrice);
		}

		private void checkBoxDescription_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxDescription.Checked)
			{
				this.comboBoxDescription.Enabled = false;
				this.comboBoxDescription.Text = "";
			}
			else
			{
				this.comboBoxDescription.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxDescription);
		}

		private void checkBoxOther_CheckedChanged(object sender, EventArgs e)
		{
			if (!this.checkBoxOther.Checked)
			{
				this.comboBoxOther.Enabled = false;
				this.comboBoxOther.Text = "";
			}
			else
			{
				this.comboBoxOther.Enabled = true;
			}
			this.ValidateComboBoxes(this.comboBoxOther);
		}
	}
}
