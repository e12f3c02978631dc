/*
 * Runs a dialog that picks which template fields go into an export list, the column each field
 * fills, and the delimiter, file type and text quoting. The first Load fills the pickers and reads
 * two settings files. Each activation after the form was hidden reloads connection and user
 * settings. Closing, whether by OK, Cancel or the window's close box, writes both files back and
 * hides the form rather than disposing it, with Export set to true only by OK. Ticking or
 * unticking a field runs ValidateComboBoxes, which keeps the column numbers of the enabled fields
 * unique and gap-free.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;


namespace Ekonomi
{
	public partial class ExportListTemplateService : Form
	{

        /// <summary>
        /// Only when Admin is true does this overwrite every rights field with full access and
        /// every search-result limit with 32766; a user who is not an admin keeps whatever rights
        /// were loaded.
        /// </summary>
        private void EnsureFullRightsForAdmin()
        {
            if (loggedInUser.Admin == true)
            {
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
		/// Resets the three export choices to index 0 and builds the display lists in the selected
		/// language. The position of each entry is its index, and the same index is stored and
		/// written to ExpListCom.frm, so reordering entries changes the meaning of saved settings.
		/// </summary>
		private void DeclareCommonExportVariables()
		{
			intDataType = 0;
			intFileType = 0;
			intTextType = 0;
			
			// Data types 0, 1 and 2 line up with file types 0, 1 and 2, because
			// comboBoxDataType_SelectionChangeCommitted copies the data type index into
			// intFileType.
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
				// Any language code not matched above, including an empty one, gets this wording.
				strDataType[0] = "Semikolonavgränsad";
				strDataType[1] = "Kolonavgränsad";
				strDataType[2] = "Tabbavgränsad";
			}
			
			// File type names are the same in every language; index 3 has no data type partner and
			// can only be chosen from the file type list itself.
			strFileType = new string[4];
			strFileType[0] = "SKV";
			strFileType[1] = "CSV";
			strFileType[2] = "TSV";
			strFileType[3] = "TXT";
			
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
        /// boolLoadFinished keeps the first-run setup from running twice, which would add every
        /// combo box item a second time.
        /// </summary>
        private void ExportListTemplateService_Load(System.Object sender, System.EventArgs e)
        {
            if (boolLoadFinished == false) {
                LoadAtFirstRun();
            }
        }
        
        private void LoadAtFirstRun()
        {
            // Set before anything else, so the guard holds even if a later step throws.
            boolLoadFinished = true;
            
            DeclareCommonExportVariables();                

            // Each loop copies a name list into its combo box in index order, so item i of the box
            // is entry i of the list.
            short dataTypeIndex = 0;
            if (0 < strDataType.Length)
            {
                do {
					comboBoxDataType.Items.Add(strDataType[dataTypeIndex]);
                    dataTypeIndex = (short)(dataTypeIndex + 1);
                } while (dataTypeIndex < strDataType.Length);
            }
            
            short fileTypeIndex = 0;
            if (0 < strFileType.Length)
            {
                do {
					comboBoxFileType.Items.Add(strFileType[fileTypeIndex]);
                    fileTypeIndex = (short)(fileTypeIndex + 1);
                } while (fileTypeIndex < strFileType.Length);
            }
            
            short textTypeIndex = 0;
            if (0 < strTextType.Length)
            {
                do {
                	comboBoxTextType.Items.Add(strTextType[textTypeIndex]);
                    textTypeIndex = (short)(textTypeIndex + 1);
                } while (textTypeIndex < strTextType.Length);
            }
            
            short columnNumber;
            string comboBoxText = "";
            DeclareCommonParameters();

            // Cleared so that the next Activated event runs its one-time connection and settings
            // load.
            formOpen = false;

            comboBoxText = "";
            columnNumber = 0;
            
            // Adds 20 items to each of the 19 column pickers: an empty item for no column, then
            // "1" to "19". Columns 1 to 19 are enough for one column per field.
            do {
                if (columnNumber > (short)0)
                {
                    comboBoxText = Convert.ToString(columnNumber);
                }
                    
                comboBoxTemplateName.Items.Add(comboBoxText);
				comboBoxTemplateNumber.Items.Add(comboBoxText);
				comboBoxPrice1.Items.Add(comboBoxText);
				comboBoxPrice2.Items.Add(comboBoxText);
				comboBoxPrice3.Items.Add(comboBoxText);
				comboBoxPrice4.Items.Add(comboBoxText);
				comboBoxPrice5.Items.Add(comboBoxText);
				comboBoxDescription.Items.Add(comboBoxText);
				comboBoxVat.Items.Add(comboBoxText);
				comboBoxUnit.Items.Add(comboBoxText);
				comboBoxCurrency.Items.Add(comboBoxText);
				comboBoxSupplier.Items.Add(comboBoxText);
				comboBoxBalance.Items.Add(comboBoxText);
				comboBoxOrderPoint.Items.Add(comboBoxText);
				comboBoxStockValue.Items.Add(comboBoxText);
				comboBoxValue.Items.Add(comboBoxText);
				comboBoxWarehouse.Items.Add(comboBoxText);
				comboBoxStockLocation.Items.Add(comboBoxText);
				comboBoxBuffer.Items.Add(comboBoxText);
                
                columnNumber = (short)(columnNumber + 1);
            } while (columnNumber < (short)20);
			
			// Must come before ValidateFileComboBoxes, which shows the indexes just read; with no
			// saved file the indexes stay 0 from DeclareCommonExportVariables.
			LoadExportListCommonForm();
			ValidateFileComboBoxes();
			
			// Disabling here uses the checkbox states as they are before the saved file is read.
			// The saved states are applied by LoadExportListTemplateServiceForm below.
			if (checkBoxTemplateName.Checked == false) { comboBoxTemplateName.Enabled = false; }
			if (checkBoxPrice1.Checked == false) { comboBoxPrice1.Enabled = false; }
			if (checkBoxPrice2.Checked == false) { comboBoxPrice2.Enabled = false; }
			if (checkBoxPrice3.Checked == false) { comboBoxPrice3.Enabled = false; }
			if (checkBoxPrice4.Checked == false) { comboBoxPrice4.Enabled = false; }
			if (checkBoxPrice5.Checked == false) { comboBoxPrice5.Enabled = false; }
			if (checkBoxTemplateNumber.Checked == false) { comboBoxTemplateNumber.Enabled = false; }
			if (checkBoxDescription.Checked == false) { comboBoxDescription.Enabled = false; }
			if (checkBoxVat.Checked == false) { comboBoxVat.Enabled = false; }
			if (checkBoxCurrency.Checked == false) { comboBoxCurrency.Enabled = false; }
			if (checkBoxUnit.Checked == false) { comboBoxUnit.Enabled = false; }
			if (checkBoxSupplier.Checked == false) { comboBoxSupplier.Enabled = false; }
			if (checkBoxBalance.Checked == false) { comboBoxBalance.Enabled = false; }
			if (checkBoxOrderPoint.Checked == false) { comboBoxOrderPoint.Enabled = false; }
			if (checkBoxStockValue.Checked == false) { comboBoxStockValue.Enabled = false; }
			if (checkBoxValue.Checked == false) { comboBoxValue.Enabled = false; }
			if (checkBoxWarehouse.Checked == false) { comboBoxWarehouse.Enabled = false; }
			if (checkBoxStockLocation.Checked == false) { comboBoxStockLocation.Enabled = false; }
			if (checkBoxBuffer.Checked == false) { comboBoxBuffer.Enabled = false; }
			
			// Reads ticks and column numbers from ExpListTemSer.frm; if the file is absent, the
			// designer defaults stay in place.
			LoadExportListTemplateServiceForm();

            ResizeFormOnce(this);
            CheckFormValues(this);
		}
        
        /// <summary>
        /// Shows the stored choices by indexing the name lists, so each index must lie within its
        /// list: 0 to 2 for data and text type, 0 to 3 for file type.
        /// </summary>
        private void ValidateFileComboBoxes()
        {
        	comboBoxDataType.Text = strDataType[intDataType];
        	comboBoxFileType.Text = strFileType[intFileType];
        	comboBoxTextType.Text = strTextType[intTextType];
		}


		/// <summary>
		/// formOpen is false after first load and after every CloseForm, so this block runs once
		/// per showing of the form, not on each focus change.
		/// </summary>
		private void ExportListTemplateService_Activated(System.Object sender, System.EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
				
				// Starts each showing with no export requested; only buttonOK_Click sets it true.
				Export = false;
			
                LoadFileSettings();
				
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();

                // The user settings are loaded only when the database lookup succeeds; a failure
                // in either step shows the same no-connection message.
                if (!GetDatabaseFromServer(currentConnectionName)) 
                {
                    NoConnectionToServerMessage();
                }
                else if (!LoadUserSettings(currentUserName, currentUserPassword)) 
                {
                    NoConnectionToServerMessage();
                }
            }
        }

        private void ExportListTemplateService_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled so the form is only hidden and can be shown again;
            // a close for any other reason still goes through. Both paths save settings through
            // CloseForm.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
			Export = false;
			CloseForm();
        }
        
        /// <summary>
        /// Writes both settings files, then clears formOpen so the next activation reloads
        /// settings, then hides the form.
        /// </summary>
        private void CloseForm()
        {
        	SaveExportListTemplateServiceForm();
        	SaveExportListCommonForm();
            formOpen = false;
            Visible = false;
        }
        
        /// <summary>
        /// Writes the window position, the 19 ticks and the 19 column numbers as length-prefixed
        /// strings. The order here must match LoadExportListTemplateServiceForm field by field,
        /// because the reader has no names to go by. Returns false after maxSaveAttempts failures.
        /// </summary>
        private bool SaveExportListTemplateServiceForm()
        {
            // Stays null when the FileStream constructor throws; the Close calls in the catch and
            // after the loop sit in their own try blocks so that case is swallowed.
            FileStream fileStreamSave = null;
			int intSaveAttempt = 0;
            

            while (intSaveAttempt < maxSaveAttempts)
            {
                try
                {
                    // FileMode.Create truncates an existing file, so a write that fails part-way
                    // leaves a short file until a later attempt succeeds.
                    fileStreamSave = new FileStream(formDirectory + "ExpListTemSer.frm", FileMode.Create);
                    BinaryWriter binWriter = new BinaryWriter(fileStreamSave);
                    
                    // Marker string; LoadExportListTemplateServiceForm reads it into stringBuffer
                    // and moves on.
                    binWriter.Write("ExpListTemSer");
                    // Coordinates are stored as text; the loader parses them with Convert.ToInt16,
                    // so only values from -32768 to 32767 read back.
                    binWriter.Write(Convert.ToString(Location.X));
                    binWriter.Write(Convert.ToString(Location.Y));
                    // Convert.ToString of a bool gives "True" or "False", which Convert.ToBoolean
                    // accepts on load.
                    binWriter.Write(Convert.ToString(checkBoxPrice1.Checked));
                    binWriter.Write(Convert.ToString(checkBoxPrice2.Checked));
                    binWriter.Write(Convert.ToString(checkBoxPrice3.Checked));
                    binWriter.Write(Convert.ToString(checkBoxPrice4.Checked));
                    binWriter.Write(Convert.ToString(checkBoxPrice5.Checked));
                    binWriter.Write(Convert.ToString(checkBoxTemplateName.Checked));
                    binWriter.Write(Convert.ToString(checkBoxTemplateNumber.Checked));
                    binWriter.Write(Convert.ToString(checkBoxDescription.Checked));
                    binWriter.Write(Convert.ToString(checkBoxVat.Checked));
                    binWriter.Write(Convert.ToString(checkBoxCurrency.Checked));
                    binWriter.Write(Convert.ToString(checkBoxUnit.Checked));
                    binWriter.Write(Convert.ToString(checkBoxSupplier.Checked));
                    binWriter.Write(Convert.ToString(checkBoxBalance.Checked));
                    binWriter.Write(Convert.ToString(checkBoxOrderPoint.Checked));
                    binWriter.Write(Convert.ToString(checkBoxStockValue.Checked));
                    binWriter.Write(Convert.ToString(checkBoxValue.Checked));
                    binWriter.Write(Convert.ToString(checkBoxWarehouse.Checked));
                    binWriter.Write(Convert.ToString(checkBoxStockLocation.Checked));
                    binWriter.Write(Convert.ToString(checkBoxBuffer.Checked));
                    // Column numbers go in as the combo box text: an empty string for no column,
                    // otherwise "1" to "19".
                    binWriter.Write(comboBoxTemplateName.Text);
                    binWriter.Write(comboBoxPrice1.Text);
                    binWriter.Write(comboBoxPrice2.Text);
                    binWriter.Write(comboBoxPrice3.Text);
                    binWriter.Write(comboBoxPrice4.Text);
                    binWriter.Write(comboBoxPrice5.Text);
                    binWriter.Write(comboBoxTemplateNumber.Text);
                    binWriter.Write(comboBoxDescription.Text);
                    binWriter.Write(comboBoxVat.Text);
                    binWriter.Write(comboBoxCurrency.Text);
                    binWriter.Write(comboBoxUnit.Text);
                    binWriter.Write(comboBoxSupplier.Text);
                    binWriter.Write(comboBoxBalance.Text);
                    binWriter.Write(comboBoxOrderPoint.Text);
                    binWriter.Write(comboBoxStockValue.Text);
                    binWriter.Write(comboBoxValue.Text);
                    binWriter.Write(comboBoxWarehouse.Text);
                    binWriter.Write(comboBoxStockLocation.Text);
                    binWriter.Write(comboBoxBuffer.Text);

                    // Closing the stream flushes the bytes to disk before the method reports
                    // success.
                    fileStreamSave.Close();
                    // Success
                    return true;
                }
                catch (Exception)
                {
                    // Closes whatever was opened so the next attempt can recreate the file.
                    try
					{
						fileStreamSave.Close();
					}
					catch (Exception) {}
                    
                    // Waits timeBetweenSaveLoad milliseconds before trying again.
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                intSaveAttempt = intSaveAttempt + 1;
            }
            try
			{
				fileStreamSave.Close();
			}
			catch (Exception) {}

            // Failure
            return false;
        }
        
        /// <summary>
        /// Saves the three export choices to ExpListCom.frm in the same way: marker, then data
        /// type, file type and text type indexes as text, retried up to maxSaveAttempts times;
        /// LoadExportListCommonForm reads them back in this order.
        /// </summary>
        private bool SaveExportListCommonForm()
        {
            FileStream fileStreamSave = null;
			int intSaveAttempt = 0;

            while (intSaveAttempt < maxSaveAttempts)
            {
                try
                {
                    fileStreamSave = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
                    BinaryWriter binWriter = new BinaryWriter(fileStreamSave);

                    binWriter.Write("ExpListCom");
                    
                    binWriter.Write(Convert.ToString(intDataType));
                    binWriter.Write(Convert.ToString(intFileType));
                    binWriter.Write(Convert.ToString(intTextType));

                    fileStreamSave.Close();
                    // Success
                    return true;
                }
                catch (Exception)
                {
                    try
					{
						fileStreamSave.Close();
					}
					catch (Exception) {}
                    
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                intSaveAttempt = intSaveAttempt + 1;
            }
            try
			{
				fileStreamSave.Close();
			}
			catch (Exception) {}

            // Failure
            return false;
        }
        
        /// <summary>
        /// Reads values in exactly the order SaveExportListTemplateServiceForm writes them. A
        /// missing file returns false at once and leaves the designer defaults in place. Any other
        /// error, such as a short or malformed file, is retried up to maxLoadAttempts times, and
        /// the controls assigned before the error keep their new values.
        /// </summary>
        private bool LoadExportListTemplateServiceForm()
        {
            // stringBuffer only holds the marker read at the head of the file.
            FileStream fileStreamLoad = null;
			int intLoadAttempt = 0;

            String stringBuffer;

            while (intLoadAttempt < maxLoadAttempts)
            {
                try
                {

                    // FileAccess.Read opens the file for reading only; FileMode.Open throws
                    // FileNotFoundException when it is missing, which the catch turns into an
                    // immediate false.
                    fileStreamLoad = new FileStream(formDirectory + "ExpListTemSer.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binReader = new BinaryReader(fileStreamLoad);

                    stringBuffer = binReader.ReadString();
                    
                    // Location
                    Location = new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));

                    // Tick order here is Price1 to Price5, then TemplateName and TemplateNumber,
                    // the same order the save method writes.
                    checkBoxPrice1.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxPrice2.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxPrice3.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxPrice4.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxPrice5.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxTemplateName.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxTemplateNumber.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxDescription.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxVat.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxCurrency.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxUnit.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxSupplier.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxBalance.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxOrderPoint.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxStockValue.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxValue.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxWarehouse.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxStockLocation.Checked = Convert.ToBoolean(binReader.ReadString());
                    checkBoxBuffer.Checked = Convert.ToBoolean(binReader.ReadString());
                    comboBoxTemplateName.Text = binReader.ReadString();
                    comboBoxPrice1.Text = binReader.ReadString();
                    comboBoxPrice2.Text = binReader.ReadString();
                    comboBoxPrice3.Text = binReader.ReadString();
                    comboBoxPrice4.Text = binReader.ReadString();
                    comboBoxPrice5.Text = binReader.ReadString();
                    comboBoxTemplateNumber.Text = binReader.ReadString();
                    comboBoxDescription.Text = binReader.ReadString();
                    comboBoxVat.Text = binReader.ReadString();
                    comboBoxCurrency.Text = binReader.ReadString();
                    comboBoxUnit.Text = binReader.ReadString();
                    comboBoxSupplier.Text = binReader.ReadString();
                    comboBoxBalance.Text = binReader.ReadString();
                    comboBoxOrderPoint.Text = binReader.ReadString();
                    comboBoxStockValue.Text = binReader.ReadString();
                    comboBoxValue.Text = binReader.ReadString();
                    comboBoxWarehouse.Text = binReader.ReadString();
                    comboBoxStockLocation.Text = binReader.ReadString();
                    comboBoxBuffer.Text = binReader.ReadString();

                    // Success is reported only after every field has been read, so a file cut
                    // short or with an unparsable entry goes to the retry path.
                    fileStreamLoad.Close();
                    // Success
                    return true;
                }
                catch (Exception e)
                {
                    try
					{
						fileStreamLoad.Close();
					}
					catch (Exception) {}
                    
                    // Only a missing file skips the retries; any other failure, including a
                    // missing folder, waits and tries again up to maxLoadAttempts.
                    if (e is FileNotFoundException)
                    {
                        // Failure
                        return false;
                    }

                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                intLoadAttempt = intLoadAttempt + 1;
            }
            // Failure
            return false;
        }
        
        /// <summary>
        /// Reads the marker and then the three export indexes written by SaveExportListCommonForm.
        /// A missing file returns false at once and leaves the indexes at 0; any other failure is
        /// retried up to maxLoadAttempts times.
        /// </summary>
        private bool LoadExportListCommonForm()
        {
            FileStream fileStreamLoad = null;
			int intLoadAttempt = 0;

            String stringBuffer;

            while (intLoadAttempt < maxLoadAttempts)
            {
                try
                {

                    fileStreamLoad = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader binReader = new BinaryReader(fileStreamLoad);

                    stringBuffer = binReader.ReadString();

                    // Indexes are taken as read; ValidateFileComboBoxes later uses them to pick
                    // entries from the name lists.
                    intDataType = Convert.ToInt16(binReader.ReadString());
                    intFileType = Convert.ToInt16(binReader.ReadString());
                    intTextType = Convert.ToInt16(binReader.ReadString());

                    fileStreamLoad.Close();
                    // Success
                    return true;
                }
                catch (Exception e)
                {
                    try
					{
						fileStreamLoad.Close();
					}
					catch (Exception) {}
                    
                    if (e is FileNotFoundException)
                    {
                        // Failure
                        return false;
                    }

                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                intLoadAttempt = intLoadAttempt + 1;
            }
            // Failure
            return false;
        }
        
        /// <summary>
        /// Confirms only when AnyCheckBoxTicked returns true and AnyComboBoxEmpty returns false;
        /// otherwise the click does nothing and the form stays open.
        /// </summary>
        private void buttonOK_Click(System.Object sender, System.EventArgs e)
        {
            if (AnyCheckBoxTicked() == true && AnyComboBoxEmpty() == false)
            {
                // Export is set before CloseForm hides the form, so the caller sees true once the
                // dialog is gone.
                Export = true;
                CloseForm();
            }
        }
        
        /// <summary>
        /// Hides the form with Export false, but still saves the current ticks and columns through
        /// CloseForm.
        /// </summary>
        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {
            Export = false;
            CloseForm();
        }
        
        /// <summary>
        /// Renumbers the column pickers after comboBoxMain changed. It gathers the enabled pickers
        /// in a fixed field order, caps comboBoxMain at the enabled count, clears any other picker
        /// holding the same number, fills empty pickers with the lowest unused number, then shifts
        /// numbers down to close gaps. The array is built from Enabled, so callers must set Enabled
        /// before calling.
        /// </summary>
        private void ValidateComboBoxes(System.Windows.Forms.ComboBox comboBoxMain)
        {
            short i, searchIndex, maxNumber, lastNumber, newNumber, checkIndex, position;
            short enabledCount = 0;

            System.Windows.Forms.ComboBox[] arrayComboBoxEnabled;

            // First pass counts the enabled pickers so the array can be sized exactly; the second
            // pass fills it in the same field order.
            if (comboBoxTemplateName.Enabled == true) {enabledCount = 1;} else {enabledCount = 0;}
            if (comboBoxPrice1.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxPrice2.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxPrice3.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxPrice4.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxPrice5.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxTemplateNumber.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxDescription.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxVat.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxCurrency.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxUnit.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxSupplier.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxBalance.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxOrderPoint.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxStockValue.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxValue.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxWarehouse.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxStockLocation.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            if (comboBoxBuffer.Enabled == true) {enabledCount = (short)(enabledCount + 1);}
            // When no picker is enabled the array is empty and every later loop is skipped by its
            // count check.
            arrayComboBoxEnabled = new System.Windows.Forms.ComboBox[enabledCount];

            // After the fill, position equals enabledCount and is the highest column number
            // allowed.
            position = 0;
            if (comboBoxTemplateName.Enabled == true)
            {
                arrayComboBoxEnabled[0] = comboBoxTemplateName;
                position = (short)1;
            }
            if (comboBoxPrice1.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxPrice1;
                position = (short)(position + 1);
            }
            if (comboBoxPrice2.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxPrice2;
                position = (short)(position + 1);
            }
            if (comboBoxPrice3.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxPrice3;
                position = (short)(position + 1);
            }
            if (comboBoxPrice4.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxPrice4;
                position = (short)(position + 1);
            }
            if (comboBoxPrice5.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxPrice5;
                position = (short)(position + 1);
            }
            if (comboBoxTemplateNumber.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxTemplateNumber;
                position = (short)(position + 1);
            }
            if (comboBoxDescription.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxDescription;
                position = (short)(position + 1);
            }
            if (comboBoxVat.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxVat;
                position = (short)(position + 1);
            }
            if (comboBoxCurrency.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxCurrency;
                position = (short)(position + 1);
            }
            if (comboBoxUnit.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxUnit;
                position = (short)(position + 1);
            }
            if (comboBoxSupplier.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxSupplier;
                position = (short)(position + 1);
            }
            if (comboBoxBalance.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxBalance;
                position = (short)(position + 1);
            }
            if (comboBoxOrderPoint.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxOrderPoint;
                position = (short)(position + 1);
            }
            if (comboBoxStockValue.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxStockValue;
                position = (short)(position + 1);
            }
            if (comboBoxValue.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxValue;
                position = (short)(position + 1);
            }
            if (comboBoxWarehouse.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxWarehouse;
                position = (short)(position + 1);
            }
            if (comboBoxStockLocation.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxStockLocation;
                position = (short)(position + 1);
            }
            if (comboBoxBuffer.Enabled == true)
            {
                arrayComboBoxEnabled[position] = comboBoxBuffer;
                position = (short)(position + 1);
            }

            // Caps a typed number at the count. Example: with 4 enabled pickers, entering 7 in
            // comboBoxMain turns it into 4.
            if (String.IsNullOrEmpty(comboBoxMain.Text) == false && Convert.ToInt16(comboBoxMain.Text) > position)
            {
				comboBoxMain.Text = Convert.ToString(position);
            }

            // Hands comboBoxMain's number to it alone: any other enabled picker holding the same
            // number is cleared and renumbered in the next step.
            short j = 0;
            if (0 < enabledCount)
            {
                do {
                    if (arrayComboBoxEnabled[j].Name != comboBoxMain.Name)
                    {
                        if (arrayComboBoxEnabled[j].Text == comboBoxMain.Text)
                        {
							arrayComboBoxEnabled[j].Text = "";
                        }
                    }
                    j = (short)(j + 1);
                } while (j < enabledCount);
            }

            // Each empty enabled picker takes the lowest number from 1 to enabledCount not held by
            // another picker. Example: pickers at "1", "" and "2" give the empty one 3.
            short k = 0;
            if (0 < enabledCount)
            {
                do {
                    if (String.IsNullOrEmpty(arrayComboBoxEnabled[k].Text) == true && arrayComboBoxEnabled[k].Enabled == true)
                    {
                        short n;
						n = 1;
                        // Numbers run from 1 to enabledCount, so with as many pickers as numbers a
                        // free one is always found for an empty picker.
                        maxNumber = (short)(enabledCount + 1);
                        bool freeNumberFound = false;

                        while (n < maxNumber && freeNumberFound == false)
                        {
                            freeNumberFound = true;
                            searchIndex = 0;
                            do {
                                // The inner search stops at the first picker that already holds n,
                                // then n is raised and the search starts again from the first
                                // picker.
                                if (String.IsNullOrEmpty(arrayComboBoxEnabled[searchIndex].Text) == false && Convert.ToInt16(arrayComboBoxEnabled[searchIndex].Text) == n)
                                {
                                    freeNumberFound = false;
                                }
                                searchIndex = (short)(searchIndex + 1);
                            } while (searchIndex < enabledCount && freeNumberFound == true);

                            if (freeNumberFound == false)
                            {
                                n = (short)(n + 1);
                            }
                        }

                        if (freeNumberFound == true)
                        {
                            arrayComboBoxEnabled[k].Text = Convert.ToString(n);
                        }
                    }
                    k = (short)(k + 1);
                } while (k < enabledCount);
            }

            short l;
			l = 1;
            // Walks each number from 1 to the enabled count and closes the first gap it finds.
            // Example: unticking the field at 2 among 1, 2 and 3 leaves the others at 1 and 3; 2
            // is unused, so 3 becomes 2.
            lastNumber = (short)(position + 1);

            if (l < lastNumber)
            {
                do
                {
                    bool numberInUse = false;
                    checkIndex = 0;
                    if (0 < enabledCount)
                    {
                        do
                        {
                            if (String.IsNullOrEmpty(arrayComboBoxEnabled[checkIndex].Text) == false && Convert.ToInt16(arrayComboBoxEnabled[checkIndex].Text) == l)
                            {
                                numberInUse = true;
                            }
                            checkIndex = (short)(checkIndex + 1);
                        } while (checkIndex < enabledCount && numberInUse == false);
                    }

                    if (numberInUse == false)
                    {
                        i = 0;
                        if (0 < enabledCount)
                        {
                            do
                            {
                                // Every number above the gap drops by one, so the order between
                                // the remaining pickers is kept.
                                if (String.IsNullOrEmpty(arrayComboBoxEnabled[i].Text) == false && Convert.ToInt16(arrayComboBoxEnabled[i].Text) > l)
                                {
                                    newNumber = (short)(Convert.ToInt16(arrayComboBoxEnabled[i].Text) - 1);
                                    arrayComboBoxEnabled[i].Text = Convert.ToString(newNumber);
                                }
                                i = (short)(i + 1);
                            } while (i < enabledCount);
                        }
                    }

                    l = (short)(l + 1);
                } while (l < lastNumber);
            }
        }
        
        /// <summary>
        /// Finds the index of the chosen data type by matching its text; if nothing matches the
        /// stored indexes stay unchanged.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
        {
            short i = 0;
            if (0 < strDataType.Length)
            {
                do {
                    if (comboBoxDataType.Text == strDataType[i])
                    {
						// The file type follows the data type by position: semicolon goes with
						// SKV, colon with CSV and tab with TSV.
						intDataType = i;
						intFileType = i;
                        break;
                    }
                    i = (short)(i + 1);
                } while (i < strDataType.Length);
            }

            // Refreshes all three boxes so the file type box shows the file type just set.
            ValidateFileComboBoxes();            
        }	
        
        /// <summary>
        /// Stores the index of the chosen text type by matching its display text; an unmatched text
        /// leaves intTextType as it was.
        /// </summary>
        private void comboBoxTextType_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
        {
            short i = 0;
            if (0 < strTextType.Length)
            {
                do {
                    if (comboBoxTextType.Text == strTextType[i])
                    {
						intTextType = i;
                        break;
                    }
                    i = (short)(i + 1);
                } while (i < strTextType.Length);
            }
        }	
        
        /// <summary>
        /// Changes only the file type index, so a file type can be picked apart from the data type,
        /// including TXT, which no data type sets.
        /// </summary>
        private void comboBoxFileType_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
        {
            short i = 0;
            if (0 < strFileType.Length)
            {
                do {
                    if (comboBoxFileType.Text == strFileType[i])
                    {
						intFileType = i;
                        break;
                    }
                    i = (short)(i + 1);
                } while (i < strFileType.Length);
            }
        }	

        /// <summary>
        /// Unticking disables the picker and empties it before validation, so it drops out of the
        /// enabled set and the remaining numbers close the gap. Ticking enables it first, so
        /// validation gives its empty picker the next free number.
        /// </summary>
        private void checkBoxTemplateNumber_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (checkBoxTemplateNumber.Checked != true)
            {
                comboBoxTemplateNumber.Enabled = false;
                comboBoxTemplateNumber.Text = "";
                ValidateComboBoxes(comboBoxTemplateNumber);
            }
            else
            {
                comboBoxTemplateNumber.Enabled = true;
                ValidateComboBoxes(comboBoxTemplateNumber);
            }
        }	
        
        /// <summary>
        /// Same steps as the template number handler, for the template name picker.
        /// </summary>
        private void checkBoxTemplateName_CheckedChanged(System.Object sender, System.EventArgs e)
        {
            if (checkBoxTemplateName.Checked != true)
            {
                comboBoxTemplateName.Enabled = false;
                comboBoxTemplateName.Text = "";
                ValidateComboBoxes(comboBoxTemplateName);
            }
            else
            {
                comboBoxTemplateName.Enabled = true;
                ValidateComboBoxes(comboBoxTemplateName);
            }
        }	
    }
}
