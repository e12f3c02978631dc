using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The jobs of ExportListTemplateFee that its designer wires and that stand in none of its
    /// pieces: the start, the column choice (a field's check box and column number), OK and Cancel,
    /// and the form files; taken over from ExportListTemplateService, which does the same for its
    /// fields, with this form's fields; and its controls, which no piece creates (its designer is
    /// missing), joined to those handlers; the texts come from SetSelectedLanguage.
    /// </summary>
    public partial class ExportListTemplateFee : Form
    {
        public ExportListTemplateFee()
        {
            InitializeComponent();
            // Dispose disposes timerWait, which no piece creates.
            timerWait = new System.Windows.Forms.Timer();
        }

        private void InitializeComponent()
        {
            checkBoxTemplateName = new CheckBox();
            comboBoxTemplateName = new ComboBox();
            checkBoxTemplateNumber = new CheckBox();
            comboBoxTemplateNumber = new ComboBox();
            checkBoxDescription = new CheckBox();
            comboBoxDescription = new ComboBox();
            checkBoxPrice = new CheckBox();
            comboBoxPrice = new ComboBox();
            checkBoxVat = new CheckBox();
            comboBoxVat = new ComboBox();
            checkBoxCurrency = new CheckBox();
            comboBoxCurrency = new ComboBox();
            checkBoxInterest = new CheckBox();
            comboBoxInterest = new ComboBox();
            checkBoxBillFee = new CheckBox();
            comboBoxBillFee = new ComboBox();
            groupBoxFile = new GroupBox();
            labelDataType = new Label();
            comboBoxDataType = new ComboBox();
            label1 = new Label();
            comboBoxFileType = new ComboBox();
            labelTextType = new Label();
            comboBoxTextType = new ComboBox();
            buttonOK = new Button();
            buttonCancel = new Button();
            groupBoxFile.SuspendLayout();
            SuspendLayout();
            checkBoxTemplateName.Name = "checkBoxTemplateName";
            checkBoxTemplateName.Location = new Point(12, 12);
            checkBoxTemplateName.Size = new Size(180, 21);
            checkBoxTemplateName.CheckedChanged += new EventHandler(checkBoxTemplateName_CheckedChanged);
            comboBoxTemplateName.Name = "comboBoxTemplateName";
            comboBoxTemplateName.Location = new Point(200, 12);
            comboBoxTemplateName.Size = new Size(50, 21);
            comboBoxTemplateName.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTemplateName.SelectionChangeCommitted += new EventHandler(comboBoxTemplateName_SelectionChangeCommitted);
            Controls.Add(checkBoxTemplateName);
            Controls.Add(comboBoxTemplateName);
            checkBoxTemplateNumber.Name = "checkBoxTemplateNumber";
            checkBoxTemplateNumber.Location = new Point(12, 39);
            checkBoxTemplateNumber.Size = new Size(180, 21);
            checkBoxTemplateNumber.CheckedChanged += new EventHandler(checkBoxTemplateNumber_CheckedChanged);
            comboBoxTemplateNumber.Name = "comboBoxTemplateNumber";
            comboBoxTemplateNumber.Location = new Point(200, 39);
            comboBoxTemplateNumber.Size = new Size(50, 21);
            comboBoxTemplateNumber.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTemplateNumber.SelectionChangeCommitted += new EventHandler(comboBoxTemplateNumber_SelectionChangeCommitted);
            Controls.Add(checkBoxTemplateNumber);
            Controls.Add(comboBoxTemplateNumber);
            checkBoxDescription.Name = "checkBoxDescription";
            checkBoxDescription.Location = new Point(12, 66);
            checkBoxDescription.Size = new Size(180, 21);
            checkBoxDescription.CheckedChanged += new EventHandler(checkBoxDescription_CheckedChanged);
            comboBoxDescription.Name = "comboBoxDescription";
            comboBoxDescription.Location = new Point(200, 66);
            comboBoxDescription.Size = new Size(50, 21);
            comboBoxDescription.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDescription.SelectionChangeCommitted += new EventHandler(comboBoxDescription_SelectionChangeCommitted);
            Controls.Add(checkBoxDescription);
            Controls.Add(comboBoxDescription);
            checkBoxPrice.Name = "checkBoxPrice";
            checkBoxPrice.Location = new Point(12, 93);
            checkBoxPrice.Size = new Size(180, 21);
            checkBoxPrice.CheckedChanged += new EventHandler(checkBoxPrice_CheckedChanged);
            comboBoxPrice.Name = "comboBoxPrice";
            comboBoxPrice.Location = new Point(200, 93);
            comboBoxPrice.Size = new Size(50, 21);
            comboBoxPrice.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxPrice.SelectionChangeCommitted += new EventHandler(comboBoxPrice_SelectionChangeCommitted);
            Controls.Add(checkBoxPrice);
            Controls.Add(comboBoxPrice);
            checkBoxVat.Name = "checkBoxVat";
            checkBoxVat.Location = new Point(12, 120);
            checkBoxVat.Size = new Size(180, 21);
            checkBoxVat.CheckedChanged += new EventHandler(checkBoxVat_CheckedChanged);
            comboBoxVat.Name = "comboBoxVat";
            comboBoxVat.Location = new Point(200, 120);
            comboBoxVat.Size = new Size(50, 21);
            comboBoxVat.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxVat.SelectionChangeCommitted += new EventHandler(comboBoxVat_SelectionChangeCommitted);
            Controls.Add(checkBoxVat);
            Controls.Add(comboBoxVat);
            checkBoxCurrency.Name = "checkBoxCurrency";
            checkBoxCurrency.Location = new Point(12, 147);
            checkBoxCurrency.Size = new Size(180, 21);
            checkBoxCurrency.CheckedChanged += new EventHandler(checkBoxCurrency_CheckedChanged);
            comboBoxCurrency.Name = "comboBoxCurrency";
            comboBoxCurrency.Location = new Point(200, 147);
            comboBoxCurrency.Size = new Size(50, 21);
            comboBoxCurrency.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxCurrency.SelectionChangeCommitted += new EventHandler(comboBoxCurrency_SelectionChangeCommitted);
            Controls.Add(checkBoxCurrency);
            Controls.Add(comboBoxCurrency);
            checkBoxInterest.Name = "checkBoxInterest";
            checkBoxInterest.Location = new Point(12, 174);
            checkBoxInterest.Size = new Size(180, 21);
            checkBoxInterest.CheckedChanged += new EventHandler(checkBoxInterest_CheckedChanged);
            comboBoxInterest.Name = "comboBoxInterest";
            comboBoxInterest.Location = new Point(200, 174);
            comboBoxInterest.Size = new Size(50, 21);
            comboBoxInterest.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxInterest.SelectionChangeCommitted += new EventHandler(comboBoxInterest_SelectionChangeCommitted);
            Controls.Add(checkBoxInterest);
            Controls.Add(comboBoxInterest);
            checkBoxBillFee.Name = "checkBoxBillFee";
            checkBoxBillFee.Location = new Point(12, 201);
            checkBoxBillFee.Size = new Size(180, 21);
            checkBoxBillFee.CheckedChanged += new EventHandler(checkBoxBillFee_CheckedChanged);
            comboBoxBillFee.Name = "comboBoxBillFee";
            comboBoxBillFee.Location = new Point(200, 201);
            comboBoxBillFee.Size = new Size(50, 21);
            comboBoxBillFee.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxBillFee.SelectionChangeCommitted += new EventHandler(comboBoxBillFee_SelectionChangeCommitted);
            Controls.Add(checkBoxBillFee);
            Controls.Add(comboBoxBillFee);
            groupBoxFile.Name = "groupBoxFile";
            groupBoxFile.Location = new Point(12, 234);
            groupBoxFile.Size = new Size(360, 104);
            labelDataType.Name = "labelDataType";
            labelDataType.Location = new Point(8, 23);
            labelDataType.AutoSize = true;
            comboBoxDataType.Name = "comboBoxDataType";
            comboBoxDataType.Location = new Point(160, 20);
            comboBoxDataType.Size = new Size(190, 21);
            comboBoxDataType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxDataType.SelectionChangeCommitted += new EventHandler(comboBoxDataType_SelectionChangeCommitted);
            groupBoxFile.Controls.Add(labelDataType);
            groupBoxFile.Controls.Add(comboBoxDataType);
            label1.Name = "label1";
            label1.Location = new Point(8, 50);
            label1.AutoSize = true;
            comboBoxFileType.Name = "comboBoxFileType";
            comboBoxFileType.Location = new Point(160, 47);
            comboBoxFileType.Size = new Size(190, 21);
            comboBoxFileType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxFileType.SelectionChangeCommitted += new EventHandler(comboBoxFileType_SelectionChangeCommitted);
            groupBoxFile.Controls.Add(label1);
            groupBoxFile.Controls.Add(comboBoxFileType);
            labelTextType.Name = "labelTextType";
            labelTextType.Location = new Point(8, 77);
            labelTextType.AutoSize = true;
            comboBoxTextType.Name = "comboBoxTextType";
            comboBoxTextType.Location = new Point(160, 74);
            comboBoxTextType.Size = new Size(190, 21);
            comboBoxTextType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxTextType.SelectionChangeCommitted += new EventHandler(comboBoxTextType_SelectionChangeCommitted);
            groupBoxFile.Controls.Add(labelTextType);
            groupBoxFile.Controls.Add(comboBoxTextType);
            buttonOK.Name = "buttonOK";
            buttonOK.Location = new Point(216, 348);
            buttonOK.Size = new Size(75, 23);
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Location = new Point(297, 348);
            buttonCancel.Size = new Size(75, 23);
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            Controls.Add(groupBoxFile);
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
            ClientSize = new Size(384, 383);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportListTemplateFee";
            ShowInTaskbar = false;
            Load += new EventHandler(ExportListTemplateFee_Load);
            Activated += new EventHandler(ExportListTemplateFee_Activated);
            FormClosing += new FormClosingEventHandler(ExportListTemplateFee_FormClosing);
            groupBoxFile.ResumeLayout(false);
            groupBoxFile.PerformLayout();
            ResumeLayout(false);
        }

        private CheckBox[] FieldCheckBoxes()
        {
            return new CheckBox[] { checkBoxTemplateName, checkBoxTemplateNumber, checkBoxDescription, checkBoxPrice, checkBoxVat, checkBoxCurrency, checkBoxInterest, checkBoxBillFee };
        }

        private ComboBox[] FieldComboBoxes()
        {
            return new ComboBox[] { comboBoxTemplateName, comboBoxTemplateNumber, comboBoxDescription, comboBoxPrice, comboBoxVat, comboBoxCurrency, comboBoxInterest, comboBoxBillFee };
        }

        private void ExportListTemplateFee_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false)
            {
                LoadAtFirstRun();
            }
        }

        /// <summary>
        /// Fills the file lists and the column numbers (empty, 1 to 19), loads the saved choice and
        /// turns off the column boxes of unticked fields.
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;
            DeclareCommonExportVariables();
            comboBoxDataType.Items.AddRange(strDataType);
            comboBoxFileType.Items.AddRange(strFileType);
            comboBoxTextType.Items.AddRange(strTextType);
            DeclareCommonParameters();
            formOpen = false;
            for (short columnNumber = 0; columnNumber < 20; columnNumber++)
            {
                foreach (ComboBox comboBox in FieldComboBoxes())
                {
                    comboBox.Items.Add(columnNumber > 0 ? Convert.ToString(columnNumber) : "");
                }
            }
            LoadExportListCommonForm();
            ValidateFileComboBoxes();
            LoadExportListTemplateFeeForm();
            CheckBox[] checkBoxes = FieldCheckBoxes();
            ComboBox[] comboBoxes = FieldComboBoxes();
            for (int i = 0; i < checkBoxes.Length; i++)
            {
                comboBoxes[i].Enabled = checkBoxes[i].Checked;
            }
            CheckFormValues(this);
        }

        private void ExportListTemplateFee_Activated(object sender, EventArgs e)
        {
            if (formOpen != true)
            {
                formOpen = true;
                Export = false;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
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

        private void ExportListTemplateFee_FormClosing(object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            Export = false;
            CloseForm();
        }

        private void CloseForm()
        {
            SaveExportListTemplateFeeForm();
            SaveExportListCommonForm();
            formOpen = false;
            Visible = false;
        }

        /// <summary>
        /// Keeps the column numbers of the enabled boxes a gap-free, duplicate-free set 1..n after
        /// comboBoxMain has changed: a number above n becomes n, another box with the changed
        /// box's number is cleared, each empty enabled box gets the lowest free number (earlier
        /// fields first), and every number above an unused one moves down.
        /// </summary>
        private void ValidateComboBoxes(ComboBox comboBoxMain)
        {
            ComboBox[] enabled = Array.FindAll(FieldComboBoxes(), c => c.Enabled);
            int count = enabled.Length;
            if (!string.IsNullOrEmpty(comboBoxMain.Text) && Convert.ToInt16(comboBoxMain.Text) > count)
            {
                comboBoxMain.Text = Convert.ToString(count);
            }
            foreach (ComboBox comboBox in enabled)
            {
                if (comboBox != comboBoxMain && comboBox.Text == comboBoxMain.Text)
                {
                    comboBox.Text = "";
                }
            }
            foreach (ComboBox comboBox in enabled)
            {
                if (string.IsNullOrEmpty(comboBox.Text))
                {
                    for (int n = 1; n <= count; n++)
                    {
                        if (Array.FindIndex(enabled, c => c.Text == Convert.ToString(n)) < 0)
                        {
                            comboBox.Text = Convert.ToString(n);
                            break;
                        }
                    }
                }
            }
            for (int l = count; l >= 1; l--)
            {
                if (Array.FindIndex(enabled, c => c.Text == Convert.ToString(l)) < 0)
                {
                    foreach (ComboBox comboBox in enabled)
                    {
                        if (!string.IsNullOrEmpty(comboBox.Text) && Convert.ToInt16(comboBox.Text) > l)
                        {
                            comboBox.Text = Convert.ToString(Convert.ToInt16(comboBox.Text) - 1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unticking a field turns its column box off and empties it; ticking turns it on; either
        /// way the column numbers are put in order again.
        /// </summary>
        private void FieldCheckedChanged(CheckBox checkBox, ComboBox comboBox)
        {
            comboBox.Enabled = checkBox.Checked;
            if (!checkBox.Checked)
            {
                comboBox.Text = "";
            }
            ValidateComboBoxes(comboBox);
        }

        /// <summary>
        /// Stores the place of the form, the ticked fields and their columns in ExpListTemFee.frm.
        /// </summary>
        private bool SaveExportListTemplateFeeForm()
        {
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    using (BinaryWriter binWriter = new BinaryWriter(new FileStream(formDirectory + "ExpListTemFee.frm", FileMode.Create)))
                    {
                        binWriter.Write("ExpListTemFee");
                        binWriter.Write(Convert.ToString(Location.X));
                        binWriter.Write(Convert.ToString(Location.Y));
                        foreach (CheckBox checkBox in FieldCheckBoxes())
                        {
                            binWriter.Write(Convert.ToString(checkBox.Checked));
                        }
                        foreach (ComboBox comboBox in FieldComboBoxes())
                        {
                            binWriter.Write(comboBox.Text);
                        }
                    }
                    return true;
                }
                catch (Exception)
                {
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            return false;
        }

        private bool LoadExportListTemplateFeeForm()
        {
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++)
            {
                try
                {
                    using (BinaryReader binReader = new BinaryReader(new FileStream(formDirectory + "ExpListTemFee.frm", FileMode.Open, FileAccess.Read)))
                    {
                        binReader.ReadString();
                        Location = new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
                        foreach (CheckBox checkBox in FieldCheckBoxes())
                        {
                            checkBox.Checked = Convert.ToBoolean(binReader.ReadString());
                        }
                        foreach (ComboBox comboBox in FieldComboBoxes())
                        {
                            comboBox.Text = binReader.ReadString();
                        }
                    }
                    return true;
                }
                catch (Exception e)
                {
                    if (e is FileNotFoundException || e is DirectoryNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            return false;
        }

		/// <summary>
		/// Resets the three file choices to index 0 and builds the localized labels. Each label
		/// array is indexed by the same number that is saved to disk, so the order of entries must
		/// stay the same in every language.
		/// </summary>
		private void DeclareCommonExportVariables()
		{
			intDataType = 0;
			intFileType = 0;
			intTextType = 0;
			
			strDataType = new string[3];
			// Languages other than "en", "no", "de" and "fi", including an unset one, fall through
			// to the final else branch.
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
			
			// File type names are not localized. Their positions line up with the delimiter
			// entries (0 with 0, 1 with 1, 2 with 2), and the data type handler relies on that.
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
        /// Shows the stored indices as text. Each index must be within its label array, or the
        /// lookup throws.
        /// </summary>
        private void ValidateFileComboBoxes()
        {
        	comboBoxDataType.Text = strDataType[intDataType];
        	comboBoxFileType.Text = strFileType[intFileType];
        	comboBoxTextType.Text = strTextType[intTextType];
		}

        /// <summary>
        /// Writes the three file-choice indices as strings after a tag. The order must match
        /// LoadExportListCommonForm.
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
        /// Restores the delimiter, file type and quoting indices. If the file is missing, the zeros
        /// set by DeclareCommonExportVariables stay in place.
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

        private void buttonOK_Click(System.Object sender, System.EventArgs e)
        {
            // The export is flagged only when at least one field is ticked and no column box is
            // left empty. Otherwise the form stays open and nothing happens.
            if (AnyCheckBoxTicked() == true && AnyComboBoxEmpty() == false)
            {
                Export = true;
                CloseForm();
            }
        }

        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {
            Export = false;
            CloseForm();
        }

        /// <summary>
        /// The file type follows the delimiter by position, so semicolon selects SKV, colon selects
        /// CSV and tab selects TSV. The file type box is then refreshed to match. A text that
        /// matches no entry leaves both indices unchanged.
        /// </summary>
        private void comboBoxDataType_SelectionChangeCommitted(System.Object sender, System.EventArgs e)
        {
            short i = 0;
            if (0 < strDataType.Length)
            {
                do {
                    if (comboBoxDataType.Text == strDataType[i])
                    {
						intDataType = i;
						intFileType = i;
                        break;
                    }
                    i = (short)(i + 1);
                } while (i < strDataType.Length);
            }

            ValidateFileComboBoxes();            
        }

        /// <summary>
        /// Only the index is stored. It is written to disk when the form closes.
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
        /// The user can still pick a file type that does not pair with the delimiter, for example
        /// TXT.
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
    
        private void checkBoxTemplateName_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxTemplateName, comboBoxTemplateName);
        }

        private void comboBoxTemplateName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTemplateName);
        }

        private void checkBoxTemplateNumber_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxTemplateNumber, comboBoxTemplateNumber);
        }

        private void comboBoxTemplateNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxTemplateNumber);
        }

        private void checkBoxDescription_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxDescription, comboBoxDescription);
        }

        private void comboBoxDescription_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxDescription);
        }

        private void checkBoxPrice_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxPrice, comboBoxPrice);
        }

        private void comboBoxPrice_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice);
        }

        private void checkBoxVat_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxVat, comboBoxVat);
        }

        private void comboBoxVat_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxVat);
        }

        private void checkBoxCurrency_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxCurrency, comboBoxCurrency);
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCurrency);
        }

        private void checkBoxInterest_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxInterest, comboBoxInterest);
        }

        private void comboBoxInterest_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxInterest);
        }

        private void checkBoxBillFee_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxBillFee, comboBoxBillFee);
        }

        private void comboBoxBillFee_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillFee);
        }

        /// <summary>
        /// An error of a step the form can't finish: written to the error log and shown.
        /// </summary>
        private void HandleError(string methodName, string errorMessage, Exception e)
        {
            SaveErrorLogEntry(DateTime.Now, methodName + ": " + errorMessage, e.Message);
            MessageBox.Show(errorMessage + " (" + methodName + ")", GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Matches by type name, so any control whose type name contains "CheckBox" counts,
        /// including subclasses.
        /// </summary>
        private bool CheckIfCheckBoxAndTicked(Control control) {
            if (control.GetType().ToString().Contains("CheckBox")){
                return ((CheckBox)control).Checked;
            }//CheckBox
            return false;
        }

        /// <summary>
        /// Searches the form and two levels of child controls only; a check box nested deeper is
        /// not found.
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
        }

        /// <summary>
        /// Only enabled combo boxes count, so the boxes of unticked columns may stay empty.
        /// Whitespace counts as empty.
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
        }

        /// <summary>
        /// Searches the same three levels as AnyCheckBoxTicked. The delimiter, file type and text
        /// type boxes are included when they are found there.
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
        }
    }
}
