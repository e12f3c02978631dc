/*
 * Runs a form where the user ticks the agreement-template fields to export, gives each a column
 * number, and picks the delimiter, file type and text quoting, then sets Export and hides itself.
 * Check boxes and column boxes are paired by index through two parallel arrays. Every tick or
 * column pick ends in ValidateComboBoxes, so the enabled boxes always hold the numbers 1..n. Load
 * runs once to fill the lists and read two binary files, and Activated reloads settings and checks
 * the server each time the form is shown. OK, Cancel and closing all go through CloseForm, which
 * writes both files back and hides the form instead of disposing it.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The jobs of ExportListTemplateAgreement that its designer wires and that stand in none of its
    /// pieces: the start, the column choice (a field's check box and column number), OK and Cancel,
    /// and the form files; taken over from ExportListTemplateService, which does the same for its
    /// fields, with this form's fields.
    /// </summary>
    public partial class ExportListTemplateAgreement : Form
    {
        /// <summary>
        /// Index i of this array pairs with index i of FieldComboBoxes. The same order sets the
        /// layout of ExpListTemAgr.frm and decides which empty field gets the lowest free column
        /// first, so a new field must go at the same place in both arrays.
        /// </summary>
        private CheckBox[] FieldCheckBoxes()
        {
            return new CheckBox[] { checkBoxTemplateName, checkBoxTemplateNumber, checkBoxDescription, checkBoxRenew, checkBoxCancelTime, checkBoxUpdatePrice, checkBoxBillIntervall, checkBoxLength, checkBoxPrice1, checkBoxPrice2, checkBoxPrice3, checkBoxPrice4, checkBoxPrice5, checkBoxVat, checkBoxCurrency, checkBoxUnit };
        }

        /// <summary>
        /// Parallel to FieldCheckBoxes and rebuilt on each call. Its order is also the write and
        /// read order of the column texts on disk.
        /// </summary>
        private ComboBox[] FieldComboBoxes()
        {
            return new ComboBox[] { comboBoxTemplateName, comboBoxTemplateNumber, comboBoxDescription, comboBoxRenew, comboBoxCancelTime, comboBoxUpdatePrice, comboBoxBillIntervall, comboBoxLength, comboBoxPrice1, comboBoxPrice2, comboBoxPrice3, comboBoxPrice4, comboBoxPrice5, comboBoxVat, comboBoxCurrency, comboBoxUnit };
        }

        private void ExportListTemplateAgreement_Load(object sender, EventArgs e)
        {
            // This guard keeps the combo lists from being filled a second time, which would
            // duplicate their items.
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
            // The label arrays must exist before AddRange below. The indices are zeroed here
            // before LoadExportListCommonForm may overwrite them from disk.
            DeclareCommonExportVariables();
            comboBoxDataType.Items.AddRange(strDataType);
            comboBoxFileType.Items.AddRange(strFileType);
            comboBoxTextType.Items.AddRange(strTextType);
            DeclareCommonParameters();
            // Cleared so that the first Activated after loading runs its settings and server
            // checks.
            formOpen = false;
            // The outer loop runs over numbers and the inner one over boxes, so every box ends
            // with the same 20 items: an empty entry for 0, then "1" to "19".
            for (short columnNumber = 0; columnNumber < 20; columnNumber++)
            {
                foreach (ComboBox comboBox in FieldComboBoxes())
                {
                    // The empty entry lets a user clear a column, and ValidateComboBoxes then
                    // gives that box the lowest free number. For example, with A=1, B=2, C=3,
                    // clearing B gives it 2 again.
                    comboBox.Items.Add(columnNumber > 0 ? Convert.ToString(columnNumber) : "");
                }
            }
            // The file boxes are set only after the indices are read, so they show the stored
            // choice, or index 0 when no file exists.
            LoadExportListCommonForm();
            ValidateFileComboBoxes();
            // Setting Checked can raise CheckedChanged, which runs FieldCheckedChanged and
            // renumbers columns. Every check box is read before any column text, so the stored
            // texts replace that renumbering.
            LoadExportListTemplateAgreementForm();
            CheckBox[] checkBoxes = FieldCheckBoxes();
            ComboBox[] comboBoxes = FieldComboBoxes();
            // CheckedChanged fires only when a value changes, so a box left at its designer state
            // would keep its old Enabled. This loop sets every column box to match its tick.
            for (int i = 0; i < checkBoxes.Length; i++)
            {
                comboBoxes[i].Enabled = checkBoxes[i].Checked;
            }
            CheckFormValues(this);
        }

        private void ExportListTemplateAgreement_Activated(object sender, EventArgs e)
        {
            // CloseForm clears formOpen, so this block runs once per showing of the form rather
            // than on every change of focus.
            if (formOpen != true)
            {
                formOpen = true;
                // Each showing starts with no export requested until OK sets it.
                Export = false;
                LoadFileSettings();
                LoadSettings();
                LoadCurrentServer();
                LoadCurrentConnection();
                LoadCurrentUser();
                // User settings are loaded only when the database lookup for the current
                // connection succeeds. Either failure shows the same message and leaves the form
                // open.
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

        private void ExportListTemplateAgreement_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close by the user is cancelled and CloseForm only hides the form, so the instance
            // and its choices remain for the next showing. Other close reasons go ahead after the
            // same save.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            // Closing counts as a cancel, whatever was picked.
            Export = false;
            CloseForm();
        }

        private void CloseForm()
        {
            // Both files are written on every hide, whether by OK, Cancel or closing. Their
            // Boolean results are not checked, so the form hides the same way whether or not the
            // writes succeeded.
            SaveExportListTemplateAgreementForm();
            SaveExportListCommonForm();
            // Cleared so that the next Activated reloads settings.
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
            // Only ticked fields take part, and count is n, the highest column number allowed.
            ComboBox[] enabled = Array.FindAll(FieldComboBoxes(), c => c.Enabled);
            int count = enabled.Length;
            // The main text must be empty or a number, because Convert.ToInt16 throws otherwise.
            // With 3 enabled boxes, picking 7 becomes 3.
            if (!string.IsNullOrEmpty(comboBoxMain.Text) && Convert.ToInt16(comboBoxMain.Text) > count)
            {
                comboBoxMain.Text = Convert.ToString(count);
            }
            // The changed box keeps its number and any other box holding it is emptied. With A=1,
            // B=2, C=3 and C set to 1, A is cleared.
            foreach (ComboBox comboBox in enabled)
            {
                if (comboBox != comboBoxMain && comboBox.Text == comboBoxMain.Text)
                {
                    comboBox.Text = "";
                }
            }
            // Each empty box, in field order, gets the lowest number no enabled box holds.
            // Continuing the example, 1 and 2 are taken, so A gets 3 and the result is C=1, B=2,
            // A=3.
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
            // Gaps close from the top down: for each unused number l, every higher number drops by
            // one. Unticking B from A=1, B=2, C=3 leaves count 2 with no 2 in use, so C becomes 2.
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
            // Enabled decides whether ValidateComboBoxes counts this box, so it is set before the
            // call.
            comboBox.Enabled = checkBox.Checked;
            if (!checkBox.Checked)
            {
                // An unticked box is emptied so that its old number becomes free. A box ticked
                // again is empty and gets the lowest free number: from A=1, C=2, ticking B gives
                // B=3.
                comboBox.Text = "";
            }
            // The changed box is passed as the main box. When it is empty, the range clamp is
            // skipped.
            ValidateComboBoxes(comboBox);
        }

        /// <summary>
        /// Stores the place of the form, the ticked fields and their columns in ExpListTemAgr.frm.
        /// </summary>
        private bool SaveExportListTemplateAgreementForm()
        {
            // Any exception, such as a file held open elsewhere, waits timeBetweenSaveLoad and
            // tries again, up to maxSaveAttempts. False means every try failed.
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    // FileMode.Create replaces any older file in full, and the using block closes
                    // the stream before true is returned.
                    using (BinaryWriter binWriter = new BinaryWriter(new FileStream(formDirectory + "ExpListTemAgr.frm", FileMode.Create)))
                    {
                        // Layout: tag, X, Y, one True/False string per field, then one column text
                        // per field, all as length-prefixed strings.
                        // LoadExportListTemplateAgreementForm reads them in exactly this order.
                        binWriter.Write("ExpListTemAgr");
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

        /// <summary>
        /// Returns true only when every value was read, and false when no file exists or all
        /// maxLoadAttempts tries failed.
        /// </summary>
        private bool LoadExportListTemplateAgreementForm()
        {
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++)
            {
                try
                {
                    using (BinaryReader binReader = new BinaryReader(new FileStream(formDirectory + "ExpListTemAgr.frm", FileMode.Open, FileAccess.Read)))
                    {
                        // The tag is read only to move past it, and its value is not checked.
                        binReader.ReadString();
                        // A coordinate outside the Int16 range throws and is retried like any
                        // other read error.
                        Location = new Point(Convert.ToInt16(binReader.ReadString()), Convert.ToInt16(binReader.ReadString()));
                        // A file shorter than the layout throws partway, after some controls have
                        // already been set. The next attempt reads again from the start.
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
                    // A missing file or directory means nothing was saved yet, so the designer
                    // defaults stay and no retry is made.
                    if (e is FileNotFoundException || e is DirectoryNotFoundException)
                    {
                        return false;
                    }
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
            }
            return false;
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

        private void checkBoxRenew_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxRenew, comboBoxRenew);
        }

        private void comboBoxRenew_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxRenew);
        }

        private void checkBoxCancelTime_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxCancelTime, comboBoxCancelTime);
        }

        private void comboBoxCancelTime_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCancelTime);
        }

        private void checkBoxUpdatePrice_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxUpdatePrice, comboBoxUpdatePrice);
        }

        private void comboBoxUpdatePrice_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxUpdatePrice);
        }

        private void checkBoxBillIntervall_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxBillIntervall, comboBoxBillIntervall);
        }

        private void comboBoxBillIntervall_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillIntervall);
        }

        private void checkBoxLength_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxLength, comboBoxLength);
        }

        private void comboBoxLength_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxLength);
        }

        private void checkBoxPrice1_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxPrice1, comboBoxPrice1);
        }

        private void comboBoxPrice1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice1);
        }

        private void checkBoxPrice2_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxPrice2, comboBoxPrice2);
        }

        private void comboBoxPrice2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice2);
        }

        private void checkBoxPrice3_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxPrice3, comboBoxPrice3);
        }

        private void comboBoxPrice3_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice3);
        }

        private void checkBoxPrice4_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxPrice4, comboBoxPrice4);
        }

        private void comboBoxPrice4_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice4);
        }

        private void checkBoxPrice5_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxPrice5, comboBoxPrice5);
        }

        private void comboBoxPrice5_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxPrice5);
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

        private void checkBoxUnit_CheckedChanged(object sender, EventArgs e)
        {
            FieldCheckedChanged(checkBoxUnit, comboBoxUnit);
        }

        private void comboBoxUnit_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxUnit);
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
			
			// Every branch gives three entries, matching the range the saved intTextType may take.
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
            // Declared outside the loop so that the catch and the final close can reach a stream
            // opened by a failed try.
            FileStream fileStreamSave = null;
			int intSaveAttempt = 0;

            // Retries up to maxSaveAttempts, pausing timeBetweenSaveLoad after each failure.
            while (intSaveAttempt < maxSaveAttempts)
            {
                try
                {
                    // Each attempt opens a new stream and truncates the file.
                    fileStreamSave = new FileStream(formDirectory + "ExpListCom.frm", FileMode.Create);
                    BinaryWriter binWriter = new BinaryWriter(fileStreamSave);

                    binWriter.Write("ExpListCom");
                    
                    // Indices are stored as decimal strings, not raw integers, and are read back
                    // with Convert.ToInt16.
                    binWriter.Write(Convert.ToString(intDataType));
                    binWriter.Write(Convert.ToString(intFileType));
                    binWriter.Write(Convert.ToString(intTextType));

                    fileStreamSave.Close();
                    // Success
                    return true;
                }
                catch (Exception)
                {
                    // The stream is null if its constructor threw, or still open if a write
                    // failed. Either way an error from Close is swallowed so the retry can go on.
                    try
					{
						fileStreamSave.Close();
					}
					catch (Exception) {}
                    
                    System.Threading.Thread.Sleep((int)timeBetweenSaveLoad);
                }
                intSaveAttempt = intSaveAttempt + 1;
            }
            // After the last attempt the stream is already closed or null, and any exception from
            // Close is ignored.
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

                    // The tag is read into stringBuffer only to skip it, and it is not compared.
                    stringBuffer = binReader.ReadString();

                    // A value that is not a number throws FormatException and is retried until
                    // maxLoadAttempts. A value outside the label arrays is accepted here.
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
                    
                    // Only a missing file ends the loop at once. Other errors, including a missing
                    // directory, wait and retry.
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
                // Export is set before CloseForm, so it already reads true once the form is
                // hidden.
                Export = true;
                CloseForm();
            }
        }

        private void buttonCancel_Click(System.Object sender, System.EventArgs e)
        {
            // Cancel clears Export and still saves the current choices through CloseForm.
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
            // The do-while would read index 0 of an empty array, so the length check guards it.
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

            // Refreshing all three boxes shows the new file type at once.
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
						// A text not in the list keeps the earlier index.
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
						// Choosing a file type leaves the delimiter as it is, so the two can
						// differ until the delimiter is picked again, which resets the file type.
						intFileType = i;
                        break;
                    }
                    i = (short)(i + 1);
                } while (i < strFileType.Length);
            }
        }
    
        /// <summary>
        /// An error of a step the form can't finish: written to the error log and shown.
        /// </summary>
        private void HandleError(string methodName, string errorMessage, Exception e)
        {
            // e must not be null, since its Message is logged. The log keeps the method name, the
            // message and the exception text, while the box shows only the message and method
            // name.
            SaveErrorLogEntry(DateTime.Now, methodName + ": " + errorMessage, e.Message);
            MessageBox.Show(errorMessage + " (" + methodName + ")", GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Matches by type name, so any control whose type name contains "CheckBox" counts,
        /// including subclasses.
        /// </summary>
        private bool CheckIfCheckBoxAndTicked(Control control) {
            // The full type name, such as System.Windows.Forms.CheckBox, is tested. A matching
            // control is then cast, so it must really be a CheckBox.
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

            // Returns at the first ticked check box found at any of the three levels, and false
            // when none was found there.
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

            // Same type-name test as CheckIfCheckBoxAndTicked, and a matched control is cast to
            // ComboBox.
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

            // Returns at the first enabled empty combo box found, so OK is refused while any
            // ticked field lacks a column.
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
    
        /// <summary>
        /// The codes are matched exactly and with case, so any other code gets the Swedish texts of the
        /// last branch, as ExportListTemplateFee has it.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            // The parameter shadows the selectedLanguage field and is not stored. The delimiter
            // and quoting labels built by DeclareCommonExportVariables follow the field, not this
            // argument.
            if (selectedLanguage == "en")
            {
                this.checkBoxTemplateNumber.Text = "Product number";
                this.checkBoxTemplateName.Text = "Product name";
                this.checkBoxDescription.Text = "Description";
                this.checkBoxRenew.Text = "Renew";
                this.checkBoxUpdatePrice.Text = "Update price at renewal";
                this.checkBoxCancelTime.Text = "Notice period";
                this.checkBoxBillIntervall.Text = "Invoicing intervall";
                this.checkBoxLength.Text = "Contract period";
                this.checkBoxUnit.Text = "Unit";
                this.checkBoxPrice1.Text = "Price (1)";
                this.checkBoxPrice2.Text = "Price (2)";
                this.checkBoxPrice3.Text = "Price (3)";
                this.checkBoxPrice4.Text = "Price (4)";
                this.checkBoxPrice5.Text = "Price (5)";
                this.checkBoxVat.Text = "VAT (%)";
                this.checkBoxCurrency.Text = "Currency";
                this.groupBoxFile.Text = "File format";
                this.labelTextType.Text = "Delineate";
                this.label1.Text = "File type";
                this.labelDataType.Text = "Type";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Cancel";
                this.Text = "Export list";
            }
            else if (selectedLanguage == "no")
            {
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnavn";
                this.checkBoxDescription.Text = "Beskrivelse";
                this.checkBoxRenew.Text = "Fornye";
                this.checkBoxUpdatePrice.Text = "Oppdater pris ved fornyelse";
                this.checkBoxCancelTime.Text = "Oppsigelsestid";
                this.checkBoxBillIntervall.Text = "Faktureringsintervall";
                this.checkBoxLength.Text = "Avtalsperiode";
                this.checkBoxUnit.Text = "Enhet";
                this.checkBoxPrice1.Text = "Pris (1)";
                this.checkBoxPrice2.Text = "Pris (2)";
                this.checkBoxPrice3.Text = "Pris (3)";
                this.checkBoxPrice4.Text = "Pris (4)";
                this.checkBoxPrice5.Text = "Pris (5)";
                this.checkBoxVat.Text = "Moms (%)";
                this.checkBoxCurrency.Text = "Valuta";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgrense";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Eksporter liste";
            }
            else if (selectedLanguage == "de")
            {
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnavn";
                this.checkBoxDescription.Text = "Beskrivelse";
                this.checkBoxRenew.Text = "Forny";
                this.checkBoxUpdatePrice.Text = "Opdater pris ved fornyelse";
                this.checkBoxCancelTime.Text = "Opsigelsesvarsel";
                this.checkBoxBillIntervall.Text = "Faktureringsinterval";
                this.checkBoxLength.Text = "Aftalsperiode";
                this.checkBoxUnit.Text = "Enhed";
                this.checkBoxPrice1.Text = "Pris (1)";
                this.checkBoxPrice2.Text = "Pris (2)";
                this.checkBoxPrice3.Text = "Pris (3)";
                this.checkBoxPrice4.Text = "Pris (4)";
                this.checkBoxPrice5.Text = "Pris (5)";
                this.checkBoxVat.Text = "Moms (%)";
                this.checkBoxCurrency.Text = "Valuta";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Afgrænse";
                this.label1.Text = "Filtype";
                this.labelDataType.Text = "Type";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Afbryd";
                this.Text = "Eksport liste";
            }
            else
            {
                this.checkBoxTemplateNumber.Text = "Produktnummer";
                this.checkBoxTemplateName.Text = "Produktnamn";
                this.checkBoxDescription.Text = "Beskrivning";
                this.checkBoxRenew.Text = "Förnya automatiskt";
                this.checkBoxUpdatePrice.Text = "Uppdatera pris vid förnyelse";
                this.checkBoxCancelTime.Text = "Uppsägningstid";
                this.checkBoxBillIntervall.Text = "Fakturerinsintervall";
                this.checkBoxLength.Text = "Avtalstid";
                this.checkBoxUnit.Text = "Enhet";
                this.checkBoxPrice1.Text = "Pris (1)";
                this.checkBoxPrice2.Text = "Pris (2)";
                this.checkBoxPrice3.Text = "Pris (3)";
                this.checkBoxPrice4.Text = "Pris (4)";
                this.checkBoxPrice5.Text = "Pris (5)";
                this.checkBoxVat.Text = "Moms (%)";
                this.checkBoxCurrency.Text = "Valuta";
                this.groupBoxFile.Text = "Filformat";
                this.labelTextType.Text = "Avgränsa";
                this.label1.Text = "Filtyp";
                this.labelDataType.Text = "Typ";
                this.buttonOK.Text = "OK";
                this.buttonCancel.Text = "Avbryt";
                this.Text = "Exportera lista";
            }
        }
    }
}
