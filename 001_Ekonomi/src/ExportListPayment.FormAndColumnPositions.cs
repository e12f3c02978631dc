/*
 * Drives a dialog that picks which payment fields go into an exported list, the column position of
 * each field, and the delimiter, file extension and text-type option. On the first Load,
 * LoadAtFirstRun fills the option lists and then restores two binary files from formDirectory:
 * first the shared export choices, then the payment-specific checkbox and position state.
 * Activated then reloads the settings and checks the server connection once per opening.
 * ValidateComboBoxes keeps the position numbers unique and gapless after each checkbox or position
 * change. OK and Cancel both save both files and hide the form; they differ only in the Export
 * flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;

namespace Ekonomi
{
public partial class ExportListPayment : Form
{
	/// <summary>
	/// Runs only for admin users. It sets each listed access right to Full and the search-result
	/// caps to 32766; a non-admin user is left as is. It writes straight into loggedInUser, so
	/// later rights checks in this class see the raised values.
	/// </summary>
	private void EnsureFullRightsForAdmin()
	{
		if (loggedInUser.Admin) {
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
	/// Resets the three chosen indices to 0 and builds the label arrays for the three file-option
	/// combos from selectedLanguage. Any code other than "en", "no", "de" or "fi" takes the last
	/// branch. Position k in strDataType pairs with position k in strFileType, because
	/// comboBoxDataType_SelectionChangeCommitted copies one index into the other.
	/// </summary>
	private void DeclareCommonExportVariables()
	{
		intDataType = 0;
		intFileType = 0;
		intTextType = 0;
		strDataType = new string[3];
		if (selectedLanguage == "en") {
			strDataType [0] = "Semi-colon delimited";
			strDataType [1] = "Colon delimited";
			strDataType [2] = "Tab delimited";
		}
		else if (selectedLanguage == "no") {
			strDataType [0] = "Semikolonavgrenset";
			strDataType [1] = "Kolonavgrenset";
			strDataType [2] = "Tabavgrenset";
		}
		else if (selectedLanguage == "de") {
			strDataType [0] = "Semikolonsepareret";
			strDataType [1] = "Kolonsepareret";
			strDataType [2] = "Tabulatorsepareret";
		}
		else if (selectedLanguage == "fi") {
			strDataType [0] = "Semi-colon rajoitettu";
			strDataType [1] = "Colon rajoitettu";
			strDataType [2] = "Tab rajoitettu";
		}
		else {
			strDataType [0] = "Semikolonavgränsad";
			strDataType [1] = "Kolonavgränsad";
			strDataType [2] = "Tabbavgränsad";
		}
		// There are four file types against three data types, so index 3 can be reached only
		// through comboBoxFileType and never through the data-type pairing.
		strFileType = new string[] {"SKV", "CSV", "TSV", "TXT"};
		strTextType = new string[3];
		if (selectedLanguage == "en") {
			strTextType [0] = "None";
			strTextType [1] = "Number starting with 0";
			strTextType [2] = "All text";
		}
		else if (selectedLanguage == "no") {
			strTextType [0] = "Ingen";
			strTextType [1] = "Nummer som begynner med 0";
			strTextType [2] = "All tekst";
		}
		else if (selectedLanguage == "de") {
			strTextType [0] = "Ingen";
			strTextType [1] = "Nummer begyndende med 0";
			strTextType [2] = "Al tekst";
		}
		else if (selectedLanguage == "fi") {
			strTextType [0] = "Ei mitään";
			strTextType [1] = "Numero, joka alkaa 0";
			strTextType [2] = "Kaikki teksti";
		}
		else {
			strTextType [0] = "Ingen";
			strTextType [1] = "Nummer som börjar på 0";
			strTextType [2] = "All text";
		}
	}
	
	/// <summary>
	/// boolLoadFinished makes the one-time setup run only once per form instance; a second run
	/// would append duplicate items to every combo list.
	/// </summary>
	private void ExportListPayment_Load(object sender, EventArgs e)
	{
		if (!boolLoadFinished) {
			LoadAtFirstRun();
		}
	}
	
	private void LoadAtFirstRun()
	{
		var intCounter = default(short);
		var intFields = default(short);
		string strComboBoxNumber;
		var intMaxFields = default(short);
		// Set before any other work, so the flag is already true if the Load handler is entered
		// again.
		boolLoadFinished = true;
		DeclareCommonExportVariables();
		// Copies the label arrays into the three file-option combos in index order, so a combo's
		// item index matches the array index that the selection handlers look up.
		if ((0) < (strDataType.Length)) {
			short loopTo = (short)((strDataType.Length) - 1);
			for (intCounter = 0; intCounter <= loopTo; intCounter++) this.comboBoxDataType.Items.Add(strDataType[intCounter]);
		}
		if ((0) < (strFileType.Length)) {
			short loopTo1 = (short)((strFileType.Length) - 1);
			for (intCounter = 0; intCounter <= loopTo1; intCounter++) this.comboBoxFileType.Items.Add(strFileType[intCounter]);
		}
		if ((0) < (strTextType.Length)) {
			short loopTo2 = (short)((strTextType.Length) - 1);
			for (intCounter = 0; intCounter <= loopTo2; intCounter++) this.comboBoxTextType.Items.Add(strTextType[intCounter]);
		}
		DeclareCommonParameters();
		// Cleared here so that the Activated handler, which runs after Load, performs its
		// connection and settings setup.
		formOpen = false;
		strComboBoxNumber = "";
		// The loop runs intFields from 0 to 14. The first pass adds the empty string, because
		// strComboBoxNumber is still "", and later passes add "1" to "14". Each of the 14 position
		// combos therefore gets 15 items: a blank plus one number per possible column.
		intMaxFields = 15;
		do {
			if ((intFields) > 0) {
				strComboBoxNumber = intFields.ToString();
			}
			this.comboBoxBillNumber.Items.Add(strComboBoxNumber);
			this.comboBoxOcr.Items.Add(strComboBoxNumber);
			this.comboBoxReference.Items.Add(strComboBoxNumber);
			this.comboBoxAmount.Items.Add(strComboBoxNumber);
			this.comboBoxDate.Items.Add(strComboBoxNumber);
			this.comboBoxFromAccount.Items.Add(strComboBoxNumber);
			this.comboBoxToAccount.Items.Add(strComboBoxNumber);
			this.comboBoxCurrency.Items.Add(strComboBoxNumber);
			this.comboBoxLB.Items.Add(strComboBoxNumber);
			this.comboBoxFinalised.Items.Add(strComboBoxNumber);
			this.comboBoxAccounted.Items.Add(strComboBoxNumber);
			this.comboBoxName.Items.Add(strComboBoxNumber);
			this.comboBoxCustomerNumber.Items.Add(strComboBoxNumber);
			this.comboBoxOrganisationNumber.Items.Add(strComboBoxNumber);
			intFields = (short)((intFields) + (1));
		} while (!((intFields) == (intMaxFields)));
		
		// Must run before ValidateFileComboBoxes so that the restored indices, not the zeros set
		// by DeclareCommonExportVariables, are shown. If the file is missing, the zeros stay.
		LoadExportListCommonForm();
		ValidateFileComboBoxes();
		// The restored checkbox states decide which order boxes are enabled.
		// LoadExportListPaymentForm runs after this, so states read from that file set the
		// boxes through the CheckedChanged handlers.
		if (!this.checkBoxBillNumber.Checked) {
			this.comboBoxBillNumber.Enabled = false;
		}
		if (!this.checkBoxOcr.Checked) {
			this.comboBoxOcr.Enabled = false;
		}
		if (!this.checkBoxReference.Checked) {
			this.comboBoxReference.Enabled = false;
		}
		if (!this.checkBoxDate.Checked) {
			this.comboBoxDate.Enabled = false;
		}
		if (!this.checkBoxAmount.Checked) {
			this.comboBoxAmount.Enabled = false;
		}
		if (!this.checkBoxFromAccount.Checked) {
			this.comboBoxFromAccount.Enabled = false;
		}
		if (!this.checkBoxToAccount.Checked) {
			this.comboBoxToAccount.Enabled = false;
		}
		if (!this.checkBoxCurrency.Checked) {
			this.comboBoxCurrency.Enabled = false;
		}
		if (!this.checkBoxAccounted.Checked) {
			this.comboBoxAccounted.Enabled = false;
		}
		if (!this.checkBoxLB.Checked) {
			this.comboBoxLB.Enabled = false;
		}
		if (!this.checkBoxFinalised.Checked) {
			this.comboBoxFinalised.Enabled = false;
		}
		if (!this.checkBoxName.Checked) {
			this.comboBoxName.Enabled = false;
		}
		if (!this.checkBoxCustomerNumber.Checked) {
			this.comboBoxCustomerNumber.Enabled = false;
		}
		if (!this.checkBoxOrganisationNumber.Checked) {
			this.comboBoxOrganisationNumber.Enabled = false;
		}
		// Also restores the window Location. ResizeFormOnce and CheckFormValues are called after
		// it, so they see the restored state.
		LoadExportListPaymentForm();
		ResizeFormOnce(this);
		CheckFormValues(this);
	}
	
	/// <summary>
	/// Shows the current indices as combo text. The indices must lie within their arrays (0..2,
	/// 0..3 and 0..2) or the lookup throws; this includes values read back from ExpListCom.frm.
	/// </summary>
	private void ValidateFileComboBoxes()
	{
		this.comboBoxDataType.Text = strDataType[intDataType];
		this.comboBoxFileType.Text = strFileType[intFileType];
		this.comboBoxTextType.Text = strTextType[intTextType];
	}
	
	private void ExportListPayment_Activated(object sender, EventArgs e)
	{
		// formOpen becomes true on the first activation and returns to false in CloseForm, so this
		// block runs once each time the hidden form is shown again, not on every focus change.
		if (formOpen != true) {
			formOpen = true;
			// Reset on every opening, so only a later OK click leaves it true.
			Export = false;
			LoadFileSettings();
			LoadSettings();
			LoadCurrentServer();
			LoadCurrentConnection();
			LoadCurrentUser();
			// User settings are loaded only if the database lookup succeeds. Either failure shows
			// the same message and leaves the form open.
			if (!(GetDatabaseFromServer(currentConnectionName))) {
				NoConnectionToServerMessage();
			}
			else if (!(LoadUserSettings(currentUserName, currentUserPassword))) {
				NoConnectionToServerMessage();
			}
		}
	}
	
	private void ExportListPayment_FormClosing(object sender, FormClosingEventArgs e)
	{
		// A user close is cancelled, so the form is only hidden by CloseForm and keeps its
		// controls and loaded flags. Closes for other reasons go ahead. In both cases the choices
		// are saved and Export ends false, so the close counts as a cancel.
		e.Cancel = e.CloseReason == CloseReason.UserClosing;
		Export = false;
		CloseForm();
	}
	
	private void CloseForm()
	{
		// Both files are written before formOpen is cleared and the form is hidden. The save
		// results are ignored, so a failed save still closes the form.
		SaveExportListPaymentForm();
		SaveExportListCommonForm();
		formOpen = false;
		this.Visible = false;
	}
	
	/// <summary>
	/// Tries to write the file up to maxSaveAttempts times, pausing timeBetweenSaveLoad
	/// milliseconds after each failure, and returns true at the first complete write.
	/// FileMode.Create empties any existing file first, so a failure partway through can leave a
	/// short file that the loader will fail to read.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private bool SaveExportListPaymentForm()
	{
		var intCounter = default(int);
		FileStream fileStreamSave = default(FileStream);
		BinaryWriter binWriter = default(BinaryWriter);
		while (intCounter < maxSaveAttempts) {
			try {
				fileStreamSave = new FileStream(formDirectory + "ExpListPmnt.frm", FileMode.Create);
				binWriter = new BinaryWriter(fileStreamSave);
				// The file layout is a name tag, X, Y, 14 checkbox states, then 14 combo texts,
				// all as length-prefixed strings. LoadExportListPaymentForm reads them in
				// exactly this order, so any change here must be made there too.
				binWriter.Write("ExpListPmnt");
				// Coordinates are stored as decimal text and parsed back with Convert.ToInt16, so
				// they must fit in -32768..32767.
				binWriter.Write(Location.X.ToString());
				binWriter.Write(Location.Y.ToString());
				// Boolean.ToString gives "True" or "False", which Convert.ToBoolean parses back.
				binWriter.Write(this.checkBoxBillNumber.Checked.ToString());
				binWriter.Write(this.checkBoxOcr.Checked.ToString());
				binWriter.Write(this.checkBoxReference.Checked.ToString());
				binWriter.Write(this.checkBoxDate.Checked.ToString());
				binWriter.Write(this.checkBoxAmount.Checked.ToString());
				binWriter.Write(this.checkBoxFromAccount.Checked.ToString());
				binWriter.Write(this.checkBoxToAccount.Checked.ToString());
				binWriter.Write(this.checkBoxCurrency.Checked.ToString());
				binWriter.Write(this.checkBoxAccounted.Checked.ToString());
				binWriter.Write(this.checkBoxLB.Checked.ToString());
				binWriter.Write(this.checkBoxFinalised.Checked.ToString());
				binWriter.Write(this.checkBoxName.Checked.ToString());
				binWriter.Write(this.checkBoxCustomerNumber.Checked.ToString());
				binWriter.Write(this.checkBoxOrganisationNumber.Checked.ToString());
				binWriter.Write(this.comboBoxBillNumber.Text);
				binWriter.Write(this.comboBoxOcr.Text);
				binWriter.Write(this.comboBoxReference.Text);
				binWriter.Write(this.comboBoxAmount.Text);
				binWriter.Write(this.comboBoxDate.Text);
				binWriter.Write(this.comboBoxFromAccount.Text);
				binWriter.Write(this.comboBoxToAccount.Text);
				binWriter.Write(this.comboBoxCurrency.Text);
				binWriter.Write(this.comboBoxLB.Text);
				binWriter.Write(this.comboBoxFinalised.Text);
				binWriter.Write(this.comboBoxAccounted.Text);
				binWriter.Write(this.comboBoxName.Text);
				binWriter.Write(this.comboBoxCustomerNumber.Text);
				binWriter.Write(this.comboBoxOrganisationNumber.Text);
				// Closing the stream pushes the written bytes to disk before success is reported.
				fileStreamSave.Close();
				return true;
			}
			catch (Exception) {
				// fileStreamSave is null if the first constructor call failed, or holds the
				// previous attempt's stream. Any error from closing it is swallowed so the retry
				// loop continues.
				try {
					fileStreamSave.Close();
				}
				catch (Exception) {
				}
				Thread.Sleep((int)timeBetweenSaveLoad);
			}
			intCounter += 1;
		}
		// After the last failed attempt, the most recently opened stream, if any, is closed once
		// more before false is returned.
		try {
			fileStreamSave.Close();
		}
		catch (Exception) {
		}
		return false;
	}
	
	/// <summary>
	/// Uses the same retry scheme as SaveExportListPaymentForm for the shared file. It holds a name
	/// tag, then the data, file and text type indices as decimal strings, and
	/// LoadExportListCommonForm reads them back in that order.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private bool SaveExportListCommonForm()
	{
		var intCounter = default(int);
		FileStream fileStreamSave = default(FileStream);
		BinaryWriter binWriter = default(BinaryWriter);
		while (intCounter < maxSaveAttempts) {
			try {
				fileStreamSave = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
				binWriter = new BinaryWriter(fileStreamSave);
				binWriter.Write("ExpListCom");
				binWriter.Write(intDataType.ToString());
				binWriter.Write(intFileType.ToString());
				binWriter.Write(intTextType.ToString());
				fileStreamSave.Close();
				return true;
			}
			catch (Exception) {
				try {
					fileStreamSave.Close();
				}
				catch (Exception) {
				}
				Thread.Sleep((int)timeBetweenSaveLoad);
			}
			intCounter += 1;
		}
		try {
			fileStreamSave.Close();
		}
		catch (Exception) {
		}
		return false;
	}
	
	/// <summary>
	/// Reads ExpListPmnt.frm in the order SaveExportListPaymentForm writes it; the name tag is read
	/// and discarded without a check. Any other failure, such as a locked file or an unparsable
	/// value, is retried up to maxLoadAttempts times with a pause. Each retry starts again from the
	/// top of the file. If every attempt fails, controls set before the failure keep the values
	/// they were given.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private bool LoadExportListPaymentForm()
	{
		var intCounter = default(int);
		FileStream fileStreamLoad = default(FileStream);
		BinaryReader binReader = default(BinaryReader);
		while (intCounter < maxLoadAttempts) {
			try {
				fileStreamLoad = new FileStream(formDirectory + "ExpListPmnt.frm", FileMode.Open, FileAccess.Read);
				binReader = new BinaryReader(fileStreamLoad);
				binReader.ReadString();
				this.Location = new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
				// CheckedChanged fires only when Checked actually changes. The renumbering it
				// triggers runs before the saved position texts below are assigned, so those saved
				// texts win.
				this.checkBoxBillNumber.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxOcr.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxReference.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxDate.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxAmount.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxFromAccount.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxToAccount.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxCurrency.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxAccounted.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxLB.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxFinalised.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxName.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxCustomerNumber.Checked = Convert.ToBoolean(binReader.ReadString());
				this.checkBoxOrganisationNumber.Checked = Convert.ToBoolean(binReader.ReadString());
				// Assigning Text does not raise SelectionChangeCommitted, so the restored
				// positions are kept exactly as saved, without going through ValidateComboBoxes.
				this.comboBoxBillNumber.Text = binReader.ReadString();
				this.comboBoxOcr.Text = binReader.ReadString();
				this.comboBoxReference.Text = binReader.ReadString();
				this.comboBoxAmount.Text = binReader.ReadString();
				this.comboBoxDate.Text = binReader.ReadString();
				this.comboBoxFromAccount.Text = binReader.ReadString();
				this.comboBoxToAccount.Text = binReader.ReadString();
				this.comboBoxCurrency.Text = binReader.ReadString();
				this.comboBoxLB.Text = binReader.ReadString();
				this.comboBoxFinalised.Text = binReader.ReadString();
				this.comboBoxAccounted.Text = binReader.ReadString();
				this.comboBoxName.Text = binReader.ReadString();
				this.comboBoxCustomerNumber.Text = binReader.ReadString();
				this.comboBoxOrganisationNumber.Text = binReader.ReadString();
				fileStreamLoad.Close();
				return true;
			}
			catch (Exception fileLoadException) {
				try {
					fileStreamLoad.Close();
				}
				catch (Exception) {
				}
				// A FileNotFoundException ends the loop at once and skips the pause and the
				// further attempts that other errors get. The method then returns false and leaves
				// the controls unchanged.
				if (fileLoadException is FileNotFoundException) {
					break;
				}
				Thread.Sleep((int)timeBetweenSaveLoad);
			}
			intCounter += 1;
		}
		return false;
	}
	
	/// <summary>
	/// Restores the three export indices. If the file is missing or unreadable, they keep the zeros
	/// set by DeclareCommonExportVariables. The parsed values go straight into the index fields,
	/// which ValidateFileComboBoxes then uses as array indices.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	private bool LoadExportListCommonForm()
	{
		var intCounter = default(int);
		FileStream fileStreamLoad = default(FileStream);
		BinaryReader binReader = default(BinaryReader);
		while (intCounter < maxLoadAttempts) {
			try {
				fileStreamLoad = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
				binReader = new BinaryReader(fileStreamLoad);
				binReader.ReadString();
				intDataType = Convert.ToInt16(binReader.ReadString());
				intFileType = Convert.ToInt16(binReader.ReadString());
				intTextType = Convert.ToInt16(binReader.ReadString());
				fileStreamLoad.Close();
				return true;
			}
			catch (Exception fileLoadException) {
				try {
					fileStreamLoad.Close();
				}
				catch (Exception) {
				}
				if (fileLoadException is FileNotFoundException) {
					break;
				}
				Thread.Sleep((int)timeBetweenSaveLoad);
			}
			intCounter += 1;
		}
		return false;
	}
	
	/// <summary>
	/// Leaves Export true after CloseForm hides the form; this is the only difference from Cancel,
	/// since both save the current choices.
	/// </summary>
	private void buttonOK_Click(object sender, EventArgs e)
	{
		Export = true;
		CloseForm();
	}
	
	private void buttonCancel_Click(object sender, EventArgs e)
	{
		Export = false;
		CloseForm();
	}
	
	/// <summary>
	/// Finds the index of the picked label and sets both the data type and the file type to it. For
	/// example, picking the label at index 2 also selects strFileType[2]. ValidateFileComboBoxes
	/// then redisplays both combos so the file-type combo shows the paired extension. If no label
	/// matches, the indices stay as they were and the display is reset to them.
	/// </summary>
	private void comboBoxDataType_SelectionChangeCommitted(object sender, EventArgs e)
	{
		var intCounter = default(short);
		if ((0) < (strDataType.Length)) {
			short loopTo = (short)((strDataType.Length) - 1);
			for (intCounter = 0; intCounter <= loopTo; intCounter++) {
				if ((this.comboBoxDataType.Text) == (strDataType[intCounter])) {
					intDataType = intCounter;
					intFileType = intCounter;
					break;
				}
			}
		}
		ValidateFileComboBoxes();
	}
	
	/// <summary>
	/// Changes only intTextType and does not redisplay, because the combo already shows the text
	/// that was picked.
	/// </summary>
	private void comboBoxTextType_SelectionChangeCommitted(object sender, EventArgs e)
	{
		var intCounter = default(short);
		if ((0) < (strTextType.Length)) {
			short loopTo = (short)((strTextType.Length) - 1);
			for (intCounter = 0; intCounter <= loopTo; intCounter++) {
				if ((this.comboBoxTextType.Text) == (strTextType[intCounter])) {
					intTextType = intCounter;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Changes only the file type. A later data-type pick overrides it, but a file-type pick never
	/// changes the data type.
	/// </summary>
	private void comboBoxFileType_SelectionChangeCommitted(object sender, EventArgs e)
	{
		var intCounter = default(short);
		if ((0) < (strFileType.Length)) {
			short loopTo = (short)((strFileType.Length) - 1);
			for (intCounter = 0; intCounter <= loopTo; intCounter++) {
				if ((this.comboBoxFileType.Text) == (strFileType[intCounter])) {
					intFileType = intCounter;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the position numbers of the enabled position combos unique and gapless from 1 to n,
	/// where n is the number of enabled boxes; disabled boxes are ignored. comboBoxMain is the box
	/// just changed, and its number wins. Every box text must be empty or an integer, because
	/// Convert.ToInt16 parses it.
	/// </summary>
	private void ValidateComboBoxes(ComboBox comboBoxMain)
	{
		var intListControlArrayNot = default(short);
		var intContentCounter = default(short);
		var intValueCounter = default(short);
		var maxValues = default(short);
		var intListControlArrayCounter = default(short);
		var intValue = default(int);
		var intContentCounter2 = default(short);
		var maxContent = default(short);
		var intClearCounter = default(short);
		bool valueFound;
		// The first pass counts the enabled boxes to size the array. The second pass fills it in
		// the same fixed order, and that order decides which empty box gets the lowest free number
		// first.
		if (this.comboBoxBillNumber.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxOcr.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxReference.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxAmount.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxDate.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxFromAccount.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxToAccount.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxCurrency.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxLB.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxFinalised.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxAccounted.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxName.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxCustomerNumber.Enabled)
			intListControlArrayNot += 1;
		if (this.comboBoxOrganisationNumber.Enabled)
			intListControlArrayNot += 1;
		// With no box enabled, the array is empty and the guarded loops below are skipped.
		ComboBox[] comboBoxArray = new ComboBox[intListControlArrayNot];
		intListControlArrayCounter = 0;
		if (this.comboBoxBillNumber.Enabled) {
			comboBoxArray [0] = this.comboBoxBillNumber;
			// The counter is still 0 here, so assigning 1 has the same effect as the increments
			// used for the other boxes.
			intListControlArrayCounter = 1;
		}
		if (this.comboBoxOcr.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxOcr;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxReference.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxReference;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxAmount.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxAmount;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxDate.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxDate;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxFromAccount.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxFromAccount;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxToAccount.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxToAccount;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxCurrency.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxCurrency;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxLB.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxLB;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxFinalised.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxFinalised;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxAccounted.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxAccounted;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxName.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxName;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxCustomerNumber.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxCustomerNumber;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		if (this.comboBoxOrganisationNumber.Enabled) {
			comboBoxArray [intListControlArrayCounter] = this.comboBoxOrganisationNumber;
			intListControlArrayCounter = (short)((intListControlArrayCounter) + (1));
		}
		// Caps the changed box at n. Example with four enabled boxes A=1, B=2, C=3, D=4: picking 9
		// in A gives A=4. D, which also held 4, is then cleared, and the fill pass gives it the
		// free number 1, leaving A=4, B=2, C=3, D=1.
		if (!string.IsNullOrEmpty(comboBoxMain.Text) && (Convert.ToInt16(comboBoxMain.Text)) > (intListControlArrayCounter)) {
			comboBoxMain.Text = intListControlArrayCounter.ToString();
		}
		intClearCounter = 0;
		if ((0) < (intListControlArrayNot)) {
			do {
				// If the main box's text is empty, for example because it was just disabled, this
				// matches only other empty boxes, so blanking them changes nothing.
				if ((comboBoxArray[intClearCounter].Name) != (comboBoxMain.Name) && (comboBoxArray[intClearCounter].Text) == (comboBoxMain.Text)) {
					comboBoxArray[intClearCounter].Text = "";
				}
				intClearCounter = (short)((intClearCounter) + (1));
			} while (!((intClearCounter) == (intListControlArrayNot)));
		}
		// Fill pass: for each empty enabled box, counts up from 1 to the first number no box
		// holds, trying at most n values.
		intContentCounter = 0;
		if ((0) < (intListControlArrayNot)) {
			do {
				if (string.IsNullOrEmpty(comboBoxArray[intContentCounter].Text) && (comboBoxArray[intContentCounter].Enabled)) {
					intValue = 1;
					maxValues = (short)((intListControlArrayNot) + (1));
					valueFound = true;
					// If the numbers 1 to n are all taken, valueFound stays true, no number is
					// assigned, and the box stays empty.
					while (valueFound && (intValue) < (maxValues)) {
						valueFound = false;
						intValueCounter = 0;
						do {
							if (!string.IsNullOrEmpty(comboBoxArray[intValueCounter].Text) && Convert.ToInt16(comboBoxArray[intValueCounter].Text) == intValue) {
								valueFound = true;
								break;
							}
							intValueCounter = (short)((intValueCounter) + (1));
						} while (!((intValueCounter) == (intListControlArrayNot)));
						if (valueFound) {
							intValue += 1;
						}
					}
					if (!valueFound) {
						comboBoxArray[intContentCounter].Text = intValue.ToString();
					}
				}
				intContentCounter = (short)((intContentCounter) + (1));
			} while (!((intContentCounter) == (intListControlArrayNot)));
		}
		// Compaction pass: for each k from 1 to n, if no box holds k, every larger number is
		// lowered by one to close the gap. Example: A=1 and C=3 after B was unchecked, so n=2; k=2
		// is missing, so C becomes 2.
		intContentCounter2 = 1;
		maxContent = (short)((intListControlArrayCounter) + (1));
		if ((1) < (maxContent)) {
			do {
				valueFound = false;
				intValueCounter = 0;
				if ((0) < (intListControlArrayNot)) {
					do {
						if (!string.IsNullOrEmpty(comboBoxArray[intValueCounter].Text) && Convert.ToInt16(comboBoxArray[intValueCounter].Text) == intContentCounter2) {
							valueFound = true;
							break;
						}
						intValueCounter = (short)((intValueCounter) + (1));
					} while (!((intValueCounter) == (intListControlArrayNot)));
				}
				if (!valueFound) {
					intContentCounter = 0;
					if ((0) < (intListControlArrayNot)) {
						do {
							if (!string.IsNullOrEmpty(comboBoxArray[intContentCounter].Text) && Convert.ToInt16(comboBoxArray[intContentCounter].Text) > intContentCounter2) {
								intValue = Convert.ToInt16(comboBoxArray[intContentCounter].Text) - 1;
								comboBoxArray[intContentCounter].Text = intValue.ToString();
							}
							intContentCounter = (short)((intContentCounter) + (1));
						} while (!((intContentCounter) == (intListControlArrayNot)));
					}
				}
				intContentCounter2 = (short)((intContentCounter2) + (1));
			} while (!((intContentCounter2) == (maxContent)));
		}
	}
	
	/// <summary>
	/// Unchecking disables the position box and blanks it before renumbering, so the box leaves the
	/// array and its number is freed for the compaction pass. Checking re-enables the box while its
	/// text is empty, so the fill pass gives it the lowest free number. Example: with the others at
	/// 1, 2 and 3, it gets 4.
	/// </summary>
	private void checkBoxDate_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxDate.Checked) {
			this.comboBoxDate.Enabled = false;
			this.comboBoxDate.Text = "";
		}
		else {
			this.comboBoxDate.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxDate);
	}
	
	/// <summary>
	/// Same enable, clear and renumber steps as checkBoxDate_CheckedChanged, for the bill number
	/// position.
	/// </summary>
	private void checkBoxBillNumber_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxBillNumber.Checked) {
			this.comboBoxBillNumber.Enabled = false;
			this.comboBoxBillNumber.Text = "";
		}
		else {
			this.comboBoxBillNumber.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxBillNumber);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the OCR position.
	/// </summary>
	private void checkBoxOcr_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxOcr.Checked) {
			this.comboBoxOcr.Enabled = false;
			this.comboBoxOcr.Text = "";
		}
		else {
			this.comboBoxOcr.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxOcr);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the reference position.
	/// </summary>
	private void checkBoxReference_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxReference.Checked) {
			this.comboBoxReference.Enabled = false;
			this.comboBoxReference.Text = "";
		}
		else {
			this.comboBoxReference.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxReference);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the from-account position.
	/// </summary>
	private void checkBoxFromAccount_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxFromAccount.Checked) {
			this.comboBoxFromAccount.Enabled = false;
			this.comboBoxFromAccount.Text = "";
		}
		else {
			this.comboBoxFromAccount.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxFromAccount);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the to-account position.
	/// </summary>
	private void checkBoxToAccount_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxToAccount.Checked) {
			this.comboBoxToAccount.Enabled = false;
			this.comboBoxToAccount.Text = "";
		}
		else {
			this.comboBoxToAccount.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxToAccount);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the amount position.
	/// </summary>
	private void checkBoxAmount_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxAmount.Checked) {
			this.comboBoxAmount.Enabled = false;
			this.comboBoxAmount.Text = "";
		}
		else {
			this.comboBoxAmount.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxAmount);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the currency position.
	/// </summary>
	private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxCurrency.Checked) {
			this.comboBoxCurrency.Enabled = false;
			this.comboBoxCurrency.Text = "";
		}
		else {
			this.comboBoxCurrency.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxCurrency);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the LB position.
	/// </summary>
	private void checkBoxLB_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxLB.Checked) {
			this.comboBoxLB.Enabled = false;
			this.comboBoxLB.Text = "";
		}
		else {
			this.comboBoxLB.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxLB);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the finalised position.
	/// </summary>
	private void checkBoxFinalised_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxFinalised.Checked) {
			this.comboBoxFinalised.Enabled = false;
			this.comboBoxFinalised.Text = "";
		}
		else {
			this.comboBoxFinalised.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxFinalised);
	}
	
	/// <summary>
	/// Same steps as checkBoxDate_CheckedChanged, for the accounted position.
	/// </summary>
	private void checkBoxAccounted_CheckedChanged(object sender, EventArgs e)
	{
		if (!this.checkBoxAccounted.Checked) {
			this.comboBoxAccounted.Enabled = false;
			this.comboBoxAccounted.Text = "";
		}
		else {
			this.comboBoxAccounted.Enabled = true;
		}
		ValidateComboBoxes(this.comboBoxAccounted);
	}
	
	/// <summary>
	/// A user's pick in a position combo renumbers the others around it; this box is passed as the
	/// one whose number is kept.
	/// </summary>
	private void comboBoxDate_SelectionChangeCommitted(object sender, EventArgs e)
	{
		ValidateComboBoxes(this.comboBoxDate);
	}
	
	/// <summary>
	/// As for the date box: the picked bill number position is kept and clashing boxes are
	/// renumbered.
	/// </summary>
	private void comboBoxBillNumber_SelectionChangeCommitted(object sender, EventArgs e)
	{
		ValidateComboBoxes(this.comboBoxBillNumber);
	}
	
	/// <summary>
	/// As for the date box, with the OCR position as the one kept.
	/// </summary>
	private void comboBoxOcr_SelectionChangeCommitted(object sender, EventArgs e)
	{
		ValidateComboBoxes(this.comboBoxOcr);
	}
	
	/// <summary>
	/// As for the date box, with the reference position as the one kept.
	/// </summary>
	private void comboBoxReference_SelectionChangeCommitted(object sender, EventArgs e)
	{
		ValidateComboBoxes(this.comboBoxReference);
	}
	
	/// <summary>
	/// As for the date box, with the from-account position as the one kept.
	/// </summary>
	private void comboBoxFromAccount_SelectionChangeCommitted(object sender, EventArgs e)
	{
		ValidateComboBoxes(this.comboBoxFromAccount);
	}
	
	/// <summary>
	/// As for the date box, with the to-account position as the one kept.
	/// </summary>
	private void comboBoxToAccount_SelectionChangeCommitted(object sender, EventArgs e)
	{
		ValidateComboBoxes(this.comboBoxToAccount);
	}
}

}
