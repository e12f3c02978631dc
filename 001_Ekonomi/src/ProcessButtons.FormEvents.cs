/*
 * Manages a small settings window for four configurable buttons, each with an enable check box, a
 * caption, a process and a command text. On the first Load it restores the saved window position
 * and size and recomputes the layout. Each time the window is activated after having been closed,
 * it reloads file, server, connection and user settings, and reads the four button definitions
 * from PR_BU.bin if the server and user checks pass. A user close hides the window instead of
 * disposing it, saves its geometry to ProcessB.frm and clears formOpen, so the next activation
 * reloads everything. OK writes the button definitions before closing, while Cancel closes without
 * writing.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;

namespace Ekonomi
{
    public partial class ProcessButtons : Form
    {
        #region Form

        /// <summary>
        /// If the logged-in user's Admin flag is true, every read, save-new, save-changes and
        /// delete right assigned here becomes UserAccess.Full, and the print, settings, backup,
        /// print-template, mass-update, export and email flags are turned on. A non-admin user is
        /// left exactly as loaded. BackupRemote, ChangePassword and the Log flags are not assigned
        /// here and keep their previous values.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Each area that has a MaxSearchResults field gets the same value, 32766.
                // Verification, Company and Ticket have no such field and are skipped.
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

                // Feature flags are plain booleans rather than UserAccess levels, so they are
                // simply set to true.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }

        // first run

        private void ProcessButtons_Load(object sender, EventArgs e)
        {
            // boolLoadFinished makes sure the first-run setup runs once, even if Load is raised
            // again.
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Runs one-time setup in a fixed order: common parameters, then the saved geometry, then
        /// the layout pass that depends on the restored Size, then CheckFormValues over the whole
        /// form.
        /// </summary>
        private void LoadAtFirstRun()
        {
            // The flag is set before the steps run, so if one of them throws, a later Load still
            // skips the setup instead of retrying it.
            boolLoadFinished = true;

            DeclareCommonParameters();

            // Clearing formOpen makes the first Activated event after loading run the full
            // settings reload.
            formOpen = false;
            // The result is ignored. If no saved geometry can be read, the window keeps its
            // designer location and size.
            LoadProcessButtonsForm();
            // This must follow the geometry restore because the layout is computed from the
            // current Size.
            ProcessButtonsResizeForm();
            CheckFormValues(this);
        }

        /// <summary>
        /// Activated fires whenever the window gains focus. The formOpen check limits the reload
        /// chain to the first activation after loading or after CloseForm, so switching focus back
        /// and forth does not overwrite edits in progress.
        /// </summary>
        private void ProcessButtons_Activated(object sender, EventArgs e)
        {
            if (formOpen != true)
            {
                // formOpen is set before the loads, so any activation raised while they run is
                // ignored instead of starting a second reload.
                formOpen = true;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // Button definitions are loaded only when both the database lookup and the
                // user-settings load return true. Either failure shows the same no-connection
                // message and leaves the controls unchanged. Because formOpen stays true, the
                // chain is not tried again until the window has been closed.
                if (!GetDatabaseFromServer(currentConnectionName))
                {
                    NoConnectionToServerMessage();
                }
                else if (!LoadUserSettings(currentUserName, currentUserPassword))
                {
                    NoConnectionToServerMessage();
                }
                else
                {
                    // The result is ignored. A missing PR_BU.bin leaves whatever the controls
                    // currently hold.
                    LoadProcessButtonSettings();
                }
            }
        }

        // closing
        private void ProcessButtons_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close started by the user is cancelled, which turns it into a hide, so the
            // same form instance and its control values survive. Closes for other reasons, such as
            // application exit or system shutdown, go ahead. CloseForm runs in both cases, so the
            // geometry is saved either way.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }

        /// <summary>
        /// Shared by window closing, OK and Cancel. It saves the geometry before hiding. Clearing
        /// formOpen makes the next Activated reload settings and button definitions from disk,
        /// which replaces edits left behind by Cancel whenever PR_BU.bin can be read.
        /// </summary>
        private void CloseForm()
        {
            // The save result is ignored. A failed write only means the previously saved geometry
            // is restored next time.
            SaveProcessButtonsForm();
            formOpen = false;
            Visible = false;
        }

        /// <summary>
        /// Writes five length-prefixed strings to ProcessB.frm: the "ProcessB" marker, then X, Y,
        /// width and height as decimal text. After a failed attempt it closes the stream and sleeps
        /// timeBetweenSaveLoad before retrying, up to maxSaveAttempts times. It returns true on the
        /// first success and false once every attempt has failed, or at once if maxSaveAttempts is
        /// zero or less. The MarshalAs attribute only affects interop marshalling; managed callers
        /// see an ordinary bool.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool SaveProcessButtonsForm()
        {
            BinaryWriter bFormat;
            // The stream is declared outside the loop so the catch block and the final cleanup can
            // reach the last one opened.
            FileStream fileStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so no stale bytes from a longer
                    // earlier save remain after the new fields.
                    fileStream = new FileStream(formDirectory + "ProcessB.frm", FileMode.Create);
                    bFormat = new BinaryWriter(fileStream);

                    // BinaryWriter.Write(string) prefixes each string with its length, which is
                    // the format BinaryReader.ReadString in the loader expects. The field order
                    // must match LoadProcessButtonsForm.
                    bFormat.Write("ProcessB");
                    bFormat.Write(Location.X.ToString());
                    bFormat.Write(Location.Y.ToString());
                    bFormat.Write(Size.Width.ToString());
                    bFormat.Write(Size.Height.ToString());
                    // Closing the FileStream flushes its buffer to the file before true is
                    // returned.
                    fileStream.Close();
                    return true;
                }
                catch (Exception)
                {
                    // fileStream is still null if the first constructor call threw. The exception
                    // from Close on null is swallowed so the retry loop can continue.
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            // After the last failed attempt the stream has already been closed in the catch.
            // Closing a FileStream twice does not throw, and the exception for a null stream is
            // swallowed.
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
        /// Reads ProcessB.frm in the order the saver wrote it and ignores the marker's content.
        /// Each number is parsed with Convert.ToInt16, so text outside -32768..32767 or text that
        /// is not a number throws and counts as a failed attempt. A missing file ends the loop at
        /// once without sleeping. Other errors, such as a truncated file or a sharing conflict, are
        /// retried up to maxLoadAttempts times. On false the form keeps its current location and
        /// size.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadProcessButtonsForm()
        {
            BinaryReader bFormat;
            FileStream fileStream = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + "ProcessB.frm", FileMode.Open, FileAccess.Read);
                    bFormat = new BinaryReader(fileStream);

                    // The marker is read only to move past it. A file with a different marker
                    // still loads if the fields after it parse.
                    bFormat.ReadString();

                    // Location is assigned before the size fields are read. If the file holds
                    // "100" and "50" and then ends, the window moves to (100, 50) and keeps its
                    // old size when the next read throws.
                    Location = new Point(Convert.ToInt16(bFormat.ReadString()), Convert.ToInt16(bFormat.ReadString()));
                    // Size is built from a Point whose X is the width and Y the height, so "400"
                    // and "250" give a 400 by 250 window.
                    Size = new Size(new Point(Convert.ToInt16(bFormat.ReadString()), Convert.ToInt16(bFormat.ReadString())));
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
                    // Only FileNotFoundException stops the retries. A missing directory raises
                    // DirectoryNotFoundException and is retried until the attempts run out.
                    if (exception is FileNotFoundException)
                        break;
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }
        /// <summary>
        /// Writes the button definitions to PR_BU.bin: a "Process Buttons" marker, then for buttons
        /// 1 to 4 the check state followed by the caption, process and command text, sixteen
        /// strings in all. Retry, close and return behaviour are the same as in
        /// SaveProcessButtonsForm. It is called from the OK handler, so the file changes when the
        /// user confirms.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool SaveProcessButtonSettings()
        {
            BinaryWriter bFormat;
            FileStream fileStream = null;
            for (int i = 0; i < maxSaveAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "PR_BU.bin", FileMode.Create);
                    bFormat = new BinaryWriter(fileStream);

                    bFormat.Write("Process Buttons");

                    // bool.ToString gives "True" or "False", which Convert.ToBoolean in the loader
                    // parses back.
                    bFormat.Write(checkBoxButton1.Checked.ToString());
                    bFormat.Write(textBoxText1.Text);
                    bFormat.Write(textBoxProcess1.Text);
                    bFormat.Write(textBoxCommand1.Text);

                    bFormat.Write(checkBoxButton2.Checked.ToString());
                    bFormat.Write(textBoxText2.Text);
                    bFormat.Write(textBoxProcess2.Text);
                    bFormat.Write(textBoxCommand2.Text);

                    bFormat.Write(checkBoxButton3.Checked.ToString());
                    bFormat.Write(textBoxText3.Text);
                    bFormat.Write(textBoxProcess3.Text);
                    bFormat.Write(textBoxCommand3.Text);

                    bFormat.Write(checkBoxButton4.Checked.ToString());
                    bFormat.Write(textBoxText4.Text);
                    bFormat.Write(textBoxProcess4.Text);
                    bFormat.Write(textBoxCommand4.Text);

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
                    Thread.Sleep(timeBetweenSaveLoad);
                }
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
        /// Reads PR_BU.bin in exactly the order SaveProcessButtonSettings wrote it. Each control is
        /// updated as soon as its value is read. If the file ends early or holds a check state that
        /// is not true or false text, the earlier buttons are already updated and the later ones
        /// are not, and the whole read is then retried from the first field. A missing file returns
        /// false at once.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        private bool LoadProcessButtonSettings()
        {
            BinaryReader bFormat;
            FileStream fileStream = null;
            for (int i = 0; i < maxLoadAttempts; i++)
            {
                try
                {
                    fileStream = new FileStream(binDirectory + "PR_BU.bin", FileMode.Open, FileAccess.Read);
                    bFormat = new BinaryReader(fileStream);

                    // The marker is skipped without being checked.
                    bFormat.ReadString();

                    // Convert.ToBoolean accepts "True" or "False" in any letter case. Any other
                    // text throws a FormatException, which sends control to the catch and its
                    // retry.
                    checkBoxButton1.Checked = Convert.ToBoolean(bFormat.ReadString());
                    textBoxText1.Text = bFormat.ReadString();
                    textBoxProcess1.Text = bFormat.ReadString();
                    textBoxCommand1.Text = bFormat.ReadString();

                    checkBoxButton2.Checked = Convert.ToBoolean(bFormat.ReadString());
                    textBoxText2.Text = bFormat.ReadString();
                    textBoxProcess2.Text = bFormat.ReadString();
                    textBoxCommand2.Text = bFormat.ReadString();

                    checkBoxButton3.Checked = Convert.ToBoolean(bFormat.ReadString());
                    textBoxText3.Text = bFormat.ReadString();
                    textBoxProcess3.Text = bFormat.ReadString();
                    textBoxCommand3.Text = bFormat.ReadString();

                    checkBoxButton4.Checked = Convert.ToBoolean(bFormat.ReadString());
                    textBoxText4.Text = bFormat.ReadString();
                    textBoxProcess4.Text = bFormat.ReadString();
                    textBoxCommand4.Text = bFormat.ReadString();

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
                    // A missing file is not retried. Any other failure waits timeBetweenSaveLoad
                    // and rereads the file from the start.
                    if (exception is FileNotFoundException)
                        break;
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }

        #endregion

        #region Customers

        /******************************/
        /*             FORM           */
        /******************************/

        /******************************/
        /*         Basefunctions      */
        /******************************/

        #region Basefunction commands

        private void ProcessButtonsResizeForm()
        {
            // formWidth is how much wider the window is than its 364-unit base width scaled by
            // autoScaleRatioX, minus half of autoScaleExtraX. Example with both ratios 1 and extra
            // 0: a width of 500 gives formWidth 136. Convert.ToInt32 rounds halves to even, so an
            // extra of 3 takes 2 off and an extra of 5 also takes 2 off.
            var formWidth = Size.Width - Convert.ToInt32(autoScaleRatioX * 364) - Convert.ToInt32(autoScaleExtraX * 0.5);
            var formHeight = Size.Height - Convert.ToInt32(autoScaleRatioY * 219) - Convert.ToInt32(autoScaleExtraY * 0.5);

            // Integer division truncates toward zero, so 137 gives 68. A window narrower than the
            // base gives a negative value, which shrinks the columns and shifts them left.
            var centerButtons = formWidth / 2;
            // OK and Cancel move right by the whole formWidth. With formWidth 136, Cancel sits at
            // x 397 and OK at x 316. Their Y positions use only scaled constants, so vertical
            // resizing does not move them.
            buttonCancel.Location = new Point(Convert.ToInt32(autoScaleRatioX * 261) + formWidth, Convert.ToInt32(autoScaleRatioY * 146));
            buttonOK.Location = new Point(Convert.ToInt32(autoScaleRatioX * 180) + formWidth, Convert.ToInt32(autoScaleRatioY * 146));

            // The Command label and the command boxes move by half the extra width, so with
            // centerButtons 68 the label sits at x 326.
            labelCommand.Location = new Point(Convert.ToInt32(autoScaleRatioX * 258) + centerButtons, Convert.ToInt32(autoScaleRatioY * 9));
            // Process boxes keep their location and only grow by centerButtons. Command boxes move
            // right and grow by the same amount. With centerButtons 68 each box is 138 wide and
            // the command boxes start at x 329, so the two columns stay side by side and share the
            // extra width equally.
            textBoxProcess1.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));
            textBoxCommand1.Location = new Point(Convert.ToInt32(autoScaleRatioX * 261) + centerButtons, Convert.ToInt32(autoScaleRatioY * 28));
            textBoxCommand1.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));
            textBoxProcess2.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));
            textBoxCommand2.Location = new Point(Convert.ToInt32(autoScaleRatioX * 261) + centerButtons, Convert.ToInt32(autoScaleRatioY * 54));
            textBoxCommand2.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));

            textBoxProcess3.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));
            textBoxCommand3.Location = new Point(Convert.ToInt32(autoScaleRatioX * 261) + centerButtons, Convert.ToInt32(autoScaleRatioY * 80));
            textBoxCommand3.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));
            textBoxProcess4.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));
            textBoxCommand4.Location = new Point(Convert.ToInt32(autoScaleRatioX * 261) + centerButtons, Convert.ToInt32(autoScaleRatioY * 106));
            textBoxCommand4.Size = new Size(Convert.ToInt32(autoScaleRatioX * 70) + centerButtons, Convert.ToInt32(autoScaleRatioY * 20));
        }

        // changed when size is changed
        private void ProcessButtons_Resize(object sender, EventArgs e)
        {
            // The whole layout is recomputed from the current Size on every resize, so positions
            // never depend on earlier ones.
            ProcessButtonsResizeForm();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Saving happens before CloseForm. The save result is ignored, so the window closes
            // even if PR_BU.bin could not be written.
            SaveProcessButtonSettings();
            CloseForm();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Nothing is written. Edits stay in the controls until the next activation reloads
            // PR_BU.bin over them.
            CloseForm();
        }
        #endregion

        #region Language Settings

        /// <summary>
        /// The code is compared with exact, case-sensitive string equality. "en", "no", "de" and
        /// "fi" each have their own branch, and any other value, including null or an upper-case
        /// code, falls to the last branch. Every branch sets the same ten captions, so a control
        /// that needs text must be added to each branch. The layout is not recalculated here.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                buttonCancel.Text = "Cancel";
                buttonOK.Text = "OK";
                checkBoxButton1.Text = "Button 1";
                labelProcess.Text = "Process";
                labelCommand.Text = "Command";
                checkBoxButton2.Text = "Button 2";
                checkBoxButton3.Text = "Button 3";
                checkBoxButton4.Text = "Button 4";
                label1.Text = "Button text";
                Text = "Process buttons";
            }
            else if (selectedLanguage == "no")
            {
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxButton1.Text = "Knapp 1";
                labelProcess.Text = "Prosess";
                labelCommand.Text = "Kommando";
                checkBoxButton2.Text = "Knapp 2";
                checkBoxButton3.Text = "Knapp 3";
                checkBoxButton4.Text = "Knapp 4";
                label1.Text = "Knapptekst";
                Text = "Prosessknapper";
            }
            else if (selectedLanguage == "de")
            {
                buttonCancel.Text = "Afbryd";
                buttonOK.Text = "OK";
                checkBoxButton1.Text = "Knap 1";
                labelProcess.Text = "Proces";
                labelCommand.Text = "Kommando";
                checkBoxButton2.Text = "Knap 2";
                checkBoxButton3.Text = "Knap 3";
                checkBoxButton4.Text = "Knap 4";
                label1.Text = "Knaptekst";
                Text = "Procesknapper";
            }
            else if (selectedLanguage == "fi")
            {
                buttonCancel.Text = "Peruuttaa";
                buttonOK.Text = "OK";
                checkBoxButton1.Text = "Nappi 1";
                labelProcess.Text = "Käsitellä asiaa";
                labelCommand.Text = "Komento";
                checkBoxButton2.Text = "Nappi 2";
                checkBoxButton3.Text = "Nappi 3";
                checkBoxButton4.Text = "Nappi 4";
                label1.Text = "Painikkeen teksti";
                Text = "Prosessipainikkeet";
            }
            else
            {
                buttonCancel.Text = "Avbryt";
                buttonOK.Text = "OK";
                checkBoxButton1.Text = "Knapp 1";
                labelProcess.Text = "Process";
                labelCommand.Text = "Kommando";
                checkBoxButton2.Text = "Knapp 2";
                checkBoxButton3.Text = "Knapp 3";
                checkBoxButton4.Text = "Knapp 4";
                label1.Text = "Knapptext";
                Text = "Processknappar";
            }
        }
        #endregion        
        #endregion

        #region Database download classes
        /// <summary>
        /// Holds a Name and a ShowName. Both start as empty strings rather than null, so they can
        /// be compared or displayed without a null check.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;
            public MainDatabaseTables()
            {
                var text = "";
                Name = text;
                ShowName = text;
            }
        }

        /// <summary>
        /// X and Y start at 0 and Name at an empty string. Copy overwrites this instance's three
        /// fields from another instance and throws NullReferenceException when given null.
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
            public void Copy(DocumentSize copy)
            {
                X = copy.X;
                Y = copy.Y;
                Name = copy.Name;
            }
        }
        #endregion
        #region User classes
        /// <summary>
        /// Rights are short values starting at 0, and the three flags start false. Copy assigns
        /// every one of the ten fields from the source; the strings are shared by reference because
        /// .NET strings are immutable.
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
                var text = "";
                Name = text;
                Password = text;
                Administrator = 0;
                Customer = 0;
                Product = 0;
                Order = 0;
                Bill = 0;
                Print = false;
                Settings = false;
                Backup = false;
            }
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

        private partial class Users2
        {
            /// <summary>
            /// Holds a user's identity, the Admin flag, a UserAccess level per area and action,
            /// search-result limits for the Customer, Order, Bill, Payment, Document and Offer
            /// areas, and feature and log flags.
            /// </summary>
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            // customer admin
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            // order admin
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;
            // bill admin
            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;
            // payment admin
            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;
            // verification admin
            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;
            // company admin
            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;
            // ticket admin
            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;
            // document admin
            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;
            // offer admin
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
            // log admin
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
            /// Every new user starts with no rights: each UserAccess field is None, each
            /// MaxSearchResults is 1, each flag is false and the strings are empty.
            /// EnsureFullRightsForAdmin raises these values for administrators.
            /// </summary>
            public Users2()
            {
                var text = "";
                UserName = text;
                FullName = text;
                Password = text;
                Admin = false;
                PasswordCriteria = 0;
                //Customer admin
                CustomerRead = UserAccess.None;
                CustomerSaveNew = UserAccess.None;
                CustomerSaveChanges = UserAccess.None;
                CustomerDelete = UserAccess.None;
                CustomerMaxSearchResults = 1;
                TemplateRead = UserAccess.None;
                TemplateSaveNew = UserAccess.None;
                TemplateSaveChanges = UserAccess.None;
                TemplateDelete = UserAccess.None;
                //Order admin
                OrderRead = UserAccess.None;
                OrderSaveNew = UserAccess.None;
                OrderSaveChanges = UserAccess.None;
                OrderDelete = UserAccess.None;
                OrderMaxSearchResults = 1;
                //Bill admin
                BillRead = UserAccess.None;
                BillSaveNew = UserAccess.None;
                BillSaveChanges = UserAccess.None;
                BillDelete = UserAccess.None;
                BillMaxSearchResults = 1;
                //Payment admin
                PaymentRead = UserAccess.None;
                PaymentSaveNew = UserAccess.None;
                PaymentSaveChanges = UserAccess.None;
                PaymentDelete = UserAccess.None;
                PaymentMaxSearchResults = 1;
                //Verification admin
                VerificationRead = UserAccess.None;
                VerificationSaveNew = UserAccess.None;
                VerificationSaveChanges = UserAccess.None;
                VerificationDelete = UserAccess.None;
                //Company admin
                CompanyRead = UserAccess.None;
                CompanySaveNew = UserAccess.None;
                CompanySaveChanges = UserAccess.None;
                CompanyDelete = UserAccess.None;
                //Ticket admin
                TicketRead = UserAccess.None;
                TicketSaveNew = UserAccess.None;
                TicketSaveChanges = UserAccess.None;
                TicketDelete = UserAccess.None;
                //Document admin
                DocumentRead = UserAccess.None;
                DocumentSaveNew = UserAccess.None;
                DocumentSaveChanges = UserAccess.None;
                DocumentDelete = UserAccess.None;
                DocumentMaxSearchResults = 1;
                //Offer admin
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
                //Log administration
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
        }

        #endregion
    }
}
