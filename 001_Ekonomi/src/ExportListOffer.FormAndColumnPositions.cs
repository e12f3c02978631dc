/*
 * Holds the settings for the offer-list export dialog: which fields are exported, the column
 * position of each one, and the data, file and text type choices. On first load the form fills its
 * choice lists, reads two binary settings files from formDirectory, and disables the position box
 * of every field that is not ticked. Each time the form is activated after being hidden, it loads
 * the connection and user settings again. OK, Cancel and every close path write both settings
 * files and hide the form; a close started by the user is cancelled, so the instance is reused,
 * and Export records whether OK was pressed. When a field's tick box changes, ValidateComboBoxes
 * renumbers the enabled position boxes so that they hold 1 to n with no repeats or gaps.
 */
using System;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Ekonomi
{
	public partial class ExportListOffer : System.Windows.Forms.Form
	{
		/// <summary>
		/// Only an admin user is changed: every area's read, save-new, save-changes and delete
		/// rights are raised to Full. Search-limited areas get the same result cap of 32766. A
		/// non-admin user object is left exactly as it was.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			if ((loggedInUser.Admin == true)) {
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				loggedInUser.CustomerMaxSearchResults = 32766;
				
				loggedInUser.TemplateRead = UserAccess.Full;
				loggedInUser.TemplateSaveNew = UserAccess.Full;
				loggedInUser.TemplateSaveChanges = UserAccess.Full;
				loggedInUser.TemplateDelete = UserAccess.Full;
				
				loggedInUser.OrderRead = UserAccess.Full;
				loggedInUser.OrderSaveNew = UserAccess.Full;
				loggedInUser.OrderSaveChanges = UserAccess.Full;
				loggedInUser.OrderDelete = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults = 32766;
				
				loggedInUser.BillRead = UserAccess.Full;
				loggedInUser.BillSaveNew = UserAccess.Full;
				loggedInUser.BillSaveChanges = UserAccess.Full;
				loggedInUser.BillDelete = UserAccess.Full;
				loggedInUser.BillMaxSearchResults = 32766;
				
				loggedInUser.PaymentRead = UserAccess.Full;
				loggedInUser.PaymentSaveNew = UserAccess.Full;
				loggedInUser.PaymentSaveChanges = UserAccess.Full;
				loggedInUser.PaymentDelete = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults = 32766;
				
				loggedInUser.VerificationRead = UserAccess.Full;
				loggedInUser.VerificationSaveNew = UserAccess.Full;
				loggedInUser.VerificationSaveChanges = UserAccess.Full;
				loggedInUser.VerificationDelete = UserAccess.Full;
				
				loggedInUser.CompanyRead = UserAccess.Full;
				loggedInUser.CompanySaveNew = UserAccess.Full;
				loggedInUser.CompanySaveChanges = UserAccess.Full;
				loggedInUser.CompanyDelete = UserAccess.Full;
				
				loggedInUser.TicketRead = UserAccess.Full;
				loggedInUser.TicketSaveNew = UserAccess.Full;
				loggedInUser.TicketSaveChanges = UserAccess.Full;
				loggedInUser.TicketDelete = UserAccess.Full;
				
				loggedInUser.DocumentRead = UserAccess.Full;
				loggedInUser.DocumentSaveNew = UserAccess.Full;
				loggedInUser.DocumentSaveChanges = UserAccess.Full;
				loggedInUser.DocumentDelete = UserAccess.Full;
				loggedInUser.DocumentMaxSearchResults = 32766;
				
				loggedInUser.OfferRead = UserAccess.Full;
				loggedInUser.OfferSaveNew = UserAccess.Full;
				loggedInUser.OfferSaveChanges = UserAccess.Full;
				loggedInUser.OfferDelete = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults = 32766;
				
				// The single-flag permissions (printing, settings, backup, print templates, mass
				// update, export, email) are plain booleans rather than UserAccess levels, so they
				// are set to true.
				loggedInUser.Print = true;
				loggedInUser.Settings = true;
				loggedInUser.Backup = true;
				loggedInUser.PrintTemplate = true;
				loggedInUser.MassUpdate = true;
				loggedInUser.Export = true;
				loggedInUser.Email = true;
			}
		}
		
		
		/// <summary>
		/// Resets the three selection indices to 0 and rebuilds the label arrays that those indices
		/// point into. ValidateFileComboBoxes reads strDataType[intDataType] and the matching
		/// entries of the other arrays, so each array's order must stay fixed across languages, and
		/// the saved indices must stay within range.
		/// </summary>
		private void DeclareCommonExportVariables()
		{
			// These zeros remain the defaults whenever LoadExportListCommonForm finds no file or
			// fails to read it.
			intDataType = 0;
			intFileType = 0;
			intTextType = 0;
			
			strDataType = new string[3];
			if ((this.selectedLanguage == "en")) {
				strDataType[0] = "Semi-colon delimited";
				strDataType[1] = "Colon delimited";
				strDataType[2] = "Tab delimited";
			} else if ((this.selectedLanguage == "no")) {
				strDataType[0] = "Semikolonavgrenset";
				strDataType[1] = "Kolonavgrenset";
				strDataType[2] = "Tabavgrenset";
			} else if ((this.selectedLanguage == "de")) {
				strDataType[0] = "Semikolonsepareret";
				strDataType[1] = "Kolonsepareret";
				strDataType[2] = "Tabulatorsepareret";
			} else if ((this.selectedLanguage == "fi")) {
				strDataType[0] = "Semi-colon rajoitettu";
				strDataType[1] = "Colon rajoitettu";
				strDataType[2] = "Tab rajoitettu";
			} else {
				strDataType[0] = "Semikolonavgränsad";
				strDataType[1] = "Kolonavgränsad";
				strDataType[2] = "Tabbavgränsad";
			}
			// File type labels are the same in every language; only the data and text labels are
			// translated.
			strFileType = new string[4];
			strFileType[0] = "SKV";
			strFileType[1] = "CSV";
			strFileType[2] = "TSV";
			strFileType[3] = "TXT";
			
			strTextType = new string[3];
			if ((this.selectedLanguage == "en")) {
				strTextType[0] = "None";
				strTextType[1] = "Number starting with 0";
				strTextType[2] = "All text";
			} else if ((this.selectedLanguage == "no")) {
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer som begynner med 0";
				strTextType[2] = "All tekst";
			} else if ((this.selectedLanguage == "de")) {
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer begyndende med 0";
				strTextType[2] = "Al tekst";
			} else if ((this.selectedLanguage == "fi")) {
				strTextType[0] = "Ei mitään";
				strTextType[1] = "Numero, joka alkaa 0";
				strTextType[2] = "Kaikki teksti";
			} else {
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer som börjar på 0";
				strTextType[2] = "All text";
			}
		}
		
		
		/// <summary>
		/// boolLoadFinished is set at the start of LoadAtFirstRun, so the list filling and file
		/// reading run only once per form instance, even if Load fires again.
		/// </summary>
		private void ExportListBill_Load(object sender, System.EventArgs e)
		{
			if ((boolLoadFinished == false)) {
				this.LoadAtFirstRun();
			}
		}
		
		/// <summary>
		/// The order of steps matters here. The indices are reset before LoadExportListCommonForm
		/// overwrites them from file, and that happens before ValidateFileComboBoxes shows them.
		/// The position boxes are filled before their saved Text is read in
		/// LoadExportListOfferForm.
		/// </summary>
		private void LoadAtFirstRun()
		{
			short intCounter4;
			short intCounter5;
			short intCounter6;
			// The flag is set before any work is done, so an exception later in this method still
			// prevents a second run.
			boolLoadFinished = true;
			DeclareCommonExportVariables();
			for (intCounter6 = 0; intCounter6 <= (strDataType.Length - 1); intCounter6++) {
				comboBoxDataType.Items.Add(strDataType[intCounter6]);
			}
			for (intCounter5 = 0; intCounter5 <= (strFileType.Length - 1); intCounter5++) {
				comboBoxFileType.Items.Add(strFileType[intCounter5]);
			}
			for (intCounter4 = 0; intCounter4 <= (strTextType.Length - 1); intCounter4++) {
				comboBoxTextType.Items.Add(strTextType[intCounter4]);
			}
			this.DeclareCommonParameters();
			// Leaving formOpen false lets the first Activated event run its full load of server
			// and user settings.
			this.formOpen = false;
			string itemText;
			itemText = "";
			short intCounter;
			// Each of the 17 position boxes gets 18 entries: the empty string at counter 0, then
			// "1" to "17". itemText is only reassigned when the counter is above 0, so the first
			// item stays "", which means no position.
			for (intCounter = 0; intCounter <= 17; intCounter++) {
				if ((intCounter > 0)) {
					itemText = ("" + intCounter);
				}
				comboBoxCountry.Items.Add(itemText);
				comboBoxCity.Items.Add(itemText);
				comboBoxZipCode.Items.Add(itemText);
				comboBoxAddress2.Items.Add(itemText);
				comboBoxAddress1.Items.Add(itemText);
				comboBoxName.Items.Add(itemText);
				comboBoxCustomerNumber.Items.Add(itemText);
				comboBoxPriceExcl.Items.Add(itemText);
				comboBoxPriceIncl.Items.Add(itemText);
				comboBoxTerminated.Items.Add(itemText);
				comboBoxNumber.Items.Add(itemText);
				comboBoxDate.Items.Add(itemText);
				comboBoxDueDate.Items.Add(itemText);
				comboBoxCurrency.Items.Add(itemText);
				comboBoxAccepted.Items.Add(itemText);
				comboBoxFinalised.Items.Add(itemText);
				comboBoxOrganisationNumber.Items.Add(itemText);
			}
			this.LoadExportListCommonForm();
			// If the common file held an index outside 0 to 2 for data or text type, or outside 0
			// to 3 for file type, the array lookup throws IndexOutOfRangeException.
			this.ValidateFileComboBoxes();
			// These checks read the tick boxes before the saved offer layout is loaded further
			// down, so they reflect the state the boxes are in at this point, not the saved state.
			if ((checkBoxCountry.Checked == false)) {
				comboBoxCountry.Enabled = false;
			}
			if ((checkBoxCity.Checked == false)) {
				comboBoxCity.Enabled = false;
			}
			if ((checkBoxZipCode.Checked == false)) {
				comboBoxZipCode.Enabled = false;
			}
			if ((checkBoxAddress2.Checked == false)) {
				comboBoxAddress2.Enabled = false;
			}
			if ((checkBoxAddress1.Checked == false)) {
				comboBoxAddress1.Enabled = false;
			}
			if ((checkBoxName.Checked == false)) {
				comboBoxName.Enabled = false;
			}
			if ((checkBoxCustomerNumber.Checked == false)) {
				comboBoxCustomerNumber.Enabled = false;
			}
			if ((checkBoxPriceExcl.Checked == false)) {
				comboBoxPriceExcl.Enabled = false;
			}
			if ((checkBoxPriceIncl.Checked == false)) {
				comboBoxPriceIncl.Enabled = false;
			}
			if ((checkBoxTerminated.Checked == false)) {
				comboBoxTerminated.Enabled = false;
			}
			if ((checkBoxNumber.Checked == false)) {
				comboBoxNumber.Enabled = false;
			}
			if ((checkBoxDate.Checked == false)) {
				comboBoxDate.Enabled = false;
			}
			if ((checkBoxDueDate.Checked == false)) {
				comboBoxDueDate.Enabled = false;
			}
			if ((checkBoxCurrency.Checked == false)) {
				comboBoxCurrency.Enabled = false;
			}
			if ((checkBoxAccepted.Checked == false)) {
				comboBoxAccepted.Enabled = false;
			}
			if ((checkBoxFinalised.Checked == false)) {
				comboBoxFinalised.Enabled = false;
			}
			if ((checkBoxOrganisationNumber.Checked == false)) {
				comboBoxOrganisationNumber.Enabled = false;
			}
			// Reads back the window position, the tick states and the position numbers in the same
			// order SaveExportListOfferForm wrote them. If no file exists, the current values are
			// kept.
			this.LoadExportListOfferForm();
			this.ResizeFormOnce(this);
			this.CheckFormValues(this);
		}
		
		/// <summary>
		/// Shows the selections held by intDataType, intFileType and intTextType by setting each
		/// combo box's Text to the matching label.
		/// </summary>
		private void ValidateFileComboBoxes()
		{
			comboBoxDataType.Text = strDataType[intDataType];
			comboBoxFileType.Text = strFileType[intFileType];
			comboBoxTextType.Text = strTextType[intTextType];
		}
		
		/// <summary>
		/// formOpen guards against reloading on every focus change. CloseForm clears it, so the
		/// next activation after the form is shown again reloads everything.
		/// </summary>
		private void ExportListOffer_Activated(System.Object sender, System.EventArgs e)
		{
			// Export is reset here, so a value left over from an earlier showing cannot carry
			// over.
			if ((formOpen != true)) {
				formOpen = true;
				Export = false;
				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();
				// On either failure a message is shown and the method returns with formOpen still
				// true, so no reload is tried again until the form has been closed and reopened.
				if ((this.GetDatabaseFromServer(currentConnectionName) == false)) {
					this.NoConnectionToServerMessage();
					return;
				}
				if ((this.LoadUserSettings(currentUserName, currentUserPassword) == false)) {
					this.NoConnectionToServerMessage();
					return;
				}
			}
		}
		
		/// <summary>
		/// All close paths save both settings files and hide the form through CloseForm.
		/// </summary>
		private void ExportListOffer_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Only a close started by the user is cancelled, so the instance survives and is
			// hidden. Closes for other reasons, such as application exit, go ahead, but the files
			// are still saved first.
			e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;
			Export = false;
			CloseForm();
		}
		
		/// <summary>
		/// Saves the offer file before the common file. Each save returns false after its attempts
		/// fail, and that result is not checked here, so the form hides either way.
		/// </summary>
		private void CloseForm()
		{
			this.SaveExportListOfferForm();
			this.SaveExportListCommonForm();
			this.formOpen = false;
			this.Visible = false;
		}
		
		/// <summary>
		/// Writes ExpListOf.frm as length-prefixed strings in this order: the "ExpListOf" header,
		/// X, Y, 17 tick states written as "True"/"False", then 17 position texts.
		/// LoadExportListOfferForm reads back by position alone, so any field added, removed or
		/// moved here must be changed there in the same order.
		/// </summary>
		bool SaveExportListOfferForm()
		{
			FileStream writ = null;
			
			int saveAttempts = 0;
			// Tries up to maxSaveAttempts times, pausing timeBetweenSaveLoad milliseconds after
			// each failure. It returns true on the first complete write and false once all
			// attempts have failed.
			while (saveAttempts < maxSaveAttempts) {
				try {
					// FileMode.Create truncates any existing file, so a failure partway through
					// leaves a short file. The next try rewrites it from the start.
					writ = new FileStream((formDirectory + "ExpListOf.frm"), FileMode.Create);
					BinaryWriter writer = new BinaryWriter(writ);
					writer.Write("ExpListOf");
					
					// Coordinates are stored as text, for example "120", and read back with
					// Convert.ToInt16.
					writer.Write((Location.X).ToString());
					writer.Write((Location.Y).ToString());
					writer.Write((checkBoxCountry.Checked).ToString());
					writer.Write((checkBoxCity.Checked).ToString());
					writer.Write((checkBoxZipCode.Checked).ToString());
					writer.Write((checkBoxAddress2.Checked).ToString());
					writer.Write((checkBoxAddress1.Checked).ToString());
					writer.Write((checkBoxName.Checked).ToString());
					writer.Write((checkBoxCustomerNumber.Checked).ToString());
					writer.Write((checkBoxPriceExcl.Checked).ToString());
					writer.Write((checkBoxPriceIncl.Checked).ToString());
					writer.Write((checkBoxTerminated.Checked).ToString());
					writer.Write((checkBoxNumber.Checked).ToString());
					writer.Write((checkBoxDate.Checked).ToString());
					writer.Write((checkBoxDueDate.Checked).ToString());
					writer.Write((checkBoxCurrency.Checked).ToString());
					writer.Write((checkBoxAccepted.Checked).ToString());
					writer.Write((checkBoxFinalised.Checked).ToString());
					writer.Write((checkBoxOrganisationNumber.Checked).ToString());
					
					// An empty Text, meaning no position, is written as an empty string, which
					// keeps the field count fixed at 17.
					writer.Write(comboBoxCountry.Text);
					writer.Write(comboBoxCity.Text);
					writer.Write(comboBoxZipCode.Text);
					writer.Write(comboBoxAddress2.Text);
					writer.Write(comboBoxAddress1.Text);
					writer.Write(comboBoxName.Text);
					writer.Write(comboBoxCustomerNumber.Text);
					writer.Write(comboBoxPriceExcl.Text);
					writer.Write(comboBoxPriceIncl.Text);
					writer.Write(comboBoxTerminated.Text);
					writer.Write(comboBoxNumber.Text);
					writer.Write(comboBoxDate.Text);
					writer.Write(comboBoxDueDate.Text);
					writer.Write(comboBoxCurrency.Text);
					writer.Write(comboBoxAccepted.Text);
					writer.Write(comboBoxFinalised.Text);
					writer.Write(comboBoxOrganisationNumber.Text);
					
					writ.Close();
					return true;
					
				} catch  {
					try {
						writ.Close();
					} catch  {
					}
					
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				saveAttempts += 1;
			}
			// Runs only after every attempt has failed. If maxSaveAttempts is 0, writ is still
			// null here and the exception is swallowed.
			try {
				writ.Close();
			} catch  {
			}
			return false;
		}
		
		/// <summary>
		/// Writes ExpListCom.frm with the same retry scheme: the "ExpListCom" header followed by
		/// the three selection indices as text.
		/// </summary>
		bool SaveExportListCommonForm()
		{
			FileStream writ = null;
			
			int saveAttempts = 0;
			while (saveAttempts < maxSaveAttempts) {
				try {
					writ = new FileStream((formDirectory + "ExpListCom.frm"), FileMode.Create);
					BinaryWriter writer = new BinaryWriter(writ);
					writer.Write("ExpListCom");
					
					// Indices are written in the order data, file, text, which
					// LoadExportListCommonForm depends on.
					writer.Write((intDataType).ToString());
					writer.Write((intFileType).ToString());
					writer.Write((intTextType).ToString());
					
					writ.Close();
					return true;
					
				} catch  {
					try {
						writ.Close();
					} catch  {
					}
					
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				saveAttempts += 1;
			}
			try {
				writ.Close();
			} catch  {
			}
			return false;
		}
		
		/// <summary>
		/// Returns true after reading every field. A missing file returns false at once, with no
		/// retry. Any other error, such as a locked file, a short file or text that cannot be
		/// converted, is retried up to maxLoadAttempts times.
		/// </summary>
		bool LoadExportListOfferForm()
		{
			FileStream read = null;
			
			int loadAttempts = 0;
			while (loadAttempts < maxLoadAttempts) {
				try {
					read = new FileStream((formDirectory + "ExpListOf.frm"), FileMode.Open, FileAccess.Read);
					BinaryReader reader = new BinaryReader(read);
					// The header string is read and discarded; its value is not checked.
					reader.ReadString();
					
					// Convert.ToInt16 limits each coordinate to the short range. A value outside
					// that range throws OverflowException, which counts as a failed attempt.
					this.Location = new System.Drawing.Point(Convert.ToInt16(reader.ReadString()), Convert.ToInt16(reader.ReadString()));
					checkBoxCountry.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxCity.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxZipCode.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxAddress2.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxAddress1.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxName.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxCustomerNumber.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxPriceExcl.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxPriceIncl.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxTerminated.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxNumber.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxDate.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxDueDate.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxCurrency.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxAccepted.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxFinalised.Checked = Convert.ToBoolean(reader.ReadString());
					checkBoxOrganisationNumber.Checked = Convert.ToBoolean(reader.ReadString());
					
					comboBoxCountry.Text = reader.ReadString();
					comboBoxCity.Text = reader.ReadString();
					comboBoxZipCode.Text = reader.ReadString();
					comboBoxAddress2.Text = reader.ReadString();
					comboBoxAddress1.Text = reader.ReadString();
					comboBoxName.Text = reader.ReadString();
					comboBoxCustomerNumber.Text = reader.ReadString();
					comboBoxPriceExcl.Text = reader.ReadString();
					comboBoxPriceIncl.Text = reader.ReadString();
					comboBoxTerminated.Text = reader.ReadString();
					comboBoxNumber.Text = reader.ReadString();
					comboBoxDate.Text = reader.ReadString();
					comboBoxDueDate.Text = reader.ReadString();
					comboBoxCurrency.Text = reader.ReadString();
					comboBoxAccepted.Text = reader.ReadString();
					comboBoxFinalised.Text = reader.ReadString();
					comboBoxOrganisationNumber.Text = reader.ReadString();
					
					read.Close();
					return true;
					
				} catch (Exception exc) {
					try {
						read.Close();
					} catch  {
					}
					
					// A missing file is normal before the first save, so returning at once avoids
					// waiting through the retries.
					if ((exc is FileNotFoundException)) {
						return false;
					}
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				loadAttempts += 1;
			}
			return false;
		}
		
		/// <summary>
		/// Reads back the three indices written by SaveExportListCommonForm. When it returns false
		/// without reaching them, the zeros from DeclareCommonExportVariables are kept.
		/// </summary>
		bool LoadExportListCommonForm()
		{
			FileStream read = null;
			
			int loadAttempts = 0;
			while (loadAttempts < maxLoadAttempts) {
				try {
					read = new FileStream((formDirectory + "ExpListCom.frm"), FileMode.Open, FileAccess.Read);
					BinaryReader reader = new BinaryReader(read);
					reader.ReadString();
					
					// The values are not range-checked here; ValidateFileComboBoxes indexes the
					// label arrays with them directly.
					intDataType = Convert.ToInt16(reader.ReadString());
					intFileType = Convert.ToInt16(reader.ReadString());
					intTextType = Convert.ToInt16(reader.ReadString());
					
					read.Close();
					return true;
					
				} catch (Exception exc) {
					try {
						read.Close();
					} catch  {
					}
					
					if ((exc is FileNotFoundException)) {
						return false;
					}
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				loadAttempts += 1;
			}
			return false;
		}
		/// <summary>
		/// Export stays true after the form hides. That tells OK apart from Cancel and closing,
		/// which both leave it false.
		/// </summary>
		private void buttonOK_Click(System.Object sender, System.EventArgs e)
		{
			Export = true;
			this.CloseForm();
		}
		
		private void buttonCancel_Click(System.Object sender, System.EventArgs e)
		{
			Export = false;
			this.CloseForm();
		}
		
		/// <summary>
		/// Keeps the enabled position boxes numbered 1 to n, where n is the number enabled, with no
		/// repeats and no gaps. comboBoxMain, the box just changed, wins any clash. Every non-empty
		/// Text must parse as a short, or Convert.ToInt16 throws FormatException.
		/// </summary>
		private void ValidateComboBoxes(System.Windows.Forms.ComboBox comboBoxMain)
		{
			int intCounter2;
			int intCounter3;
			int intCounter4;
			
			short intCounter8 = default(short);
			short intCounter7 = default(short);
			short intCounter6 = default(short);
			short intCounter10 = default(short);
			short intCounter9 = default(short);
			// Convert.ToInt16 turns each Enabled flag into 1 or 0, so the sum is the number of
			// enabled boxes. The array is sized to that count.
			short numberOfCheckedBoxes = (short)(Convert.ToInt16(comboBoxCountry.Enabled) + Convert.ToInt16(comboBoxCity.Enabled) + Convert.ToInt16(comboBoxZipCode.Enabled) + Convert.ToInt16(comboBoxAddress2.Enabled) + Convert.ToInt16(comboBoxAddress1.Enabled) + Convert.ToInt16(comboBoxName.Enabled) + Convert.ToInt16(comboBoxCustomerNumber.Enabled) + Convert.ToInt16(comboBoxPriceExcl.Enabled) + Convert.ToInt16(comboBoxPriceIncl.Enabled) + Convert.ToInt16(comboBoxTerminated.Enabled) + Convert.ToInt16(comboBoxNumber.Enabled) + Convert.ToInt16(comboBoxDate.Enabled) + Convert.ToInt16(comboBoxDueDate.Enabled) + Convert.ToInt16(comboBoxCurrency.Enabled) + Convert.ToInt16(comboBoxAccepted.Enabled) + Convert.ToInt16(comboBoxFinalised.Enabled) + Convert.ToInt16(comboBoxOrganisationNumber.Enabled));
			ComboBox[] allComboBoxes = new ComboBox[(numberOfCheckedBoxes - 1) + 1];
			
			// The enabled boxes are packed into the array in a fixed order, Country first, and the
			// counter ends back at the full count.
			numberOfCheckedBoxes = 0;
			if ((comboBoxCountry.Enabled == true)) {
				allComboBoxes[0] = comboBoxCountry;
				numberOfCheckedBoxes = 1;
			}
			if ((comboBoxCity.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxCity;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxZipCode.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxZipCode;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxAddress2.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxAddress2;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxAddress1.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxAddress1;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxName.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxName;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxCustomerNumber.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxCustomerNumber;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxPriceExcl.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxPriceExcl;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxPriceIncl.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxPriceIncl;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxTerminated.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxTerminated;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxNumber.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxNumber;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxDate.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxDate;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxDueDate.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxDueDate;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxCurrency.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxCurrency;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxAccepted.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxAccepted;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxFinalised.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxFinalised;
				numberOfCheckedBoxes += 1;
			}
			if ((comboBoxOrganisationNumber.Enabled == true)) {
				allComboBoxes[numberOfCheckedBoxes] = comboBoxOrganisationNumber;
				numberOfCheckedBoxes += 1;
			}
			// Clamps the changed box to n. For example, with three boxes enabled, a choice of "5"
			// becomes "3".
			if ((string.IsNullOrEmpty(comboBoxMain.Text) == false) && (Convert.ToInt16(comboBoxMain.Text) > numberOfCheckedBoxes)) {
				comboBoxMain.Text = ("" + numberOfCheckedBoxes);
			}
			// Any other box already holding the changed box's number is cleared, so that number is
			// handed to comboBoxMain and the cleared box is renumbered below.
			for (intCounter8 = 0; intCounter8 <= (numberOfCheckedBoxes - 1); intCounter8++) {
				if (((allComboBoxes[intCounter8].Name != comboBoxMain.Name) && (allComboBoxes[intCounter8].Text == comboBoxMain.Text))) {
					allComboBoxes[intCounter8].Text = "";
				}
			}
			// Each empty enabled box gets the smallest number from 1 to n that no box holds.
			// Example: Country "1" and Name "2" are set and City has just been ticked with no
			// number, so City receives "3".
			for (intCounter7 = 0; intCounter7 <= (numberOfCheckedBoxes - 1); intCounter7++) {
				if ((string.IsNullOrEmpty(allComboBoxes[intCounter7].Text) && allComboBoxes[intCounter7].Enabled == true)) {
					for (intCounter6 = 1; intCounter6 <= numberOfCheckedBoxes; intCounter6++) {
						bool numberUsed = false;
						for (intCounter10 = 0; intCounter10 <= (numberOfCheckedBoxes - 1); intCounter10++) {
							if ((string.IsNullOrEmpty(allComboBoxes[intCounter10].Text) == false) && (Convert.ToInt16(allComboBoxes[intCounter10].Text) == intCounter6)) {
								numberUsed = true;
								break;
							}
						}
						if ((numberUsed == false)) {
							allComboBoxes[intCounter7].Text = ("" + intCounter6);
							break;
						}
					}
				}
			}
			// For each number k from 1 to n that no box holds, every number above k drops by one,
			// closing the gap. Example: Country "1", City "2", Name "3", then City is unticked: n
			// becomes 2, the value 2 is missing, and Name goes from "3" to "2".
			for (intCounter9 = 1; intCounter9 <= numberOfCheckedBoxes; intCounter9++) {
				bool numberFound = false;
				for (intCounter3 = 0; intCounter3 <= (numberOfCheckedBoxes - 1); intCounter3++) {
					if ((string.IsNullOrEmpty(allComboBoxes[intCounter3].Text) == false) && (Convert.ToInt16(allComboBoxes[intCounter3].Text) == intCounter9)) {
						numberFound = true;
						break;
					}
				}
				if ((numberFound == false)) {
					for (intCounter4 = 0; intCounter4 <= (numberOfCheckedBoxes - 1); intCounter4++) {
						if ((string.IsNullOrEmpty(allComboBoxes[intCounter4].Text) == false) && (Convert.ToInt16(allComboBoxes[intCounter4].Text) > intCounter9)) {
							intCounter2 = (Convert.ToInt16(allComboBoxes[intCounter4].Text) - 1);
							allComboBoxes[intCounter4].Text = ("" + intCounter2);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Unticking disables the position box and clears its number, so ValidateComboBoxes
		/// renumbers the rest to close the gap. Ticking enables the box, and if it is empty it
		/// receives the lowest free number.
		/// </summary>
		private void checkBoxNumber_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxNumber.Checked == false)) {
				comboBoxNumber.Enabled = false;
				comboBoxNumber.Text = "";
			} else {
				comboBoxNumber.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxNumber);
		}
		
		private void checkBoxCustomerNumber_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxCustomerNumber.Checked == false)) {
				comboBoxCustomerNumber.Enabled = false;
				comboBoxCustomerNumber.Text = "";
			} else {
				comboBoxCustomerNumber.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxCustomerNumber);
		}
		
		private void checkBoxName_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxName.Checked == false)) {
				comboBoxName.Enabled = false;
				comboBoxName.Text = "";
			} else {
				comboBoxName.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxName);
		}
		
		private void checkBoxAddress1_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxAddress1.Checked == false)) {
				comboBoxAddress1.Enabled = false;
				comboBoxAddress1.Text = "";
			} else {
				comboBoxAddress1.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxAddress1);
		}
		
		private void checkBoxAddress2_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxAddress2.Checked == false)) {
				comboBoxAddress2.Enabled = false;
				comboBoxAddress2.Text = "";
			} else {
				comboBoxAddress2.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxAddress2);
		}
		
		private void checkBoxZipCode_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxZipCode.Checked == false)) {
				comboBoxZipCode.Enabled = false;
				comboBoxZipCode.Text = "";
			} else {
				comboBoxZipCode.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxZipCode);
		}
		
		private void checkBoxCity_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxCity.Checked == false)) {
				comboBoxCity.Enabled = false;
				comboBoxCity.Text = "";
			} else {
				comboBoxCity.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxCity);
		}
		
		private void checkBoxCountry_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxCountry.Checked == false)) {
				comboBoxCountry.Enabled = false;
				comboBoxCountry.Text = "";
			} else {
				comboBoxCountry.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxCountry);
		}
		
		private void checkBoxDate_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxDate.Checked == false)) {
				comboBoxDate.Enabled = false;
				comboBoxDate.Text = "";
			} else {
				comboBoxDate.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxDate);
		}
		
		private void checkBoxDueDate_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxDueDate.Checked == false)) {
				comboBoxDueDate.Enabled = false;
				comboBoxDueDate.Text = "";
			} else {
				comboBoxDueDate.Enabled = true;
			}
			this.ValidateComboBoxes(comboBoxDueDate);
		}
		
		private void checkBoxPriceExcl_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if ((checkBoxPriceExcl.Checked == false)) {
				comboBoxPriceExcl.Enabled = false;
				comboBoxPriceExcl.Text = "";
			} else {
				comboBoxPriceExcl.Enabled = true;
			}
			// The Text is cleared before validation, so the freed position counts as a gap and the
			// later positions move down by one.
			this.ValidateComboBoxes(comboBoxPriceExcl);
		}
	}
}
