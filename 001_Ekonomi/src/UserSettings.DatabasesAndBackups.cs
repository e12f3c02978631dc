/*
 * Keeps the form's in-memory arrays of database connections, backups and users in step with the
 * controls that edit them. A list click or a New, Import or Delete button moves the shared index
 * currentDbConnection or currentBackup. UpdateSettings then copies the selected connection, backup
 * and user (currentUser) into every field, and UpdateDatabase or UpdateBackup rebuilds the
 * matching list view. Text fields are written back only on Leave and only while propertyChanged is
 * true; textBox_TextChanged sets that flag and UpdateSettings clears it. Check boxes and combo
 * boxes write straight into the selected entry. Arrays are grown or shrunk by copying each entry
 * through Copy into a fresh array, and an entry named "--Ny--" blocks adding another until it is
 * renamed.
 */
using System;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class UserSettings : Form
    {
        /// <summary>
        /// Stores the access level picked in the combo box, converted by GetSelectedAccessValue, as
        /// the selected user's VerificationDelete right. No UpdateSettings call follows, so the
        /// other fields are not reloaded.
        /// </summary>
        void comboBoxVerificationDelete_SelectionChangeCommitted(object sender, EventArgs e)
        {
            user2[currentUser].VerificationDelete = GetSelectedAccessValue(comboBoxVerificationDelete);
        }

        /// <summary>
        /// Replaces the whole user array with a single administrator entry and selects it, so any
        /// users held before are dropped. Every Read, SaveNew, SaveChanges and Delete right is set
        /// to UserAccess.Full, and Print, Settings and Backup are switched on.
        /// </summary>
        void DeclareNewUsers()
        {
            // Skapa grunduseren, administratör.

            user2 = new Users2[1];
            user2[0] = new Users2();
            user2[0].UserName = "Admin";
            user2[0].FullName = "Administratör";
            user2[0].Password = "";

            // Admin makes UpdateSettings show the second text of userSelectionUser. It also lets
            // UpdateDatabase fill the database list when this user is Module1.g_usedUser.
            user2[0].Admin = true;
            
            user2[0].CustomerRead = UserSettings.UserAccess.Full;
            user2[0].CustomerSaveNew = UserSettings.UserAccess.Full;
            user2[0].CustomerSaveChanges = UserSettings.UserAccess.Full;
            user2[0].CustomerDelete = UserSettings.UserAccess.Full;
            // UpdateSettings later writes the four MaxSearchResults values into NumericUpDown
            // controls, so each must lie within that control's Minimum and Maximum or setting
            // Value throws.
            user2[0].CustomerMaxSearchResults = 32766;
            
            user2[0].TemplateRead = UserSettings.UserAccess.Full;
            user2[0].TemplateSaveNew = UserSettings.UserAccess.Full;
            user2[0].TemplateSaveChanges = UserSettings.UserAccess.Full;
            user2[0].TemplateDelete = UserSettings.UserAccess.Full;

            user2[0].OrderRead = UserSettings.UserAccess.Full;
            user2[0].OrderSaveNew = UserSettings.UserAccess.Full;
            user2[0].OrderSaveChanges = UserSettings.UserAccess.Full;
            user2[0].OrderDelete = UserSettings.UserAccess.Full;
            user2[0].OrderMaxSearchResults = 32766;
            
            user2[0].BillRead = UserSettings.UserAccess.Full;
            user2[0].BillSaveNew = UserSettings.UserAccess.Full;
            user2[0].BillSaveChanges = UserSettings.UserAccess.Full;
            user2[0].BillDelete = UserSettings.UserAccess.Full;
            user2[0].BillMaxSearchResults = 32766;

            user2[0].PaymentRead = UserSettings.UserAccess.Full;
            user2[0].PaymentSaveNew = UserSettings.UserAccess.Full;
            user2[0].PaymentSaveChanges = UserSettings.UserAccess.Full;
            user2[0].PaymentDelete = UserSettings.UserAccess.Full;
            user2[0].PaymentMaxSearchResults = 32766;

            user2[0].VerificationRead = UserSettings.UserAccess.Full;
            user2[0].VerificationSaveNew = UserSettings.UserAccess.Full;
            user2[0].VerificationSaveChanges = UserSettings.UserAccess.Full;
            user2[0].VerificationDelete = UserSettings.UserAccess.Full;

            user2[0].CompanyRead = UserSettings.UserAccess.Full;
            user2[0].CompanySaveNew = UserSettings.UserAccess.Full;
            user2[0].CompanySaveChanges = UserSettings.UserAccess.Full;
            user2[0].CompanyDelete = UserSettings.UserAccess.Full;
            
            user2[0].TicketRead = UserSettings.UserAccess.Full;
            user2[0].TicketSaveNew = UserSettings.UserAccess.Full;
            user2[0].TicketSaveChanges = UserSettings.UserAccess.Full;
            user2[0].TicketDelete = UserSettings.UserAccess.Full;

            user2[0].Print = true;
            user2[0].Settings = true;
            user2[0].Backup = true;

            // currentUser indexes user2, so 0 is the only valid value right after this reset.
            currentUser = 0;
        }

        /// <summary>
        /// ListView.Clear removes columns as well as items. Each user name is added, and then the
        /// list is sorted ascending, so the row order in the view need not match the order in
        /// user2.
        /// </summary>
        void UpdateUser()
        {  
            // Visa alla användare.
            listViewUser.Clear();
            foreach (Users2 member in user2)
            {
                listViewUser.Items.Add(member.UserName);
            }

            listViewUser.Sorting = SortOrder.Ascending;
        }

        /// <summary>
        /// Maps the selected row back to the array by name rather than by position, because the
        /// list view is sorted and its row order differs from databaseConnection.
        /// </summary>
        void listViewDatabase_MouseClick(object sender, MouseEventArgs e)
        {
            int i;
            string name = "";

            for (i = 0; i < listViewDatabase.Items.Count; i++)
            {
                if (listViewDatabase.Items[i].Selected == true)
                {
                    name = listViewDatabase.Items[i].Text;
                    break;
                }
            }

            // The first connection whose Name equals the selected text becomes current and the
            // fields are reloaded. If no connection matches, currentDbConnection is left
            // unchanged.
            for (i = 0; i < databaseConnection.Length; i++)
            {
                if (name == databaseConnection[i].Name)
                {
                    currentDbConnection = i;
                    UpdateSettings();
                    
                    break;
                }
            }
        }

        /// <summary>
        /// Adds a connection named "--Ny--" for the file chosen in the save dialog, makes it
        /// current and selects the name box so it can be renamed at once.
        /// </summary>
        private void buttonDatabaseNew_Click(object sender, EventArgs e)
        {
            int i;
            DatabaseConnections[] update2;

            // Returns at once while an unrenamed "--Ny--" entry exists, so at most one such entry
            // is ever present. Renaming it in textBoxDatabaseName_Leave lifts the block.
            for (i = 0; i < databaseConnection.Length; i++)
            {
                if (databaseConnection[i].Name == "--Ny--")
                {
                    return;
                }
            }
            
            // Nothing changes when the dialog is cancelled or returns an empty file name.
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                try
                {
                }
                catch (Exception)
                {
                    MessageBox.Show("XXX.", "XXX", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // Lägg till den nya databasen.
                update2 = new DatabaseConnections[databaseConnection.Length + 1];

                // The array grows by one. Each existing entry is copied into update2, the new
                // entry is appended, and then every entry is copied once more into a fresh array
                // that becomes databaseConnection.
                for (i = 0; i < databaseConnection.Length; i++)
                {
                    update2[i] = new DatabaseConnections();
                    update2[i].Copy(databaseConnection[i]);
                }

                update2[databaseConnection.Length] = new DatabaseConnections();
                update2[databaseConnection.Length].Name = "--Ny--";
                update2[databaseConnection.Length].FileName = saveFileDialog.FileName;

                databaseConnection = null;
                DatabaseConnections[] update3 = new DatabaseConnections[update2.Length];
                databaseConnection = update3;

                for (i = 0; i < databaseConnection.Length; i++)
                {
                    databaseConnection[i] = new DatabaseConnections();
                    databaseConnection[i].Copy(update2[i]);
                }

                // The appended entry sits in the last slot. For example, with 3 connections it
                // lands at index 3 of the new 4-element array.
                currentDbConnection = databaseConnection.Length - 1;

                // UpdateSettings must run after currentDbConnection moves so the fields show the
                // new entry. UpdateDatabase then rebuilds the sorted list so the new name appears.
                UpdateSettings();
                UpdateDatabase();

                textBoxDatabaseName.Focus();
                textBoxDatabaseName.SelectAll();
            }
        }

        /// <summary>
        /// Uses the same steps as buttonDatabaseNew_Click, but the file comes from OpenDatabase,
        /// which asks for an existing .mdf file instead of a save location.
        /// </summary>
        private void buttonDatabaseImport_Click(object sender, EventArgs e)
        {
            DatabaseConnections[] update, update4;
            int i, j;

            for (i = 0; i < databaseConnection.Length; i++)
            {
                if (databaseConnection[i].Name == "--Ny--")
                {
                    return;
                }
            }

            string NewFileName = OpenDatabase();

            // OpenDatabase returns an empty string when cancelled, which leaves the array
            // untouched.
            if (!string.IsNullOrEmpty(NewFileName))
            {
                // Lägg till den nya databasen.
                update = new DatabaseConnections[databaseConnection.Length + 1];

                for (i = 0; i < databaseConnection.Length; i++)
                {
                    update[i] = new DatabaseConnections();
                    update[i].Copy(databaseConnection[i]);
                }

                update[databaseConnection.Length] = new DatabaseConnections();
                update[databaseConnection.Length].Name = "--Ny--";
                update[databaseConnection.Length].FileName = NewFileName;

                databaseConnection = null;
                update4 = new DatabaseConnections[update.Length];
                databaseConnection = update4;

                for (j = 0; j < update4.Length; j++)
                {
                    databaseConnection[j] = new DatabaseConnections();
                    databaseConnection[j].Copy(update[j]);
                }

                currentDbConnection = databaseConnection.Length - 1;

                UpdateSettings();
                UpdateDatabase();

                textBoxDatabaseName.Focus();
                textBoxDatabaseName.SelectAll();
            }
        }
        
        /// <summary>
        /// Removes the current connection. It does nothing when only one is left, so the array is
        /// never empty and index 0 always exists for backups to fall back to.
        /// </summary>
        private void buttonDatabaseDelete_Click(object sender, EventArgs e)
        {
            DatabaseConnections[] update;
            int i, j, k;

            int size = databaseConnection.Length;

            if (size >= 2)
            {
                update = new DatabaseConnections[size - 1];

                i = 0;
                // Entries before currentDbConnection are copied into the same slots, and the loop
                // stops at the removed index. For example, with 4 connections and
                // currentDbConnection 1, update[0] gets entry 0 and the loop breaks at i = 1.
                while (i < size)
                {
                    // The removed index is reached here, and this is when backups are renumbered,
                    // because their DatabaseNumber values are positions in this array that shift
                    // with the removal.
                    if (i == currentDbConnection)
                    {
                        // Sätt databaskopplingen för alla backuper till Nr 0.
                        for (k = 0; k < backup.Length; k++)
                        {
                            Backups member = backup[k];

                            // Backups that pointed at the removed connection fall back to
                            // connection 0 and have their database part switched off; those on a
                            // later connection follow it down one slot.
                            if (member.DatabaseNumber == i)
                            {
                                member.DatabaseNumber = 0;
                                backup[k].Database = false;
                            }
                            else if (member.DatabaseNumber > i)
                            {
                                member.DatabaseNumber--;
                            }
                        }

                        break;
                    }
                    
                    update[i] = new DatabaseConnections();
                    update[i].Copy(databaseConnection[i]);
                    i = i + 1;
                }

                // j starts at the removed index and reads from j + 1, closing the gap. Continuing
                // the example, update[1] and update[2] receive entries 2 and 3.
                for (j = i; j < update.Length; j++)
                {
                    update[j] = new DatabaseConnections();
                    int i2 = j + 1;
                    update[j].Copy(databaseConnection[i2]);
                }

                databaseConnection = null;
                DatabaseConnections[] update2 = new DatabaseConnections[update.Length];
                databaseConnection = update2;

                for (j = 0; j < update2.Length; j++)
                {
                    databaseConnection[j] = new DatabaseConnections();
                    databaseConnection[j].Copy(update[j]);
                }

                // After a delete the last remaining connection becomes current, whichever one was
                // removed.
                currentDbConnection = databaseConnection.Length - 1;

                UpdateSettings();
                UpdateDatabase();
            }
        }

        /// <summary>
        /// Opens the shown connection once and tells whether the database answered.
        /// </summary>
        private void buttonDatabaseTest_Click(object sender, EventArgs e)
        {
            string message;
            try
            {
                // ConnectToDatabase builds a connection from the shown entry. The using block
                // closes it as soon as Open returns, so the test leaves no connection open.
                using (var connection = ConnectToDatabase(databaseConnection[currentDbConnection]))
                {
                    connection.Open();
                }
            }
            catch (Exception ex)
            {
                // The text is chosen by selectedLanguage for the codes en, no, de and fi, and any
                // other value gets the last text. The exception message is appended after a blank
                // line.
                if (selectedLanguage == "en") message = "Could not connect to the database.";
                else if (selectedLanguage == "no") message = "Kunne ikke koble til databasen.";
                else if (selectedLanguage == "de") message = "Kunne ikke forbinde til databasen.";
                else if (selectedLanguage == "fi") message = "Tietokantaan ei saatu yhteyttä.";
                else message = "Det gick inte att ansluta till databasen.";
                MessageBox.Show(message + "\r\n\r\n" + ex.Message, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returns so that the success box is not also shown after a failure.
                return;
            }
            if (selectedLanguage == "en") message = "The connection to the database works.";
            else if (selectedLanguage == "no") message = "Tilkoblingen til databasen fungerer.";
            else if (selectedLanguage == "de") message = "Forbindelsen til databasen virker.";
            else if (selectedLanguage == "fi") message = "Yhteys tietokantaan toimii.";
            else message = "Anslutningen till databasen fungerar.";
            // The title comes from GetMessageTitle, while the failure box uses
            // strStandard_ErrorMessage.
            MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Commits a typed name only when propertyChanged shows the field was edited since the last
        /// UpdateSettings.
        /// </summary>
        private void textBoxDatabaseName_Leave(object sender, EventArgs e)
        {
            if (propertyChanged == true)
            {
                // The text is trimmed before comparing, so "Main " and "Main" count as the same
                // name.
                textBoxDatabaseName.Text = textBoxDatabaseName.Text.Trim();

                // Every other connection is checked. A clash shows MessageBoxNameExist and
                // UpdateSettings restores the stored name, which keeps names unique for the name
                // lookups in the click handlers.
                for (int i = 0; i < databaseConnection.Length; i++)
                {
                    if (i != currentDbConnection)
                    {
                        if (textBoxDatabaseName.Text == databaseConnection[i].Name)
                        {
                            MessageBoxNameExist(textBoxDatabaseName.Text);
                            UpdateSettings();
                            return;
                        }
                    }
                }

                // An empty name is rejected by reloading the stored one. Only a real rename calls
                // UpdateDatabase, because the list view shows names.
                if (string.IsNullOrEmpty(textBoxDatabaseName.Text))
                {
                    UpdateSettings();
                }
                else
                {
                    databaseConnection[currentDbConnection].Name = textBoxDatabaseName.Text;
                    UpdateSettings();
                    UpdateDatabase();
                }
            }
        }

        /// <summary>
        /// Empty text is discarded by reloading the stored value. Any other text is stored as the
        /// current connection's DataSource without further checks.
        /// </summary>
        private void comboBoxDatabaseDataSource_Leave(object sender, EventArgs e)
        {
            if (propertyChanged == true)
            {
                if (string.IsNullOrEmpty(comboBoxDatabaseDataSource.Text))
                {
                    UpdateSettings();
                }
                else
                {
                    databaseConnection[currentDbConnection].DataSource = comboBoxDatabaseDataSource.Text;
                    UpdateSettings();
                }
            }
        }

        /// <summary>
        /// Same rule as the data source: empty text reloads the stored file name, and other text is
        /// stored as typed.
        /// </summary>
        private void textBoxDatabaseFileName_Leave(object sender, EventArgs e)
        {
            if (propertyChanged == true)
            {
                if (string.IsNullOrEmpty(textBoxDatabaseFileName.Text))
                {
                    UpdateSettings();
                }
                else
                {
                    databaseConnection[currentDbConnection].FileName = textBoxDatabaseFileName.Text;
                    UpdateSettings();
                }
            }
        }

        /// <summary>
        /// If OpenDatabase returns empty because the dialog was cancelled, FileName stays as it
        /// was.
        /// </summary>
        private void buttonDatabaseOpen_Click(object sender, EventArgs e)
        {
            string NewFileName = OpenDatabase();

            if (!string.IsNullOrEmpty(NewFileName))
            {
                databaseConnection[currentDbConnection].FileName = NewFileName;
                UpdateSettings();
            }
        }

        /// <summary>
        /// The selected item text is parsed with Convert.ToInt16, so each item in the list must be
        /// a whole number within short range.
        /// </summary>
        private void comboBoxDatabaseTimeOut_SelectionChangeCommitted(object sender, EventArgs e)
        {
            databaseConnection[currentDbConnection].ConnectTimeOut = Convert.ToInt16(comboBoxDatabaseTimeOut.Text);
            UpdateSettings();
        }

        /// <summary>
        /// Writes the check state straight into the current connection with no propertyChanged
        /// test. The same holds for UserInstance below.
        /// </summary>
        private void checkBoxDatabaseIntegratedSecurity_CheckedChanged(object sender, EventArgs e)
        {
            databaseConnection[currentDbConnection].IntegratedSecurity = checkBoxDatabaseIntegratedSecurity.Checked;
        }

        private void checkBoxDatabaseUserInstance_CheckedChanged(object sender, EventArgs e)
        {
            databaseConnection[currentDbConnection].UserInstance = checkBoxDatabaseUserInstance.Checked;
        }

        /// <summary>
        /// Shows the open dialog and returns the chosen path. It returns an empty string when the
        /// dialog is cancelled or yields no name, and callers test the result with
        /// string.IsNullOrEmpty.
        /// </summary>
        string OpenDatabase()
        {
            // The filter uses the "label|pattern" form with one entry that shows only *.mdf files.
            openFileDialog.Filter = "SQL databas|*.mdf";

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(openFileDialog.FileName))
            {
                try
                {
                }
                catch (Exception)
                {
                    MessageBox.Show("XXX.", "XXX", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                return openFileDialog.FileName;
            }
            
            return "";
        }

        /// <summary>
        /// Rebuilds the connection list only when user2[Module1.g_usedUser] is an administrator.
        /// For other users the list view is left as it is, and Module1.g_usedUser must be a valid
        /// index into user2.
        /// </summary>
        void UpdateDatabase()
        {
            // Visa alla databaser.
            if (user2[Module1.g_usedUser].Admin)
            {
                listViewDatabase.Clear();
                foreach (DatabaseConnections member in databaseConnection)
                {
                    listViewDatabase.Items.Add(member.Name);
                }

                // Sorting is set after the items are added, so the view shows names alphabetically
                // regardless of array order.
                listViewDatabase.Sorting = SortOrder.Ascending;
            }
        }

        /// <summary>
        /// Copies the selected connection, backup and user into every control. It reads
        /// databaseConnection[currentDbConnection], backup[currentBackup] and user2[currentUser],
        /// so all three indices must be in range before any caller invokes it.
        /// </summary>
        void UpdateSettings()
        {
            bool index;
            short index2;
            Backups username;
            decimal searchResults;

            // propertyChanged is cleared so the Leave handlers treat the fields as unedited until
            // textBox_TextChanged sets it again.
            propertyChanged = false;

            textBoxDatabaseName.Text = databaseConnection[currentDbConnection].Name;
            textBoxDatabaseFileName.Text = databaseConnection[currentDbConnection].FileName;
            comboBoxDatabaseDataSource.Text = databaseConnection[currentDbConnection].DataSource;
            checkBoxDatabaseIntegratedSecurity.Checked = databaseConnection[currentDbConnection].IntegratedSecurity;
            checkBoxDatabaseUserInstance.Checked = databaseConnection[currentDbConnection].UserInstance;

            comboBoxDatabaseTimeOut.Text = databaseConnection[currentDbConnection].ConnectTimeOut.ToString();

            textBoxBackupName.Text = backup[currentBackup].Name;
            textBoxBackupFolder.Text = backup[currentBackup].Folder;
            checkBoxBackupOverwrite.Checked = backup[currentBackup].Overwrite;
            checkBoxBackupDatabase.Checked = backup[currentBackup].Database;
            checkBoxBackupSettings.Checked = backup[currentBackup].Settings;
            checkBoxBackupUsers.Checked = backup[currentBackup].Users;
            // The database combo is enabled only while the backup includes a database.
            comboBoxBackupDatabase.Enabled = checkBoxBackupDatabase.Checked;
            // Frequency and Message are stored as positions in backupSelectionFrequency and
            // backupSelectionMessage, and the text at that position is shown.
            comboBoxBackupFrequency.Text = backupSelectionFrequency[backup[currentBackup].Frequency];
            comboBoxBackupMessage.Text = backupSelectionMessage[backup[currentBackup].Message];

            // The combo is refilled each time so it lists the current connection names. Its first,
            // empty item is what is shown when the backup has no database.
            comboBoxBackupDatabase.Items.Clear();
            comboBoxBackupDatabase.Items.Add("");
            for (int i = 0; i < databaseConnection.Length; i++)
            {
                comboBoxBackupDatabase.Items.Add(databaseConnection[i].Name);
            }

            username = backup[currentBackup];

            // DatabaseNumber is looked up only when Database is on, and it must then be a valid
            // index. buttonDatabaseDelete_Click keeps it in range by renumbering.
            if (username.Database == true)
            {
                comboBoxBackupDatabase.Text = databaseConnection[username.DatabaseNumber].Name;
            }
            else
            {
                comboBoxBackupDatabase.Text = "";
            }

            textBoxUserName.Text = user2[currentUser].UserName;
            textBoxFullName.Text = user2[currentUser].FullName;
            textBoxPassword.Text = user2[currentUser].Password;
            index = user2[currentUser].Admin;

            // An administrator gets the second entry of userSelectionUser, and any other user gets
            // the first.
            if (index == true)
            {
                comboBoxRole.Text = userSelectionUser[1];
            }
            else
            {
                comboBoxRole.Text = userSelectionUser[0];
            }

            index2 = user2[currentUser].PasswordCriteria;
            // PasswordCriteria is used directly as an index into passwordSecurity.
            comboBoxPasswordCriteria.Text = passwordSecurity[index2];

            // Each access right is converted to its numeric enum value and used as an index into
            // strAccess, so the enum values must match the positions of their texts in that array.
            index2 = Convert.ToInt16(user2[currentUser].CustomerRead);
            comboBoxCustomerRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].CustomerSaveNew);
            comboBoxCustomerSaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].CustomerSaveChanges);
            comboBoxCustomerSaveChanges.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].CustomerDelete);
            comboBoxCustomerDelete.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].OrderRead);
            comboBoxOrderRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].OrderSaveNew);
            comboBoxOrderSaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].OrderSaveChanges);
            comboBoxOrderSaveChanges.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].OrderDelete);
            comboBoxOrderDelete.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].TemplateRead);
            comboBoxTemplateRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].TemplateSaveNew);
            comboBoxTemplateSaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].TemplateSaveChanges);
            comboBoxTemplateSaveChanges.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].TemplateDelete);
            comboBoxTemplateDelete.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].BillRead);
            comboBoxBillRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].BillSaveNew);
            comboBoxBillSaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].BillSaveChanges);
            comboBoxBillSaveChanges.Text = strAccess[index2];
            
            index2 = Convert.ToInt16(user2[currentUser].BillDelete);
            comboBoxBillDelete.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].PaymentRead);
            comboBoxPaymentRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].PaymentSaveNew);
            comboBoxPaymentSaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].PaymentSaveChanges);
            comboBoxPaymentSaveChanges.Text = strAccess[index2];
            
            index2 = Convert.ToInt16(user2[currentUser].PaymentDelete);
            comboBoxPaymentDelete.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].VerificationRead);
            comboBoxVerificationRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].VerificationSaveNew);
            comboBoxVerificationSaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].VerificationSaveChanges);
            comboBoxVerificationSaveChanges.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].VerificationDelete);
            comboBoxVerificationDelete.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].CompanyRead);
            comboBoxCompanyRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].CompanySaveNew);
            comboBoxCompanySaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].CompanySaveChanges);
            comboBoxCompanySaveChanges.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].CompanyDelete);
            comboBoxCompanyDelete.Text = strAccess[index2];
            
            index2 = Convert.ToInt16(user2[currentUser].TicketRead);
            comboBoxTicketRead.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].TicketSaveNew);
            comboBoxTicketSaveNew.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].TicketSaveChanges);
            comboBoxTicketSaveChanges.Text = strAccess[index2];

            index2 = Convert.ToInt16(user2[currentUser].TicketDelete);
            comboBoxTicketDelete.Text = strAccess[index2];

            searchResults = user2[currentUser].PaymentMaxSearchResults;
            // NumericUpDown.Value throws ArgumentOutOfRangeException when the stored limit is
            // outside the control's Minimum..Maximum.
            numericUpDownPaymentMaxSearchResults.Value = searchResults;

            searchResults = user2[currentUser].BillMaxSearchResults;
            numericUpDownBillMaxSearchResults.Value = searchResults;

            searchResults = user2[currentUser].OrderMaxSearchResults;
            numericUpDownOrderMaxSearchResults.Value = searchResults;

            searchResults = user2[currentUser].CustomerMaxSearchResults;
            numericUpDownCustomerMaxSearchResults.Value = searchResults;
        }

        void textBox_TextChanged(object sender, EventArgs e)
        {
            // Marks that a text field was edited. The Leave handlers act only while this is true,
            // and UpdateSettings resets it.
            propertyChanged = true;
        }

        /// <summary>
        /// Shows an information box naming the duplicate. Both name Leave handlers use it before
        /// they reload the fields.
        /// </summary>
        void MessageBoxNameExist(string name)
        {
            // Messagebox: Objektet redan finns.
            MessageBox.Show("Objektet '" + name + "' finns redan.",
                "Meddelande",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Works like the connection list click: the selected row is found by name because the view
        /// is sorted, and if no backup matches, currentBackup stays unchanged.
        /// </summary>
        void listViewBackup_MouseClick(object sender, MouseEventArgs e)
        {
            int i;
            string name = "";

            for (i = 0; i < listViewBackup.Items.Count; i++)
            {
                if (listViewBackup.Items[i].Selected == true)
                {
                    name = listViewBackup.Items[i].Text;
                    break;
                }
            }

            for (i = 0; i < backup.Length; i++)
            {
                if (name == backup[i].Name)
                {
                    currentBackup = i;
                    UpdateSettings();

                    break;
                }
            }
        }

        /// <summary>
        /// Uses the same grow-and-copy steps as the connection New button but without a file
        /// dialog. The new backup gets only the name "--Ny--" plus whatever new Backups() sets.
        /// </summary>
        private void buttonBackupNew_Click(object sender, EventArgs e)
        {
            int i;
            Backups[] update2;

            // Returns while an unrenamed "--Ny--" backup exists, so at most one can be pending.
            for (i = 0; i < backup.Length; i++)
            {
                if (backup[i].Name == "--Ny--")
                {
                    return;
                }
            }

            // Lägg till den nya backuper.
            update2 = new Backups[backup.Length + 1];

            for (i = 0; i < backup.Length; i++)
            {
                update2[i] = new Backups();
                update2[i].Copy(backup[i]);
            }

            update2[backup.Length] = new Backups();
            update2[backup.Length].Name = "--Ny--";

            backup = null;
            Backups[] update3 = new Backups[update2.Length];
            backup = update3;

            for (i = 0; i < backup.Length; i++)
            {
                backup[i] = new Backups();
                backup[i].Copy(update2[i]);
            }

            // The new backup is the last slot, so it becomes current and the name box is selected
            // for renaming.
            currentBackup = backup.Length - 1;

            UpdateSettings();
            UpdateBackup();

            textBoxBackupName.Focus();
            textBoxBackupName.SelectAll();
        }

        /// <summary>
        /// Removes the current backup with the same two-loop copy as buttonDatabaseDelete_Click,
        /// without any renumbering. It needs at least two backups, so one always remains for
        /// currentBackup.
        /// </summary>
        private void buttonBackupDelete_Click(object sender, EventArgs e)
        {
            Backups[] update;
            int i, j;

            int size = backup.Length;

            if (size >= 2)
            {
                update = new Backups[size - 1];

                i = 0;
                while (i < size)
                {
                    if (i == currentBackup)
                    {
                        break;
                    }
                    
                    update[i] = new Backups();
                    update[i].Copy(backup[i]);
                    i = i + 1;
                }

                // Closes the gap by reading from j + 1. For example, with 3 backups and
                // currentBackup 0, update[0] and update[1] receive backups 1 and 2.
                for (j = i; j < update.Length; j++)
                {
                    update[j] = new Backups();
                    int i2 = j + 1;
                    update[j].Copy(backup[i2]);
                }

                backup = null;
                Backups[] update2 = new Backups[update.Length];
                backup = update2;

                for (j = 0; j < update2.Length; j++)
                {
                    backup[j] = new Backups();
                    backup[j].Copy(update[j]);
                }

                // As with connections, the last remaining backup becomes current after a delete.
                currentBackup = backup.Length - 1;

                UpdateSettings();
                UpdateBackup();
            }
        }

        /// <summary>
        /// Also enables or disables the database combo immediately, matching the stored flag
        /// without a full UpdateSettings.
        /// </summary>
        private void checkBoxBackupDatabase_CheckedChanged(object sender, EventArgs e)
        {
            backup[currentBackup].Database = checkBoxBackupDatabase.Checked;
            comboBoxBackupDatabase.Enabled = checkBoxBackupDatabase.Checked;
        }

        private void checkBoxBackupSettings_CheckedChanged(object sender, EventArgs e)
        {
            backup[currentBackup].Settings = checkBoxBackupSettings.Checked;
        }

        private void checkBoxBackupUsers_CheckedChanged(object sender, EventArgs e)
        {
            backup[currentBackup].Users = checkBoxBackupUsers.Checked;
        }

        /// <summary>
        /// Stores the array position of the connection whose name matches the combo text. With
        /// items "", A and B, picking B stores 1, not the combo index 2, because the lookup runs
        /// over databaseConnection.
        /// </summary>
        private void comboBoxBackupDatabase_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int j;

            for (j = 0; j < databaseConnection.Length; j++)
            {
                if (comboBoxBackupDatabase.Text == databaseConnection[j].Name)
                {
                    backup[currentBackup].DatabaseNumber = (short)j;
                    return;
                }
            }

            // The empty first item, or any name not found, sets DatabaseNumber to 0. The Database
            // flag is left as it is.
            backup[currentBackup].DatabaseNumber = 0;
            return;
        }

        /// <summary>
        /// Follows the same rules as textBoxDatabaseName_Leave. The name is trimmed, rejected if
        /// another backup has it or if it is empty, and on success UpdateBackup is called so the
        /// list shows the new name.
        /// </summary>
        private void textBoxBackupName_Leave(object sender, EventArgs e)
        {
            if (propertyChanged == true)
            {
                textBoxBackupName.Text = textBoxBackupName.Text.Trim();

                for (int i = 0; i < backup.Length; i++)
                {
                    if (i != currentBackup)
                    {
                        if (textBoxBackupName.Text == backup[i].Name)
                        {
                            MessageBoxNameExist(textBoxBackupName.Text);
                            UpdateSettings();
                            return;
                        }
                    }
                }

                if (string.IsNullOrEmpty(textBoxBackupName.Text))
                {
                    UpdateSettings();
                }
                else
                {
                    backup[currentBackup].Name = textBoxBackupName.Text;
                    UpdateSettings();
                    UpdateBackup();
                }
            }
        }

        private void textBoxBackupFolder_Leave(object sender, EventArgs e)
        {
            // Unedited fields and blank or whitespace-only text are ignored. The trim is used only
            // in this test, and the text is later stored as typed.
            if (propertyChanged == true && !string.IsNullOrEmpty(textBoxBackupFolder.Text.Trim()))
            {
                // The folder must exist at the moment of leaving. Otherwise an error box appears
                // and UpdateSettings restores the stored folder.
                if (!System.IO.Directory.Exists(textBoxBackupFolder.Text))
                {
                    // Messagebox: Sökvägen existerar inte.
                    MessageBox.Show("Sökvägen existerar inte.", "Fel Sökväg",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);

                    UpdateSettings();
                }
                else
                {
                    backup[currentBackup].Folder = textBoxBackupFolder.Text;
                }
            }
        }

        private void buttonBackupOpen_Click(object sender, EventArgs e)
        {
            // Puts the browser result into the field and stores it in the current backup at once,
            // without waiting for Leave.
            textBoxBackupFolder.Text = OpenFolderBrowser();
            backup[currentBackup].Folder = textBoxBackupFolder.Text;
        }

        /// <summary>
        /// Saves the position of the matching text, not the text. Picking the third entry stores 2,
        /// and text not found leaves Frequency unchanged.
        /// </summary>
        private void comboBoxBackupFrequency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < backupSelectionFrequency.Length; i++)
            {
                if (comboBoxBackupFrequency.Text == backupSelectionFrequency[i])
                {
                    backup[currentBackup].Frequency = (short)i;
                    UpdateSettings();
                    break;
                }
            }
        }

        private void checkBoxBackupOverwrite_CheckedChanged(object sender, EventArgs e)
        {
            backup[currentBackup].Overwrite = checkBoxBackupOverwrite.Checked;
        }

        /// <summary>
        /// Works the same way as the frequency combo: the position of the matching entry in
        /// backupSelectionMessage becomes Message.
        /// </summary>
        private void comboBoxBackupMessage_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int i;

            for (i = 0; i < backupSelectionMessage.Length; i++)
            {
                if (comboBoxBackupMessage.Text == backupSelectionMessage[i])
                {
                    backup[currentBackup].Message = (short)i;
                    UpdateSettings();
                    break;
                }
            }
        }

        /// <summary>
        /// Runs Backup for the currently selected entry with the values held in the backup array.
        /// </summary>
        private void buttonBackup_Click(object sender, EventArgs e)
        {
            Backup(backup[currentBackup]);
        }

        /// <summary>
        /// Sets Backup to true for each user whose name is selected in listViewBackupUserRemoved.
        /// Matching is by user name, so every user with that name is changed.
        /// </summary>
        private void buttonBackupUserAdd_Click(object sender, EventArgs e)
        {
            int i, j;

            for (i = 0; i < listViewBackupUserRemoved.Items.Count; i++)
            {
                if (listViewBackupUserRemoved.Items[i].Selected == true)
                {
                    for (j = 0; j < user2.Length; j++)
                    {
                        if (listViewBackupUserRemoved.Items[i].Text == user2[j].UserName)
                        {
                            user2[j].Backup = true;
                        }
                    }
                }
            }

            UpdateBackup();
        }

        /// <summary>
        /// Mirror of the add button. Users whose names are selected in listViewBackupUserAdded get
        /// Backup set to false.
        /// </summary>
        private void buttonBackupUserRemove_Click(object sender, EventArgs e)
        {
            int i, j;

            for (i = 0; i < listViewBackupUserAdded.Items.Count; i++)
            {
                if (listViewBackupUserAdded.Items[i].Selected == true)
                {
                    for (j = 0; j < user2.Length; j++)
                    {
                        if (listViewBackupUserAdded.Items[i].Text == user2[j].UserName)
                        {
                            user2[j].Backup = false;
                        }
                    }
                }
            }

            UpdateBackup();
        }
    }
}
