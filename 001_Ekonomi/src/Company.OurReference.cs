/*
 * Handles the "our reference" contacts on the company form. It lists active references for the
 * current company plus those marked common, loads one into the edit fields when a list item is
 * activated, soft-deletes it, and checks for duplicate names before saving. Shared state ties
 * these together: currentOurReference holds the loaded record's ID (empty when none), and
 * textChangedReference is cleared while fields are filled from the database so that loading does
 * not mark them as edited. Text-change handlers colour edited fields and enable the save buttons,
 * while EnabledChanged handlers switch those buttons back off for users lacking the needed access.
 * The file also lets the user pick print template files and checks their header before accepting
 * them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

namespace Ekonomi
{
    public partial class Company : Form
    {
        #region Methods

        /// <summary>
        /// Marks the reference fields as matching the database by resetting their colour, and sets
        /// the buttons for a state with nothing to save. Both save buttons go off in every case,
        /// and Delete is on only when a record is loaded.
        /// </summary>
        private void OurReferenceSaved()
        {
            //Will change TextBox text color to black
            textBoxOurReferenceName.ForeColor = colorSavedText;
            comboBoxOurReferenceTitle.ForeColor = colorSavedText;
            textBoxOurReferencePhone.ForeColor = colorSavedText;
            textBoxOurReferenceEmail.ForeColor = colorSavedText;
            textBoxOurReferenceUser.ForeColor = colorSavedText;
            textBoxOurReferenceOther.ForeColor = colorSavedText;
            if (currentOurReference == "")
            {
                buttonOurReferenceSaveNew.Enabled = false;
                buttonOurReferenceSaveChanges.Enabled = false;
                buttonOurReferenceDelete.Enabled = false;
            }
            else
            {
                buttonOurReferenceSaveNew.Enabled = false;
                buttonOurReferenceSaveChanges.Enabled = false;
                buttonOurReferenceDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Returns true when another active reference already uses the given name, or the user name
        /// if one is given, and tells the user which kind of clash was found. The search covers
        /// every active row, not just the current company's.
        /// </summary>
        private bool CheckIfOurReferenceExists(string name, string userName)
        {
            bool returnValue = true;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlCommand cmd = new SqlCommand();
            bool foundMatch = false;
            SqlDataReader reader = null;
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            string commandText, errorMessage;
            try
            {
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                commandText = "";
                // A blank user name is left out of the query, so references that share an empty
                // user name are not counted as duplicates of each other.
                if (userName.Trim() == "")
                {
                    commandText = "SELECT OurReferenceID FROM OurReference WHERE Active = 'True' AND Name = @Name AND OurReferenceID != @OurReferenceID";
                }
                else
                {
                    commandText = "SELECT OurReferenceID FROM OurReference WHERE Active = 'True' AND ( Name = @Name OR UserName = @UserName ) AND OurReferenceID != @OurReferenceID";
                    cmd.Parameters.AddWithValue("@UserName", userName.Trim());
                }
                cmd.Parameters.AddWithValue("@Name", name.Trim());
                // Excluding the loaded record lets an edited reference be saved under its own
                // unchanged name. When nothing is loaded, the ID compared against is the empty
                // string.
                cmd.Parameters.AddWithValue("@OurReferenceID", currentOurReference ?? "");
                cmd.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                reader = cmd.ExecuteReader();

                // Only whether a row exists matters. The first row is read, but its ID is not used
                // further.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    string returnReference = reader["OurReferenceID"].ToString();
                    foundMatch = true;
                }
                else
                {
                    foundMatch = false;
                }
            }
            catch (SqlException error)
            {
                // The helper reports the database error, and the method returns false, so the
                // caller sees no duplicate.
                SqlExceptionError(error);
                return false;
            }
            finally
            {
                sqlConnection.Close();
            }
            // returnValue is fixed at true, so this branch runs exactly when a match was found.
            // The message wording depends on whether the user name took part in the query.
            if (foundMatch == returnValue)
            {
                if (userName.Trim() == "")
                {
                    // Language codes en, no, de and fi have their own text. Any other value,
                    // including empty, falls to the final branch.
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "A reference with the same name already exists.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "En referanse med samme navn eksisterer allerede.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Der findes allerede en reference med samme navn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Viittaus, jolla on sama nimi, on jo olemassa.";
                    }
                    else
                    {
                        errorMessage = "En referens med samma namn existerar redan.";
                    }
                    MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    if (selectedLanguage == "en")
                    {
                        errorMessage = "A reference with the same name or user name already exists.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        errorMessage = "En referanse med samme navn eller brukernavn eksisterer allerede.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        errorMessage = "Der findes allerede en reference med samme navn eller brugernavn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        errorMessage = "Viittaus, jolla on sama nimi tai käyttäjätunnus, on jo olemassa.";
                    }
                    else
                    {
                        errorMessage = "En referens med samma namn eller användarnamn existerar redan.";
                    }
                    MessageBox.Show(errorMessage, GetMessageTitle(errorMessage), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return foundMatch;
        }

        /// <summary>
        /// selectedItem is an index into listViewOurReference. The record is found by the item's
        /// displayed name, not by ID, so when several rows match, only the first one returned is
        /// loaded into the fields.
        /// </summary>
        private void LoadSelectedOurReference(Int16 selectedItem)
        {
            // The buttons are set before the query, so they keep this state even if the lookup
            // fails.
            buttonOurReferenceDelete.Enabled = true;
            buttonOurReferenceSaveNew.Enabled = false;
            buttonOurReferenceSaveChanges.Enabled = false;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlDataReader reader = null;
            SqlCommand cmd = new SqlCommand();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            // The flag is cleared while the fields are filled, so ValidateControlChange keeps them
            // in the saved colour instead of marking them edited.
            this.textChangedReference = false;
            try
            {
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                string commandText = "";
                // AND binds tighter than OR. The query therefore matches an active row of this
                // company with the name, or an active common row with the name.
                commandText = "SELECT OurReferenceID,Common,Name,Title,Phone,Email,UserName,Other FROM OurReference WHERE Active = 'True' AND CompanyID = @CompanyID AND Name = @Name OR Active = 'True' AND Common = 'True' AND Name = @Name";
                cmd.Parameters.AddWithValue("@CompanyID", currentCompany ?? "");
                cmd.Parameters.AddWithValue("@Name", listViewOurReference.Items[selectedItem].Text ?? "");
                cmd.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    this.currentOurReference = reader["OurReferenceID"].ToString();
                    // Common is read back as text and converted to a boolean, which accepts "True"
                    // or "False".
                    this.checkBoxCommon.Checked = Convert.ToBoolean(reader["Common"].ToString());
                    this.textBoxOurReferenceName.Text = reader["Name"].ToString();
                    comboBoxOurReferenceTitle.Text = reader["Title"].ToString();
                    textBoxOurReferencePhone.Text = reader["Phone"].ToString();
                    textBoxOurReferenceEmail.Text = reader["Email"].ToString();
                    this.textBoxOurReferenceUser.Text = reader["UserName"].ToString();
                    textBoxOurReferenceOther.Text = reader["Other"].ToString();
                }
                else
                {
                    // When no row is found, the fields and currentOurReference keep whatever they
                    // held before.
                    MessageBox.Show("Could not find the selected OurReference", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException error)
            {
                SqlExceptionError(error);
                // Returning here skips the steps below, including the select log entry.
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // Once every field is filled, editing is tracked again. OurReferenceSaved then
            // repaints the fields and, since an ID is now loaded, enables Delete.
            this.textChangedReference = true;
            OurReferenceSaved();
            InsertLogEntry(SqlTransactionType.Select, "OurReference", currentOurReference);
        }

        /// <summary>
        /// Does nothing unless a record is loaded. After a Yes it soft-deletes the record, drops it
        /// from the list, logs the delete and empties the form.
        /// </summary>
        private void OurReferenceDelete()
        {
            if (!string.IsNullOrEmpty(currentOurReference))
            {
                string message;
                // The timestamp is taken before the confirmation dialog, so DateModified records
                // when the delete was started, not when it was confirmed.
                DateTime now = DateTime.Now;
                if (selectedLanguage == "en")
                {
                    message = "Do you want to remove this contact?";
                }
                else if (selectedLanguage == "no")
                {
                    message = "Vil du fjerne denne kontakten?";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Vil du fjerne denne kontakt?";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "aluatko poistaa tämän yhteyden?";
                }
                else
                {
                    message = "Vill du ta bort denna kontakt?";
                }
                DialogResult response = MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                // Any answer other than No goes ahead with the delete.
                if (response != DialogResult.No)
                {
                    SqlConnection sqlConnection1 = new SqlConnection();
                    SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = sqlConnection;
                        cmd.CommandType = CommandType.Text;
                        string commandText = "";
                        // The row is kept but marked inactive. Because the list and lookup queries
                        // filter on Active = 'True', it disappears from them.
                        commandText = "UPDATE OurReference SET Active = 'False', DateModified = @DateModified, UserModified = @UserModified WHERE OurReferenceID = @OurReferenceID";
                        cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                        cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        cmd.Parameters.AddWithValue("@OurReferenceID", currentOurReference);
                        cmd.CommandText = string.Format(commandText, this.Name);
                        sqlConnection.Open();
                        int recordsAffected = cmd.ExecuteNonQuery();
                    }
                    catch (SqlException error)
                    {
                        SqlExceptionError(error);
                        // On a database error the list and fields stay unchanged.
                        return;
                    }
                    finally
                    {
                        sqlConnection.Close();
                    }

                    // The list item is matched by the text currently in the name box, and only the
                    // first match is removed. If no item matches, the list is left as it is.
                    for (int i = 0; i < listViewOurReference.Items.Count; i++)
                    {
                        if (listViewOurReference.Items[i].Text == this.textBoxOurReferenceName.Text)
                        {
                            listViewOurReference.Items.RemoveAt(i);
                            break;
                        }
                    }
                    // The log entry is written before OurReferenceClear, because clearing empties
                    // currentOurReference.
                    this.InsertLogEntry(SqlTransactionType.Delete, "OurReference", this.currentOurReference);
                    OurReferenceClear();
                }
            }
        }

        /// <summary>
        /// Empties every reference field and forgets the loaded ID. With the ID now empty, the
        /// final OurReferenceSaved call leaves all three buttons disabled.
        /// </summary>
        private void OurReferenceClear()
        {
            this.currentOurReference = "";
            textBoxOurReferenceName.Text = "";
            comboBoxOurReferenceTitle.Text = "";
            textBoxOurReferencePhone.Text = "";
            textBoxOurReferenceEmail.Text = "";
            textBoxOurReferenceUser.Text = "";
            textBoxOurReferenceOther.Text = "";
            buttonOurReferenceDelete.Enabled = false;
            buttonOurReferenceSaveNew.Enabled = false;
            buttonOurReferenceSaveChanges.Enabled = false;
            checkBoxCommon.Checked = false;
            this.OurReferenceSaved();
        }

        private void OurReferenceListUpdate()
        {
            // The list is emptied first, so a failed or empty query leaves it empty rather than
            // stale.
            listViewOurReference.Items.Clear();
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType = CommandType.Text;
                string commandText = "";
                // Same AND/OR precedence as the single-record lookup: this company's active names
                // plus every active common name.
                commandText = "SELECT Name FROM OurReference WHERE Active = 'True' AND CompanyID = @CompanyID OR Active = 'True' AND Common = 'True'";
                cmd.Parameters.AddWithValue("@CompanyID", currentCompany ?? "");
                cmd.CommandText = string.Format(commandText, this.Name);
                sqlConnection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows == true)
                {
                    // Sorting is off while items are added. Switching it to Ascending after the
                    // loop sorts the finished list.
                    listViewOurReference.Sorting = System.Windows.Forms.SortOrder.None;
                    this.textChangedReference = false;
                    while (reader.Read())
                    {
                        ListViewItem lvItem = new ListViewItem();
                        lvItem.Text = reader["Name"].ToString();
                        listViewOurReference.Items.Add(lvItem);
                    }
                    this.textChangedReference = true;
                    // The field colours and buttons are reset only when the query returned rows.
                    OurReferenceSaved();
                    listViewOurReference.Sorting = System.Windows.Forms.SortOrder.Ascending;
                }
            }
            catch (SqlException error)
            {
                // Items added before the error stay in the list.
                SqlExceptionError(error);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Colours a control as edited, and refreshes its tooltip, only while textChangedReference
        /// is true. For example, during LoadSelectedOurReference the flag is false, so the control
        /// keeps the saved colour. A keystroke after loading turns it to the changed colour.
        /// </summary>
        private void ValidateControlChange(Control textBoxName)
        {
            if (this.textChangedReference == false)
            {
                textBoxName.ForeColor = colorSavedText;
            }
            else
            {
                //Will change textBox text color to red
                textBoxName.ForeColor = colorChangedText;
                SetControlToolTip(this.toolTip, textBoxName);
            }
        }

        //Will set buttonOurReferenceSaveChanges and buttonOurReferenceSaveNew enabled state
        private void OurReferenceTextBoxChanged()
        {
            // With a record loaded and a non-empty name, only Save Changes is offered. With no
            // record and a typed name, only Save New is offered. An empty name turns both off. The
            // Delete button is not touched here.
            if (!string.IsNullOrEmpty(currentOurReference) && !string.IsNullOrEmpty(textBoxOurReferenceName.Text))
            {
                buttonOurReferenceSaveChanges.Enabled = true;
                buttonOurReferenceSaveNew.Enabled = false;
            }
            else if (string.IsNullOrEmpty(currentOurReference) && !string.IsNullOrEmpty(textBoxOurReferenceName.Text))
            {
                buttonOurReferenceSaveChanges.Enabled = false;
                buttonOurReferenceSaveNew.Enabled = true;
            }
            else
            {
                buttonOurReferenceSaveChanges.Enabled = false;
                buttonOurReferenceSaveNew.Enabled = false;
            }
        }

        /// <summary>
        /// Event functions
        /// </summary>
        private void textBoxOurReferenceName_TextChanged(object sender, EventArgs e)
        {
            // The Focused check means only the user's typing counts as an edit. Text assigned by
            // code, as in LoadSelectedOurReference or OurReferenceClear, does not recolour the
            // field or enable saving.
            if (textBoxOurReferenceName.Focused == true)
            {
                ValidateControlChange(textBoxOurReferenceName);
                OurReferenceTextBoxChanged();
            }
        }

        private void comboBoxOurReferenceTitle_TextChanged(object sender, EventArgs e)
        {
            if (comboBoxOurReferenceTitle.Focused == true)
            {
                ValidateControlChange(comboBoxOurReferenceTitle);
                OurReferenceTextBoxChanged();
            }
        }

        private void textBoxOurReferencePhone_TextChanged(object sender, EventArgs e)
        {
            if (textBoxOurReferencePhone.Focused == true)
            {
                ValidateControlChange(textBoxOurReferencePhone);
                OurReferenceTextBoxChanged();
            }
        }

        private void textBoxOurReferenceEmail_TextChanged(object sender, EventArgs e)
        {
            if (textBoxOurReferenceEmail.Focused == true)
            {
                ValidateControlChange(textBoxOurReferenceEmail);
                OurReferenceTextBoxChanged();
            }
        }

        private void textBoxOurReferenceOther_TextChanged(object sender, EventArgs e)
        {
            if (textBoxOurReferenceOther.Focused == true)
            {
                ValidateControlChange(textBoxOurReferenceOther);
                OurReferenceTextBoxChanged();
            }
        }

        /// <summary>
        /// Activating an item, for example by double-click or Enter, hands the loading of that
        /// reference to SelectOurReference.
        /// </summary>
        private void listViewOurReference_ItemActivate(object sender, EventArgs e)
        {
            SelectOurReference();
        }

        /// <summary>
        /// Returns the chosen file path when it is a valid print template. It returns an empty
        /// string when the dialog is cancelled, the file is rejected or the file cannot be read.
        /// </summary>
        private string OpenPrintTemplate()
        {
            string message,returnValue;
            if (selectedLanguage == "en")
            {
                openFileDialog.Filter = "Printing template|*.eet";
                openFileDialog.Title = "Select file";
            }
            else if (selectedLanguage == "no")
            {
                openFileDialog.Filter = "Utskriftsmal|*.eet";
                openFileDialog.Title = "Velg fil";
            }
            else if (selectedLanguage == "de")
            {
                openFileDialog.Filter = "Udskriftsskabelon|*.eet";
                openFileDialog.Title = "Vælg fil";
            }
            else if (selectedLanguage == "fi")
            {
                openFileDialog.Filter = "Tulostusmalli|*.eet";
                openFileDialog.Title = "Valitse tiedosto";
            }
            else
            {
                openFileDialog.Filter = "Utskriftsmall|*.eet";
                openFileDialog.Title = "Välj fil";
            }
            // The file name is reset so an earlier choice is not shown again or returned after a
            // cancel.
            openFileDialog.FileName = "";
            if (openFileDialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
            {
                try
                {
                    using (FileStream fs = new FileStream(openFileDialog.FileName, FileMode.Open, FileAccess.Read))
                    using (BinaryReader br = new BinaryReader(fs))
                    {
                        string str;
                        // BinaryReader.ReadString reads one length-prefixed string from the start
                        // of the file. Its first 13 characters must spell the template marker.
                        str = br.ReadString();
                        fs.Close();

                        //Will check if first 13 characters are PrintTemplate
                        if (str.Substring(0, 13) == "PrintTemplate")
                        {
                            //Is a valid PrintTemplate
                            returnValue = openFileDialog.FileName;
                            return returnValue;
                        }
                        else
                        {
                            //Is not a valid PrintTemplate
                            message = "";
                            if (selectedLanguage == "en")
                            {
                                message = "The file is not a valid printing template.";
                            }
                            else if (selectedLanguage == "no")
                            {
                                message = "Filen er ikke en gyldig utskriftsmal.";
                            }
                            else if (selectedLanguage == "de")
                            {
                                message = "Filen er ikke en gyldig udskriftsskabelon.";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                message = "Tiedosto ei ole kelvollinen tulostusmalli.";
                            }
                            else
                            {
                                message = "Filen är ingen giltig utskriftsmall.";
                            }
                            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return "";
                        }
                    }
                }
                catch (Exception)
                {
                    // Any exception lands here, which includes a missing or locked file, a bad
                    // length prefix, or a header shorter than 13 characters, where Substring
                    // throws. The method then falls through and returns an empty string.
                    message = "";
                    if (selectedLanguage == "en")
                    {
                        message = "The file could not be read.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Filen kunne ikke leses.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Filen kunne ikke læses.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Tiedostoa ei voitu lukea.";
                    }
                    else
                    {
                        message = "Filen kunde inte läsas.";
                    }
                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return "";
        }

        /// <summary>
        /// The path box is overwritten only when a valid template was chosen. A cancel or a
        /// rejected file keeps the existing path. The other browse buttons work the same way for
        /// their own path boxes.
        /// </summary>
        private void buttonBillBrowse1_Click(object sender, EventArgs e)
        {
            string filename = OpenPrintTemplate();
            if (!string.IsNullOrEmpty(filename))
            {
                textBoxBillPath1.Text = filename;
            }
        }

        private void buttonBillBrowse2_Click(object sender, EventArgs e)
        {
            string filename = OpenPrintTemplate();
            if (!string.IsNullOrEmpty(filename))
            {
                textBoxBillPath2.Text = filename;
            }
        }

        private void buttonBillBrowse3_Click(object sender, EventArgs e)
        {
            string filename = OpenPrintTemplate();
            if (!string.IsNullOrEmpty(filename))
            {
                textBoxBillPath3.Text = filename;
            }
        }

        private void buttonBillBrowse4_Click(object sender, EventArgs e)
        {
            string filename = OpenPrintTemplate();
            if (!string.IsNullOrEmpty(filename))
            {
                textBoxBillPath4.Text = filename;
            }
        }

        /// <summary>
        /// Delegates to UpdateList.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            UpdateList();
        }

        /// <summary>
        /// New needs both rights. CompanySaveNew must not be None and CompanySaveChanges must be
        /// Full. For example, SaveNew Full with SaveChanges Read leaves New disabled. Name and
        /// number are editable only with full save rights.
        /// </summary>
        private void ValidateForm()
        {
            if (loggedInUser.CompanySaveNew == UserAccess.None || loggedInUser.CompanySaveChanges != UserAccess.Full)
            {
                buttonNew.Enabled = false;
            }
            else
            {
                buttonNew.Enabled = true;
            }
            if (loggedInUser.CompanySaveChanges != UserAccess.Full)
            {
                textBoxName.ReadOnly = true;
                textBoxNumber.ReadOnly = true;
            }
            else
            {
                textBoxName.ReadOnly = false;
                textBoxNumber.ReadOnly = false;
            }
        }
        /// <summary>
        /// Whenever Delete changes state without full delete rights, it is forced off. Setting it
        /// from true to false raises this event once more. The button is then already off, so
        /// nothing changes and no further event follows.
        /// </summary>
        private void buttonDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CompanyDelete != UserAccess.Full)
            {
                buttonDelete.Enabled = false;
            }
        }

        /// <summary>
        /// Changing Common only re-evaluates the save buttons. Unlike the text fields, it does not
        /// recolour anything.
        /// </summary>
        private void checkBoxCommon_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxCommon.Focused)
            {
                OurReferenceTextBoxChanged();
            }
        }

        private void buttonBrowse5_Click(object sender, EventArgs e)
        {
            string filename = OpenPrintTemplate();
            if (!string.IsNullOrEmpty(filename))
            {
                textBoxBillPath5.Text = filename;
            }
        }

        private void buttonBrowse6_Click(object sender, EventArgs e)
        {
            string filename = OpenPrintTemplate();
            if (!string.IsNullOrEmpty(filename))
            {
                textBoxBillPath6.Text = filename;
            }
        }

        /// <summary>
        /// Acts as a veto: whichever code enables this button, it is switched off again for users
        /// whose CompanySaveChanges is None. The null check covers events raised before a user is
        /// set.
        /// </summary>
        private void buttonOurReferenceSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            if ((loggedInUser != null) && (loggedInUser.CompanySaveChanges == UserAccess.None))
            {
                buttonOurReferenceSaveNew.Enabled = false;
            }
        }

        private void buttonOurReferenceSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if ((loggedInUser != null) && (loggedInUser.CompanySaveChanges == UserAccess.None))
            {
                buttonOurReferenceSaveChanges.Enabled = false;
            }
        }

        /// <summary>
        /// Reference deletion is gated by CompanySaveChanges, not by CompanyDelete.
        /// </summary>
        private void buttonOurReferenceDelete_EnabledChanged(object sender, EventArgs e)
        {
            if ((loggedInUser != null) && (loggedInUser.CompanySaveChanges == UserAccess.None))
            {
                buttonOurReferenceDelete.Enabled = false;
            }
        }

        private void textBoxOurReferenceUser_TextChanged(object sender, EventArgs e)
        {
            if (textBoxOurReferenceUser.Focused == true)
            {
                ValidateControlChange(textBoxOurReferenceUser);
                OurReferenceTextBoxChanged();
            }
        }

        /// <summary>
        /// The sender is cast to Control, so this shared handler fits only events raised by
        /// controls. It refreshes that control's tooltip after each text change.
        /// </summary>
        private void controlAny_TextChanged(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            SetControlToolTip(toolTip, control);
        }

        private void buttonBillBrowse7_Click(object sender, EventArgs e)
        {
            string filename = OpenPrintTemplate();
            if (!string.IsNullOrEmpty(filename))
            {
                textBoxBillPath7.Text = filename;
            }
        }

        #endregion //Methods
    }
}
