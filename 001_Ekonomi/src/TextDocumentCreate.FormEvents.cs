/*
 * Runs a dialog where the user picks a text document template, a target folder and filename, and
 * choices such as one document per customer or per row. The first Load event restores the dialog's
 * position and option checkboxes from a small settings file. Each activation while formOpen is
 * false reloads server, connection and user data, checks the user's CustomerSaveNew right, and
 * fills in a default name, path and date choice. A user close is cancelled and turned into hiding,
 * and each close path shown saves the settings file again. The nested classes are plain data
 * holders with blank defaults and field-by-field Copy methods.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    // Class for creating text documents
    public partial class TextDocumentCreate : Form
    {
        // This function is called at form load (restore last used values)
        private void TextDocumentCreate_Load(object sender, EventArgs e)
        {
            // The flag limits the restore to the first Load event the form receives, so any later
            // Load event leaves the user's current values alone.
            if (!this.boolLoadFinished)
            {
                this.LoadAtFirstRun();
            }
        }

        // This function is called at the first run of the code
        private void LoadAtFirstRun()
        {
            // The flag is set before any setup step runs, so an exception in a later step does not
            // cause the setup to be retried on the next Load event. Clearing formOpen below makes
            // the first Activated event do the server and user loading.
            boolLoadFinished = true;

            // Declare common paramters
            DeclareCommonParameters();

            // Set form not open
            formOpen = false;

            // Load previously saved settings
            LoadTextDocumentCreateForm();

            // Resize the form
            ResizeFormOnce(this);

            // Check input values on the form
            CheckFormValues(this);
        }

        // This function is called when the form is activated
        private void TextDocumentCreate_Activated(object sender, EventArgs e)
        {
            // The block runs only while formOpen is false. It sets formOpen true at once and
            // CloseForm clears it again, so the server, connection and user data are reloaded once
            // each time the form is shown, not on every focus change. Because of the else-if
            // chain, LoadUserSettings is tried only after the database lookup for
            // currentConnectionName succeeds. Both failures show the same no-connection message.
            // When the access check fails, CloseForm saves the settings, clears formOpen and hides
            // the form.
            if (formOpen != true)
            {
                // Set form open
                formOpen = true;

                // Load file settings
                LoadFileSettings();

                // Load settings
                LoadSettings();

                // Load current server
                LoadCurrentServer();

                //Load current connection
                LoadCurrentConnection();

                // Load current user
                LoadCurrentUser();

                // No database found at selected server
                if (!GetDatabaseFromServer(currentConnectionName))
                {
                    // Show no access
                    NoConnectionToServerMessage();
                }
                else if (!LoadUserSettings(currentUserName, currentUserPassword))
                {
                    // Show no access
                    NoConnectionToServerMessage();
                }
                else
                {
                    // Check access
                    if (this.loggedInUser.CustomerSaveNew != UserAccess.Full)
                    {
                        // No user access
                        NoUserAccessMessage();

                        // Close form
                        CloseForm();
                    }

                    // Set default name file, directory and date if not previously set
                    if (textBoxTextDocumentName.Text == "")
                    {
                        // Saved filename is set
                        if (saveFileNameTextDocument.Trim() != "")
                        {
                            // A saved filename counts only if it has non-whitespace characters,
                            // and it is then copied in as stored, untrimmed.
                            textBoxTextDocumentName.Text = saveFileNameTextDocument;
                        }
                        else
                        {
                            // With no usable saved name, the literal %NAME% is used. This also
                            // keeps the name box non-blank, so ValidateForm can enable the Create
                            // button once a template is chosen.
                            textBoxTextDocumentName.Text = "%NAME%";
                        }
                    }
                    // The path and the date checkbox are defaulted together, and only when the
                    // path box is empty, so a path typed or browsed earlier survives a later
                    // activation unchanged.
                    if (textBoxTextDocumentPath.Text == "")
                    {
                        textBoxTextDocumentPath.Text = saveFilePathTextDocument;
                        // This replaces the checkbox value that LoadTextDocumentCreateForm
                        // restored at Load whenever the path box is still empty at activation, as
                        // it is on the first activation after the form is created.
                        checkBoxTextDocumentDate.Checked = saveFileDateTextDocument;
                    }

                    // Validate form
                    ValidateForm();
                }
            }
        }

        // This function is called when the form is closing
        private void TextDocumentCreate_FormClosing(object sender, FormClosingEventArgs e)
        {
            // We don't want the form to close by user action
            e.Cancel = e.CloseReason == CloseReason.UserClosing;

            // Close form
            CloseForm();
        }

        // Function to close form
        public void CloseForm()
        {
            // Save settings
            SaveTextDocumentCreateForm();    // Save form settings

            // Report that the form does not exist
            formOpen = false;

            // Hide form
            Visible = false;
        }

        // Function for saving form
        private bool SaveTextDocumentCreateForm()
        {
            // Declare variable for storing the file
            BinaryWriter writer = null;

            // Temporary variables
            int intI;
            // Writes the form state as a sequence of strings with BinaryWriter: a tag, the X and Y
            // position, then five Boolean values as text. LoadTextDocumentCreateForm reads the
            // same fields by position, so a field added, removed or reordered here must change
            // there in the same place. Returns true after the first complete write and false once
            // maxSaveAttempts tries have failed. A value of zero or less skips the loop and
            // returns false without writing.
            bool boolDummy;
            bool boolDistinct;
            bool boolNotDistinct;
            bool boolOpenDocument;
            bool boolSkipUnmodified;
            // Each failed attempt sleeps for timeBetweenSaveLoad before the next one, so a file
            // held open elsewhere for a moment can still be written on a later try.
            for (intI = 0; intI < maxSaveAttempts; intI++)
            {
                // FileMode.Create replaces any existing file, so an attempt that fails midway is
                // followed by a new attempt that writes the file again from the start.
                try
                {
                    // Open binary file
                    writer = new BinaryWriter(new FileStream(formDirectory + "TextDocumentCrt.frm", FileMode.Create));

                    // Save file version
                    writer.Write("TextDocumentCrt");

                    // Write settings
                    writer.Write(Location.X.ToString());
                    // Positions are stored as decimal text, not as integers; for example X = 120
                    // is written as the string 120 and parsed back by Convert.ToInt32 when
                    // loading.
                    writer.Write(Location.Y.ToString());
                    // Each Boolean is written as its ToString text, True or False, which
                    // Convert.ToBoolean accepts when reading.
                    boolDummy = checkBoxTextDocumentDate.Checked; writer.Write(boolDummy.ToString());
                    boolDistinct = radioButtonDistinct.Checked; writer.Write(boolDistinct.ToString());
                    boolNotDistinct = radioButtonNotDistinct.Checked; writer.Write(boolNotDistinct.ToString());
                    boolOpenDocument = checkBoxOpenDocument.Checked; writer.Write(boolOpenDocument.ToString());
                    // Write order after the position is: date checkbox, per-customer radio,
                    // per-row radio, open document, skip unmodified. The loader depends on exactly
                    // this sequence.
                    boolSkipUnmodified = checkBoxSkipUnmodified.Checked; writer.Write(boolSkipUnmodified.ToString());

                    // Close file
                    writer.Close();

                    // Returning inside the loop ends the retries after the first complete write,
                    // and the file is already closed on this path.
                    return true;
                }
                catch (Exception)
                {
                    // Close file before trying again
                    try
                    {
                        // Close file
                        writer.Close();
                    }
                    catch (Exception)
                    {
                    }

                    // Sleep before trying again
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // Close file before exiting sub
            try
            {
                // Close file
                writer.Close();
            }
            catch (Exception)
            {
            }
            // Reached only after every attempt threw. CloseForm discards this result, so a failed
            // save is not reported to the user.
            return false;
        }

        // Function for loading form
        private bool LoadTextDocumentCreateForm()
        {
            // Declare variable for storing the file
            BinaryReader reader = null;

            // Temporary variables
            int intI;

            // Reads the fields written by SaveTextDocumentCreateForm in the same order. A missing
            // file returns false at once without retrying, and the controls keep whatever values
            // they had before the call. Any other exception is retried up to maxLoadAttempts times
            // with a sleep in between, including a parse error from Convert on damaged content.
            for (intI = 0; intI < maxLoadAttempts; intI++)
            {
                // If an attempt throws partway, the controls assigned before the failure keep
                // their new values, and the next attempt starts over from the beginning of the
                // file.
                try
                {
                    // Open binary file
                    reader = new BinaryReader(new FileStream(formDirectory + "TextDocumentCrt.frm", FileMode.Open, FileAccess.Read));

                    // Read file version
                    reader.ReadString();

                    // Read and save settings
                    Point currentLocation = new Point(Convert.ToInt32(reader.ReadString()), Convert.ToInt32(reader.ReadString()));
                    // The point built just above takes the first stored string as X and the second
                    // as Y, because C# evaluates constructor arguments left to right, which
                    // matches the write order.
                    Location = currentLocation;
                    // Each value must read True or False, in any case. Anything else makes
                    // Convert.ToBoolean throw a FormatException, which sends this attempt into the
                    // retry path.
                    checkBoxTextDocumentDate.Checked = (Convert.ToBoolean(reader.ReadString()));
                    // The two radio buttons are restored from separate stored values, per-customer
                    // first and per-row second, in the order they were written.
                    radioButtonDistinct.Checked = (Convert.ToBoolean(reader.ReadString()));
                    radioButtonNotDistinct.Checked = (Convert.ToBoolean(reader.ReadString()));
                    checkBoxOpenDocument.Checked = (Convert.ToBoolean(reader.ReadString()));
                    checkBoxSkipUnmodified.Checked = (Convert.ToBoolean(reader.ReadString()));

                    // Close file
                    reader.Close();

                    // Success closes the reader and ends the retries.
                    return true;
                }
                catch (Exception e)
                {
                    // Close file before trying again
                    try
                    {
                        // Close file
                        reader.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // Check if it is missing file error
                    if (e is FileNotFoundException)
                    {
                        // Only FileNotFoundException ends the loop early. A missing directory
                        // raises DirectoryNotFoundException, which is a different type, so it goes
                        // through the retry loop like any other error.
                        return false;
                    }
                    else
                    {
                        // Sleep before trying again
                        System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                    }
                }
            }

            // Close file before exiting sub
            try
            {
                // Close file
                reader.Close();
            }
            catch (Exception)
            {
            }
            // Returned after maxLoadAttempts failed tries. LoadAtFirstRun ignores the result and
            // goes on to ResizeFormOnce and CheckFormValues.
            return false;
        }

        // This function is called when the form is to resize
        private void TextDocumentCreateResizeForm()
        {
        }

        // Function for removing invalid path characters and replace them with valid ones
        private void textBoxTextDocumentPath_Leave(object sender, EventArgs e)
        {
            // Remove invalid path characters from the path
            textBoxTextDocumentPath.Text = RemoveInvalidPathChar(textBoxTextDocumentPath.Text, false);

            // Report if invalid path
            if (!string.IsNullOrEmpty(textBoxTextDocumentPath.Text))
            {
                // Check if the path is valid
                ValidPath(textBoxTextDocumentPath.Text, true);
            }

            // Validate form
            ValidateForm();
        }

        // Function for removing invalid path characters and replace them with valid ones
        private void textBoxTextDocumentName_Leave(object sender, EventArgs e)
        {
            // Remove invalid path characters from the filename
            textBoxTextDocumentName.Text = RemoveInvalidPathChar(textBoxTextDocumentName.Text, true);

            // Validate form
            ValidateForm();
        }

        // Function for showing folder browser and placing chosen path in textbox
        private void buttonTextDocumentPath_Click(object sender, EventArgs e)
        {
            // Declare variable for storing result
            string strResult;

            // Open the folder browser and store result
            strResult = OpenFolderBrowser();

            // If a folder was chosen
            if (!string.IsNullOrEmpty(strResult))
            {
                // Place folder in textbox
                textBoxTextDocumentPath.Text = strResult;
            }

            // Validate form
            ValidateForm();
        }

        // Function for opening folder browser dialog
        private string OpenFolderBrowser()
        {
            // Set language
            if (selectedLanguage == "en")
            {
                // The dialog caption follows the selectedLanguage member, using the same language
                // codes that SetSelectedLanguage checks.
                folderBrowserDialog.Description = "Select folder";
            }
            else if (selectedLanguage == "no")
            {
                folderBrowserDialog.Description = "Velg mappe";
            }
            else if (selectedLanguage == "de")
            {
                folderBrowserDialog.Description = "Vælg mappe";
            }
            else if (selectedLanguage == "fi")
            {
                folderBrowserDialog.Description = "Valitse kansio";
            }
            else
            {
                // Any code other than the four checked above, including null or empty, falls
                // through to this Swedish caption.
                folderBrowserDialog.Description = "Välj katalog";
            }

            // Open folder browser and if a folder was chosen
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
            {
                // A folder is returned only when the dialog ended with OK and SelectedPath is
                // non-empty.
                return folderBrowserDialog.SelectedPath;
            }
            else
            {
                // Cancel or an empty selection yields the empty string.
                // buttonTextDocumentPath_Click tests this with IsNullOrEmpty, so the path box
                // keeps its previous text.
                return "";
            }
        }

        // Function for validating form
        private void ValidateForm()
        {
            // Check values
            if (textBoxTextDocumentName.Text.Trim() != "" && comboBoxTextDocument.Text != "")
            {
                // Enable button
                buttonOK.Enabled = true;
            }
            else
            {
                // Disable button
                buttonOK.Enabled = false;
            }
        }

        // This function is called when a new template is selected
        private void comboBoxTextDocument_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Validate form
            ValidateForm();
        }

        // Cancel button
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Close form
            CloseForm();
        }

        // Function for setting language
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // Check selectedLanguage
            if (selectedLanguage == "en")
            {
                // Set label
                buttonCancel.Text = "Cancel";
                // The parameter has the same name as the member that OpenFolderBrowser reads and
                // hides it inside this method. This method therefore only sets captions and does
                // not change the language used for the folder dialog caption.
                labelTextDocument.Text = "Text document template";
                groupBoxFile.Text = "Filename and directory";
                checkBoxTextDocumentDate.Text = "Add directory with today's date";
                buttonTextDocumentPath.Text = "Browse";
                labelTextDocumentPath.Text = "Folder";
                labelTextDocumentName.Text = "Filename";
                buttonOK.Text = "Create";
                radioButtonDistinct.Text = "Create one document per customer";
                radioButtonNotDistinct.Text = "Create one document per row";
                checkBoxOpenDocument.Text = "Open document";
                checkBoxSkipUnmodified.Text = "Skip documents with unchanged text";
                Text = "Create text documents";
            }
            else if (selectedLanguage == "no")
            {
                // Set label
                buttonCancel.Text = "Avbryt";
                labelTextDocument.Text = "Tekstdokumentmal";
                groupBoxFile.Text = "Filnavn og mappe";
                checkBoxTextDocumentDate.Text = "Legg til mappe med dagens dato";
                buttonTextDocumentPath.Text = "Bla";
                labelTextDocumentPath.Text = "Mappe";
                labelTextDocumentName.Text = "Filnavn";
                buttonOK.Text = "Lage";
                radioButtonDistinct.Text = "Opprett ett dokument per kunde";
                radioButtonNotDistinct.Text = "Opprett ett dokument per rad";
                checkBoxOpenDocument.Text = "Åpne dokumentet";
                checkBoxSkipUnmodified.Text = "Hopp over dokumenter med uendret tekst";
                Text = "Opprett tekstdokumenter";
            }
            else if (selectedLanguage == "de")
            {
                // Set label
                buttonCancel.Text = "Afbryd";
                labelTextDocument.Text = "Tekstdokumentskabelon";
                groupBoxFile.Text = "Filnavn og mappe";
                checkBoxTextDocumentDate.Text = "Tilføj katalog med dagens dato";
                buttonTextDocumentPath.Text = "Gennemse";
                labelTextDocumentPath.Text = "Mappe";
                labelTextDocumentName.Text = "Filnavn";
                buttonOK.Text = "Opret";
                radioButtonDistinct.Text = "Opret et dokument per kunde";
                radioButtonNotDistinct.Text = "Opret et dokument per række";
                checkBoxOpenDocument.Text = "Åbne dokumentet";
                checkBoxSkipUnmodified.Text = "Ignorer dokumenter med uændret tekst";
                Text = "Opret tekstdokumenter";
            }
            else if (selectedLanguage == "fi")
            {
                // Set label
                buttonCancel.Text = "Peruuttaa";
                labelTextDocument.Text = "XXXX";
                groupBoxFile.Text = "XXXX";
                checkBoxTextDocumentDate.Text = "XXXX";
                buttonTextDocumentPath.Text = "Bläddra";
                labelTextDocumentPath.Text = "Tiedostokansio";
                labelTextDocumentName.Text = "Tiedostonamn";
                buttonOK.Text = "Skapa";
                radioButtonDistinct.Text = "XXXX";
                radioButtonNotDistinct.Text = "XXXX";
                checkBoxOpenDocument.Text = "XXXX ";
                checkBoxSkipUnmodified.Text = "XXXX";
                Text = "XXXX";
            }
            else
            {
                // Set label
                buttonCancel.Text = "Avbryt";
                // Any unmatched code, including null, lands here and gets Swedish captions, which
                // matches the default branch in OpenFolderBrowser.
                labelTextDocument.Text = "Textdokumentmall";
                groupBoxFile.Text = "Filnamn och katalog";
                checkBoxTextDocumentDate.Text = "Lägg i katalog med dagens datum";
                buttonTextDocumentPath.Text = "Bläddra";
                labelTextDocumentPath.Text = "Katalog";
                labelTextDocumentName.Text = "Filnamn";
                buttonOK.Text = "Skapa";
                radioButtonDistinct.Text = "Skapa ett dokument per kund";
                radioButtonNotDistinct.Text = "Skapa ett dokument per rad";
                checkBoxOpenDocument.Text = "Öppna dokumentet";
                checkBoxSkipUnmodified.Text = "Hoppa över dokument med oförändrad text";
                Text = "Skapa textdokument";
            }
        }

        // Ensure that administrators with accidental access restrictions still can access the form
        private void EnsureFullRightsForAdmin()
        {
            // Acts only when Admin is true. Every Read, SaveNew, SaveChanges and Delete right
            // assigned below becomes Full, and each feature flag listed becomes true. A user who
            // is not an admin is left unchanged.
            bool boolTrue = true;
            if (this.loggedInUser.Admin == boolTrue)
            {
                // CustomerSaveNew, set just below, is the right that TextDocumentCreate_Activated
                // compares with UserAccess.Full before the dialog may stay open.
                this.loggedInUser.CustomerRead = UserAccess.Full;
                this.loggedInUser.CustomerSaveNew = UserAccess.Full;
                this.loggedInUser.CustomerSaveChanges = UserAccess.Full;
                this.loggedInUser.CustomerDelete = UserAccess.Full;
                // Int16.MaxValue - 1 evaluates to 32766. The same value is given to each of the
                // six search limits set in this method.
                this.loggedInUser.CustomerMaxSearchResults = Int16.MaxValue - 1;

                this.loggedInUser.TemplateRead = UserAccess.Full;
                this.loggedInUser.TemplateSaveNew = UserAccess.Full;
                this.loggedInUser.TemplateSaveChanges = UserAccess.Full;
                this.loggedInUser.TemplateDelete = UserAccess.Full;

                this.loggedInUser.OrderRead = UserAccess.Full;
                this.loggedInUser.OrderSaveNew = UserAccess.Full;
                this.loggedInUser.OrderSaveChanges = UserAccess.Full;
                this.loggedInUser.OrderDelete = UserAccess.Full;
                this.loggedInUser.OrderMaxSearchResults = Int16.MaxValue - 1;

                this.loggedInUser.BillRead = UserAccess.Full;
                this.loggedInUser.BillSaveNew = UserAccess.Full;
                this.loggedInUser.BillSaveChanges = UserAccess.Full;
                this.loggedInUser.BillDelete = UserAccess.Full;
                this.loggedInUser.BillMaxSearchResults = Int16.MaxValue - 1;

                this.loggedInUser.PaymentRead = UserAccess.Full;
                this.loggedInUser.PaymentSaveNew = UserAccess.Full;
                this.loggedInUser.PaymentSaveChanges = UserAccess.Full;
                this.loggedInUser.PaymentDelete = UserAccess.Full;
                this.loggedInUser.PaymentMaxSearchResults = Int16.MaxValue - 1;

                // Verification, Company, Ticket and Template rights get no search-limit assignment
                // here, only the four operation rights.
                this.loggedInUser.VerificationRead = UserAccess.Full;
                this.loggedInUser.VerificationSaveNew = UserAccess.Full;
                this.loggedInUser.VerificationSaveChanges = UserAccess.Full;
                this.loggedInUser.VerificationDelete = UserAccess.Full;

                this.loggedInUser.CompanyRead = UserAccess.Full;
                this.loggedInUser.CompanySaveNew = UserAccess.Full;
                this.loggedInUser.CompanySaveChanges = UserAccess.Full;
                this.loggedInUser.CompanyDelete = UserAccess.Full;

                this.loggedInUser.TicketRead = UserAccess.Full;
                this.loggedInUser.TicketSaveNew = UserAccess.Full;
                this.loggedInUser.TicketSaveChanges = UserAccess.Full;
                this.loggedInUser.TicketDelete = UserAccess.Full;

                this.loggedInUser.DocumentRead = UserAccess.Full;
                this.loggedInUser.DocumentSaveNew = UserAccess.Full;
                this.loggedInUser.DocumentSaveChanges = UserAccess.Full;
                this.loggedInUser.DocumentDelete = UserAccess.Full;
                this.loggedInUser.DocumentMaxSearchResults = Int16.MaxValue - 1;

                this.loggedInUser.OfferRead = UserAccess.Full;
                this.loggedInUser.OfferSaveNew = UserAccess.Full;
                this.loggedInUser.OfferSaveChanges = UserAccess.Full;
                this.loggedInUser.OfferDelete = UserAccess.Full;
                this.loggedInUser.OfferMaxSearchResults = Int16.MaxValue - 1;

                // Only these seven feature flags are raised. Any other flag on the user object
                // keeps its current value.
                this.loggedInUser.Print = true;
                this.loggedInUser.Settings = true;
                this.loggedInUser.Backup = true;
                this.loggedInUser.PrintTemplate = true;
                this.loggedInUser.MassUpdate = true;
                this.loggedInUser.Export = true;
                this.loggedInUser.Email = true;
            }
        }

        // Class for storing main database tables
        class MainDatabaseTables
        {
            /// <summary>
            /// Both strings start as empty, not null, so a new instance can be read or compared
            /// without a null check.
            /// </summary>
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                // Strings
                string strBlank = "";
                this.Name = strBlank;
                this.ShowName = strBlank;
            }
        }

        // Class for storing document sizes
        class DocumentSize
        {
            // Declare variables
            public double X;
            /// <summary>
            /// X and Y are doubles, and this class fixes no unit for them; Name labels the size.
            /// </summary>
            public double Y;
            public string Name;

            // Constructor
            public DocumentSize()
            {
                // A new size starts at 0 by 0 with an empty name.
                X = 0;
                Y = 0;
                Name = "";
            }

            // Copy
            public void Copy(DocumentSize copy)
            {
                // Overwrites this instance's three fields from the argument. A null argument
                // throws NullReferenceException before any field changes.
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

        // Class for storing users
        class Users
        {
            // Declare variables
            public string Name;
            public string Password;
            /// <summary>
            /// Administrator, Customer, Product, Order and Bill are short values with 0 as the
            /// constructor default, and the class itself puts no range on them.
            /// </summary>
            public short Administrator;
            public short Customer;
            public short Product;
            public short Order;
            public short Bill;
            public bool Print;
            public bool Settings;
            public bool Backup;

            // Constructor
            public Users()
            {
                // A new user has empty name and password, every level at 0 and every flag false.
                string strBlank = "";
                Name = strBlank;
                Password = strBlank;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }

            // Copy
            public void Copy(Users copy)
            {
                // All ten fields are copied. Customer comes before Administrator, which makes no
                // difference because each assignment is independent.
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

        // Class for storing users
        class Users2
        {
            // Declare variables
            public string UserName;
            /// <summary>
            /// Holds one user's identity, an access level for each operation in each area,
            /// search-result caps for some areas, and feature and logging flags.
            /// </summary>
            public string FullName;
            public string Password;
            public bool Admin;
            public Int16 PasswordCriteria;
            /// <summary>
            /// Each area has one UserAccess value for each of read, save new, save changes and
            /// delete.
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

            // Constructor
            public Users2()
            {
                // A new instance grants nothing: every right is UserAccess.None, every flag is
                // false, and each search cap is 1, not 0.
                string strBlank = "";
                UserName = strBlank;
                FullName = strBlank;
                Password = strBlank;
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

            // Copy
            public void Copy(Users2 copy)
            {
                // Assigns every declared field from the argument in declaration order. Strings are
                // shared references, which .NET string immutability makes harmless, and a null
                // argument throws before any field changes.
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
        }

        // Class for storing terms
        class Terms
        {
            // Declare variables
            public short Days;
            /// <summary>
            /// Days is a short count paired with a display Name, and both start at 0 and empty.
            /// </summary>
            public string Name;

            // Constructor
            public Terms()
            {
                Days = 0;
                Name = "";
            }

            // Copy
            public void Copy(Terms copy)
            {
                // Copy overwrites both fields from the argument.
                this.Days = copy.Days;
                this.Name = copy.Name;
            }
        }

        // Class for storing units
        class Units
        {
            // Declare variables
            public string Name;
            /// <summary>
            /// Name and Abbreviation start empty and are always copied together by Copy.
            /// </summary>
            public string Abbreviation;

            // Constructor
            public Units()
            {
                string strBlank = "";
                Name = strBlank;
                Abbreviation = strBlank;
            }

            // Copy
            public void Copy(Units copy)
            {
                this.Name = copy.Name;
                this.Abbreviation = copy.Abbreviation;
            }
        }

        // Class for storing currencies
        public partial class Currencies
        {
            // Declare variables
            public string International;
            /// <summary>
            /// Currencies is declared public and partial, unlike the other nested data holders in
            /// this class.
            /// </summary>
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

            // Constructor
            public Currencies()
            {
                // Only a few defaults differ from zero or false: Suffix is true, Decimals is 2,
                // Round is 1, StringDivider is a single space and UseAbbreviation is true. Every
                // other flag starts false, and Ignore and Redebit start at 0.
                string strBlank = "";
                International = strBlank;
                Name = strBlank;
                Abbreviation = strBlank;
                Suffix = true;
                Decimals = 2;
                Default = false;
                Round = 1;
                RoundUp = false;
                RoundDown = false;
                Divider = false;
                StringDivider = " ";
                UseInternational = false;
                UseAbbreviation = true;
                Ignore = 0;
                Redebit = 0;
            }
        }
    }
}
