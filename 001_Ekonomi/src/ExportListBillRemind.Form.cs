/*
 * A Windows Forms dialog for exporting a list of bills and reminders. The user picks a delimiter,
 * a file extension and a text mode, and for each field ticks a checkbox and picks a numbered
 * choice from 1 to 31 or a blank. On first load the form fills its combos and restores its last
 * state from two binary files: a common file holding the three format indexes and a bill file
 * holding the window position, checkbox states and combo texts. Each activation after the form was
 * hidden reloads settings and the server connection. Closing by OK, Cancel or the window's close
 * box sets the Export flag, saves both files and hides the form instead of disposing it. The save
 * and load routines retry with a pause between attempts, and the write order in each save method
 * must match the read order in its load method field for field.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;

namespace Ekonomi
{
    public partial class ExportListBillRemind : Form
    {
        #region Security level subs
        /// <summary>
        /// Does nothing unless the logged-in user's Admin flag is true; otherwise it raises every
        /// permission set here to UserAccess.Full, sets the listed search-result limits to 32766
        /// and switches on each listed feature flag, overwriting whatever values the user object
        /// held before.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // The same 32766 limit is repeated for Order, Bill, Payment, Document and Offer;
                // Template, Verification, Company and Ticket get no limit assignment here.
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

                // These are plain booleans, unlike the UserAccess values above, so granting them
                // is just setting true.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }
        #endregion

        #region Exports - Bill list
        /// <summary>
        /// Resets the three format indexes to 0 and rebuilds the label arrays for the current
        /// language. Index i in each array is the same as item i in its combo, because
        /// LoadAtFirstRun adds the items in array order.
        /// </summary>
        private void DeclareCommonExportVariables()
        {
            // Zero is the fallback selection when LoadExportListCommonForm finds no file, since
            // these values are only replaced when the common file is read.
            intDataType = 0;
            intFileType = 0;
            intTextType = 0;

            // Three entries, so intDataType must stay in the range 0 to 2 or
            // ValidateFileComboBoxes will index past the end.
            strDataType = new string[3];
            if (selectedLanguage == "en")
            {
                strDataType[0] = "Semi-colon delimited";
                strDataType[1] = "Colon delimited";
                strDataType[2] = "Tab delimited";

            }
            else if (selectedLanguage == "no")
            {
                strDataType[0] = "Semikolonavgrenset";
                strDataType[1] = "Kolonavgrenset";
                strDataType[2] = "Tabavgrenset";
            }
            else if (selectedLanguage == "de")
            {
                strDataType[0] = "Semikolonsepareret";
                strDataType[1] = "Kolonsepareret";
                strDataType[2] = "Tabulatorsepareret";
            }
            else if (selectedLanguage == "fi")
            {
                strDataType[0] = "Semi-colon rajoitettu";
                strDataType[1] = "Colon rajoitettu";
                strDataType[2] = "Tab rajoitettu";
            }
            else
            {
                // Any selectedLanguage other than the four codes tested above, including null
                // (string == against null is simply false), takes this branch.
                strDataType[0] = "Semikolonavgränsad";
                strDataType[1] = "Kolonavgränsad";
                strDataType[2] = "Tabbavgränsad";
            }

            // Not localized and holds four entries, so intFileType may run from 0 to 3, one more
            // than the other two indexes.
            strFileType = new string[] { "SKV", "CSV", "TSV", "TXT" };

            // Three entries, so intTextType must stay in the range 0 to 2.
            strTextType = new string[3];
            if (selectedLanguage == "en")
            {
                strTextType[0] = "None";
                strTextType[1] = "Number starting with 0";
                strTextType[2] = "All text";

            }
            else if (selectedLanguage == "no")
            {
                strTextType[0] = "Ingen";
                strTextType[1] = "Nummer som begynner med 0";
                strTextType[2] = "All tekst";
            }
            else if (selectedLanguage == "de")
            {
                strTextType[0] = "Ingen";
                strTextType[1] = "Nummer begyndende med 0";
                strTextType[2] = "Al tekst";
            }
            else if (selectedLanguage == "fi")
            {
                strTextType[0] = "Ei mitään";
                strTextType[1] = "Numero, joka alkaa 0";
                strTextType[2] = "Kaikki teksti";
            }
            else
            {
                strTextType[0] = "Ingen";
                strTextType[1] = "Nummer som börjar på 0";
                strTextType[2] = "All text";
            }
        }
        #endregion

        #region Do on form activiate and deactivate
        /// <summary>
        /// Load runs when the form is first shown; the flag keeps the one-time setup from repeating
        /// if the handler fires again on the same instance.
        /// </summary>
        private void ExportListBillRemind_Load(object sender, EventArgs e)
        {
            if (!boolLoadFinished)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Builds the form once: label arrays, combo items, saved format indexes, disabled state of
        /// unchecked fields, then the saved bill layout. The format indexes must be loaded before
        /// ValidateFileComboBoxes reads them to set the combo text.
        /// </summary>
        private void LoadAtFirstRun()
        {
            // Set first, so a second Load event arriving during or after this setup is ignored by
            // ExportListBillRemind_Load.
            boolLoadFinished = true;

            DeclareCommonExportVariables();
            short intCounter;
            short intCounter2;

            // Items are added in array order so a combo's selected position matches the stored
            // index.
            for (intCounter = 0; intCounter < strDataType.Length; intCounter++)
            {
                comboBoxDataType.Items.Add(strDataType[intCounter]);
            }

            for (intCounter2 = 0; intCounter2 < strFileType.Length; intCounter2++)
            {
                comboBoxFileType.Items.Add(strFileType[intCounter2]);
            }

            for (intCounter = 0; intCounter < strTextType.Length; intCounter++)
            {
                comboBoxTextType.Items.Add(strTextType[intCounter]);
            }

            DeclareCommonParameters();

            // Cleared so the next Activated event runs its full load of settings and connection.
            formOpen = false;
            string strCaption = "";

            // Runs 32 times: pass 0 leaves strCaption as "", and passes 1 to 31 set "1" to "31".
            // Each combo below therefore gets a blank first item followed by 1 through 31. For
            // example, pass 5 adds "5" to every combo.
            for (intCounter = 0; intCounter < 32; intCounter++)
            {
                // Without this test the first item would be "0" rather than blank.
                if (intCounter > 0)
                {
                    strCaption = intCounter.ToString();
                }

                // The first nineteen combos match the bill checkboxes, and the block after the
                // blank line matches the reminder checkboxes. The same grouping is kept in the
                // save and load methods.
                comboBoxCountry.Items.Add(strCaption);
                comboBoxCity.Items.Add(strCaption);
                comboBoxZipCode.Items.Add(strCaption);
                comboBoxAddress2.Items.Add(strCaption);
                comboBoxAddress1.Items.Add(strCaption);
                comboBoxName.Items.Add(strCaption);
                comboBoxCustomerNumber.Items.Add(strCaption);
                comboBoxTermDays.Items.Add(strCaption);
                comboBoxPriceExcl.Items.Add(strCaption);
                comboBoxPriceIncl.Items.Add(strCaption);
                comboBoxPaid.Items.Add(strCaption);
                comboBoxRemindDate.Items.Add(strCaption);
                comboBoxTerminated.Items.Add(strCaption);
                comboBoxBillNumber.Items.Add(strCaption);
                comboBoxOcr.Items.Add(strCaption);
                comboBoxBillDate.Items.Add(strCaption);
                comboBoxDueDate.Items.Add(strCaption);
                comboBoxAccounted.Items.Add(strCaption);
                comboBoxCurrency.Items.Add(strCaption);

                comboBoxAccountedRemind.Items.Add(strCaption);
                comboBoxDueDateRemind.Items.Add(strCaption);
                comboBoxTerminatedRemind.Items.Add(strCaption);
                comboBoxPaidRemind.Items.Add(strCaption);
                comboBoxNumber.Items.Add(strCaption);
                comboBoxCount.Items.Add(strCaption);
                comboBoxBilledRemind.Items.Add(strCaption);
                comboBoxFeeExcl.Items.Add(strCaption);
                comboBoxFeeIncl.Items.Add(strCaption);
                comboBoxOrganisationNumber.Items.Add(strCaption);
                comboBoxPaymentReceived.Items.Add(strCaption);
                comboBoxPaymentLeft.Items.Add(strCaption);
            }

            // Fills intDataType, intFileType and intTextType from the common file. If that file is
            // missing, they keep the zeros set by DeclareCommonExportVariables.
            LoadExportListCommonForm();

            // Must follow the load above, because it turns the loaded indexes into visible combo
            // text.
            ValidateFileComboBoxes();

            // These tests use the checkbox states the form holds at this point, before
            // LoadExportListBillForm below restores the saved checkbox values. They only disable
            // combos and never enable them.
            if (!checkBoxCountry.Checked)
            {
                comboBoxCountry.Enabled = false;
            }
            if (!checkBoxCity.Checked)
            {
                comboBoxCity.Enabled = false;
            }
            if (!checkBoxZipCode.Checked)
            {
                comboBoxZipCode.Enabled = false;
            }
            if (!checkBoxAddress2.Checked)
            {
                comboBoxAddress2.Enabled = false;
            }
            if (!checkBoxAddress1.Checked)
            {
                comboBoxAddress1.Enabled = false;
            }
            if (!checkBoxName.Checked)
            {
                comboBoxName.Enabled = false;
            }
            if (!checkBoxCustomerNumber.Checked)
            {
                comboBoxCustomerNumber.Enabled = false;
            }
            if (!checkBoxTermDays.Checked)
            {
                comboBoxTermDays.Enabled = false;
            }
            if (!checkBoxPriceExcl.Checked)
            {
                comboBoxPriceExcl.Enabled = false;
            }
            if (!checkBoxPriceIncl.Checked)
            {
                comboBoxPriceIncl.Enabled = false;
            }
            if (!checkBoxPaid.Checked)
            {
                comboBoxPaid.Enabled = false;
            }
            if (!checkBoxRemindDate.Checked)
            {
                comboBoxRemindDate.Enabled = false;
            }
            if (!checkBoxTerminated.Checked)
            {
                comboBoxTerminated.Enabled = false;
            }
            if (!checkBoxBillNumber.Checked)
            {
                comboBoxBillNumber.Enabled = false;
            }
            if (!checkBoxOcr.Checked)
            {
                comboBoxOcr.Enabled = false;
            }
            if (!checkBoxBillDate.Checked)
            {
                comboBoxBillDate.Enabled = false;
            }
            if (!checkBoxDueDate.Checked)
            {
                comboBoxDueDate.Enabled = false;
            }
            if (!checkBoxAccounted.Checked)
            {
                comboBoxAccounted.Enabled = false;
            }
            if (!checkBoxCurrency.Checked)
            {
                comboBoxCurrency.Enabled = false;
            }

            if (!checkBoxDueDateRemind.Checked)
            {
                comboBoxDueDateRemind.Enabled = false;
            }
            if (!checkBoxAccountedRemind.Checked)
            {
                comboBoxAccountedRemind.Enabled = false;
            }
            if (!checkBoxTerminatedRemind.Checked)
            {
                comboBoxTerminatedRemind.Enabled = false;
            }
            if (!checkBoxPaidRemind.Checked)
            {
                comboBoxPaidRemind.Enabled = false;
            }
            if (!checkBoxNumber.Checked)
            {
                comboBoxNumber.Enabled = false;
            }
            if (!checkBoxCount.Checked)
            {
                comboBoxCount.Enabled = false;
            }
            if (!checkBoxBilledRemind.Checked)
            {
                comboBoxBilledRemind.Enabled = false;
            }
            if (!checkBoxFeeExcl.Checked)
            {
                comboBoxFeeExcl.Enabled = false;
            }
            if (!checkBoxFeeIncl.Checked)
            {
                comboBoxFeeIncl.Enabled = false;
            }
            if (!checkBoxOrganisationNumber.Checked)
            {
                comboBoxOrganisationNumber.Enabled = false;
            }
            if (!checkBoxPaymentReceived.Checked)
            {
                comboBoxPaymentReceived.Enabled = false;
            }
            if (!checkBoxPaymentLeft.Checked)
            {
                comboBoxPaymentLeft.Enabled = false;
            }
            // Restores the window position, checkboxes and combo texts from the bill file. If the
            // file is absent, the designer values stay in place.
            LoadExportListBillForm();
            ResizeFormOnce(this);
            CheckFormValues(this);
        }

        /// <summary>
        /// Shows the stored indexes as combo text by looking each index up in its label array. An
        /// index outside its array's range throws IndexOutOfRangeException here.
        /// </summary>
        private void ValidateFileComboBoxes()
        {
            // For example, with intDataType 2, intFileType 1 and intTextType 0, the combos show
            // the tab-delimited label, "CSV" and the "None"-style label for the current language.
            comboBoxDataType.Text = strDataType[intDataType];
            comboBoxFileType.Text = strFileType[intFileType];
            comboBoxTextType.Text = strTextType[intTextType];
        }

        /// <summary>
        /// Activated fires on every focus change, so formOpen limits the reload to the first
        /// activation after the form was hidden by CloseForm.
        /// </summary>
        private void ExportListBillRemind_Activated(object sender, EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
                // Each new showing starts with Export false. Only buttonOK_Click sets it true.
                Export = false;

                // These loaders run in sequence, and the connection check below uses
                // currentConnectionName, currentUserName and currentUserPassword, which are read
                // by the calls before it.
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // User settings are only attempted when the database lookup succeeds. Either
                // failure shows the same no-connection message, and the form stays open.
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    // Reached when the database was found but LoadUserSettings returned false.
                    NoConnectionToServerMessage();
                }
            }
        }

        /// <summary>
        /// Handles every close request, whatever its cause. A close by the user is cancelled and
        /// turned into a hide, while closes for other reasons, such as application exit, are
        /// allowed to go ahead after saving.
        /// </summary>
        private void ExportListBillRemind_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling keeps the instance alive for reuse. CloseReason.UserClosing covers the
            // title-bar close box and similar user actions.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Export = false;
            // Saves both files whether or not the close was cancelled, so layout changes are kept
            // on every exit path.
            CloseForm();
        }
        #endregion

        #region Close form
        /// <summary>
        /// Shared by both buttons and by FormClosing. The bill layout is saved first, then the
        /// common format indexes. Return values are ignored, so a failed save only loses that
        /// state.
        /// </summary>
        private void CloseForm()
        {
            SaveExportListBillForm();
            SaveExportListCommonForm();
            // Resetting formOpen makes the next Activated event reload settings and the
            // connection.
            formOpen = false;
            // Hiding does not raise FormClosing, so the Export value set by the caller survives
            // this call.
            this.Visible = false;
        }
        #endregion

        #region Save and load forms
        /// <summary>
        /// Writes the bill layout as a sequence of length-prefixed strings. Returns true on the
        /// first successful pass, and false once maxSaveAttempts passes have all thrown. With
        /// maxSaveAttempts at 0, nothing is written and the result is false.
        /// </summary>
        private bool SaveExportListBillForm()
        {
            FileStream fs = null;

            // Each failed pass closes the stream and sleeps timeBetweenSaveLoad before trying
            // again, for example to outlast a file briefly locked by another process.
            for (int intCounter = 0; intCounter < maxSaveAttempts; intCounter++)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so every pass rewrites the whole
                    // layout from the start.
                    fs = new FileStream((formDirectory + "ExpListBillRem.frm"), FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);

                    // A marker string that LoadExportListBillForm reads and discards without
                    // checking its value.
                    w.Write("ExpListBillRem");

                    // Coordinates are stored as text and read back with Convert.ToInt16, so
                    // positions outside the short range fail on load.
                    w.Write(Location.X.ToString());
                    w.Write(Location.Y.ToString());

                    // Booleans are written as their string form, "True" or "False", which
                    // Convert.ToBoolean parses on load. Adding, removing or reordering a field
                    // here requires the same change at the same position in
                    // LoadExportListBillForm.
                    w.Write(checkBoxCountry.Checked.ToString());
                    w.Write(checkBoxCity.Checked.ToString());
                    w.Write(checkBoxZipCode.Checked.ToString());
                    w.Write(checkBoxAddress2.Checked.ToString());
                    w.Write(checkBoxAddress1.Checked.ToString());
                    w.Write(checkBoxName.Checked.ToString());
                    w.Write(checkBoxCustomerNumber.Checked.ToString());
                    w.Write(checkBoxTermDays.Checked.ToString());
                    w.Write(checkBoxPriceExcl.Checked.ToString());
                    w.Write(checkBoxPriceIncl.Checked.ToString());
                    w.Write(checkBoxPaid.Checked.ToString());
                    w.Write(checkBoxRemindDate.Checked.ToString());
                    w.Write(checkBoxTerminated.Checked.ToString());
                    w.Write(checkBoxBillNumber.Checked.ToString());
                    w.Write(checkBoxOcr.Checked.ToString());
                    w.Write(checkBoxBillDate.Checked.ToString());
                    w.Write(checkBoxDueDate.Checked.ToString());
                    w.Write(checkBoxAccounted.Checked.ToString());
                    w.Write(checkBoxCurrency.Checked.ToString());

                    w.Write(checkBoxDueDateRemind.Checked.ToString());
                    w.Write(checkBoxAccountedRemind.Checked.ToString());
                    w.Write(checkBoxTerminatedRemind.Checked.ToString());
                    w.Write(checkBoxPaidRemind.Checked.ToString());
                    w.Write(checkBoxNumber.Checked.ToString());
                    w.Write(checkBoxCount.Checked.ToString());
                    w.Write(checkBoxBilledRemind.Checked.ToString());
                    w.Write(checkBoxFeeExcl.Checked.ToString());
                    w.Write(checkBoxFeeIncl.Checked.ToString());
                    w.Write(checkBoxOrganisationNumber.Checked.ToString());
                    w.Write(checkBoxPaymentReceived.Checked.ToString());
                    w.Write(checkBoxPaymentLeft.Checked.ToString());

                    // Combo texts are stored as typed or selected, including a blank, and are not
                    // limited to the 1 to 31 items.
                    w.Write(comboBoxCountry.Text);
                    w.Write(comboBoxCity.Text);
                    w.Write(comboBoxZipCode.Text);
                    w.Write(comboBoxAddress2.Text);
                    w.Write(comboBoxAddress1.Text);
                    w.Write(comboBoxName.Text);
                    w.Write(comboBoxCustomerNumber.Text);
                    w.Write(comboBoxTermDays.Text);
                    w.Write(comboBoxPriceExcl.Text);
                    w.Write(comboBoxPriceIncl.Text);
                    w.Write(comboBoxPaid.Text);
                    w.Write(comboBoxRemindDate.Text);
                    w.Write(comboBoxTerminated.Text);
                    w.Write(comboBoxBillNumber.Text);
                    w.Write(comboBoxOcr.Text);
                    w.Write(comboBoxBillDate.Text);
                    w.Write(comboBoxDueDate.Text);
                    w.Write(comboBoxAccounted.Text);
                    w.Write(comboBoxCurrency.Text);

                    w.Write(comboBoxAccountedRemind.Text);
                    w.Write(comboBoxDueDateRemind.Text);
                    w.Write(comboBoxTerminatedRemind.Text);
                    w.Write(comboBoxPaidRemind.Text);
                    w.Write(comboBoxNumber.Text);
                    w.Write(comboBoxCount.Text);
                    w.Write(comboBoxBilledRemind.Text);
                    w.Write(comboBoxFeeExcl.Text);
                    w.Write(comboBoxFeeIncl.Text);
                    w.Write(comboBoxOrganisationNumber.Text);
                    w.Write(comboBoxPaymentReceived.Text);
                    w.Write(comboBoxPaymentLeft.Text);

                    // Closing the stream flushes the bytes to disk before success is reported.
                    fs.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    // fs may be null if the first FileStream constructor threw; the
                    // NullReferenceException from Close is swallowed here.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    // Blocks the calling thread, which is the UI thread when this runs from a
                    // button or FormClosing.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            // Closes whatever stream the last failed pass left behind. Any exception, including
            // one for a null fs, is ignored.
            try
            {
                fs.Close();
            }
            catch (Exception ex2)
            {
            }

            return false;
        }

        /// <summary>
        /// Same retry pattern as SaveExportListBillForm, but it stores only the marker and the
        /// three format indexes. Write order must match LoadExportListCommonForm.
        /// </summary>
        private bool SaveExportListCommonForm()
        {
            FileStream fs = null;

            for (int intCounter = 0; intCounter < maxSaveAttempts; intCounter++)
            {
                try
                {
                    fs = new FileStream((formDirectory + "ExpListCom.frm"), FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fs);

                    w.Write("ExpListCom");

                    // The indexes are saved as decimal strings; for example, intDataType 2 becomes
                    // "2".
                    w.Write(intDataType.ToString());
                    w.Write(intFileType.ToString());
                    w.Write(intTextType.ToString());

                    fs.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            try
            {
                fs.Close();
            }
            catch (Exception ex2)
            {
            }

            return false;
        }

        /// <summary>
        /// Reads the bill file in exactly the order SaveExportListBillForm wrote it. Returns true
        /// on success. Returns false at once if the file does not exist, and false after
        /// maxLoadAttempts failed passes for any other error.
        /// </summary>
        private bool LoadExportListBillForm()
        {
            FileStream fs = null;

            for (int intCounter = 0; intCounter < maxLoadAttempts; intCounter++)
            {
                try
                {
                    // Opened read-only, so a reader does not need write access to the folder.
                    fs = new FileStream(formDirectory + "ExpListBillRem.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fs);

                    // Skips the marker string without comparing it to the expected value.
                    r.ReadString();

                    // A value that is not an integer, or one outside the short range, throws here
                    // and sends the pass to the retry branch.
                    this.Location = new Point(Convert.ToInt16(r.ReadString()), Convert.ToInt16(r.ReadString()));

                    // Fields are assigned as they are read, so a pass that fails midway leaves the
                    // earlier fields changed. The next pass re-reads the file from the start.
                    checkBoxCountry.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxCity.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxZipCode.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxAddress2.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxAddress1.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxName.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxCustomerNumber.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxTermDays.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxPriceExcl.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxPriceIncl.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxPaid.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxRemindDate.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxTerminated.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxBillNumber.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxOcr.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxBillDate.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxDueDate.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxAccounted.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxCurrency.Checked = Convert.ToBoolean(r.ReadString());

                    checkBoxDueDateRemind.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxAccountedRemind.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxTerminatedRemind.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxPaidRemind.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxNumber.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxCount.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxBilledRemind.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxFeeExcl.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxFeeIncl.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxOrganisationNumber.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxPaymentReceived.Checked = Convert.ToBoolean(r.ReadString());
                    checkBoxPaymentLeft.Checked = Convert.ToBoolean(r.ReadString());

                    // A file that ends early throws EndOfStreamException, which goes to the
                    // general retry branch.
                    comboBoxCountry.Text = r.ReadString();
                    comboBoxCity.Text = r.ReadString();
                    comboBoxZipCode.Text = r.ReadString();
                    comboBoxAddress2.Text = r.ReadString();
                    comboBoxAddress1.Text = r.ReadString();
                    comboBoxName.Text = r.ReadString();
                    comboBoxCustomerNumber.Text = r.ReadString();
                    comboBoxTermDays.Text = r.ReadString();
                    comboBoxPriceExcl.Text = r.ReadString();
                    comboBoxPriceIncl.Text = r.ReadString();
                    comboBoxPaid.Text = r.ReadString();
                    comboBoxRemindDate.Text = r.ReadString();
                    comboBoxTerminated.Text = r.ReadString();
                    comboBoxBillNumber.Text = r.ReadString();
                    comboBoxOcr.Text = r.ReadString();
                    comboBoxBillDate.Text = r.ReadString();
                    comboBoxDueDate.Text = r.ReadString();
                    comboBoxAccounted.Text = r.ReadString();
                    comboBoxCurrency.Text = r.ReadString();

                    comboBoxAccountedRemind.Text = r.ReadString();
                    comboBoxDueDateRemind.Text = r.ReadString();
                    comboBoxTerminatedRemind.Text = r.ReadString();
                    comboBoxPaidRemind.Text = r.ReadString();
                    comboBoxNumber.Text = r.ReadString();
                    comboBoxCount.Text = r.ReadString();
                    comboBoxBilledRemind.Text = r.ReadString();
                    comboBoxFeeExcl.Text = r.ReadString();
                    comboBoxFeeIncl.Text = r.ReadString();
                    comboBoxOrganisationNumber.Text = r.ReadString();
                    comboBoxPaymentReceived.Text = r.ReadString();
                    comboBoxPaymentLeft.Text = r.ReadString();

                    fs.Close();

                    return true;
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    // A missing file cannot appear between attempts, so the loop stops without
                    // sleeping. DirectoryNotFoundException is a different type and goes to the
                    // retrying branch below.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    break;
                }
                catch (Exception ex)
                {
                    // Covers locked files, format errors and truncated data. Each is retried after
                    // a pause until maxLoadAttempts runs out.
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception ex2)
                    {
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            return false;
        }

        /// <summary>
        /// Loads only the three format indexes into fields. Nothing on screen changes until
        /// ValidateFileComboBoxes runs.
        /// </summary>
        private bool LoadExportListCommonForm()
        {
            FileStream fs = null;

            for (int intCounter = 0; intCounter < maxLoadAttempts; intCounter++)
            {
                try
                {
                    fs = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fs);

                    // Skips the "ExpListCom" marker without checking it.
                    r.ReadString();

                    // For example, a file holding "ExpListCom", "2", "1", "0" gives intDataType 2,
                    // intFileType 1 and intTextType 0. Values are not range-checked here.
                    intDataType = Convert.ToInt16(r.ReadString());
                    intFileType = Convert.ToInt16(r.ReadString());
                    intTextType = Convert.ToInt16(r.ReadString());

                    fs.Close();

                    return true;
                }
                catch (System.IO.FileNotFoundException ex)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception ex2)
                    {
                    }
                    break;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fs.Close();
                    }
                    catch (Exception ex2)
                    {
                    }

                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            return false;
        }
        #endregion

        #region Buttons
        /// <summary>
        /// Confirms the export. Export is set before CloseForm hides the form, and hiding does not
        /// reset it.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            Export = true;
            CloseForm();
        }

        /// <summary>
        /// Dismisses the dialog. The layout is still saved by CloseForm, so field choices persist
        /// even when the export is cancelled.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Export = false;
            CloseForm();
        }
        #endregion
    }
}
