/*
 * Lets the user pick which bill fields go into an export list, give each chosen field a position
 * from 1 to 28, and choose the delimiter, file extension and text quoting, with every choice kept
 * between sessions. The first Load fills the combo boxes and restores earlier choices from two
 * binary files in formDirectory: ExpListCom.frm holds the three format indexes and ExpListBill.frm
 * holds the window position, checkboxes and positions. Each activation after the form is reopened
 * reloads settings, connection and user. OK, Cancel and closing all set Export and go through
 * CloseForm, which writes both files back and hides the form instead of disposing it.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi {
    public partial class ExportListBill : Form {
        /// <summary>
        /// Only acts when loggedInUser.Admin is true; otherwise the user object is left unchanged.
        /// It sets Read, SaveNew, SaveChanges and Delete to UserAccess.Full for all ten areas, sets
        /// the six MaxSearchResults values to 32766, and turns on the seven edit flags.
        /// </summary>
        private void EnsureFullRightsForAdmin() {
            //If the user is set as admin, then the user will have full rights
            bool boolTrue = true;
            // Same as testing loggedInUser.Admin directly; boolTrue is always true.
            if(loggedInUser.Admin == boolTrue) {
                //Security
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

                //Edit
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                // This is the user's export right, a separate member from the form's own Export
                // flag that the OK and Cancel buttons set.
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        /// <summary>
        /// Builds the option lists for the three format combo boxes and resets their selected
        /// indexes to 0. The data type and text type lists depend on selectedLanguage, and any
        /// language code other than en, no, de or fi gets the Swedish texts. It has to run before
        /// the combo boxes are filled and before LoadExportListCommonForm, which overwrites these
        /// indexes.
        /// </summary>
        private void DeclareCommonExportVariables() {
            // Index 0 is the default whenever ExpListCom.frm is missing or unreadable, so
            // ValidateFileComboBoxes then shows the first entry of each list.
            this.intDataType = 0;
            this.intFileType = 0;
            this.intTextType = 0;

            // Three entries, so intDataType must stay within 0 to 2. The position of each entry is
            // what gets saved, not its text, so the saved choice survives a change of language.
            this.strDataType = new string[3];
            if(this.selectedLanguage == "en") {
                this.strDataType[0] = "Semi-colon delimited";
                this.strDataType[1] = "Colon delimited";
                this.strDataType[2] = "Tab delimited";
            } else if(this.selectedLanguage == "no") {
                this.strDataType[0] = "Semikolonavgrenset";
                this.strDataType[1] = "Kolonavgrenset";
                this.strDataType[2] = "Tabavgrenset";
            } else if(this.selectedLanguage == "de") {
                this.strDataType[0] = "Semikolonsepareret";
                this.strDataType[1] = "Kolonsepareret";
                this.strDataType[2] = "Tabulatorsepareret";
            } else if(this.selectedLanguage == "fi") {
                this.strDataType[0] = "Semi-colon rajoitettu";
                this.strDataType[1] = "Colon rajoitettu";
                this.strDataType[2] = "Tab rajoitettu";
            } else {//Default is sv
                this.strDataType[0] = "Semikolonavgränsad";
                this.strDataType[1] = "Kolonavgränsad";
                this.strDataType[2] = "Tabbavgränsad";
            }

            // Four entries, one more than the other two lists, so intFileType can range from 0 to
            // 3. These are not translated.
            this.strFileType = new string[] {"SKV", "CSV", "TSV", "TXT"};

            // Three entries, so intTextType must stay within 0 to 2.
            this.strTextType = new string[3];
            if(this.selectedLanguage == "en") {
                this.strTextType[0] = "None";
                this.strTextType[1] = "Number starting with 0";
                this.strTextType[2] = "All text";
            } else if(this.selectedLanguage == "no") {
                this.strTextType[0] = "Ingen";
                this.strTextType[1] = "Nummer som begynner med 0";
                this.strTextType[2] = "All tekst";
            } else if(this.selectedLanguage == "de") {
                this.strTextType[0] = "Ingen";
                this.strTextType[1] = "Nummer begyndende med 0";
                this.strTextType[2] = "Al tekst";
            } else if(this.selectedLanguage == "fi") {
                this.strTextType[0] = "Ei mitään";
                this.strTextType[1] = "Numero, joka alkaa 0";
                this.strTextType[2] = "Kaikki teksti";
            } else {//Default is sv
                this.strTextType[0] = "Ingen";
                this.strTextType[1] = "Nummer som börjar på 0";
                this.strTextType[2] = "All text";
            }
        }

        /// <summary>
        /// WinForms raises Load before the form is first shown. The boolLoadFinished guard makes
        /// sure the one-time setup runs once for each instance, even though the form is only hidden
        /// between uses.
        /// </summary>
        private void ExportListBill_Load(object sender, EventArgs e) {
            if(!this.boolLoadFinished) {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Does the one-time setup in a fixed order: it builds the format lists, restores the saved
        /// format indexes and shows them, fills the position combo boxes, restores the saved field
        /// choices, and finally sizes and checks the form.
        /// </summary>
        private void LoadAtFirstRun() {
            // Set first, so the guard in ExportListBill_Load holds even if a later step throws.
            this.boolLoadFinished = true;

            //Common
            DeclareCommonExportVariables();
            // Items keep the array order, so a combo box item index matches the int*Type index
            // used by ValidateFileComboBoxes and saved by SaveExportListCommonForm.
            for(short j = 0; j < this.strDataType.Length; j++) {
                this.comboBoxDataType.Items.Add(this.strDataType[j]);
            }
            for(short j = 0; j < this.strFileType.Length; j++) {
                this.comboBoxFileType.Items.Add(this.strFileType[j]);
            }
            for(short j = 0; j < this.strTextType.Length; j++) {
                this.comboBoxTextType.Items.Add(this.strTextType[j]);
            }

            DeclareCommonParameters();
            // Clearing formOpen here makes the next Activated event run its loading block.
            formOpen = false;

            // Stays empty for s = 0, so item 0 of each position combo box is a blank entry meaning
            // no position chosen.
            string fixedSelectionString = "";
            // Adds 29 items to each of the 28 position combo boxes: the blank entry, then "1" to
            // "28", one number per field that can be exported.
            for(short s = 0; s < 29; s++) {
                if(s > 0) {
                    fixedSelectionString = s.ToString();
                }
                this.comboBoxCountry.Items.Add(fixedSelectionString);
                this.comboBoxCity.Items.Add(fixedSelectionString);
                this.comboBoxZipCode.Items.Add(fixedSelectionString);
                this.comboBoxAddress2.Items.Add(fixedSelectionString);
                this.comboBoxAddress1.Items.Add(fixedSelectionString);
                this.comboBoxName.Items.Add(fixedSelectionString);
                this.comboBoxCustomerNumber.Items.Add(fixedSelectionString);
                this.comboBoxTermDays.Items.Add(fixedSelectionString);
                this.comboBoxPriceExcl.Items.Add(fixedSelectionString);
                this.comboBoxPriceIncl.Items.Add(fixedSelectionString);
                this.comboBoxPaid.Items.Add(fixedSelectionString);
                this.comboBoxCollect.Items.Add(fixedSelectionString);
                this.comboBoxRemind.Items.Add(fixedSelectionString);
                this.comboBoxTerminated.Items.Add(fixedSelectionString);
                this.comboBoxBillNumber.Items.Add(fixedSelectionString);
                this.comboBoxOcr.Items.Add(fixedSelectionString);
                this.comboBoxBillDate.Items.Add(fixedSelectionString);
                this.comboBoxDueDate.Items.Add(fixedSelectionString);
                this.comboBoxAccounted.Items.Add(fixedSelectionString);
                this.comboBoxCurrency.Items.Add(fixedSelectionString);
                this.comboBoxBilled.Items.Add(fixedSelectionString);
                this.comboBoxOrganisationNumber.Items.Add(fixedSelectionString);
                this.comboBoxFeeExcl.Items.Add(fixedSelectionString);
                this.comboBoxFeeIncl.Items.Add(fixedSelectionString);
                this.comboBoxPriceFeeExcl.Items.Add(fixedSelectionString);
                this.comboBoxPriceFeeIncl.Items.Add(fixedSelectionString);
                this.comboBoxPaymentReceived.Items.Add(fixedSelectionString);
                this.comboBoxPaymentLeft.Items.Add(fixedSelectionString);
            }

            // Must come after DeclareCommonExportVariables and before ValidateFileComboBoxes. If
            // the file is missing or unreadable, the indexes stay 0 and the first entries are
            // shown.
            LoadExportListCommonForm();
            ValidateFileComboBoxes();

            // A field's position combo box is disabled when its checkbox is not checked, so a
            // position can only be chosen for a field that is selected.
            if(!this.checkBoxCountry.Checked) {
                this.comboBoxCountry.Enabled = false;
            }
            if(!this.checkBoxCity.Checked) {
                this.comboBoxCity.Enabled = false;
            }
            if(!this.checkBoxZipCode.Checked) {
                this.comboBoxZipCode.Enabled = false;
            }
            if(!this.checkBoxAddress2.Checked) {
                this.comboBoxAddress2.Enabled = false;
            }
            if(!this.checkBoxAddress1.Checked) {
                this.comboBoxAddress1.Enabled = false;
            }
            if(!this.checkBoxName.Checked) {
                this.comboBoxName.Enabled = false;
            }
            if(!this.checkBoxCustomerNumber.Checked) {
                this.comboBoxCustomerNumber.Enabled = false;
            }
            if(!this.checkBoxTermDays.Checked) {
                this.comboBoxTermDays.Enabled = false;
            }
            if(!this.checkBoxPriceExcl.Checked) {
                this.comboBoxPriceExcl.Enabled = false;
            }
            if(!this.checkBoxPriceIncl.Checked) {
                this.comboBoxPriceIncl.Enabled = false;
            }
            if(!this.checkBoxPaid.Checked) {
                this.comboBoxPaid.Enabled = false;
            }
            if(!this.checkBoxCollect.Checked) {
                this.comboBoxCollect.Enabled = false;
            }
            if(!this.checkBoxRemind.Checked) {
                this.comboBoxRemind.Enabled = false;
            }
            if(!this.checkBoxTerminated.Checked) {
                this.comboBoxTerminated.Enabled = false;
            }
            if(!this.checkBoxBillNumber.Checked) {
                this.comboBoxBillNumber.Enabled = false;
            }
            if(!this.checkBoxOcr.Checked) {
                this.comboBoxOcr.Enabled = false;
            }
            if(!this.checkBoxBillDate.Checked) {
                this.comboBoxBillDate.Enabled = false;
            }
            if(!this.checkBoxDueDate.Checked) {
                this.comboBoxDueDate.Enabled = false;
            }
            if(!this.checkBoxAccounted.Checked) {
                this.comboBoxAccounted.Enabled = false;
            }
            if(!this.checkBoxCurrency.Checked) {
                this.comboBoxCurrency.Enabled = false;
            }
            if(!this.checkBoxBilled.Checked) {
                this.comboBoxBilled.Enabled = false;
            }
            if(!this.checkBoxOrganisationNumber.Checked) {
                this.comboBoxOrganisationNumber.Enabled = false;
            }
            if(!this.checkBoxFeeExcl.Checked) {
                this.comboBoxFeeExcl.Enabled = false;
            }
            if(!this.checkBoxFeeIncl.Checked) {
                this.comboBoxFeeIncl.Enabled = false;
            }
            if(!this.checkBoxPriceFeeExcl.Checked) {
                this.comboBoxPriceFeeExcl.Enabled = false;
            }
            if(!this.checkBoxPriceFeeIncl.Checked) {
                this.comboBoxPriceFeeIncl.Enabled = false;
            }
            if(!this.checkBoxPaymentReceived.Checked) {
                this.comboBoxPaymentReceived.Enabled = false;
            }
            if(!this.checkBoxPaymentLeft.Checked) {
                this.comboBoxPaymentLeft.Enabled = false;
            }

            // Restores the window location, the 28 checkbox states and the 28 position texts. If
            // ExpListBill.frm does not exist yet, the controls keep their designer defaults.
            LoadExportListBillForm();

            ResizeFormOnce(this);
            CheckFormValues(this);
        }

        /// <summary>
        /// Shows the text of each selected index in its combo box. The indexes come from
        /// LoadExportListCommonForm when its file could be read, or else are the zeros set by
        /// DeclareCommonExportVariables. A stored index beyond an array's length throws
        /// IndexOutOfRangeException here, for example intFileType = 4 against the four file types.
        /// </summary>
        private void ValidateFileComboBoxes() {
            this.comboBoxDataType.Text = this.strDataType[this.intDataType];
            this.comboBoxFileType.Text = this.strFileType[this.intFileType];
            this.comboBoxTextType.Text = this.strTextType[this.intTextType];
        }

        /// <summary>
        /// Activated fires on every focus change. The formOpen flag limits the loading to the first
        /// activation after each opening. CloseForm clears the flag again, so the next opening
        /// reloads settings, connection and user.
        /// </summary>
        private void ExportListBill_Activated(object sender, EventArgs e) {
            bool boolTrue = true;
            if(this.formOpen != boolTrue) {
                this.formOpen = boolTrue;
                // Starts each opening with Export false. It becomes true only when the form is
                // hidden through buttonOK_Click.
                this.Export = false;

                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                
                LoadCurrentConnection();
                LoadCurrentUser();
                // LoadUserSettings is only tried after GetDatabaseFromServer succeeds, and either
                // failure shows the same message. formOpen stays true either way, so neither call
                // is retried until the form is closed and shown again.
                if(!GetDatabaseFromServer(this.currentConnectionName)) {
                    NoConnectionToServerMessage();
                } else if(!LoadUserSettings(this.currentUserName, this.currentUserPassword)) {
                    NoConnectionToServerMessage();
                } 
            }
        }

        private void ExportListBill_FormClosing(object sender, FormClosingEventArgs e) {
            // Without this cancel the form would be disposed, and the next Show on the same
            // instance would fail. Application exit and system shutdown are allowed to close it.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            // The close box counts as a cancel. CloseForm runs even when the close is not
            // cancelled, so both files are also saved on application exit.
            this.Export = false;
            CloseForm();
        }

        /// <summary>
        /// Shared by OK, Cancel and closing. Both save results are ignored, so a failed save still
        /// hides the form. Clearing formOpen lets the next Activated reload everything.
        /// </summary>
        private void CloseForm() {
            SaveExportListBillForm();
            SaveExportListCommonForm();

            this.formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Rewrites ExpListBill.frm in full as a sequence of length-prefixed strings: an
        /// identifier, the X and Y location, 28 checkbox values written as "True" or "False", and
        /// 28 position texts. LoadExportListBillForm reads them back in exactly this order, so
        /// adding, removing or reordering a field must be done in both methods or older files will
        /// load into the wrong controls. Returns true on the first attempt that writes everything,
        /// and false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveExportListBillForm() {
            FileStream fileStream = null;
            // Each failed attempt closes whatever stream was opened and waits timeBetweenSaveLoad
            // milliseconds before trying again. If maxSaveAttempts is 0 no attempt is made,
            // fileStream stays null, and the method returns false.
            for(int i = 0; i < this.maxSaveAttempts; i++) {
                try {
                    // FileMode.Create truncates an existing file, so each attempt starts from an
                    // empty file and a retry never appends to a half-written one.
                    fileStream = new FileStream(this.formDirectory + "ExpListBill.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter((Stream)fileStream);

                    // Read back but not checked by LoadExportListBillForm.
                    binaryWriter.Write("ExpListBill");//identifier

                    // Coordinates are stored as text. The loader parses them with Convert.ToInt16,
                    // so they must fit in -32768 to 32767.
                    binaryWriter.Write(this.Location.X.ToString());
                    binaryWriter.Write(this.Location.Y.ToString());
                    // Written in the same field order as the position combo boxes below and as the
                    // loader reads them.
                    binaryWriter.Write(checkBoxCountry.Checked.ToString());
                    binaryWriter.Write(checkBoxCity.Checked.ToString());
                    binaryWriter.Write(checkBoxZipCode.Checked.ToString());
                    binaryWriter.Write(checkBoxAddress2.Checked.ToString());
                    binaryWriter.Write(checkBoxAddress1.Checked.ToString());
                    binaryWriter.Write(checkBoxName.Checked.ToString());
                    binaryWriter.Write(checkBoxCustomerNumber.Checked.ToString());
                    binaryWriter.Write(checkBoxTermDays.Checked.ToString());
                    binaryWriter.Write(checkBoxPriceExcl.Checked.ToString());
                    binaryWriter.Write(checkBoxPriceIncl.Checked.ToString());
                    binaryWriter.Write(checkBoxPaid.Checked.ToString());
                    binaryWriter.Write(checkBoxCollect.Checked.ToString());
                    binaryWriter.Write(checkBoxRemind.Checked.ToString());
                    binaryWriter.Write(checkBoxTerminated.Checked.ToString());
                    binaryWriter.Write(checkBoxBillNumber.Checked.ToString());
                    binaryWriter.Write(checkBoxOcr.Checked.ToString());
                    binaryWriter.Write(checkBoxBillDate.Checked.ToString());
                    binaryWriter.Write(checkBoxDueDate.Checked.ToString());
                    binaryWriter.Write(checkBoxAccounted.Checked.ToString());
                    binaryWriter.Write(checkBoxCurrency.Checked.ToString());
                    binaryWriter.Write(checkBoxBilled.Checked.ToString());
                    binaryWriter.Write(checkBoxOrganisationNumber.Checked.ToString());
                    binaryWriter.Write(checkBoxFeeExcl.Checked.ToString());
                    binaryWriter.Write(checkBoxFeeIncl.Checked.ToString());
                    binaryWriter.Write(checkBoxPriceFeeExcl.Checked.ToString());
                    binaryWriter.Write(checkBoxPriceFeeIncl.Checked.ToString());
                    binaryWriter.Write(checkBoxPaymentReceived.Checked.ToString());
                    binaryWriter.Write(checkBoxPaymentLeft.Checked.ToString());

                    // Each position is saved as the raw combo box text, so a blank entry is stored
                    // as an empty string and is restored as blank.
                    binaryWriter.Write(this.comboBoxCountry.Text);
                    binaryWriter.Write(this.comboBoxCity.Text);
                    binaryWriter.Write(this.comboBoxZipCode.Text);
                    binaryWriter.Write(this.comboBoxAddress2.Text);
                    binaryWriter.Write(this.comboBoxAddress1.Text);
                    binaryWriter.Write(this.comboBoxName.Text);
                    binaryWriter.Write(this.comboBoxCustomerNumber.Text);
                    binaryWriter.Write(this.comboBoxTermDays.Text);
                    binaryWriter.Write(this.comboBoxPriceExcl.Text);
                    binaryWriter.Write(this.comboBoxPriceIncl.Text);
                    binaryWriter.Write(this.comboBoxPaid.Text);
                    binaryWriter.Write(this.comboBoxCollect.Text);
                    binaryWriter.Write(this.comboBoxRemind.Text);
                    binaryWriter.Write(this.comboBoxTerminated.Text);
                    binaryWriter.Write(this.comboBoxBillNumber.Text);
                    binaryWriter.Write(this.comboBoxOcr.Text);
                    binaryWriter.Write(this.comboBoxBillDate.Text);
                    binaryWriter.Write(this.comboBoxDueDate.Text);
                    binaryWriter.Write(this.comboBoxAccounted.Text);
                    binaryWriter.Write(this.comboBoxCurrency.Text);
                    binaryWriter.Write(this.comboBoxBilled.Text);
                    binaryWriter.Write(this.comboBoxOrganisationNumber.Text);
                    binaryWriter.Write(this.comboBoxFeeExcl.Text);
                    binaryWriter.Write(this.comboBoxFeeIncl.Text);
                    binaryWriter.Write(this.comboBoxPriceFeeExcl.Text);
                    binaryWriter.Write(this.comboBoxPriceFeeIncl.Text);
                    binaryWriter.Write(this.comboBoxPaymentReceived.Text);
                    binaryWriter.Write(this.comboBoxPaymentLeft.Text);

                    // Closing the FileStream flushes its buffer to disk. Only after that does the
                    // attempt count as saved.
                    fileStream.Close();

                    return true;
                } catch(Exception) {
                    try {
                        fileStream.Close();
                    } catch(Exception) { }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            // Reached only after every attempt failed. The stream from the last attempt was
            // already closed in its catch, so this Close is a second, guarded one.
            try {
                fileStream.Close();
            } catch(Exception) { }
            return false;
        }

        /// <summary>
        /// Same retry pattern as SaveExportListBillForm, applied to ExpListCom.frm, which holds the
        /// identifier and the three format indexes written as decimal strings.
        /// </summary>
        private bool SaveExportListCommonForm() {
            FileStream fileStream = null;
            for(int i = 0; i < this.maxSaveAttempts; i++) {
                try {
                    fileStream = new FileStream(this.formDirectory + "ExpListCom.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter((Stream)fileStream);

                    binaryWriter.Write("ExpListCom");//identifier

                    // Stores the index, not the display text, so that the file works in any
                    // language.
                    binaryWriter.Write(this.intDataType.ToString());
                    binaryWriter.Write(this.intFileType.ToString());
                    binaryWriter.Write(this.intTextType.ToString());

                    fileStream.Close();

                    return true;
                } catch(Exception) {
                    try {
                        fileStream.Close();
                    } catch(Exception) { }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            try {
                fileStream.Close();
            } catch(Exception) { }
            return false;
        }

        /// <summary>
        /// Mirror of SaveExportListBillForm. It reads the same strings in the same order and
        /// assigns each one directly to its control. If a read or conversion fails partway, the
        /// controls already assigned keep their new values, and the next attempt reopens the file
        /// and starts over from the beginning.
        /// </summary>
        private bool LoadExportListBillForm() {
            FileStream fileStream = null;
            for(int i = 0; i < this.maxLoadAttempts; i++) {
                try {
                    // FileAccess.Read opens the file read-only.
                    fileStream = new FileStream(this.formDirectory + "ExpListBill.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader((Stream)fileStream);

                    // Skips the identifier string without comparing it to "ExpListBill".
                    binaryReader.ReadString();//identifier

                    // A stored coordinate such as "40000" is outside the Int16 range. It throws
                    // OverflowException, which is retried like any other failure and so fails
                    // every attempt.
                    System.Drawing.Point location = new System.Drawing.Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
                    this.Location = location;
                    // Convert.ToBoolean accepts "True" and "False" in any letter case. Any other
                    // text throws FormatException and counts as a failed attempt.
                    this.checkBoxCountry.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxCity.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxZipCode.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxAddress2.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxAddress1.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxName.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxCustomerNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxTermDays.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPriceExcl.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPriceIncl.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPaid.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxCollect.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxRemind.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxTerminated.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxBillNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxOcr.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxBillDate.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxDueDate.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxAccounted.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxCurrency.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxBilled.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxOrganisationNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxFeeExcl.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxFeeIncl.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPriceFeeExcl.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPriceFeeIncl.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPaymentReceived.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPaymentLeft.Checked = Convert.ToBoolean(binaryReader.ReadString());

                    // Text is assigned as stored, without checking it against the combo box items.
                    this.comboBoxCountry.Text  = binaryReader.ReadString();
                    this.comboBoxCity.Text = binaryReader.ReadString();
                    this.comboBoxZipCode.Text = binaryReader.ReadString();
                    this.comboBoxAddress2.Text = binaryReader.ReadString();
                    this.comboBoxAddress1.Text = binaryReader.ReadString();
                    this.comboBoxName.Text = binaryReader.ReadString();
                    this.comboBoxCustomerNumber.Text = binaryReader.ReadString();
                    this.comboBoxTermDays.Text = binaryReader.ReadString();
                    this.comboBoxPriceExcl.Text = binaryReader.ReadString();
                    this.comboBoxPriceIncl.Text = binaryReader.ReadString();
                    this.comboBoxPaid.Text = binaryReader.ReadString();
                    this.comboBoxCollect.Text = binaryReader.ReadString();
                    this.comboBoxRemind.Text = binaryReader.ReadString();
                    this.comboBoxTerminated.Text = binaryReader.ReadString();
                    this.comboBoxBillNumber.Text = binaryReader.ReadString();
                    this.comboBoxOcr.Text = binaryReader.ReadString();
                    this.comboBoxBillDate.Text = binaryReader.ReadString();
                    this.comboBoxDueDate.Text = binaryReader.ReadString();
                    this.comboBoxAccounted.Text = binaryReader.ReadString();
                    this.comboBoxCurrency.Text = binaryReader.ReadString();
                    this.comboBoxBilled.Text = binaryReader.ReadString();
                    this.comboBoxOrganisationNumber.Text = binaryReader.ReadString();
                    this.comboBoxFeeExcl.Text = binaryReader.ReadString();
                    this.comboBoxFeeIncl.Text = binaryReader.ReadString();
                    this.comboBoxPriceFeeExcl.Text = binaryReader.ReadString();
                    this.comboBoxPriceFeeIncl.Text = binaryReader.ReadString();
                    this.comboBoxPaymentReceived.Text = binaryReader.ReadString();
                    this.comboBoxPaymentLeft.Text = binaryReader.ReadString();

                    fileStream.Close();

                    return true;
                } catch(Exception ex) {
                    try {
                        fileStream.Close();
                    } catch(Exception) { }
                    if(ex is FileNotFoundException) {
                        return false;
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// Restores intDataType, intFileType and intTextType from ExpListCom.frm. It does not check
        /// them against the array lengths; ValidateFileComboBoxes uses them as indexes afterwards.
        /// </summary>
        private bool LoadExportListCommonForm() {
            FileStream fileStream = null;
            for(int i = 0; i < this.maxLoadAttempts; i++) {
                try {
                    fileStream = new FileStream(this.formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader((Stream)fileStream);

                    binaryReader.ReadString();//identifier

                    // Convert.ToInt16 parses the decimal text written by SaveExportListCommonForm.
                    // Non-numeric text throws and the attempt is retried.
                    this.intDataType = Convert.ToInt16(binaryReader.ReadString());
                    this.intFileType = Convert.ToInt16(binaryReader.ReadString());
                    this.intTextType = Convert.ToInt16(binaryReader.ReadString());

                    fileStream.Close();

                    return true;
                } catch(Exception ex) {
                    try {
                        fileStream.Close();
                    } catch(Exception) { }
                    // A missing file is the normal first-run case, and the zero indexes from
                    // DeclareCommonExportVariables stay in place.
                    if(ex is FileNotFoundException) {
                        return false;
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// The only path that leaves Export true when the form is hidden. It saves and hides the
        /// form through CloseForm, like Cancel.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e) {
            this.Export = true;

            CloseForm();
        }

        /// <summary>
        /// Saves the current choices just as OK does. The only difference is that Export ends
        /// false.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e) {
            this.Export = false;

            CloseForm();
        }
    }
}
