/*
 * Lets the user choose which order and service fields to export, the column position of each, and
 * the delimiter, file type and text-quoting options. On first load it fills the combo boxes,
 * restores saved choices from two binary files in formDirectory, and disables the position box of
 * every unchecked field. Each field's CheckedChanged handler enables or clears its position box
 * and calls ValidateComboBoxes, which keeps the enabled positions unique and numbered 1..n without
 * gaps. OK, Cancel and the title-bar close all save both files and hide the form instead of
 * disposing it, with Export true only after OK. Activated reloads settings and the user once per
 * showing, guarded by formOpen.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class ExportListOrderService : Form
	{
		/// <summary>
		/// Changes only the in-memory loggedInUser, and only when Admin is set: every access level
		/// becomes Full and every feature flag becomes true. Rights of a non-admin user are left as
		/// they were.
		/// </summary>
		private void EnsureFullRightsForAdmin()
		{
			if (loggedInUser.Admin) {
				loggedInUser.CustomerRead = UserAccess.Full;
				loggedInUser.CustomerSaveNew = UserAccess.Full;
				loggedInUser.CustomerSaveChanges = UserAccess.Full;
				loggedInUser.CustomerDelete = UserAccess.Full;
				// The search limits become short.MaxValue - 1, which is 32766.
				loggedInUser.CustomerMaxSearchResults = short.MaxValue - 1;
				loggedInUser.TemplateRead = UserAccess.Full;
				loggedInUser.TemplateSaveNew = UserAccess.Full;
				loggedInUser.TemplateSaveChanges = UserAccess.Full;
				loggedInUser.TemplateDelete = UserAccess.Full;
				loggedInUser.OrderRead = UserAccess.Full;
				loggedInUser.OrderSaveNew = UserAccess.Full;
				loggedInUser.OrderSaveChanges = UserAccess.Full;
				loggedInUser.OrderDelete = UserAccess.Full;
				loggedInUser.OrderMaxSearchResults = short.MaxValue - 1;
				loggedInUser.BillRead = UserAccess.Full;
				loggedInUser.BillSaveNew = UserAccess.Full;
				loggedInUser.BillSaveChanges = UserAccess.Full;
				loggedInUser.BillDelete = UserAccess.Full;
				loggedInUser.BillMaxSearchResults = short.MaxValue - 1;
				loggedInUser.PaymentRead = UserAccess.Full;
				loggedInUser.PaymentSaveNew = UserAccess.Full;
				loggedInUser.PaymentSaveChanges = UserAccess.Full;
				loggedInUser.PaymentDelete = UserAccess.Full;
				loggedInUser.PaymentMaxSearchResults = short.MaxValue - 1;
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
				loggedInUser.DocumentMaxSearchResults = short.MaxValue - 1;
				loggedInUser.OfferRead = UserAccess.Full;
				loggedInUser.OfferSaveNew = UserAccess.Full;
				loggedInUser.OfferSaveChanges = UserAccess.Full;
				loggedInUser.OfferDelete = UserAccess.Full;
				loggedInUser.OfferMaxSearchResults = short.MaxValue - 1;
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
		/// Resets the three option indexes to 0 and builds the label arrays they index into. The
		/// indexes are saved as plain numbers by SaveExportListCommonForm, so the order of entries
		/// in each array is part of the saved format. Any language code other than en, no, de or
		/// fi, including null, gets the labels of the final else branch.
		/// </summary>
		private void DeclareCommonExportVariables()
		{
			// Zero is the default that stays in effect when LoadExportListCommonForm finds no
			// saved file.
			intDataType = 0;
			intFileType = 0;
			intTextType = 0;
			strDataType = new string[3];
			if (selectedLanguage == "en") {
				strDataType[0] = "Semi-colon delimited";
				strDataType[1] = "Colon delimited";
				strDataType[2] = "Tab delimited";
			} else if (selectedLanguage == "no") {
				strDataType[0] = "Semikolonavgrenset";
				strDataType[1] = "Kolonavgrenset";
				strDataType[2] = "Tabavgrenset";
			} else if (selectedLanguage == "de") {
				strDataType[0] = "Semikolonsepareret";
				strDataType[1] = "Kolonsepareret";
				strDataType[2] = "Tabulatorsepareret";
			} else if (selectedLanguage == "fi") {
				strDataType[0] = "Semi-colon rajoitettu";
				strDataType[1] = "Colon rajoitettu";
				strDataType[2] = "Tab rajoitettu";
			} else {
				strDataType[0] = "Semikolonavgränsad";
				strDataType[1] = "Kolonavgränsad";
				strDataType[2] = "Tabbavgränsad";
			}
			// File type labels are the same in every language. There are four of them, so
			// intFileType ranges over 0..3 while the other two indexes range over 0..2.
			strFileType = new string[4] { "SKV", "CSV", "TSV", "TXT" };
			strTextType = new string[3];
			if (selectedLanguage == "en") {
				strTextType[0] = "None";
				strTextType[1] = "Number starting with 0";
				strTextType[2] = "All text";
			} else if (selectedLanguage == "no") {
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer som begynner med 0";
				strTextType[2] = "All tekst";
			} else if (selectedLanguage == "de") {
				strTextType[0] = "Ingen";
				strTextType[1] = "Nummer begyndende med 0";
				strTextType[2] = "Al tekst";
			} else if (selectedLanguage == "fi") {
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
		/// The boolLoadFinished guard stops the combo box items from being added a second time if
		/// Load fires again.
		/// </summary>
		private void ExportListOrderService_Load(object sender, EventArgs e)
		{
			if (!boolLoadFinished) {
				LoadAtFirstRun();
			}
		}
		/// <summary>
		/// The order of steps matters. The label arrays must exist before the combo boxes are
		/// filled and before ValidateFileComboBoxes indexes them, and the saved indexes must be
		/// loaded after DeclareCommonExportVariables has reset them to 0. Setting formOpen to false
		/// lets the next Activated run its loading.
		/// </summary>
		private void LoadAtFirstRun()
		{
			boolLoadFinished = true;
			DeclareCommonExportVariables();
			short i;
			string aux = "";
			for (i = 0; i <= strDataType.Length - 1; i++) {
				comboBoxDataType.Items.Add(strDataType[i]);
			}
			for (i = 0; i <= strFileType.Length - 1; i++) {
				comboBoxFileType.Items.Add(strFileType[i]);
			}
			for (i = 0; i <= strTextType.Length - 1; i++) {
				comboBoxTextType.Items.Add(strTextType[i]);
			}
			DeclareCommonParameters();
			formOpen = false;
			// Adds 17 items to each of the 16 position boxes. The first item is an empty string
			// because aux starts as "" and is only changed when i > 0, and the rest are "1" to
			// "16".
			for (i = 0; i <= 16; i++) {
				if (i > 0) {
					aux = ((Int16)i).ToString();
				}
				comboBoxOrderNumber.Items.Add(aux);
				comboBoxCustomerOrganisationNumber.Items.Add(aux);
				comboBoxCustomerName.Items.Add(aux);
				comboBoxCustomerNumber.Items.Add(aux);
				comboBoxOrderDate.Items.Add(aux);
				comboBoxTemplateName.Items.Add(aux);
				comboBoxPrice.Items.Add(aux);
				comboBoxTemplateNumber.Items.Add(aux);
				comboBoxTotalprice.Items.Add(aux);
				comboBoxAmount.Items.Add(aux);
				comboBoxSupplier.Items.Add(aux);
				comboBoxDescription.Items.Add(aux);
				comboBoxAgreementReference.Items.Add(aux);
				comboBoxOther.Items.Add(aux);
				comboBoxCampaign.Items.Add(aux);
				comboBoxOurReference.Items.Add(aux);
			}
			// Loads saved option indexes. On a missing file it returns false and the zeros set
			// earlier remain, so ValidateFileComboBoxes then shows the first label of each list.
			LoadExportListCommonForm();
			ValidateFileComboBoxes();
			// IF YOU ADD MORE COMBOBOXES, REMEMBER TO CHANGE VALUE 16 IN LOOP ABOVE !!
			if (!(checkBoxOrderNumber.Checked)) {
				// ValidateComboBoxes only counts enabled boxes, so these checks decide how many
				// positions are in play.
				comboBoxOrderNumber.Enabled = false;
			}
			if (!(checkBoxCustomerOrganisationNumber.Checked)) {
				comboBoxCustomerOrganisationNumber.Enabled = false;
			}
			if (!(checkBoxCustomerName.Checked)) {
				comboBoxCustomerName.Enabled = false;
			}
			if (!(checkBoxCustomerNumber.Checked)) {
				comboBoxCustomerNumber.Enabled = false;
			}
			if (!(checkBoxOrderDate.Checked)) {
				comboBoxOrderDate.Enabled = false;
			}
			if (!(checkBoxTemplateName.Checked)) {
				comboBoxTemplateName.Enabled = false;
			}
			if (!(checkBoxPrice.Checked)) {
				comboBoxPrice.Enabled = false;
			}
			if (!(checkBoxTemplateNumber.Checked)) {
				comboBoxTemplateNumber.Enabled = false;
			}
			if (!(checkBoxTotalprice.Checked)) {
				comboBoxTotalprice.Enabled = false;
			}
			if (!(checkBoxAmount.Checked)) {
				comboBoxAmount.Enabled = false;
			}
			if (!(checkBoxSupplier.Checked)) {
				comboBoxSupplier.Enabled = false;
			}
			if (!(checkBoxDescription.Checked)) {
				comboBoxDescription.Enabled = false;
			}
			if (!(checkBoxAgreementReference.Checked)) {
				comboBoxAgreementReference.Enabled = false;
			}
			if (!(checkBoxOther.Checked)) {
				comboBoxOther.Enabled = false;
			}
			if (!(checkBoxCampaign.Checked)) {
				comboBoxCampaign.Enabled = false;
			}
			if (!(checkBoxOurReference.Checked)) {
				comboBoxOurReference.Enabled = false;
			}
			// Runs after the disabling checks above, so those checks see the designer's checkbox
			// states. Setting Checked here raises CheckedChanged whenever the value changes, so
			// the field handlers can run during the load.
			LoadExportListOrderServiceForm();
			// These run last, after every control holds its loaded value.
			ResizeFormOnce(this);
			CheckFormValues(this);
		}
		/// <summary>
		/// Shows the current indexes as combo box text. The indexes must stay within the bounds of
		/// their arrays.
		/// </summary>
		private void ValidateFileComboBoxes()
		{
			comboBoxDataType.Text = strDataType[intDataType];
			comboBoxFileType.Text = strFileType[intFileType];
			comboBoxTextType.Text = strTextType[intTextType];
		}
		/// <summary>
		/// Activated fires each time the form gains focus, so formOpen limits the reload to once
		/// per showing, and CloseForm clears it again. Export is reset to false so a true left over
		/// from the previous OK does not carry over.
		/// </summary>
		private void ExportListOrderService_Activated(object sender, EventArgs e)
		{
			if (formOpen != true) {
				formOpen = true;
				Export = false;
				LoadFileSettings();
				LoadSettings();
				LoadCurrentServer();
				LoadCurrentConnection();
				LoadCurrentUser();
				// LoadUserSettings is tried only when the database lookup succeeds. Either failure
				// shows the same message.
				if (!(GetDatabaseFromServer(currentConnectionName))) {
					NoConnectionToServerMessage();
				} else if (!(LoadUserSettings(currentUserName, currentUserPassword))) {
					NoConnectionToServerMessage();
				}
			}
		}
		/// <summary>
		/// A user's close is cancelled and the form is hidden, so the instance and its filled
		/// controls stay alive for later use. Closing from the title bar counts as a cancel, so
		/// Export is false.
		/// </summary>
		private void ExportListOrderService_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Only a user close is cancelled. Other close reasons let the form close, but
			// CloseForm still saves both files first.
			e.Cancel = e.CloseReason == CloseReason.UserClosing;
			Export = false;
			CloseForm();
		}
		/// <summary>
		/// Hide rather than Close, so the form and its filled combo boxes survive for the next
		/// showing. Resetting formOpen makes the next Activated reload settings.
		/// </summary>
		private void CloseForm()
		{
			SaveExportListOrderServiceForm();
			SaveExportListCommonForm();
			formOpen = false;
			Hide();
		}
		/// <summary>
		/// Writes every value as a length-prefixed string, in this order: a header, X and Y, 16
		/// checkbox states, then 16 position texts. LoadExportListOrderServiceForm reads in the
		/// same order, so both methods must change together. FileMode.Create truncates any existing
		/// file. On failure it retries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad
		/// milliseconds between tries, and returns false when every attempt has failed.
		/// </summary>
		private bool SaveExportListOrderServiceForm()
		{
			FileStream fileStream = null;
			int counter = 0;
			while (counter < maxSaveAttempts) {
				try {
					fileStream = new FileStream(formDirectory + "ExpListOrdSer.frm", FileMode.Create);
					var binaryWriter = new BinaryWriter(fileStream);

					// The header tag is read and discarded on load, not compared.
					binaryWriter.Write("ExpListOrdSer");

					binaryWriter.Write(Location.X.ToString());
					binaryWriter.Write(Location.Y.ToString());
					binaryWriter.Write(checkBoxOrderNumber.Checked.ToString());
					binaryWriter.Write(checkBoxOrderDate.Checked.ToString());
					binaryWriter.Write(checkBoxCustomerNumber.Checked.ToString());
					binaryWriter.Write(checkBoxPrice.Checked.ToString());
					binaryWriter.Write(checkBoxTemplateName.Checked.ToString());
					binaryWriter.Write(checkBoxTemplateNumber.Checked.ToString());
					binaryWriter.Write(checkBoxCustomerName.Checked.ToString());
					binaryWriter.Write(checkBoxCustomerOrganisationNumber.Checked.ToString());
					binaryWriter.Write(checkBoxOurReference.Checked.ToString());
					binaryWriter.Write(checkBoxSupplier.Checked.ToString());
					binaryWriter.Write(checkBoxCampaign.Checked.ToString());
					binaryWriter.Write(checkBoxAmount.Checked.ToString());
					binaryWriter.Write(checkBoxTotalprice.Checked.ToString());
					binaryWriter.Write(checkBoxOther.Checked.ToString());
					binaryWriter.Write(checkBoxAgreementReference.Checked.ToString());
					binaryWriter.Write(checkBoxDescription.Checked.ToString());

					// The position texts follow a different field order from the checkboxes above,
					// and the loader mirrors both orders.
					binaryWriter.Write(comboBoxOrderNumber.Text);
					binaryWriter.Write(comboBoxCustomerOrganisationNumber.Text);
					binaryWriter.Write(comboBoxCustomerName.Text);
					binaryWriter.Write(comboBoxCustomerNumber.Text);
					binaryWriter.Write(comboBoxOrderDate.Text);
					binaryWriter.Write(comboBoxTemplateName.Text);
					binaryWriter.Write(comboBoxPrice.Text);
					binaryWriter.Write(comboBoxTemplateNumber.Text);
					binaryWriter.Write(comboBoxTotalprice.Text);
					binaryWriter.Write(comboBoxAmount.Text);
					binaryWriter.Write(comboBoxSupplier.Text);
					binaryWriter.Write(comboBoxDescription.Text);
					binaryWriter.Write(comboBoxAgreementReference.Text);
					binaryWriter.Write(comboBoxOther.Text);
					binaryWriter.Write(comboBoxCampaign.Text);
					binaryWriter.Write(comboBoxOurReference.Text);

					// Closing the FileStream flushes what the BinaryWriter has written to it.
					fileStream.Close();
					return true;
				} catch (Exception ex) {
					try {
						fileStream.Close();
					} catch (Exception ex2) {}
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				counter++;
			}
			// After the last attempt the stream was already closed in the catch. Any error from
			// closing again, or a null stream, is swallowed.
			try {
				fileStream.Close();
			} catch (Exception ex) {}
			return false;
		}
		/// <summary>
		/// Stores the three option indexes as decimal strings after a header tag, using the same
		/// retry pattern as SaveExportListOrderServiceForm.
		/// </summary>
		private bool SaveExportListCommonForm()
		{
			FileStream fileStream = null;
			int counter = 0;
			while (counter < maxSaveAttempts) {
				try {
					fileStream = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
					var binaryWriter = new BinaryWriter(fileStream);

					binaryWriter.Write("ExpListCom");

					binaryWriter.Write(intDataType.ToString());
					binaryWriter.Write(intFileType.ToString());
					binaryWriter.Write(intTextType.ToString());

					fileStream.Close();
					return true;
				} catch (Exception ex) {
					try {
						fileStream.Close();
					} catch (Exception ex2) {}
					System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
				}
				counter++;
			}
			try {
				fileStream.Close();
			} catch (Exception ex) {}
			return false;
		}
		/// <summary>
		/// Reads the layout written by SaveExportListOrderServiceForm. A missing file returns false
		/// at once with no retries. Other errors, such as a locked file, a short file or an
		/// unparsable value, are retried up to maxLoadAttempts times. Controls are assigned as they
		/// are read, so a failure partway through leaves the earlier controls already changed.
		/// </summary>
		private bool LoadExportListOrderServiceForm()
		{
			FileStream fileStream = null;
			int counter = 0;
			while (counter < maxLoadAttempts) {
				try {
					fileStream = new FileStream(formDirectory + "ExpListOrdSer.frm", FileMode.Open, FileAccess.Read);
					var binaryReader = new BinaryReader(fileStream);

					binaryReader.ReadString();

					// Coordinates are parsed as Int16, so a value outside -32768..32767 throws and
					// counts as a failed attempt.
					Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
					checkBoxOrderNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxOrderDate.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxCustomerNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxPrice.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxTemplateName.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxTemplateNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxCustomerName.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxCustomerOrganisationNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxOurReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxSupplier.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxCampaign.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxAmount.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxTotalprice.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxOther.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxAgreementReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
					checkBoxDescription.Checked = Convert.ToBoolean(binaryReader.ReadString());

					// The positions are read after the checkboxes, so the saved numbers replace
					// any renumbering the CheckedChanged handlers did while the checkboxes were
					// being set.
					comboBoxOrderNumber.Text = binaryReader.ReadString();
					comboBoxCustomerOrganisationNumber.Text = binaryReader.ReadString();
					comboBoxCustomerName.Text = binaryReader.ReadString();
					comboBoxCustomerNumber.Text = binaryReader.ReadString();
					comboBoxOrderDate.Text = binaryReader.ReadString();
					comboBoxTemplateName.Text = binaryReader.ReadString();
					comboBoxPrice.Text = binaryReader.ReadString();
					comboBoxTemplateNumber.Text = binaryReader.ReadString();
					comboBoxTotalprice.Text = binaryReader.ReadString();
					comboBoxAmount.Text = binaryReader.ReadString();
					comboBoxSupplier.Text = binaryReader.ReadString();
					comboBoxDescription.Text = binaryReader.ReadString();
					comboBoxAgreementReference.Text = binaryReader.ReadString();
					comboBoxOther.Text = binaryReader.ReadString();
					comboBoxCampaign.Text = binaryReader.ReadString();
					comboBoxOurReference.Text = binaryReader.ReadString();
					fileStream.Close();
					return true;
				} catch (Exception ex) {
					try {
						fileStream.Close();
					} catch (Exception ex2) {}
					// A DirectoryNotFoundException is not a FileNotFoundException, so a missing
					// formDirectory goes through every retry before returning false.
					if (ex is FileNotFoundException) {
						return false;
					} else {
						System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
					}
				}
				counter++;
			}
			return false;
		}
		/// <summary>
		/// Restores the three option indexes saved by SaveExportListCommonForm, with the same early
		/// return on a missing file and retries on other errors.
		/// </summary>
		private bool LoadExportListCommonForm()
		{
			FileStream fileStream = null;
			int counter = 0;
			while (counter < maxLoadAttempts) {
				try {
					fileStream = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
					var binaryReader = new BinaryReader(fileStream);

					binaryReader.ReadString();

					intDataType = Convert.ToInt16(binaryReader.ReadString());
					intFileType = Convert.ToInt16(binaryReader.ReadString());
					intTextType = Convert.ToInt16(binaryReader.ReadString());
					fileStream.Close();
					return true;
				} catch (Exception ex) {
					try {
						fileStream.Close();
					} catch (Exception ex2) {}
					if (ex is FileNotFoundException) {
						return false;
					} else {
						System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
					}
				}
				counter++;
			}
			return false;
		}
		/// <summary>
		/// Hide does not raise FormClosing, so the Export value set here is not reset to false by
		/// the closing handler.
		/// </summary>
		private void buttonOK_Click(System.Object sender, System.EventArgs e)
		{
			Export = true;
			CloseForm();
		}
		private void buttonCancel_Click(System.Object sender, System.EventArgs e)
		{
			Export = false;
			CloseForm();
		}
		/// <summary>
		/// Keeps the numbers in the enabled position boxes a set of unique values 1..n, where n is
		/// the count of enabled boxes. It first collects the enabled boxes into an array in a fixed
		/// field order. It then caps the number in comboBoxMain at n and clears any other box
		/// holding the same number, so the box just edited wins. Next it gives each empty enabled
		/// box the lowest free number. Finally it closes gaps by lowering every number above each
		/// unused value.
		/// </summary>
		private void ValidateComboBoxes(ComboBox comboBoxMain)
		{
			short i;
			short j = 0;
			// The count j must use the same conditions and order as the array fill below, because
			// the array is sized from it. Afterwards i equals j.
			if (comboBoxOrderNumber.Enabled == true) {
				j = 1;
			}
			if (comboBoxCustomerOrganisationNumber.Enabled == true) {
				j += 1;
			}
			if (comboBoxCustomerName.Enabled == true) {
				j += 1;
			}
			if (comboBoxCustomerNumber.Enabled == true) {
				j += 1;
			}
			if (comboBoxOrderDate.Enabled == true) {
				j += 1;
			}
			if (comboBoxTemplateName.Enabled == true) {
				j += 1;
			}
			if (comboBoxPrice.Enabled == true) {
				j += 1;
			}
			if (comboBoxTemplateNumber.Enabled == true) {
				j += 1;
			}
			if (comboBoxTotalprice.Enabled == true) {
				j += 1;
			}
			if (comboBoxAmount.Enabled == true) {
				j += 1;
			}
			if (comboBoxSupplier.Enabled == true) {
				j += 1;
			}
			if (comboBoxDescription.Enabled == true) {
				j += 1;
			}
			if (comboBoxAgreementReference.Enabled == true) {
				j += 1;
			}
			if (comboBoxOther.Enabled == true) {
				j += 1;
			}
			if (comboBoxCampaign.Enabled == true) {
				j += 1;
			}
			if (comboBoxOurReference.Enabled == true) {
				j += 1;
			}
			ComboBox[] comboBoxArray = new ComboBox[j];
			i = 0;
			if (comboBoxOrderNumber.Enabled == true) {
				comboBoxArray[0] = comboBoxOrderNumber;
				i = 1;
			}
			if (comboBoxCustomerOrganisationNumber.Enabled == true) {
				comboBoxArray[i] = comboBoxCustomerOrganisationNumber;
				i += 1;
			}
			if (comboBoxCustomerName.Enabled == true) {
				comboBoxArray[i] = comboBoxCustomerName;
				i += 1;
			}
			if (comboBoxCustomerNumber.Enabled == true) {
				comboBoxArray[i] = comboBoxCustomerNumber;
				i += 1;
			}
			if (comboBoxOrderDate.Enabled == true) {
				comboBoxArray[i] = comboBoxOrderDate;
				i += 1;
			}
			if (comboBoxTemplateName.Enabled == true) {
				comboBoxArray[i] = comboBoxTemplateName;
				i += 1;
			}
			if (comboBoxPrice.Enabled == true) {
				comboBoxArray[i] = comboBoxPrice;
				i += 1;
			}
			if (comboBoxTemplateNumber.Enabled == true) {
				comboBoxArray[i] = comboBoxTemplateNumber;
				i += 1;
			}
			if (comboBoxTotalprice.Enabled == true) {
				comboBoxArray[i] = comboBoxTotalprice;
				i += 1;
			}
			if (comboBoxAmount.Enabled == true) {
				comboBoxArray[i] = comboBoxAmount;
				i += 1;
			}
			if (comboBoxSupplier.Enabled == true) {
				comboBoxArray[i] = comboBoxSupplier;
				i += 1;
			}
			if (comboBoxDescription.Enabled == true) {
				comboBoxArray[i] = comboBoxDescription;
				i += 1;
			}
			if (comboBoxAgreementReference.Enabled == true) {
				comboBoxArray[i] = comboBoxAgreementReference;
				i += 1;
			}
			if (comboBoxOther.Enabled == true) {
				comboBoxArray[i] = comboBoxOther;
				i += 1;
			}
			if (comboBoxCampaign.Enabled == true) {
				comboBoxArray[i] = comboBoxCampaign;
				i += 1;
			}
			if (comboBoxOurReference.Enabled == true) {
				comboBoxArray[i] = comboBoxOurReference;
				i += 1;
			}
			short k;
			Int16 aux;
			Int16 q;
			Int16 a;
			Int16 b;
			Int16 l;
			Int16 m;
			// Caps an out-of-range number at the count. For example, with five enabled boxes, 9
			// becomes 5. A disabled comboBoxMain has empty text and is not in the array, so this
			// step and the duplicate clearing below do nothing for it.
			if ((string.IsNullOrEmpty(comboBoxMain.Text) == false) && Convert.ToInt16(comboBoxMain.Text) > i) {
				k = i;
				comboBoxMain.Text = k.ToString();
			}
			for (aux = 0; aux <= j - 1; aux++) {
				if (comboBoxArray[aux].Name != comboBoxMain.Name && comboBoxArray[aux].Text == comboBoxMain.Text) {
					comboBoxArray[aux].Text = "";
				}
			}
			for (q = 0; q <= j - 1; q++) {
				if (string.IsNullOrEmpty(comboBoxArray[q].Text) && comboBoxArray[q].Enabled == true) {
					// Searches 1..i for the first number no box holds. If all are taken, the loop
					// ends with a = i + 1 and the box stays empty.
					for (a = 1; a <= i + 1 - 1; a++) {
						bool numberUsed = false;
						for (b = 0; b <= j - 1; b++) {
							if (string.IsNullOrEmpty(comboBoxArray[b].Text) == false && Convert.ToInt16(comboBoxArray[b].Text) == a) {
								numberUsed = true;
								break;
							}
						}
						if (!numberUsed) {
							break;
						}
					}
					if (a < i + 1) {
						k = a;
						comboBoxArray[q].Text = k.ToString();
					}
				}
			}
			// Closes gaps. For example, with i = 3 and numbers 1, 3 and 5: at l = 2, 3 becomes 2
			// and 5 becomes 4; at l = 3, 4 becomes 3. The result is 1, 2 and 3.
			for (l = 1; l <= i + 1 - 1; l++) {
				bool numberUsed = false;
				for (m = 0; m <= j - 1; m++) {
					if (string.IsNullOrEmpty(comboBoxArray[m].Text) == false && Convert.ToInt16(comboBoxArray[m].Text) == l) {
						numberUsed = true;
						break;
					}
				}
				if (numberUsed) {
					continue;
				}
				for (b = 0; b <= j - 1; b++) {
					if (string.IsNullOrEmpty(comboBoxArray[b].Text) == false && Convert.ToInt16(comboBoxArray[b].Text) > l) {
						comboBoxArray[b].Text = (Convert.ToInt16(comboBoxArray[b].Text) - 1).ToString();
					}
				}
			}
		}
		/// <summary>
		/// Unchecking disables the field's box and clears its number, which leaves
		/// ValidateComboBoxes a gap to close. Checking enables the box, and ValidateComboBoxes
		/// gives it the lowest free number.
		/// </summary>
		private void checkBoxOrderNumber_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxOrderNumber.Checked == false) {
				comboBoxOrderNumber.Enabled = false;
				// Clearing matters beyond validation too. SaveExportListOrderServiceForm writes
				// box text regardless of Enabled, so a number left here would be saved for an
				// unchecked field.
				comboBoxOrderNumber.Text = "";
			} else {
				comboBoxOrderNumber.Enabled = true;
			}
			ValidateComboBoxes(comboBoxOrderNumber);
		}
		private void checkBoxOrderDate_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxOrderDate.Checked == false) {
				comboBoxOrderDate.Enabled = false;
				comboBoxOrderDate.Text = "";
			} else {
				comboBoxOrderDate.Enabled = true;
			}
			ValidateComboBoxes(comboBoxOrderDate);
		}
		private void checkBoxCustomerNumber_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxCustomerNumber.Checked == false) {
				comboBoxCustomerNumber.Enabled = false;
				comboBoxCustomerNumber.Text = "";
			} else {
				comboBoxCustomerNumber.Enabled = true;
			}
			ValidateComboBoxes(comboBoxCustomerNumber);
		}
		private void checkBoxCustomerName_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxCustomerName.Checked == false) {
				comboBoxCustomerName.Enabled = false;
				comboBoxCustomerName.Text = "";
			} else {
				comboBoxCustomerName.Enabled = true;
			}
			ValidateComboBoxes(comboBoxCustomerName);
		}
		private void checkBoxCustomerOrganisationNumber_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxCustomerOrganisationNumber.Checked == false) {
				comboBoxCustomerOrganisationNumber.Enabled = false;
				comboBoxCustomerOrganisationNumber.Text = "";
			} else {
				comboBoxCustomerOrganisationNumber.Enabled = true;
			}
			ValidateComboBoxes(comboBoxCustomerOrganisationNumber);
		}
		private void checkBoxTemplateNumber_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxTemplateNumber.Checked == false) {
				comboBoxTemplateNumber.Enabled = false;
				comboBoxTemplateNumber.Text = "";
			} else {
				comboBoxTemplateNumber.Enabled = true;
			}
			ValidateComboBoxes(comboBoxTemplateNumber);
		}
		private void checkBoxTemplateName_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxTemplateName.Checked == false) {
				comboBoxTemplateName.Enabled = false;
				comboBoxTemplateName.Text = "";
			} else {
				comboBoxTemplateName.Enabled = true;
			}
			ValidateComboBoxes(comboBoxTemplateName);
		}
		private void checkBoxAgreementReference_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxAgreementReference.Checked == false) {
				comboBoxAgreementReference.Enabled = false;
				comboBoxAgreementReference.Text = "";
			} else {
				comboBoxAgreementReference.Enabled = true;
			}
			ValidateComboBoxes(comboBoxAgreementReference);
		}
		private void checkBoxPrice_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxPrice.Checked == false) {
				comboBoxPrice.Enabled = false;
				comboBoxPrice.Text = "";
			} else {
				comboBoxPrice.Enabled = true;
			}
			ValidateComboBoxes(comboBoxPrice);
		}
		/// <summary>
		/// As with the other handlers, a re-checked field does not get back its old position,
		/// because its text was cleared when it was unchecked. It gets the lowest number not in
		/// use.
		/// </summary>
		private void checkBoxTotalprice_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (checkBoxTotalprice.Checked == false) {
				comboBoxTotalprice.Enabled = false;
				comboBoxTotalprice.Text = "";
			} else {
				comboBoxTotalprice.Enabled = true;
			}
			ValidateComboBoxes(comboBoxTotalprice);
		}
	}
}
