/*
 * Runs a dialog where the user picks which customer fields go into an exported list, assigns each
 * field a number from 1 to 23 or leaves it blank, and chooses delimiter, file type and text-type
 * options. Those choices are kept between sessions in two binary files under formDirectory. The
 * first Load fills the option and number combo boxes and restores the saved choices. Each later
 * activation after the form was hidden reloads settings and checks the server connection. OK,
 * Cancel and the window's close box all save both files and hide the form instead of disposing it;
 * they differ only in the Export flag they leave behind.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ExportListCustomer : Form
    {
        /// <summary>
        /// Runs only when loggedInUser.Admin is true. It raises every per-area right on the user
        /// object to UserAccess.Full, sets each area's max search results to 32766 where the area
        /// has one, and turns on all seven feature flags. A non-admin user is left exactly as
        /// loaded. The shared loggedInUser object is changed in place, so any later read of those
        /// rights sees the raised values.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            bool test1 = true;
            if (loggedInUser.Admin == test1)
            {
                loggedInUser.CustomerRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.CustomerSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.CustomerSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.CustomerDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.CustomerMaxSearchResults = 32766;
                loggedInUser.TemplateRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.TemplateSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.TemplateSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.TemplateDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.OrderRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.OrderSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.OrderSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.OrderDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.OrderMaxSearchResults = 32766;
                loggedInUser.BillRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.BillSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.BillSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.BillDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.BillMaxSearchResults = 32766;
                loggedInUser.PaymentRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.PaymentSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.PaymentSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.PaymentDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.PaymentMaxSearchResults = 32766;
                loggedInUser.VerificationRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.VerificationSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.VerificationSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.VerificationDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.CompanyRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.CompanySaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.CompanySaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.CompanyDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.TicketRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.TicketSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.TicketSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.TicketDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.DocumentRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.DocumentSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.DocumentSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.DocumentDelete = ExportListCustomer.UserAccess.Full;
                loggedInUser.DocumentMaxSearchResults = 32766;
                loggedInUser.OfferRead = ExportListCustomer.UserAccess.Full;
                loggedInUser.OfferSaveNew = ExportListCustomer.UserAccess.Full;
                loggedInUser.OfferSaveChanges = ExportListCustomer.UserAccess.Full;
                loggedInUser.OfferDelete = ExportListCustomer.UserAccess.Full;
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
        /// Resets the three option indices to 0 and builds the label arrays that LoadAtFirstRun
        /// copies into the option combo boxes and that ValidateFileComboBoxes indexes into. It must
        /// run before both, or the arrays are still null. The data-type and text-type labels follow
        /// selectedLanguage; the file-type labels do not.
        /// </summary>
        private void DeclareCommonExportVariables()
        {
            this.intDataType = 0;
            this.intFileType = 0;
            this.intTextType = 0;
            // intDataType refers to positions in this array. Index 1 selects the second label in
            // every language, so each position must keep the same meaning in all branches.
            this.strDataType = new string[3];
            // Compared exactly with "en", "no", "de" and "fi"; any other value, including null,
            // falls through to the final branch.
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
            // These four labels are the same for every language. A saved intFileType must
            // therefore lie in 0 to 3, while the other two indices must lie in 0 to 2.
            this.strFileType = new string[4]
            {
        "SKV",
        "CSV",
        "TSV",
        "TXT"
            };
            // Positions here are what intTextType means, so reordering entries changes the meaning
            // of a saved index.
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
        /// The guard runs the first-run setup only once per form instance, even if Load is raised
        /// again.
        /// </summary>
        private void ExportListCustomer_Load(object sender, EventArgs e)
        {
            if (!this.boolLoadFinished)
                this.LoadAtFirstRun();
        }

        private void LoadAtFirstRun()
        {
            // The flag is set before the work rather than after, so an exception part way through
            // still prevents a second run of this setup.
            this.boolLoadFinished = true;
            this.DeclareCommonExportVariables();
            // Items are added, not replaced, so running this setup twice would duplicate every
            // entry; the boolLoadFinished guard prevents that.
            for (short index = 0; (int)index < this.strDataType.Length; ++index)
                this.comboBoxDataType.Items.Add((object)this.strDataType[(int)index]);
            for (short index = 0; (int)index < this.strFileType.Length; ++index)
                this.comboBoxFileType.Items.Add((object)this.strFileType[(int)index]);
            for (short index = 0; (int)index < this.strTextType.Length; ++index)
                this.comboBoxTextType.Items.Add((object)this.strTextType[(int)index]);
            this.DeclareCommonParameters();
            // Left false so that the Activated handler, which follows Load when the form is first
            // shown, does its settings and connection loading.
            this.formOpen = false;
            // Each of the 23 field combo boxes gets 24 items: a blank entry, then "1" to "23".
            // str1 starts empty and is replaced only once index passes 0, so index 0 adds "",
            // index 1 adds "1" and index 23 adds "23".
            string str1 = "";
            for (short index = 0; (int)index < 24; ++index)
            {
                if ((int)index > 0)
                {
                    short num = index;
                    str1 = num.ToString();
                }
                this.comboBoxCompany.Items.Add((object)str1);
                this.comboBoxCustomerNumber.Items.Add((object)str1);
                this.comboBoxOrganisationNumber.Items.Add((object)str1);
                this.comboBoxName.Items.Add((object)str1);
                this.comboBoxAddress1.Items.Add((object)str1);
                this.comboBoxAddress2.Items.Add((object)str1);
                this.comboBoxZipCode.Items.Add((object)str1);
                this.comboBoxCity.Items.Add((object)str1);
                this.comboBoxCountry.Items.Add((object)str1);
                this.comboBoxPhone.Items.Add((object)str1);
                this.comboBoxFax.Items.Add((object)str1);
                this.comboBoxWeb.Items.Add((object)str1);
                this.comboBoxEmail.Items.Add((object)str1);
                this.comboBoxTermDays.Items.Add((object)str1);
                this.comboBoxYourReference.Items.Add((object)str1);
                this.comboBoxOurReference.Items.Add((object)str1);
                this.comboBoxInterest.Items.Add((object)str1);
                this.comboBoxOther.Items.Add((object)str1);
                this.comboBoxPostCountry.Items.Add((object)str1);
                this.comboBoxPostCity.Items.Add((object)str1);
                this.comboBoxPostZipCode.Items.Add((object)str1);
                this.comboBoxPostAddress2.Items.Add((object)str1);
                this.comboBoxPostAddress1.Items.Add((object)str1);
            }
            // The saved option indices are loaded before ValidateFileComboBoxes displays them. If
            // ExpListCom.frm does not exist, the indices keep the 0 set by
            // DeclareCommonExportVariables, which shows the first label of each list.
            this.LoadExportListCommonForm();
            this.ValidateFileComboBoxes();
            // Each field combo box is disabled when its matching checkbox is unchecked, and all 23
            // field pairs are covered. These checks see the checkbox states as they stand before
            // LoadExportListCustomerForm restores the saved ones below.
            if (!this.checkBoxCompany.Checked)
                this.comboBoxCompany.Enabled = false;
            if (!this.checkBoxCustomerNumber.Checked)
                this.comboBoxCustomerNumber.Enabled = false;
            if (!this.checkBoxOrganisationNumber.Checked)
                this.comboBoxOrganisationNumber.Enabled = false;
            if (!this.checkBoxName.Checked)
                this.comboBoxName.Enabled = false;
            if (!this.checkBoxAddress1.Checked)
                this.comboBoxAddress1.Enabled = false;
            if (!this.checkBoxAddress2.Checked)
                this.comboBoxAddress2.Enabled = false;
            if (!this.checkBoxZipCode.Checked)
                this.comboBoxZipCode.Enabled = false;
            if (!this.checkBoxCity.Checked)
                this.comboBoxCity.Enabled = false;
            if (!this.checkBoxCountry.Checked)
                this.comboBoxCountry.Enabled = false;
            if (!this.checkBoxPhone.Checked)
                this.comboBoxPhone.Enabled = false;
            if (!this.checkBoxFax.Checked)
                this.comboBoxFax.Enabled = false;
            if (!this.checkBoxWeb.Checked)
                this.comboBoxWeb.Enabled = false;
            if (!this.checkBoxPostCountry.Checked)
                this.comboBoxPostCountry.Enabled = false;
            if (!this.checkBoxPostCity.Checked)
                this.comboBoxPostCity.Enabled = false;
            if (!this.checkBoxPostZipCode.Checked)
                this.comboBoxPostZipCode.Enabled = false;
            if (!this.checkBoxPostAddress2.Checked)
                this.comboBoxPostAddress2.Enabled = false;
            if (!this.checkBoxPostAddress1.Checked)
                this.comboBoxPostAddress1.Enabled = false;
            if (!this.checkBoxEmail.Checked)
                this.comboBoxEmail.Enabled = false;
            if (!this.checkBoxTermDays.Checked)
                this.comboBoxTermDays.Enabled = false;
            if (!this.checkBoxYourReference.Checked)
                this.comboBoxYourReference.Enabled = false;
            if (!this.checkBoxOurReference.Checked)
                this.comboBoxOurReference.Enabled = false;
            if (!this.checkBoxInterest.Checked)
                this.comboBoxInterest.Enabled = false;
            if (!this.checkBoxOther.Checked)
                this.comboBoxOther.Enabled = false;
            // Restores the window position, checkbox states and combo texts from ExpListCust.frm;
            // a missing file leaves the designer values in place.
            this.LoadExportListCustomerForm();
            this.ResizeFormOnce((Form)this);
            this.CheckFormValues((Form)this);
        }

        /// <summary>
        /// Shows the labels picked by the three stored indices. For example, intFileType 1 displays
        /// "CSV" and intDataType 2 displays the third delimiter label in the current language. Each
        /// index must be within its array's bounds (0 to 2, 0 to 3, 0 to 2), or the array access
        /// throws.
        /// </summary>
        private void ValidateFileComboBoxes()
        {
            this.comboBoxDataType.Text = this.strDataType[this.intDataType];
            this.comboBoxFileType.Text = this.strFileType[this.intFileType];
            this.comboBoxTextType.Text = this.strTextType[this.intTextType];
        }

        /// <summary>
        /// Activated fires on every return of focus, so formOpen limits the reload to the first
        /// activation after the form is shown; CloseForm clears it again when the form is hidden.
        /// </summary>
        private void ExportListCustomer_Activated(object sender, EventArgs e)
        {
            bool test1 = true;
            if (this.formOpen != test1)
            {
                this.formOpen = true;
                // Each new showing starts with Export false, so only pressing OK during this
                // showing leaves it true.
                this.Export = false;
                // The loaders run before the server call, which reads currentConnectionName and
                // then the current user name and password fields.
                this.LoadFileSettings();
                this.LoadSettings();
                this.LoadCurrentServer();
                this.LoadCurrentConnection();
                this.LoadCurrentUser();
                // User settings are loaded only after the database call succeeds; either failure
                // leads to the same message.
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

        /// <summary>
        /// Only a close started by the user is cancelled, so the close box hides the form like
        /// Cancel instead of disposing it. Closes for other reasons, such as application shutdown,
        /// still go ahead once the settings have been saved.
        /// </summary>
        private void ExportListCustomer_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            this.Export = false;
            this.CloseForm();
        }

        /// <summary>
        /// Shared end path for OK, Cancel and window close. Both settings files are written and
        /// their results are ignored, so a failed save does not keep the form from hiding. Clearing
        /// formOpen makes the next activation reload settings and reconnect.
        /// </summary>
        private void CloseForm()
        {
            this.SaveExportListCustomerForm();
            this.SaveExportListCommonForm();
            this.formOpen = false;
            this.Visible = false;
        }

        /// <summary>
        /// Writes ExpListCust.frm as a sequence of length-prefixed strings: the header
        /// "ExpListCust", the window X and Y, 23 checkbox states as "True" or "False", then 23
        /// combo texts. LoadExportListCustomerForm reads values back purely by position, so any
        /// change to order or count here must be matched there. Returns true once an attempt writes
        /// the whole file, and false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveExportListCustomerForm()
        {
            bool flag = false;
            FileStream fileStream = (FileStream)null;
            int num = 0;
            // Each failed attempt closes the stream and waits timeBetweenSaveLoad milliseconds
            // before trying again. A file briefly locked by another process can thus be written on
            // a later attempt. If maxSaveAttempts is 0, the loop does not run and the method
            // returns false.
            while ((int)num < (int)this.maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so it holds only the latest
                    // layout. An attempt that fails after this point leaves a partial file until a
                    // later attempt rewrites it.
                    fileStream = new FileStream(this.formDirectory + "ExpListCust.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter((Stream)fileStream);
                    binaryWriter.Write("ExpListCust");
                    binaryWriter.Write(this.Location.X.ToString());
                    binaryWriter.Write(this.Location.Y.ToString());
                    binaryWriter.Write(this.checkBoxCompany.Checked.ToString());
                    binaryWriter.Write(this.checkBoxCustomerNumber.Checked.ToString());
                    binaryWriter.Write(this.checkBoxOrganisationNumber.Checked.ToString());
                    binaryWriter.Write(this.checkBoxName.Checked.ToString());
                    binaryWriter.Write(this.checkBoxAddress1.Checked.ToString());
                    binaryWriter.Write(this.checkBoxAddress2.Checked.ToString());
                    binaryWriter.Write(this.checkBoxZipCode.Checked.ToString());
                    binaryWriter.Write(this.checkBoxCity.Checked.ToString());
                    binaryWriter.Write(this.checkBoxCountry.Checked.ToString());
                    binaryWriter.Write(this.checkBoxPhone.Checked.ToString());
                    binaryWriter.Write(this.checkBoxFax.Checked.ToString());
                    binaryWriter.Write(this.checkBoxWeb.Checked.ToString());
                    // Here the postal-address checkboxes come between Web and Email, but the
                    // postal combo texts are written last, after Other. The loader follows the
                    // same two orders.
                    binaryWriter.Write(this.checkBoxPostCountry.Checked.ToString());
                    binaryWriter.Write(this.checkBoxPostCity.Checked.ToString());
                    binaryWriter.Write(this.checkBoxPostZipCode.Checked.ToString());
                    binaryWriter.Write(this.checkBoxPostAddress2.Checked.ToString());
                    binaryWriter.Write(this.checkBoxPostAddress1.Checked.ToString());
                    binaryWriter.Write(this.checkBoxEmail.Checked.ToString());
                    binaryWriter.Write(this.checkBoxTermDays.Checked.ToString());
                    binaryWriter.Write(this.checkBoxYourReference.Checked.ToString());
                    binaryWriter.Write(this.checkBoxOurReference.Checked.ToString());
                    binaryWriter.Write(this.checkBoxInterest.Checked.ToString());
                    binaryWriter.Write(this.checkBoxOther.Checked.ToString());
                    binaryWriter.Write(this.comboBoxCompany.Text);
                    binaryWriter.Write(this.comboBoxCustomerNumber.Text);
                    binaryWriter.Write(this.comboBoxOrganisationNumber.Text);
                    binaryWriter.Write(this.comboBoxName.Text);
                    binaryWriter.Write(this.comboBoxAddress1.Text);
                    binaryWriter.Write(this.comboBoxAddress2.Text);
                    binaryWriter.Write(this.comboBoxZipCode.Text);
                    binaryWriter.Write(this.comboBoxCity.Text);
                    binaryWriter.Write(this.comboBoxCountry.Text);
                    binaryWriter.Write(this.comboBoxPhone.Text);
                    binaryWriter.Write(this.comboBoxFax.Text);
                    binaryWriter.Write(this.comboBoxWeb.Text);
                    binaryWriter.Write(this.comboBoxEmail.Text);
                    binaryWriter.Write(this.comboBoxTermDays.Text);
                    binaryWriter.Write(this.comboBoxYourReference.Text);
                    binaryWriter.Write(this.comboBoxOurReference.Text);
                    binaryWriter.Write(this.comboBoxInterest.Text);
                    binaryWriter.Write(this.comboBoxOther.Text);
                    binaryWriter.Write(this.comboBoxPostCountry.Text);
                    binaryWriter.Write(this.comboBoxPostCity.Text);
                    binaryWriter.Write(this.comboBoxPostZipCode.Text);
                    binaryWriter.Write(this.comboBoxPostAddress2.Text);
                    binaryWriter.Write(this.comboBoxPostAddress1.Text);
                    fileStream.Close();
                    flag = true;
                    break;
                }
                catch (Exception)
                {
                    try
                    {
                        // This call can throw when the constructor failed on the first attempt and
                        // fileStream is still null. That exception is swallowed so the retry
                        // continues.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                ++num;
            }
            try
            {
                // After a successful break the stream is already closed, and closing it again has
                // no effect. When no attempt ran, this can throw on null, and that is swallowed.
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return flag;
        }

        /// <summary>
        /// Writes ExpListCom.frm with the header "ExpListCom" and the three option indices as
        /// strings. It uses the same retry, wait and return rules as SaveExportListCustomerForm,
        /// and LoadExportListCommonForm reads the indices back in this order.
        /// </summary>
        private bool SaveExportListCommonForm()
        {
            bool flag = false;
            FileStream fileStream = (FileStream)null;
            int num = 0;
            while ((int)num < (int)this.maxSaveAttempts)
            {
                try
                {
                    fileStream = new FileStream(this.formDirectory + "ExpListCom.frm", FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter((Stream)fileStream);
                    binaryWriter.Write("ExpListCom");
                    binaryWriter.Write(this.intDataType.ToString());
                    binaryWriter.Write(this.intFileType.ToString());
                    binaryWriter.Write(this.intTextType.ToString());
                    fileStream.Close();
                    flag = true;
                    break;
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
                ++num;
            }
            try
            {
                fileStream.Close();
            }
            catch (Exception)
            {
            }
            return flag;
        }

        /// <summary>
        /// Reads ExpListCust.frm in exactly the order SaveExportListCustomerForm wrote it and
        /// applies each value to its control as soon as it is read. A missing file ends the loop at
        /// once with false and no wait. Any other failure is retried after timeBetweenSaveLoad, up
        /// to maxLoadAttempts: a truncated file, a value Convert cannot parse, or a locked file.
        /// Controls set before a failing read keep the values already applied.
        /// </summary>
        private bool LoadExportListCustomerForm()
        {
            bool flag = false;
            FileStream fileStream = (FileStream)null;
            int num = 0;
            while ((int)num < (int)this.maxLoadAttempts)
            {
                try
                {
                    fileStream = new FileStream(this.formDirectory + "ExpListCust.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader((Stream)fileStream);
                    // The header is read only to move past it; its value is not compared.
                    binaryReader.ReadString();
                    // Both coordinates go through Convert.ToInt16, so a saved value outside -32768
                    // to 32767 throws OverflowException. That counts as a failed attempt and is
                    // retried.
                    this.Location = new Point((int)Convert.ToInt16(binaryReader.ReadString()), (int)Convert.ToInt16(binaryReader.ReadString()));
                    this.checkBoxCompany.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxCustomerNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxOrganisationNumber.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxName.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxAddress1.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxAddress2.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxZipCode.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxCity.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxCountry.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPhone.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxFax.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxWeb.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPostCountry.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPostCity.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPostZipCode.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPostAddress2.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxPostAddress1.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxEmail.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxTermDays.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxYourReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxOurReference.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxInterest.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.checkBoxOther.Checked = Convert.ToBoolean(binaryReader.ReadString());
                    this.comboBoxCompany.Text = binaryReader.ReadString();
                    this.comboBoxCustomerNumber.Text = binaryReader.ReadString();
                    this.comboBoxOrganisationNumber.Text = binaryReader.ReadString();
                    this.comboBoxName.Text = binaryReader.ReadString();
                    this.comboBoxAddress1.Text = binaryReader.ReadString();
                    this.comboBoxAddress2.Text = binaryReader.ReadString();
                    this.comboBoxZipCode.Text = binaryReader.ReadString();
                    this.comboBoxCity.Text = binaryReader.ReadString();
                    this.comboBoxCountry.Text = binaryReader.ReadString();
                    this.comboBoxPhone.Text = binaryReader.ReadString();
                    this.comboBoxFax.Text = binaryReader.ReadString();
                    this.comboBoxWeb.Text = binaryReader.ReadString();
                    this.comboBoxEmail.Text = binaryReader.ReadString();
                    this.comboBoxTermDays.Text = binaryReader.ReadString();
                    this.comboBoxYourReference.Text = binaryReader.ReadString();
                    this.comboBoxOurReference.Text = binaryReader.ReadString();
                    this.comboBoxInterest.Text = binaryReader.ReadString();
                    this.comboBoxOther.Text = binaryReader.ReadString();
                    this.comboBoxPostCountry.Text = binaryReader.ReadString();
                    this.comboBoxPostCity.Text = binaryReader.ReadString();
                    this.comboBoxPostZipCode.Text = binaryReader.ReadString();
                    this.comboBoxPostAddress2.Text = binaryReader.ReadString();
                    this.comboBoxPostAddress1.Text = binaryReader.ReadString();
                    fileStream.Close();
                    flag = true;
                    break;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // FileNotFoundException means there is nothing to load yet, as on a first run,
                    // so retrying would only spend maxLoadAttempts waits. Other exception types,
                    // including DirectoryNotFoundException, fall through to the sleep and retry.
                    if (ex is FileNotFoundException)
                    {
                        flag = false;
                        break;
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                ++num;
            }

            return flag;
        }

        /// <summary>
        /// Reads the three option indices from ExpListCom.frm with the same retry rules as
        /// LoadExportListCustomerForm. Values are stored as read; ValidateFileComboBoxes later uses
        /// them directly as array positions, so they need to fit the label arrays.
        /// </summary>
        private bool LoadExportListCommonForm()
        {
            bool flag = false;
            FileStream fileStream = (FileStream)null;
            int num = 0;
            while ((int)num < (int)this.maxLoadAttempts)
            {
                try
                {
                    fileStream = new FileStream(this.formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader((Stream)fileStream);
                    binaryReader.ReadString();
                    // Each index is parsed with Convert.ToInt16: a value saved as "2" becomes 2
                    // and later selects the third label. Indices assigned before a failed read
                    // keep their new values.
                    this.intDataType = Convert.ToInt16(binaryReader.ReadString());
                    this.intFileType = Convert.ToInt16(binaryReader.ReadString());
                    this.intTextType = Convert.ToInt16(binaryReader.ReadString());
                    fileStream.Close();
                    flag = true;
                    break;
                }
                catch (Exception ex)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    if (ex is FileNotFoundException)
                    {
                        flag = false;
                        break;
                    }
                    Thread.Sleep((int)this.timeBetweenSaveLoad);
                }
                ++num;
            }
            return flag;
        }

        /// <summary>
        /// Of the three ways to close, OK alone leaves Export true once the form is hidden; the
        /// next activation resets it to false.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            this.Export = true;
            this.CloseForm();
        }

        /// <summary>
        /// Behaves like the window's close box: choices are still saved, but Export stays false.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Export = false;
            this.CloseForm();
        }
    }
}
