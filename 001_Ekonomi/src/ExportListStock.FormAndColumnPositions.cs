/*
 * Backs a stock-list export dialog where the user ticks which columns to export (date, quantity,
 * balance, transaction, description, supplier), gives each ticked column a position number, and
 * picks a delimiter, a file extension and a text option. The first Load fills the option and
 * position lists and restores the last choices from two binary files in formDirectory. Each
 * Activated after the form was hidden reloads server, connection and user settings. Ticking and
 * selection events call ValidateComboBoxes, which keeps the enabled columns numbered 1..n with no
 * repeats or gaps. OK and Cancel set Export, and CloseForm saves both files and hides the form
 * instead of disposing it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace Ekonomi {
    public partial class ExportListStock : Form {

        /// <summary>
        /// Holds a table name and a display name, both starting as empty strings.
        /// </summary>
        private class MainDatabaseTables{
            public string Name;
            public string ShowName;

            public MainDatabaseTables(){
                string blank="";

                Name = blank;
                ShowName = blank;
            }//MainDatabaseTables
        }//MainDatabaseTables class

        /// <summary>
        /// Holds a pair of double values with a name; the constructor zeroes the numbers and
        /// empties the name.
        /// </summary>
        private class DocumentSize{
            public double X;
            public double Y;
            public string Name;

            public DocumentSize(){
                X = 0;
                Y = 0;
                Name = "";
            }//DocumentSize

            /// <summary>
            /// Overwrites all three fields with those of the given instance, so a null argument
            /// throws NullReferenceException.
            /// </summary>
            public void Copy(DocumentSize copy){
               X = copy.X ;
               Y = copy.Y ;
               Name = copy.Name;
            }//Copy
        }//DocumentSize class

        /// <summary>
        /// Holds a user name, password, short values per area and three feature flags; the
        /// constructor sets the numbers to 0 and the flags to false.
        /// </summary>
        private class Users{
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


            public Users(){
                string blank="";

                Name = blank;
                Password=blank;
                Administrator = 0;
                Customer= 0;
                Product= 0;
                Order= 0;
                Bill= 0;
                Print= false;
                Settings= false;
                Backup= false;
            }//Users

            /// <summary>
            /// Copies all ten fields from the given instance into this one; it does not create a
            /// new object.
            /// </summary>
            public void Copy(Users copy){
               Name = copy.Name ;
               Password =copy.Password ;
               Customer =copy.Customer ;
               Administrator= copy.Administrator ;
               Product =copy.Product ;
               Order =copy.Order ;
               Bill =copy.Bill ;
               Print =copy.Print ;
               Settings =copy.Settings;
               Backup =copy.Backup ;
            }//Copy
        }//Users class

        /// <summary>
        /// Only acts when loggedInUser.Admin is true: every read, save-new, save-changes and delete
        /// right it lists is set to UserAccess.Full, and every feature flag it lists is set to
        /// true. A non-admin user is left exactly as loaded.
        /// </summary>
        private void EnsureFullRightsForAdmin(){
            bool boolTrue =true;
            if (loggedInUser.Admin == boolTrue) {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Each search limit set in this block uses the same cap of 32766.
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

                // These feature flags switch on printing, settings, backup, print templates, mass
                // update, export and email for the admin.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }//LoggedInUserAdmin is true
        }//EnsureFullRightsForAdmin

        /// <summary>
        /// Resets the three selected indices to 0 and builds the label arrays that the combo boxes
        /// and ValidateFileComboBoxes index into, so it must run before those lists are filled.
        /// </summary>
        private void DeclareCommonExportVariables(){
            intDataType = 0;
            intFileType = 0;
            intTextType = 0;

            // The three delimiter labels are kept in index order, because
            // comboBoxDataType_SelectionChangeCommitted turns the chosen label back into its
            // index.
            strDataType = new string[3];

            // Only the exact codes "en", "no", "de" and "fi" are matched; any other value,
            // including null, falls through to the last set of labels.
            if (selectedLanguage == "en"){
                strDataType[0] = "Semi-colon delimited";
                strDataType[1] = "Colon delimited";
                strDataType[2] = "Tab delimited";
            }else if (selectedLanguage == "no"){
                strDataType[0] = "Semikolonavgrenset";
                strDataType[1] = "Kolonavgrenset";
                strDataType[2] = "Tabavgrenset";
            } else if (selectedLanguage == "de"){
                strDataType[0] = "Semikolonsepareret";
                strDataType[1] = "Kolonsepareret";
                strDataType[2] = "Tabulatorsepareret";
            } else if (selectedLanguage == "fi"){
                strDataType[0] = "Semi-colon rajoitettu";
                strDataType[1] = "Colon rajoitettu";
                strDataType[2] = "Tab rajoitettu";
            } else{
                strDataType[0] = "Semikolonavgränsad";
                strDataType[1] = "Kolonavgränsad";
                strDataType[2] = "Tabbavgränsad";
            }//Language

            // The extension list has four entries but the delimiter list has three. Picking
            // delimiter index 0, 1 or 2 also picks the extension at that index, so "TXT" at index
            // 3 can only be chosen from comboBoxFileType directly.
            strFileType = new string[]{
                "SKV",
                "CSV",
                "TSV",
                "TXT"
            };//strFileType

            // The three text options are matched back to their index by
            // comboBoxTextType_SelectionChangeCommitted, so their order must stay fixed across all
            // languages.
            strTextType = new string[3];
            if (selectedLanguage == "en"){
                strTextType[0] = "None";
                strTextType[1] = "Number starting with 0";
                strTextType[2] = "All text";
            }else if (selectedLanguage == "no"){
                strTextType[0] = "Ingen";
                strTextType[1] = "Nummer som begynner med 0";
                strTextType[2] = "All tekst";
            } else if (selectedLanguage == "de"){
                strTextType[0] = "Ingen";
                strTextType[1] = "Nummer begyndende med 0";
                strTextType[2] = "Al tekst";
            } else if (selectedLanguage == "fi"){
                strTextType[0] = "Ei mitään";
                strTextType[1] = "Numero, joka alkaa 0";
                strTextType[2] = "Kaikki teksti";
            } else{
                strTextType[0] = "Ingen";
                strTextType[1] = "Nummer som börjar på 0";
                strTextType[2] = "All text";
            }//Language
        }//DeclareCommonExportVariables

        /// <summary>
        /// boolLoadFinished stops LoadAtFirstRun from running again, so the lists are not filled
        /// twice if Load fires more than once.
        /// </summary>
        private void ExportListStock_Load(System.Object sender, System.EventArgs e) {
            if (boolLoadFinished == false){
                LoadAtFirstRun();
            }//boolLoadFinished
        }//ExportListStock_Load

        /// <summary>
        /// Fills the lists, restores the saved choices and sets the initial enabled state. The
        /// order matters: the labels must exist before saved indices are shown, and the position
        /// lists must be filled before saved position texts are restored.
        /// </summary>
        private void LoadAtFirstRun() {
            // The flag is set first, so it stays set even if a later step throws.
            boolLoadFinished = true;


            DeclareCommonExportVariables();
            
            // A do-while body always runs once, so each loop is guarded by a length check to avoid
            // indexing an empty array.
            if (0 < strDataType.Length){
                int x = 0;
                do{
                    comboBoxDataType.Items.Add(strDataType[x]);
                    x += 1;
                }while(x < strDataType.Length);
            }//strDataType.Length

            if (0 < strFileType.Length){
                int x = 0;
                do{
                    comboBoxFileType.Items.Add(strFileType[x]);
                    x += 1;
                }while(x < strFileType.Length);
            }//strFileType.Length

            if (0 < strTextType.Length){
                int x = 0;
                do{
                    comboBoxTextType.Items.Add(strTextType[x]);
                    x += 1;
                }while(x < strTextType.Length);
            }//strTextType.Length

            DeclareCommonParameters();
            // Clearing formOpen makes the next Activated event run its one-time loading of
            // connection and user settings.
            formOpen = false;

            // Each of the six position lists gets seven items: an empty entry for "no position"
            // and then "1" to "6". For example, x2 = 0 adds "", and x2 = 6 adds "6" before the
            // loop ends.
            string empty="";
            short x2 = 0;
            string vertyText;
            do{
                if (x2 > 0){
                    vertyText = x2.ToString();
                }else{
                    vertyText = empty;
                }//x2

                comboBoxDate.Items.Add(vertyText);
                comboBoxQuantity.Items.Add(vertyText);
                comboBoxBalance.Items.Add(vertyText);
                comboBoxTransaction.Items.Add(vertyText);
                comboBoxDescription.Items.Add(vertyText);
                comboBoxSupplier.Items.Add(vertyText);
                
                x2 += 1;
            }while(x2 < 7);


            // The saved indices are loaded first and then written into the three option combos. If
            // no file exists, the load returns false and the zeros set by
            // DeclareCommonExportVariables are shown instead.
            LoadExportListCommonForm();
            // ValidateFileComboBoxes indexes the arrays with the loaded values, so a saved index
            // outside 0..2 for delimiter or text, or 0..3 for extension, would throw here.
            ValidateFileComboBoxes();

            // Each position combo whose checkbox is unticked at this point is disabled. A disabled
            // combo is skipped by ValidateComboBoxes and AnyComboBoxEmpty.
            if (checkBoxDate.Checked == false){
                comboBoxDate.Enabled = false;
            }//checkBoxDate
            if (checkBoxQuantity.Checked == false){
                comboBoxQuantity.Enabled = false;
            }//checkBoxQuantity
            if (checkBoxBalance.Checked == false){
                comboBoxBalance.Enabled = false;
            }//checkBoxBalance
            if (checkBoxTransaction.Checked == false){
                comboBoxTransaction.Enabled = false;
            }//checkBoxTransaction
            if (checkBoxDescription.Checked == false){
                comboBoxDescription.Enabled = false;
            }//checkBoxDescription
            if (checkBoxSupplier.Checked == false){
                comboBoxSupplier.Enabled = false;
            }//checkBoxSupplier

            // Restores the form position, ticks and position texts saved by
            // SaveExportListStockForm. If the file is missing, the designer state stays in place.
            LoadExportListStockForm();
            ResizeFormOnce(this);
            CheckFormValues(this);
        }//LoadAtFirstRun

        /// <summary>
        /// Shows the label that matches each stored index. The indices must be within their array
        /// bounds.
        /// </summary>
        private void ValidateFileComboBoxes(){
            comboBoxDataType.Text = strDataType[intDataType];
            comboBoxFileType.Text = strFileType[intFileType];
            comboBoxTextType.Text = strTextType[intTextType];
        }//ValidateFileComboBoxes

        /// <summary>
        /// formOpen limits this loading to the first activation after the form was hidden;
        /// CloseForm clears it again. Export is reset, so a result from an earlier showing is not
        /// reused.
        /// </summary>
        private void ExportListStock_Activated(System.Object sender, System.EventArgs e) {
            bool boolTrue =true;
            if (formOpen != boolTrue){
                formOpen = true;
                Export = false;

                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // The database must be reached before the user's settings are loaded. Either
                // failure shows the no-connection message and stops, leaving formOpen set, so
                // later activations do not retry until the form is closed.
                if (GetDatabaseFromServer(currentConnectionName) == false){
                    NoConnectionToServerMessage();
                    return;
                }else if (LoadUserSettings(currentUserName, currentUserPassword) == false){
                    NoConnectionToServerMessage();
                    return;
                }//problem
            }//formOpen
        }//ExportListStock_Activated

        private void ExportListStock_FormClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e) {
            // A close started by the user is cancelled, so the form is only hidden by CloseForm
            // and can be shown again with its state intact. Other close reasons, such as
            // application shutdown, still close it.
            e.Cancel = e.CloseReason == System.Windows.Forms.CloseReason.UserClosing;

            Export = false;
            CloseForm();
        }//ExportListStock_FormClosing

        /// <summary>
        /// Both settings files are written before the form is hidden. Their return values are
        /// ignored, so a failed save still hides the form.
        /// </summary>
        private void CloseForm() {
            SaveExportListStockForm();
            SaveExportListCommonForm();

            formOpen = false;
            Visible = false;
        }//CloseForm

        /// <summary>
        /// Writes the form position, the six ticks and the six position texts to a binary file,
        /// retrying up to maxSaveAttempts times with a pause of timeBetweenSaveLoad between tries.
        /// It returns true on the first full write and false if every attempt fails.
        /// </summary>
        private bool SaveExportListStockForm() {
            FileStream fs = default(FileStream);
            int attempt = 0;
            while (attempt < maxSaveAttempts){
                try {
                    // FileMode.Create truncates any existing file, so a write that fails halfway
                    // leaves a shortened file until a later attempt succeeds.
                    fs = new FileStream(formDirectory + "ExpListStck.frm", FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);

                    // The header string is read and discarded by LoadExportListStockForm. Every
                    // later value must be written in exactly the order the loader reads it.
                    w.Write("ExpListTemSer");

                    // Each value is stored as a length-prefixed string. Booleans become "True" or
                    // "False", which Convert.ToBoolean in the loader reads back.
                    w.Write(Location.X.ToString());
                    w.Write(Location.Y.ToString());
                    w.Write(checkBoxDate.Checked.ToString());
                    w.Write(checkBoxQuantity.Checked.ToString());
                    w.Write(checkBoxBalance.Checked.ToString());
                    w.Write(checkBoxTransaction.Checked.ToString());
                    w.Write(checkBoxDescription.Checked.ToString());
                    w.Write(checkBoxSupplier.Checked.ToString());
                    w.Write(comboBoxDate.Text);
                    w.Write(comboBoxQuantity.Text);
                    w.Write(comboBoxBalance.Text);
                    w.Write(comboBoxTransaction.Text);
                    w.Write(comboBoxDescription.Text);
                    w.Write(comboBoxSupplier.Text);

                    fs.Close();
                    return true;
                } catch (Exception) {
                    try {
                        fs.Close();
                    } catch (Exception) {
                    }//Exception

                    Thread.Sleep(timeBetweenSaveLoad);
                }//Exception

                attempt += 1;
            }//attempt < maxSaveAttempts

            // Closes whatever stream the last attempt left. If maxSaveAttempts is 0, fs is null
            // and the swallowed exception leads straight to returning false.
            try {
                fs.Close();
            } catch (Exception) {
            }//Exception

            return false;
        }//SaveExportListStockForm

        /// <summary>
        /// Saves the three selected option indices (delimiter, file type and text type) with the
        /// same retry rules as SaveExportListStockForm. LoadExportListCommonForm reads them back in
        /// this order after the header string.
        /// </summary>
        private bool SaveExportListCommonForm() {
            FileStream fs = default(FileStream);
            int attempt = 0;
            while (attempt < maxSaveAttempts){
                try {
                    fs = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);

                    w.Write("ExpListCom");

                    // Indices are written as text and parsed back with Convert.ToInt16, so they
                    // must stay within short range.
                    w.Write(intDataType.ToString());
                    w.Write(intFileType.ToString());
                    w.Write(intTextType.ToString());

                    fs.Close();
                    return true;
                } catch (Exception) {
                    try {
                        fs.Close();
                    } catch (Exception) {
                    }//Exception

                    Thread.Sleep(timeBetweenSaveLoad);
                }//Exception

                attempt += 1;
            }//attempt < maxSaveAttempts

            try {
                fs.Close();
            } catch (Exception) {
            }//Exception

            return false;
        }//SaveExportListCommonForm

        /// <summary>
        /// Reads the values back in the order SaveExportListStockForm wrote them, applying each one
        /// as soon as it is read. If a later read fails, the values already applied stay in place
        /// while the load is retried.
        /// </summary>
        private bool LoadExportListStockForm() {
            FileStream fs = null;
            int attempt = 0;
            while (attempt < maxLoadAttempts){
                try {
                    fs = new FileStream(formDirectory + "ExpListStck.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fs);

                    // Skips the header string without checking its value.
                    r.ReadString();

                    // Convert.ToInt16 throws OverflowException for a saved coordinate beyond short
                    // range, for example 40000. The load is then retried and finally returns
                    // false.
                    Location = new Point(Convert.ToInt16(r.ReadString()), Convert.ToInt16(r.ReadString()));
                    checkBoxDate.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxQuantity.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxBalance.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxTransaction.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxDescription.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxSupplier.Checked = Convert.ToBoolean(r.ReadString());
                    comboBoxDate.Text = r.ReadString();
                    comboBoxQuantity.Text = r.ReadString();
                    comboBoxBalance.Text = r.ReadString();
                    comboBoxTransaction.Text = r.ReadString();
                    comboBoxDescription.Text = r.ReadString();
                    comboBoxSupplier.Text = r.ReadString();

                    fs.Close();
                    return true;
                } catch (Exception e) {
                    try {
                        fs.Close();
                    } catch (Exception) {
                    }//Exception

                    // A missing file returns false at once, because retrying cannot make it
                    // appear. This is the normal case on the very first run.
                    if (e is FileNotFoundException) {
                        return false;
                    } else {
                        Thread.Sleep(timeBetweenSaveLoad);
                    }//FileNotFoundException
                }//Exception

                attempt += 1;
            }//attempt < maxLoadAttempts

            return false;
        }//LoadExportListStockForm

        /// <summary>
        /// Loads the three option indices written by SaveExportListCommonForm, returning false at
        /// once when the file is missing and retrying other failures like LoadExportListStockForm.
        /// </summary>
        private bool LoadExportListCommonForm() {
            FileStream fs = null;
            int attempt = 0;
            while (attempt < maxLoadAttempts){
                try {
                    fs = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fs);

                    // The header string is skipped, and the next three strings must parse as whole
                    // numbers.
                    r.ReadString();
                    intDataType = Convert.ToInt16(r.ReadString());
                    intFileType = Convert.ToInt16(r.ReadString());
                    intTextType = Convert.ToInt16(r.ReadString());

                    fs.Close();
                    return true;
                } catch (Exception e) {
                    try {
                        fs.Close();
                    } catch (Exception) {
                    }//Exception

                    if (e is FileNotFoundException) {
                        return false;
                    } else {
                        Thread.Sleep(timeBetweenSaveLoad);
                    }//FileNotFoundException
                }//Exception

                attempt += 1;
            }//attempt < maxLoadAttempts

            return false;
        }//LoadExportListCommonForm

        /// <summary>
        /// The dialog closes with Export set only when at least one checkbox is ticked and no
        /// enabled combo box is blank. Otherwise the click does nothing and the form stays open.
        /// </summary>
        private void buttonOK_Click(System.Object sender, System.EventArgs e) {
            bool boolTrue =true;
            if (AnyCheckBoxTicked() == true && AnyComboBoxEmpty() != boolTrue){
                Export = true;
                CloseForm();
            }//boolOK
        }//buttonOK_Click

        /// <summary>
        /// Cancel always clears Export, but the current choices are still saved by CloseForm.
        /// </summary>
        private void buttonCancel_Click(System.Object sender, System.EventArgs e) {
            Export = false;
            CloseForm();
        }//buttonCancel_Click

        /// <summary>
        /// Renumbers the enabled position combos after comboBoxMain changed, so they hold the
        /// numbers 1..n once each, where n is how many are enabled. It clamps the new value, clears
        /// duplicates, fills blanks with the lowest free number, and then closes gaps. Every
        /// non-empty text must be a number for Convert.ToInt16.
        /// </summary>
        private void ValidateComboBoxes(ComboBox comboBoxMain) {
            bool boolTrue=true;

            // First counts the enabled position combos. That count, n, sets the array size and the
            // highest allowed number.
            short intHowManyListsAreValid = 0;
            if (comboBoxDate.Enabled == boolTrue){
                intHowManyListsAreValid = 1;
            }//enabled
            if (comboBoxQuantity.Enabled == boolTrue){
                intHowManyListsAreValid += 1;
            }//enabled
            if (comboBoxBalance.Enabled == boolTrue){
                intHowManyListsAreValid += 1;
            }//enabled
            if (comboBoxTransaction.Enabled == boolTrue){
                intHowManyListsAreValid += 1;
            }//enabled
            if (comboBoxDescription.Enabled == boolTrue){
                intHowManyListsAreValid += 1;
            }//enabled
            if (comboBoxSupplier.Enabled == boolTrue){
                intHowManyListsAreValid += 1;
            }//enabled

            // The enabled combos are collected in a fixed order: date, quantity, balance,
            // transaction, description, supplier. Blanks are filled in this order, so earlier
            // columns get lower free numbers.
            ComboBox[] lstcbox = new ComboBox[intHowManyListsAreValid];
            short iteration1 = 0;
            if (comboBoxDate.Enabled == boolTrue){
                lstcbox[0] = comboBoxDate;
                iteration1 = 1;
            }//enabled
            if (comboBoxQuantity.Enabled == boolTrue){
                lstcbox[iteration1] = comboBoxQuantity;
                iteration1 += 1;
            }//enabled
            if (comboBoxBalance.Enabled == boolTrue){
                lstcbox[iteration1] = comboBoxBalance;
                iteration1 += 1;
            }//enabled
            if (comboBoxTransaction.Enabled == boolTrue){
                lstcbox[iteration1] = comboBoxTransaction;
                iteration1 += 1;
            }//enabled
            if (comboBoxDescription.Enabled == boolTrue){
                lstcbox[iteration1] = comboBoxDescription;
                iteration1 += 1;
            }//enabled
            if (comboBoxSupplier.Enabled == boolTrue){
                lstcbox[iteration1] = comboBoxSupplier;
                iteration1 += 1;
            }//enabled

            // A number above n is lowered to n. For example, with 3 columns enabled, picking 6
            // sets the text to "3". A blank main combo, such as one just unticked, is left alone.
            if (! string.IsNullOrEmpty(comboBoxMain.Text)){
                if (Convert.ToInt16(comboBoxMain.Text) > iteration1){
                    comboBoxMain.Text = iteration1.ToString();
                }//iteration1
            }//IsNullOrEmpty

            // Any other enabled combo holding the same number as comboBoxMain is cleared, so the
            // value just chosen wins and the cleared combo is refilled below.
            if (0 < intHowManyListsAreValid){
                short iteration2 = 0;
                do{
                    if (lstcbox[iteration2].Name != comboBoxMain.Name){
                        if (lstcbox[iteration2].Text == comboBoxMain.Text){
                            lstcbox[iteration2].Text = "";
                        }//Text
                    }//Name
                    iteration2 += 1;
                }while(iteration2 < intHowManyListsAreValid);
            }//intHowManyListsAreValid

            // Each blank enabled combo gets the lowest number from 1 to n that no combo holds.
            // Example with n = 3, date "2", quantity "", balance "": quantity tries 1, finds it
            // free and takes "1"; balance finds 1 and 2 used and takes "3".
            if (0 < intHowManyListsAreValid){
                short iteration3 = 0;
                do{
                    if (string.IsNullOrEmpty(lstcbox[iteration3].Text) && lstcbox[iteration3].Enabled == boolTrue){
                        short intNumberToFill = 1;
                        // Candidates run from 1 up to n. If all n are taken, boolFreeNumberFound
                        // stays false and the combo stays blank.
                        int intMaxNumberToFill = intHowManyListsAreValid + 1;
                        if (1 < intMaxNumberToFill){
                            bool boolFreeNumberFound = false;
                            do{
                                bool boolNumberUsed = false;
                                short iteration5 = 0;
                                do{
                                    if (string.IsNullOrEmpty(lstcbox[iteration5].Text) == false){
                                        if (Convert.ToInt16(lstcbox[iteration5].Text) == intNumberToFill){
                                            boolNumberUsed = true;
                                        }//Text
                                    }//ComboBox
                                    iteration5 += 1;
                                }while(boolNumberUsed == false && iteration5 < intHowManyListsAreValid);

                                if (boolNumberUsed == false){
                                    boolFreeNumberFound = true;
                                }else{
                                    intNumberToFill += 1;
                                }//boolNumberUsed
                            }while(boolFreeNumberFound == false && intNumberToFill < intMaxNumberToFill);

                            if (boolFreeNumberFound == true){
                                lstcbox[iteration3].Text = intNumberToFill.ToString();
                            }//boolFreeNumberFound
                        }//intNumberToFill
                    }//trim
                    iteration3 += 1;
                }while(iteration3 < intHowManyListsAreValid);
            }//intHowManyListsAreValid

            // Closes gaps: for each k from 1 to n that no combo holds, every number above k drops
            // by one. Example after unticking quantity in date 1, quantity 2, balance 3: n is 2, k
            // = 2 is unused, so balance 3 becomes 2.
            short loop1 = 1;
            int loop1Max = intHowManyListsAreValid + 1;
            if (1 < loop1Max){
                do{
                    bool boolNumberInUse = false;
                    short loop2 = 0;
                    if (0 < intHowManyListsAreValid){
                        do{
                            if (string.IsNullOrEmpty(lstcbox[loop2].Text) == false && Convert.ToInt16(lstcbox[loop2].Text) == loop1){
                                boolNumberInUse = true;
                            }//Text
                            loop2 += 1;
                        }while(boolNumberInUse == false && loop2 < intHowManyListsAreValid);
                    }//intHowManyListsAreValid

                    // All higher numbers shift down together, so their relative order is kept
                    // while the sequence becomes contiguous.
                    if (boolNumberInUse == false){
                        short loop3 = 0;
                        if (0 < intHowManyListsAreValid){
                            do{
                                if (string.IsNullOrEmpty(lstcbox[loop3].Text) == false){
                                    if (Convert.ToInt16(lstcbox[loop3].Text) > loop1){
                                        int intMinusOne = Convert.ToInt16(lstcbox[loop3].Text) - 1;
                                        lstcbox[loop3].Text = intMinusOne.ToString();
                                    }//Text
                                }//IsNullOrEmpty
                                loop3 += 1;
                            }while(loop3 < intHowManyListsAreValid);
                        }//intHowManyListsAreValid
                    }//boolNumberInUse

                    loop1 += 1;
                }while(loop1 < loop1Max);
            }//loop1
        }//ValidateComboBoxes

        /// <summary>
        /// Each position combo passes itself as comboBoxMain, so its new choice takes priority over
        /// any combo with the same number.
        /// </summary>
        private void comboBoxSupplier_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            ValidateComboBoxes(comboBoxSupplier);
        }//comboBoxSupplier_SelectionChangeCommitted

        private void comboBoxDescription_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            ValidateComboBoxes(comboBoxDescription);
        }//comboBoxDescription_SelectionChangeCommitted

        private void comboBoxTransaction_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            ValidateComboBoxes(comboBoxTransaction);
        }//comboBoxTransaction_SelectionChangeCommitted

        private void comboBoxBalance_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            ValidateComboBoxes(comboBoxBalance);
        }//comboBoxBalance_SelectionChangeCommitted

        private void comboBoxQuantity_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            ValidateComboBoxes(comboBoxQuantity);
        }//comboBoxQuantity_SelectionChangeCommitted

        private void comboBoxDate_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            ValidateComboBoxes(comboBoxDate);
        }//comboBoxDate_SelectionChangeCommitted

        /// <summary>
        /// Unticking clears and disables the combo, so ValidateComboBoxes drops it and pulls the
        /// higher numbers down. Ticking enables the combo, and its blank text is filled with the
        /// lowest free number. The other five checkbox handlers follow the same steps for their own
        /// combo.
        /// </summary>
        private void checkBoxSupplier_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (checkBoxSupplier.Checked == false){
                comboBoxSupplier.Enabled = false;
                comboBoxSupplier.Text = "";
                ValidateComboBoxes(comboBoxSupplier);
            }else{
                comboBoxSupplier.Enabled = true;
                ValidateComboBoxes(comboBoxSupplier);
            }//checked
        }//checkBoxSupplier_CheckedChanged

        private void checkBoxDescription_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (checkBoxDescription.Checked == false){
                comboBoxDescription.Enabled = false;
                comboBoxDescription.Text = "";
                ValidateComboBoxes(comboBoxDescription);
            }else{
                comboBoxDescription.Enabled = true;
                ValidateComboBoxes(comboBoxDescription);
            }//checked
        }//checkBoxDescription_CheckedChanged

        private void checkBoxTransaction_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (checkBoxTransaction.Checked == false){
                comboBoxTransaction.Enabled = false;
                comboBoxTransaction.Text = "";
                ValidateComboBoxes(comboBoxTransaction);
            }else{
                comboBoxTransaction.Enabled = true;
                ValidateComboBoxes(comboBoxTransaction);
            }//checked
        }//checkBoxTransaction_CheckedChanged

        private void checkBoxBalance_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (checkBoxBalance.Checked == false){
                comboBoxBalance.Enabled = false;
                comboBoxBalance.Text = "";
                ValidateComboBoxes(comboBoxBalance);
            }else{
                comboBoxBalance.Enabled = true;
                ValidateComboBoxes(comboBoxBalance);
            }//checked
        }//checkBoxBalance_CheckedChanged

        private void checkBoxQuantity_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (checkBoxQuantity.Checked == false){
                comboBoxQuantity.Enabled = false;
                comboBoxQuantity.Text = "";
                ValidateComboBoxes(comboBoxQuantity);
            }else{
                comboBoxQuantity.Enabled = true;
                ValidateComboBoxes(comboBoxQuantity);
            }//checked
        }//checkBoxQuantity_CheckedChanged

        private void checkBoxDate_CheckedChanged(System.Object sender, System.EventArgs e) {
            if (checkBoxDate.Checked == false){
                comboBoxDate.Enabled = false;
                comboBoxDate.Text = "";
                ValidateComboBoxes(comboBoxDate);
            }else{
                comboBoxDate.Enabled = true;
                ValidateComboBoxes(comboBoxDate);
            }//checked
        }//checkBoxDate_CheckedChanged

        /// <summary>
        /// Finds the index of the chosen delimiter label. A label not found leaves both indices
        /// unchanged.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            if (0 < strDataType.Length){
                short intIteration =0;
                bool boolFound = false;
                do{
                    if (comboBoxDataType.Text == strDataType[intIteration]){
                        boolFound = true;
                    }else{
                        intIteration += 1;
                    }//comboBoxDataType
                }while(boolFound == false && intIteration < strDataType.Length);

                if (boolFound == true){
                    intDataType = intIteration;
                    // The file type follows the delimiter by the same index, so index 0 also
                    // selects "SKV", 1 "CSV" and 2 "TSV".
                    intFileType = intIteration;
                }//boolFound
            }//intDataType.Length
            // Shows the labels for the stored indices, so the file type combo updates to match. An
            // unmatched text typed into the delimiter combo is also replaced by the stored label.
            ValidateFileComboBoxes();
        }//comboBoxDataType_SelectionChangeCommitted

        /// <summary>
        /// Stores the index of the chosen text option. An unmatched text leaves intTextType
        /// unchanged, and unlike the delimiter handler the displayed text is not reset.
        /// </summary>
        private void comboBoxTextType_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            if (0 < strTextType.Length){
                short intIteration =0;
                bool boolFound = false;
                do{
                    if (comboBoxTextType.Text == strTextType[intIteration]){
                        boolFound = true;
                    }else{
                        intIteration += 1;
                    }//comboBoxTextType
                }while(boolFound == false && intIteration < strTextType.Length);

                if (boolFound == true){
                    intTextType = intIteration;
                }//boolFound
            }//intTextType.Length
        }//comboBoxTextType_SelectionChangeCommitted

        /// <summary>
        /// Stores the index of the chosen extension on its own, without changing the delimiter. A
        /// delimiter choice made later overwrites it.
        /// </summary>
        private void comboBoxFileType_SelectionChangeCommitted(System.Object sender, System.EventArgs e) {
            if (0 < strFileType.Length){
                short intIteration =0;
                bool boolFound = false;
                do{
                    if (comboBoxFileType.Text == strFileType[intIteration]){
                        boolFound = true;
                    }else{
                        intIteration += 1;
                    }//comboBoxFileType
                }while(boolFound == false && intIteration < strFileType.Length);

                if (boolFound == true){
                    intFileType = intIteration;
                }//boolFound
            }//intFileType.Length
        }//comboBoxFileType_SelectionChangeCommitted

        /// <summary>
        /// Matches controls by whether the text of their full type name contains "CheckBox", and
        /// reports whether such a control is ticked. Any other control counts as not ticked.
        /// </summary>
        private bool CheckIfCheckBoxAndTicked(Control control) {
            if (control.GetType().ToString().Contains("CheckBox")){
                return ((CheckBox)control).Checked;
            }//CheckBox
            return false;
        }//CheckIfCheckBoxAndTicked

        /// <summary>
        /// Searches the form's controls and two further levels of nested containers, returning true
        /// at the first ticked checkbox. Any checkbox on those levels counts, not only the six
        /// column checkboxes, and controls nested more deeply are not examined.
        /// </summary>
        private bool AnyCheckBoxTicked() {
            bool boolTrue = true;

            foreach (Control childControl in Controls) {
                if (CheckIfCheckBoxAndTicked(childControl) == boolTrue) {
                    return boolTrue;
                }//CheckTextBoxAndtext

                foreach (Control grandChildControl in childControl.Controls) {
                    if (CheckIfCheckBoxAndTicked(grandChildControl) == boolTrue) {
                        return boolTrue;
                    }//CheckTextBoxAndtext

                    foreach (Control greatGrandChildControl in grandChildControl.Controls){
                        if (CheckIfCheckBoxAndTicked(greatGrandChildControl) == boolTrue){
                            return true;
                        }//CheckTextBoxAndtext
                    }//ScrollControl
                }//Control
            }//Control
            return false;
        }//AnyCheckBoxTicked

        /// <summary>
        /// A combo box counts as empty only when it is enabled and its text is blank or whitespace
        /// after Trim. Disabled combos for unticked columns therefore never block OK.
        /// </summary>
        private bool CheckIfComboBoxEmabledAndEmpty(Control control){
            bool boolTrue = true;

            if (control.GetType().ToString().Contains("ComboBox")){
                ComboBox cbox = (ComboBox)control;
                if (cbox.Enabled == boolTrue && cbox.Text.Trim() == ""){
                    return true;
                }//CheckBox
            }//ComboBox
            return false;
        }//CheckIfComboBoxEmabledAndEmpty

        /// <summary>
        /// Walks the same three levels below the form as AnyCheckBoxTicked and returns true at the
        /// first enabled, blank combo box. The three always-enabled option combos are checked too.
        /// </summary>
        private bool AnyComboBoxEmpty() {
            bool boolTrue = true;

            foreach (Control childControl in Controls) {
                if (CheckIfComboBoxEmabledAndEmpty(childControl) == boolTrue) {
                    return boolTrue;
                }//CheckTextBoxAndtext

                foreach (Control grandChildControl in childControl.Controls) {
                    if (CheckIfComboBoxEmabledAndEmpty(grandChildControl) == boolTrue) {
                        return boolTrue;
                    }//CheckTextBoxAndtext

                    foreach (Control greatGrandChildControl in grandChildControl.Controls){
                        if (CheckIfComboBoxEmabledAndEmpty(greatGrandChildControl) == boolTrue){
                            return true;
                        }//CheckTextBoxAndtext
                    }//ScrollControl
                }//Control
            }//Control
            return false;
        }//AnyComboBoxEmpty
    }//ExportListStock class
}//Namespace
