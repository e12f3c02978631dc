/*
 * Runs a dialog where the user picks which order-agreement fields to export, the position of each
 * field, and the delimiter, file type and text handling of the export file. The first Load fills
 * the combo boxes from language-dependent lists and restores the last layout from two binary
 * settings files. The first activation after each showing reloads file, server, connection and
 * user settings and tests the server connection. OK, Cancel and window closing all go through
 * CloseForm, which writes both settings files back and hides the form, with the Export flag set
 * only by OK. Saving and loading share one fixed field order and retry on I/O errors with a pause
 * between attempts.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Drawing;

namespace Ekonomi
{
    public partial class ExportListOrderAgreement : Form
    {
        /// <summary>
        /// Gives an administrator every right by overwriting each access level of loggedInUser with
        /// UserAccess.Full, each search-result limit with 32766, and each feature switch with true.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            // Only an Admin value of true enters the block. Otherwise nothing is touched, so this
            // method never lowers a right a user already has.
            if (loggedInUser.Admin == true)
            {
                loggedInUser.CustomerRead = UserAccess.Full;
                loggedInUser.CustomerSaveNew = UserAccess.Full;
                loggedInUser.CustomerSaveChanges = UserAccess.Full;
                loggedInUser.CustomerDelete = UserAccess.Full;
                // Each search-result limit this method sets gets the same 32766 value.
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
                
                // Feature switches are plain booleans rather than UserAccess levels, so full
                // rights here means true.
                loggedInUser.Print = true;
                loggedInUser.Settings = true;
                loggedInUser.Backup = true;
                loggedInUser.PrintTemplate = true;
                loggedInUser.MassUpdate = true;
                loggedInUser.Export = true;
                loggedInUser.Email = true;
            }
        }
        //Declaration and filling of arrays with common fields
        private void DeclareCommonExportVariables()
        {
            // All three selected indices start at 0, the first entry of each list.
            // LoadExportListCommonForm may overwrite them from the saved file before
            // ValidateFileComboBoxes reads them.
            intDataType = 0;
            intFileType = 0;
            intTextType = 0;
            //Language-dependent array for datatypes
            strDataType = new string[3];
            // The language test is an exact, case-sensitive string comparison. Any other code,
            // including null, falls through to the final branch. In every branch, index 0 is
            // semicolon, 1 is colon and 2 is tab, because only the index is stored.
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
                strDataType[0] = "Semikolonavgränsad";
                strDataType[1] = "Kolonavgränsad";
                strDataType[2] = "Tabbavgränsad";
            }

            //Array for filetypes
            strFileType = new String[] { "SKV", "CSV", "TSV", "TXT" };

            //Language-dependent array for text-types
            strTextType = new string[3];
            // This uses the same language test as above. Each of the three text-type positions
            // keeps one meaning in every language, since the saved value is the position rather
            // than the text.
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

        //*********************************
        //Load at first run
        //*********************************
        private void ExportListOrderAgreement_Load(object sender, EventArgs e)
        {
            // boolLoadFinished ensures the combo lists are filled only once. Running
            // LoadAtFirstRun again would add every item a second time, doubling each list.
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }
        /// <summary>
        /// Builds the form in a fixed order: it creates the arrays, fills the lists, adds the
        /// position entries, restores the saved indices, disables position combos whose field is
        /// unchecked, restores the saved layout, and then sizes the form and checks its values.
        /// </summary>
        private void LoadAtFirstRun()
        {
            string strComboChange;
            sbyte sbytFileType;
            short shoNumChange;

            boolLoadFinished = true;
            // This must run before the three loops below, which read the arrays it creates.
            DeclareCommonExportVariables();

            for (short i = 0; i < strDataType.Length; i++)
            {
                comboBoxDataType.Items.Add(strDataType[i]);
            }
            for (byte j = 0; j < strFileType.Length; j++)
            {
                comboBoxFileType.Items.Add(strFileType[j]);
            }
            for (sbytFileType = 0; sbytFileType < strTextType.Length; sbytFileType++)
            {
                comboBoxTextType.Items.Add(strTextType[sbytFileType]);
            }

            DeclareCommonParameters();

            // Cleared here so the first Activated event after loading runs the settings and
            // connection steps.
            formOpen = false;

            //Fills combo boxes for number interpretation
            strComboChange = "";
            // The loop fills each position combo with 32 entries: an empty string at index 0, then
            // "1" to "31". On the first pass shoNumChange is 0, so the initial empty string is
            // added. On the second pass it is 1, so "1" is added. After "31" is added the counter
            // reaches 32 and the loop stops.
            shoNumChange = 0;
            do
            {
                if (shoNumChange > 0)
                {
                    strComboChange = shoNumChange.ToString();
                }

                // Every position combo gets the same list, so any saved Text from "" to "31"
                // matches an entry in whichever combo it is restored to.
                comboBoxOrderNumber.Items.Add(strComboChange);
                comboBoxCustomerOrganisationNumber.Items.Add(strComboChange);
                comboBoxCustomerName.Items.Add(strComboChange);
                comboBoxCustomerNumber.Items.Add(strComboChange);
                comboBoxFirstStart.Items.Add(strComboChange);
                comboBoxFirstBillStart.Items.Add(strComboChange);
                comboBoxOrderDate.Items.Add(strComboChange);
                comboBoxTemplateName.Items.Add(strComboChange);
                comboBoxStart.Items.Add(strComboChange);
                comboBoxEnd.Items.Add(strComboChange);
                comboBoxBillStart.Items.Add(strComboChange);
                comboBoxBillEnd.Items.Add(strComboChange);
                comboBoxPriceMonth.Items.Add(strComboChange);
                comboBoxTemplateNumber.Items.Add(strComboChange);
                comboBoxCancelTime.Items.Add(strComboChange);
                comboBoxUpdatePrice.Items.Add(strComboChange);
                comboBoxBillIntervall.Items.Add(strComboChange);
                comboBoxPriceBill.Items.Add(strComboChange);
                comboBoxTotalpriceMonth.Items.Add(strComboChange);
                comboBoxTotalpriceYear.Items.Add(strComboChange);
                comboBoxTotalpriceBill.Items.Add(strComboChange);
                comboBoxAmount.Items.Add(strComboChange);
                comboBoxLength.Items.Add(strComboChange);
                comboBoxPriceYear.Items.Add(strComboChange);
                comboBoxRenew.Items.Add(strComboChange);
                comboBoxSupplier.Items.Add(strComboChange);
                comboBoxDescription.Items.Add(strComboChange);
                comboBoxAgreementReference.Items.Add(strComboChange);
                comboBoxOther.Items.Add(strComboChange);
                comboBoxCampaign.Items.Add(strComboChange);
                comboBoxOurReference.Items.Add(strComboChange);

                shoNumChange++;
            } while (shoNumChange < 32);
                        
            // The saved indices must be read before ValidateFileComboBoxes shows the entries at
            // those indices. If the file is missing, the zeros set by DeclareCommonExportVariables
            // remain and the first entry of each list is shown.
            LoadExportListCommonForm();
            ValidateFileComboBoxes();
            // Each field's position combo is disabled when its checkbox is unchecked, using the
            // checkbox values the controls hold at this point.
            if (checkBoxOrderNumber.Checked == false) { comboBoxOrderNumber.Enabled = false; }
            if (checkBoxCustomerOrganisationNumber.Checked == false) { comboBoxCustomerOrganisationNumber.Enabled = false; }
            if (checkBoxCustomerName.Checked == false) { comboBoxCustomerName.Enabled = false; }
            if (checkBoxCustomerNumber.Checked == false) { comboBoxCustomerNumber.Enabled = false; }
            if (checkBoxFirstStart.Checked == false) { comboBoxFirstStart.Enabled = false; }
            if (checkBoxFirstBillStart.Checked == false) { comboBoxFirstBillStart.Enabled = false; }
            if (checkBoxOrderDate.Checked == false) { comboBoxOrderDate.Enabled = false; }
            if (checkBoxTemplateName.Checked == false) { comboBoxTemplateName.Enabled = false; }
            if (checkBoxStart.Checked == false) { comboBoxStart.Enabled = false; }
            if (checkBoxEnd.Checked == false) { comboBoxEnd.Enabled = false; }
            if (checkBoxBillStart.Checked == false) { comboBoxBillStart.Enabled = false; }
            if (checkBoxBillEnd.Checked == false) { comboBoxBillEnd.Enabled = false; }
            if (checkBoxPriceMonth.Checked == false) { comboBoxPriceMonth.Enabled = false; }
            if (checkBoxTemplateNumber.Checked == false) { comboBoxTemplateNumber.Enabled = false; }
            if (checkBoxCancelTime.Checked == false) { comboBoxCancelTime.Enabled = false; }
            if (checkBoxUpdatePrice.Checked == false) { comboBoxUpdatePrice.Enabled = false; }
            if (checkBoxBillIntervall.Checked == false) { comboBoxBillIntervall.Enabled = false; }
            if (checkBoxPriceBill.Checked == false) { comboBoxPriceBill.Enabled = false; }
            if (checkBoxTotalpriceMonth.Checked == false) { comboBoxTotalpriceMonth.Enabled = false; }
            if (checkBoxTotalpriceYear.Checked == false) { comboBoxTotalpriceYear.Enabled = false; }
            if (checkBoxTotalpriceBill.Checked == false) { comboBoxTotalpriceBill.Enabled = false; }
            if (checkBoxAmount.Checked == false) { comboBoxAmount.Enabled = false; }
            if (checkBoxLength.Checked == false) { comboBoxLength.Enabled = false; }
            if (checkBoxPriceYear.Checked == false) { comboBoxPriceYear.Enabled = false; }
            if (checkBoxRenew.Checked == false) { comboBoxRenew.Enabled = false; }
            if (checkBoxSupplier.Checked == false) { comboBoxSupplier.Enabled = false; }
            if (checkBoxDescription.Checked == false) { comboBoxDescription.Enabled = false; }
            if (checkBoxAgreementReference.Checked == false) { comboBoxAgreementReference.Enabled = false; }
            if (checkBoxOther.Checked == false) { comboBoxOther.Enabled = false; }
            if (checkBoxCampaign.Checked == false) { comboBoxCampaign.Enabled = false; }
            if (checkBoxOurReference.Checked == false) { comboBoxOurReference.Enabled = false; }
            
            // Window location, checkbox states and combo texts are restored last among the value
            // steps, so saved values replace the defaults chosen above.
            LoadExportListOrderAgreementForm();
            // Sizing and the value check run only after every control holds its final value.
            ResizeFormOnce(this); 
            CheckFormValues(this);
        }

        /// <summary>
        /// Shows each saved choice by setting Text from the language lists. An index outside 0 to
        /// 2, 0 to 3 or 0 to 2 respectively throws IndexOutOfRangeException; for example, a stored
        /// file type of 4 fails here.
        /// </summary>
        private void ValidateFileComboBoxes()
        {
            comboBoxDataType.Text = strDataType[intDataType];
            comboBoxFileType.Text = strFileType[intFileType];
            comboBoxTextType.Text = strTextType[intTextType];
        }

        //*********************************
        //Load and exit form
        //*********************************
        private void ExportListOrderAgreement_Activated(object sender, EventArgs e)
        {
            // Activated fires on every focus gain. formOpen limits the reload to the first
            // activation after the form is shown, and CloseForm clears the flag again.
            if (formOpen != true)
            {
                formOpen = true;
                // Reset so an OK from an earlier showing does not count for this one.
                Export = false;

                // These loads run before the connection test below, which reads
                // currentConnectionName, currentUserName and currentUserPassword.
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // User settings are loaded only when the database was reached. Either failure
                // shows the same no-connection message, and the form stays open.
                if (GetDatabaseFromServer(currentConnectionName) == false) { NoConnectionToServerMessage(); }
                else if (LoadUserSettings(currentUserName, currentUserPassword) == false) { NoConnectionToServerMessage(); }
            }
        }

        private void ExportListOrderAgreement_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A user's close is cancelled and the form is hidden, so the instance and its controls
            // survive for the next opening. Closing through the window frame counts as cancel.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Closing through the frame is treated as no export. CloseForm still saves both files
            // for every close reason, so the layout is kept even when the close is not cancelled.
            Export = false;
            CloseForm();
        }
        //Common code for closing the form
        private void CloseForm()
        {
            // Both files are written on every close path: OK, Cancel and window close. Their
            // boolean results are ignored, so the form hides even if a save gave up.
            SaveExportListOrderAgreementForm();
            SaveExportListCommonForm();

            // Cleared so the next showing reloads settings in Activated.
            formOpen = false;
            this.Visible = false;
        }

        //*********************************
        //Save and load form
        //*********************************
        #region
        private bool SaveExportListOrderAgreementForm()
        {
            // Writes the layout as length-prefixed strings in a fixed order: a header tag, the X
            // and Y location, 31 checkbox states as "True" or "False", and then 31 combo texts.
            FileStream objFilestream = null;
            BinaryWriter objBinaryWriter;
            byte bytCounter = 0;

            // Any exception causes a retry, up to maxSaveAttempts in total, with a pause of
            // timeBetweenSaveLoad after each failure.
            while (bytCounter < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so each attempt writes the whole
                    // layout from the start.
                    objFilestream = new FileStream(formDirectory + "ExpListOrdAgr.frm", FileMode.Create);
                    objBinaryWriter = new BinaryWriter(objFilestream);

                    // The loader reads past this tag without comparing it.
                    objBinaryWriter.Write("ExpListOrdAgr");

                    // Coordinates are stored as text and parsed back with Convert.ToInt16 on load.
                    objBinaryWriter.Write(Location.X.ToString());
                    objBinaryWriter.Write(Location.Y.ToString());

                    // The checkbox order here differs from the combo order below.
                    // LoadExportListOrderAgreementForm reads both groups in exactly these orders,
                    // so adding or moving a field means changing both methods at the same
                    // position.
                    objBinaryWriter.Write(checkBoxOrderNumber.Checked.ToString());
                    objBinaryWriter.Write(checkBoxOrderDate.Checked.ToString());
                    objBinaryWriter.Write(checkBoxFirstBillStart.Checked.ToString());
                    objBinaryWriter.Write(checkBoxFirstStart.Checked.ToString());
                    objBinaryWriter.Write(checkBoxCustomerNumber.Checked.ToString());
                    objBinaryWriter.Write(checkBoxPriceYear.Checked.ToString());
                    objBinaryWriter.Write(checkBoxEnd.Checked.ToString());
                    objBinaryWriter.Write(checkBoxPriceMonth.Checked.ToString());
                    objBinaryWriter.Write(checkBoxBillEnd.Checked.ToString());
                    objBinaryWriter.Write(checkBoxBillStart.Checked.ToString());
                    objBinaryWriter.Write(checkBoxStart.Checked.ToString());
                    objBinaryWriter.Write(checkBoxTemplateName.Checked.ToString());
                    objBinaryWriter.Write(checkBoxTemplateNumber.Checked.ToString());
                    objBinaryWriter.Write(checkBoxCustomerName.Checked.ToString());
                    objBinaryWriter.Write(checkBoxCustomerOrganisationNumber.Checked.ToString());
                    objBinaryWriter.Write(checkBoxOurReference.Checked.ToString());
                    objBinaryWriter.Write(checkBoxSupplier.Checked.ToString());
                    objBinaryWriter.Write(checkBoxCampaign.Checked.ToString());
                    objBinaryWriter.Write(checkBoxCancelTime.Checked.ToString());
                    objBinaryWriter.Write(checkBoxBillIntervall.Checked.ToString());
                    objBinaryWriter.Write(checkBoxLength.Checked.ToString());
                    objBinaryWriter.Write(checkBoxAmount.Checked.ToString());
                    objBinaryWriter.Write(checkBoxTotalpriceBill.Checked.ToString());
                    objBinaryWriter.Write(checkBoxTotalpriceYear.Checked.ToString());
                    objBinaryWriter.Write(checkBoxTotalpriceMonth.Checked.ToString());
                    objBinaryWriter.Write(checkBoxPriceBill.Checked.ToString());
                    objBinaryWriter.Write(checkBoxRenew.Checked.ToString());
                    objBinaryWriter.Write(checkBoxUpdatePrice.Checked.ToString());
                    objBinaryWriter.Write(checkBoxOther.Checked.ToString());
                    objBinaryWriter.Write(checkBoxAgreementReference.Checked.ToString());
                    objBinaryWriter.Write(checkBoxDescription.Checked.ToString());

                    objBinaryWriter.Write(comboBoxOrderNumber.Text);
                    objBinaryWriter.Write(comboBoxCustomerOrganisationNumber.Text);
                    objBinaryWriter.Write(comboBoxCustomerName.Text);
                    objBinaryWriter.Write(comboBoxCustomerNumber.Text);
                    objBinaryWriter.Write(comboBoxFirstStart.Text);
                    objBinaryWriter.Write(comboBoxFirstBillStart.Text);
                    objBinaryWriter.Write(comboBoxOrderDate.Text);
                    objBinaryWriter.Write(comboBoxTemplateName.Text);
                    objBinaryWriter.Write(comboBoxStart.Text);
                    objBinaryWriter.Write(comboBoxEnd.Text);
                    objBinaryWriter.Write(comboBoxBillStart.Text);
                    objBinaryWriter.Write(comboBoxBillEnd.Text);
                    objBinaryWriter.Write(comboBoxPriceMonth.Text);
                    objBinaryWriter.Write(comboBoxTemplateNumber.Text);
                    objBinaryWriter.Write(comboBoxCancelTime.Text);
                    objBinaryWriter.Write(comboBoxUpdatePrice.Text);
                    objBinaryWriter.Write(comboBoxBillIntervall.Text);
                    objBinaryWriter.Write(comboBoxPriceBill.Text);
                    objBinaryWriter.Write(comboBoxTotalpriceMonth.Text);
                    objBinaryWriter.Write(comboBoxTotalpriceYear.Text);
                    objBinaryWriter.Write(comboBoxTotalpriceBill.Text);
                    objBinaryWriter.Write(comboBoxAmount.Text);
                    objBinaryWriter.Write(comboBoxLength.Text);
                    objBinaryWriter.Write(comboBoxPriceYear.Text);
                    objBinaryWriter.Write(comboBoxRenew.Text);
                    objBinaryWriter.Write(comboBoxSupplier.Text);
                    objBinaryWriter.Write(comboBoxDescription.Text);
                    objBinaryWriter.Write(comboBoxAgreementReference.Text);
                    objBinaryWriter.Write(comboBoxOther.Text);
                    objBinaryWriter.Write(comboBoxCampaign.Text);
                    objBinaryWriter.Write(comboBoxOurReference.Text);

                    // Closing the FileStream flushes its buffer to the file. Returning here ends
                    // the retry loop on the first success.
                    objFilestream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    // Close is wrapped in its own try because it can itself throw, for example
                    // when objFilestream is still null because the constructor failed on the first
                    // attempt. That exception is swallowed so the retry loop continues.
                    try
                    {
                        objFilestream.Close();
                    }
                    catch (Exception exc)
                    { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ++bytCounter;
            }

            // Reached only after every attempt has failed, and the method then reports false.
            try
            {
                objFilestream.Close();
            }
            catch (Exception ex)
            { }
            return false;
        }

        /// <summary>
        /// Uses the same retry scheme as the order-agreement save, but stores only a header tag and
        /// the three selected indices as decimal strings.
        /// </summary>
        private bool SaveExportListCommonForm()
        {
            FileStream objFilestream = null;
            BinaryWriter objBinaryWriter;
            byte bytCounter = 0;

            while (bytCounter < maxSaveAttempts)
            {
                try
                {
                    objFilestream = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
                    objBinaryWriter = new BinaryWriter(objFilestream);

                    objBinaryWriter.Write("ExpListCom");

                    // Written in the order data type, file type, text type, which
                    // LoadExportListCommonForm reads back in the same order.
                    objBinaryWriter.Write(intDataType.ToString());
                    objBinaryWriter.Write(intFileType.ToString());
                    objBinaryWriter.Write(intTextType.ToString());
                    
                    objFilestream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        objFilestream.Close();
                    }
                    catch (Exception exc)
                    { }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
                ++bytCounter;
            }

            try
            {
                objFilestream.Close();
            }
            catch (Exception ex)
            { }
            return false;
        }

        //Load form
        private bool LoadExportListOrderAgreementForm()
        {
            // Reads the layout in the exact order SaveExportListOrderAgreementForm wrote it,
            // applying each value to its control as soon as it is read.
            FileStream objFilestream = null;
            BinaryReader objBinaryReader;
            byte bytCounter = 0;

            while (bytCounter < maxLoadAttempts)
            {
                try
                {
                    // Opened read-only. A missing file makes the method return false at once and
                    // leaves the controls as they were.
                    objFilestream = new FileStream(formDirectory + "ExpListOrdAgr.frm", FileMode.Open, FileAccess.Read);
                    objBinaryReader = new BinaryReader(objFilestream);

                    // The header tag is read only to move past it.
                    objBinaryReader.ReadString();
                    // Convert.ToInt16 accepts -32768 to 32767. A stored coordinate such as 40000
                    // throws OverflowException, which is handled like any other read failure:
                    // pause and retry.
                    this.Location = new Point(Convert.ToInt16(objBinaryReader.ReadString()), Convert.ToInt16(objBinaryReader.ReadString()));

                    // Convert.ToBoolean accepts "True" or "False" in any letter case, matching
                    // what Boolean.ToString wrote. Any other text throws FormatException and leads
                    // to a retry.
                    checkBoxOrderNumber.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxOrderDate.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxFirstBillStart.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxFirstStart.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxCustomerNumber.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxPriceYear.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxEnd.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxPriceMonth.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxBillEnd.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxBillStart.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxStart.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxTemplateName.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxTemplateNumber.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxCustomerName.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxCustomerOrganisationNumber.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxOurReference.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxSupplier.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxCampaign.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxCancelTime.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxBillIntervall.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxLength.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxAmount.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxTotalpriceBill.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxTotalpriceYear.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxTotalpriceMonth.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxPriceBill.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxRenew.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxUpdatePrice.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxOther.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxAgreementReference.Checked = Convert.ToBoolean(objBinaryReader.ReadString());
                    checkBoxDescription.Checked = Convert.ToBoolean(objBinaryReader.ReadString());

                    // A saved empty string matches the blank entry added first to each position
                    // list.
                    comboBoxOrderNumber.Text = objBinaryReader.ReadString();
                    comboBoxCustomerOrganisationNumber.Text = objBinaryReader.ReadString();
                    comboBoxCustomerName.Text = objBinaryReader.ReadString();
                    comboBoxCustomerNumber.Text = objBinaryReader.ReadString();
                    comboBoxFirstStart.Text = objBinaryReader.ReadString();
                    comboBoxFirstBillStart.Text = objBinaryReader.ReadString();
                    comboBoxOrderDate.Text = objBinaryReader.ReadString();
                    comboBoxTemplateName.Text = objBinaryReader.ReadString();
                    comboBoxStart.Text = objBinaryReader.ReadString();
                    comboBoxEnd.Text = objBinaryReader.ReadString();
                    comboBoxBillStart.Text = objBinaryReader.ReadString();
                    comboBoxBillEnd.Text = objBinaryReader.ReadString();
                    comboBoxPriceMonth.Text = objBinaryReader.ReadString();
                    comboBoxTemplateNumber.Text = objBinaryReader.ReadString();
                    comboBoxCancelTime.Text = objBinaryReader.ReadString();
                    comboBoxUpdatePrice.Text = objBinaryReader.ReadString();
                    comboBoxBillIntervall.Text = objBinaryReader.ReadString();
                    comboBoxPriceBill.Text = objBinaryReader.ReadString();
                    comboBoxTotalpriceMonth.Text = objBinaryReader.ReadString();
                    comboBoxTotalpriceYear.Text = objBinaryReader.ReadString();
                    comboBoxTotalpriceBill.Text = objBinaryReader.ReadString();
                    comboBoxAmount.Text = objBinaryReader.ReadString();
                    comboBoxLength.Text = objBinaryReader.ReadString();
                    comboBoxPriceYear.Text = objBinaryReader.ReadString();
                    comboBoxRenew.Text = objBinaryReader.ReadString();
                    comboBoxSupplier.Text = objBinaryReader.ReadString();
                    comboBoxDescription.Text = objBinaryReader.ReadString();
                    comboBoxAgreementReference.Text = objBinaryReader.ReadString();
                    comboBoxOther.Text = objBinaryReader.ReadString();
                    comboBoxCampaign.Text = objBinaryReader.ReadString();
                    comboBoxOurReference.Text = objBinaryReader.ReadString();

                    // Returns as soon as all values are read. If a read fails midway, controls set
                    // before the failure keep their new values and later ones keep their old
                    // values.
                    objFilestream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        objFilestream.Close();
                    }
                    catch (Exception exc)
                    { }
                    // A missing file is not retried and returns false at once. Every other error,
                    // DirectoryNotFoundException included, pauses and retries until
                    // maxLoadAttempts is reached.
                    if (ex is FileNotFoundException) { return false; }
                    else { Thread.Sleep(timeBetweenSaveLoad); }
                }
                ++bytCounter;
            }
            // Every attempt failed. LoadAtFirstRun ignores this result, so the form simply keeps
            // its current control values.
            return false;
        }

        //Load form
        private bool LoadExportListCommonForm()
        {
            // Restores the three selected indices written by SaveExportListCommonForm, with the
            // same retry and missing-file rules as the layout load.
            FileStream objFilestream = null;
            BinaryReader objBinaryReader;
            byte bytCounter = 0;

            while (bytCounter < maxLoadAttempts)
            {
                try
                {
                    objFilestream = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
                    objBinaryReader = new BinaryReader(objFilestream);

                    objBinaryReader.ReadString();

                    // The values are not range-checked here. ValidateFileComboBoxes indexes the
                    // arrays with them directly, so an out-of-range stored index fails there. If a
                    // later read fails, indices already read keep their new values.
                    intDataType = Convert.ToInt16(objBinaryReader.ReadString());
                    intFileType = Convert.ToInt16(objBinaryReader.ReadString());
                    intTextType = Convert.ToInt16(objBinaryReader.ReadString());

                    objFilestream.Close();
                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        objFilestream.Close();
                    }
                    catch (Exception exc)
                    { }
                    if (ex is FileNotFoundException) { return false; }
                    else { Thread.Sleep(timeBetweenSaveLoad); }
                }
                ++bytCounter;
            }
            return false;
        }
        #endregion
        //*********************************
        //Buttons
        //*********************************
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Cancel clears Export but goes through the same save-and-hide path as OK, so the
            // chosen layout is kept either way.
            Export = false;
            CloseForm();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Export is set before CloseForm, so it is already true when the form becomes
            // invisible. It stays true until the next activation or a cancel resets it.
            Export = true;
            CloseForm();
        }
    }
}
