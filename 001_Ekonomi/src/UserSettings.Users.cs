/*
 * Manages an in-memory array of user records for the settings form. It loads them, together with
 * database connections and backup jobs, from a binary file, and then lists, creates, copies,
 * renames and deletes users and edits their access rights. The array user2 and the index
 * currentUser are shared by every handler: each edit writes straight into user2[currentUser],
 * after which UpdateSettings and UpdateUser are called again. Index 0 is the 'Admin' entry that
 * can be neither deleted nor given another role, and Module1.g_usedUser holds the index of the
 * signed-in user, which deletion keeps pointing at the same record. Growing or shrinking the list
 * always rebuilds the array element by element through Users2.Copy.
 */
using System;
using System.Management;
using System.IO;
using System.Security.Cryptography;

using System.Windows.Forms;


namespace Ekonomi
{
    public partial class UserSettings : Form
    {
        /// <summary>
        /// Reloads everything from the users file, replacing all in-memory users, connections and
        /// backup jobs, so edits not yet written are discarded; the two update calls then run on
        /// the reloaded data with currentUser left as it was.
        /// </summary>
        void button1_Click(object sender, System.EventArgs e)
        {
            LoadUsers2();
            UpdateSettings();
            UpdateUser();
        }

        /// <summary>
        /// Maps the clicked row to a record by matching its text against UserName, so user names
        /// must be unique for the lookup to pick the right record.
        /// </summary>
        void listViewUser_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int i;
            for(i=0;i<listViewUser.Items.Count;i++)
                if(listViewUser.Items[i].Selected == true)
                    break;
            // With no selected row the name stays empty, and unless some record has an empty name
            // no match is found and the current selection is kept.
            string userName = "";
            if(i<listViewUser.Items.Count)
                userName = listViewUser.Items[i].Text;
            for(i=0;i<user2.Length;i++)
                if(userName == user2[i].UserName)
                    break;
            if(i<user2.Length)
            {
                // Only a found match changes currentUser; ValidateRole then enables or disables
                // the permission groups according to the role now shown.
                currentUser = i;
                UpdateSettings();
                ValidateRole();
            }
        }

        /// <summary>
        /// NewUser returns -1 while a placeholder named "--Ny--" already exists, so only one blank
        /// user can be pending at a time; the test i&gt;0 also rejects index 0.
        /// </summary>
        void buttonNew_Click(object sender, System.EventArgs e)
        {
            int i = NewUser(false);
            if(i>0)
            {
                currentUser = i;
                UpdateSettings();
                UpdateUser();
                // Focusing and selecting the name box lets the placeholder name be replaced
                // directly by typing.
                textBoxUserName.Focus();
                textBoxUserName.SelectAll();
            }
        }

        /// <summary>
        /// The copy's name is the current name with the nine-character prefix "Kopia av " put in
        /// front; a name that already starts with that prefix is refused, so copies of copies are
        /// not made.
        /// </summary>
        void buttonCopy_Click(object sender, System.EventArgs e)
        {
            string str = "Kopia av ";
            // len is capped at 9, the prefix length, so Substring never reads past a shorter name.
            // Example: "Admin" gives len 5 and compares "Admin" with the prefix, which cannot
            // match; "Kopia av Admin" gives len 9, matches, and shows the message.
            short len = (short)user2[currentUser].UserName.Length;
            if(len>9)
                len = 9;
            if(user2[currentUser].UserName.Substring(0,len)==str)
                System.Windows.Forms.MessageBox.Show("Ändra användarnamnet innan kopiering.",
                        "Meddelande",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Information);
            else
            {
                str = str + user2[currentUser].UserName;
                int i;
                // The prefixed name must not exist yet; if it does, the name message is shown and
                // no record is added.
                for(i=0;i<user2.Length;i++)
                    if(str == user2[i].UserName)
                        break;
                if(i<user2.Length)
                {
                    MessageBoxNameExist(str);
                    UpdateSettings();
                }
                else
                {
                    // NewUser(true) skips the placeholder check and sets no name, so it always
                    // appends a slot; CopyUser then fills every field from the source before the
                    // name is replaced and the full name cleared.
                    int j = NewUser(true);
                    CopyUser(user2[currentUser],user2[j]);
                    user2[j].UserName = str;
                    user2[j].FullName = "";
                    currentUser = j;
                    UpdateSettings();
                    UpdateUser();
                    textBoxUserName.Focus();
                    textBoxUserName.SelectAll();
                }
            }
        }

        void buttonDelete_Click(object sender, System.EventArgs e)
        {
            UserDelete();
        }

        /// <summary>
        /// Refuses to delete index 0 or the signed-in user; otherwise it rebuilds the array one
        /// shorter without the current record.
        /// </summary>
        void UserDelete()
        {
            if(currentUser==0)
                System.Windows.Forms.MessageBox.Show("Användaren 'Admin' kan inte tas bort.",
                    "Fel vid borttagning av användare",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            else if(currentUser==Module1.g_usedUser)
                System.Windows.Forms.MessageBox.Show("Inloggad användare kan inte tas bort. Logga in med ett annat användarkonto för att ta bort denna användare.",
                    "Fel vid borttagning av användare",System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Error);
            else
            {
                // The first loop copies the records below currentUser unchanged, and the second
                // shifts each later record down one slot and moves g_usedUser with it. Example:
                // with four users, deleting index 1 while g_usedUser is 3 copies 0, then 2 to 1
                // and 3 to 2, and sets g_usedUser to 2. If currentUser is the last index, the for
                // loop ends without breaking and the while loop does nothing.
                Users2[] user = new Users2[user2.Length-1];
                int i;
                for(i=0;i<user.Length;i++)
                {
                    if(i==currentUser) break;
                    user[i] = new Users2();
                    user[i].Copy(user2[i]);
                }
                while(i<user.Length)
                {
                    user[i] = new Users2();
                    int j = i+1;
                    user[i].Copy(user2[j]);
                    if(Module1.g_usedUser==j)
                        Module1.g_usedUser = i;
                    i=j;
                }
                // The shortened array is copied again into a freshly allocated user2, so user2
                // ends up holding its own Users2 objects rather than the ones in user.
                user2 = null;
                user2 = new Users2[user.Length];
                for(i=0;i<user2.Length;i++)
                {
                    user2[i] = new Users2();
                    user2[i].Copy(user[i]);
                }
                // After deletion the last record becomes current, since the old index may now be
                // out of range.
                currentUser = user2.Length-1;
                UpdateSettings();
                UpdateUser();
            }
        }

        /// <summary>
        /// Grows user2 by one slot and returns the new slot's index, or returns -1 when a
        /// placeholder already exists and newUserForCopy is false. Existing records go into a
        /// temporary array and then into a newly allocated user2; the appended record gets the
        /// "--Ny--" name only when it is not made for a copy.
        /// </summary>
        int NewUser(bool newUserForCopy)
        {
            int i;
            if(newUserForCopy==false)
                for(i=0;i<user2.Length;i++)
                    if(user2[i].UserName=="--Ny--")
                        return(-1);
            Users2[] us = new Users2[user2.Length+1];
            for(i=0;i<user2.Length;i++)
            {
                us[i] = new Users2();
                us[i].Copy(user2[i]);
            }
            us[user2.Length] = new Users2();
            if(newUserForCopy==false)
                us[user2.Length].UserName = "--Ny--";
            user2 = null;
            user2 = new Users2[us.Length];
            for(i=0;i<user2.Length;i++)
            {
                user2[i] = new Users2();
                user2[i].Copy(us[i]);
            }
            return(user2.Length-1);
        }

        /// <summary>
        /// Copies every name, password and permission field from oldUser to newUser one by one; a
        /// field added to Users2 is not carried into copies unless it is also listed here.
        /// </summary>
        void CopyUser(Users2 oldUser, Users2 newUser)
        {
            newUser.UserName = oldUser.UserName;
            newUser.FullName = oldUser.FullName;
            newUser.Password = oldUser.Password;
            newUser.PasswordCriteria = oldUser.PasswordCriteria;
            newUser.Admin = oldUser.Admin;
            newUser.CustomerRead = oldUser.CustomerRead;
            newUser.CustomerSaveNew = oldUser.CustomerSaveNew;
            newUser.CustomerSaveChanges = oldUser.CustomerSaveChanges;
            newUser.CustomerDelete = oldUser.CustomerDelete;
            newUser.CustomerMaxSearchResults = oldUser.CustomerMaxSearchResults;
            newUser.TemplateRead = oldUser.TemplateRead;
            newUser.TemplateSaveNew = oldUser.TemplateSaveNew;
            newUser.TemplateSaveChanges = oldUser.TemplateSaveChanges;
            newUser.TemplateDelete = oldUser.TemplateDelete;
            newUser.OrderRead = oldUser.OrderRead;
            newUser.OrderSaveNew = oldUser.OrderSaveNew;
            newUser.OrderSaveChanges = oldUser.OrderSaveChanges;
            newUser.OrderDelete = oldUser.OrderDelete;
            newUser.OrderMaxSearchResults = oldUser.OrderMaxSearchResults;
            newUser.BillRead = oldUser.BillRead;
            newUser.BillSaveNew = oldUser.BillSaveNew;
            newUser.BillSaveChanges = oldUser.BillSaveChanges;
            newUser.BillDelete = oldUser.BillDelete;
            newUser.BillMaxSearchResults = oldUser.BillMaxSearchResults;
            newUser.PaymentRead = oldUser.PaymentRead;
            newUser.PaymentSaveNew = oldUser.PaymentSaveNew;
            newUser.PaymentSaveChanges = oldUser.PaymentSaveChanges;
            newUser.PaymentDelete = oldUser.PaymentDelete;
            newUser.PaymentMaxSearchResults = oldUser.PaymentMaxSearchResults;
            newUser.VerificationRead = oldUser.VerificationRead;
            newUser.VerificationSaveNew = oldUser.VerificationSaveNew;
            newUser.VerificationSaveChanges = oldUser.VerificationSaveChanges;
            newUser.VerificationDelete = oldUser.VerificationDelete;
            newUser.CompanyRead = oldUser.CompanyRead;
            newUser.CompanySaveNew = oldUser.CompanySaveNew;
            newUser.CompanySaveChanges = oldUser.CompanySaveChanges;
            newUser.CompanyDelete = oldUser.CompanyDelete;
            newUser.TicketRead = oldUser.TicketRead;
            newUser.TicketSaveNew = oldUser.TicketSaveNew;
            newUser.TicketSaveChanges = oldUser.TicketSaveChanges;
            newUser.TicketDelete = oldUser.TicketDelete;
            newUser.Print = oldUser.Print;
            newUser.Settings = oldUser.Settings;
            newUser.Backup = oldUser.Backup;
        }

        /// <summary>
        /// Copy and Delete need a current record, so both buttons are disabled while currentUser is
        /// negative.
        /// </summary>
        void ValidateForm()
        {
            if(currentUser<0)
            {
                buttonCopy.Enabled = false;
                buttonDelete.Enabled = false;
            }
            else
            {
                buttonCopy.Enabled = true;
                buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Each permission combo writes its converted selection straight into the current record as
        /// soon as the choice is committed, so currentUser must already index a valid record.
        /// </summary>
        void comboBoxCompanyRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CompanyRead = GetSelectedAccessValue(comboBoxCompanyRead);
        }

        void comboBoxCompanySaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CompanySaveNew = GetSelectedAccessValue(comboBoxCompanySaveNew);
        }

        void comboBoxCompanySaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CompanySaveChanges = GetSelectedAccessValue(comboBoxCompanySaveChanges);
        }

        void comboBoxCompanyDelete_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].CompanyDelete = GetSelectedAccessValue(comboBoxCompanyDelete);
        }

        void comboBoxTicketRead_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TicketRead = GetSelectedAccessValue(comboBoxTicketRead);
        }

        void comboBoxTicketSaveNew_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TicketSaveNew = GetSelectedAccessValue(comboBoxTicketSaveNew);
        }

        void comboBoxTicketSaveChanges_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TicketSaveChanges = GetSelectedAccessValue(comboBoxTicketSaveChanges);
        }

        void comboBoxTicketDelete_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            user2[currentUser].TicketDelete = GetSelectedAccessValue(comboBoxTicketDelete);
        }

        /// <summary>
        /// Runs only when propertyChanged is set. The name is trimmed first, so names that differ
        /// only in surrounding spaces count as duplicates; an empty name is not stored, and
        /// UpdateSettings is called instead.
        /// </summary>
        void textBoxUserName_Leave(object sender, System.EventArgs e)
        {
            if(propertyChanged)
            {
                textBoxUserName.Text = textBoxUserName.Text.Trim();
                if(String.IsNullOrEmpty(textBoxUserName.Text))
                    UpdateSettings();
                else
                {
                    int i;
                    // The loop skips the current record, so keeping its own name is not reported
                    // as a clash; i reaching user2.Length means the name is free.
                    for(i=0;i<user2.Length;i++)
                        if(i!=currentUser)
                            if(textBoxUserName.Text==user2[i].UserName)
                                break;
                    if(i<user2.Length)
                    {
                        MessageBoxNameExist(textBoxUserName.Text);
                        UpdateSettings();
                    }
                    else
                    {
                        // Only a unique, non-empty name is written here; in the other branches
                        // UpdateSettings runs without storing anything, so the stored name stays.
                        user2[currentUser].UserName = textBoxUserName.Text;
                        UpdateSettings();
                        UpdateUser();
                    }
                }
            }
        }

        /// <summary>
        /// Full name and password are stored trimmed on every leave, with no check for uniqueness
        /// or emptiness.
        /// </summary>
        void textBoxFullName_Leave(object sender, System.EventArgs e)
        {
            textBoxFullName.Text = textBoxFullName.Text.Trim();
            user2[currentUser].FullName = textBoxFullName.Text;
        }

        void textBoxPassword_Leave(object sender, System.EventArgs e)
        {
            textBoxPassword.Text = textBoxPassword.Text.Trim();
            user2[currentUser].Password = textBoxPassword.Text;
        }

        /// <summary>
        /// Checked shows the password as plain text, and unchecked masks it again.
        /// </summary>
        void checkBoxPassword_CheckedChanged(object sender, System.EventArgs e)
        {
            if(checkBoxPassword.Checked==true)
                textBoxPassword.UseSystemPasswordChar = false;
            if(checkBoxPassword.Checked==false)
                textBoxPassword.UseSystemPasswordChar = true;
        }

        /// <summary>
        /// The record at index 0 keeps its role. Choosing userSelectionUser[1] sets Admin, grants
        /// Full on every permission, sets each maximum search result count to 32766 and turns on
        /// print, settings and backup. Any other choice only clears Admin and leaves the existing
        /// permissions as they were.
        /// </summary>
        void comboBoxRole_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if(currentUser!=0)
            {
                if(comboBoxRole.Text==userSelectionUser[1])
                {
                    user2[currentUser].Admin = true;
                    user2[currentUser].CustomerRead = UserAccess.Full;
                    user2[currentUser].CustomerSaveNew = UserAccess.Full;
                    user2[currentUser].CustomerSaveChanges = UserAccess.Full;
                    user2[currentUser].CustomerDelete = UserAccess.Full;
                    user2[currentUser].CustomerMaxSearchResults = 32766;
                    user2[currentUser].TemplateRead = UserAccess.Full;
                    user2[currentUser].TemplateSaveNew = UserAccess.Full;
                    user2[currentUser].TemplateSaveChanges = UserAccess.Full;
                    user2[currentUser].TemplateDelete = UserAccess.Full;
                    user2[currentUser].OrderRead = UserAccess.Full;
                    user2[currentUser].OrderSaveNew = UserAccess.Full;
                    user2[currentUser].OrderSaveChanges = UserAccess.Full;
                    user2[currentUser].OrderDelete = UserAccess.Full;
                    user2[currentUser].OrderMaxSearchResults = 32766;
                    user2[currentUser].BillRead = UserAccess.Full;
                    user2[currentUser].BillSaveNew = UserAccess.Full;
                    user2[currentUser].BillSaveChanges = UserAccess.Full;
                    user2[currentUser].BillDelete = UserAccess.Full;
                    user2[currentUser].BillMaxSearchResults = 32766;
                    user2[currentUser].PaymentRead = UserAccess.Full;
                    user2[currentUser].PaymentSaveNew = UserAccess.Full;
                    user2[currentUser].PaymentSaveChanges = UserAccess.Full;
                    user2[currentUser].PaymentDelete = UserAccess.Full;
                    user2[currentUser].PaymentMaxSearchResults = 32766;
                    user2[currentUser].VerificationRead = UserAccess.Full;
                    user2[currentUser].VerificationSaveNew = UserAccess.Full;
                    user2[currentUser].VerificationSaveChanges = UserAccess.Full;
                    user2[currentUser].VerificationDelete = UserAccess.Full;
                    user2[currentUser].CompanyRead = UserAccess.Full;
                    user2[currentUser].CompanySaveNew = UserAccess.Full;
                    user2[currentUser].CompanySaveChanges = UserAccess.Full;
                    user2[currentUser].CompanyDelete = UserAccess.Full;
                    user2[currentUser].TicketRead = UserAccess.Full;
                    user2[currentUser].TicketSaveNew = UserAccess.Full;
                    user2[currentUser].TicketSaveChanges = UserAccess.Full;
                    user2[currentUser].TicketDelete = UserAccess.Full;
                    user2[currentUser].Print = true;
                    user2[currentUser].Settings = true;
                    user2[currentUser].Backup = true;
                    UpdateSettings();
                }
                else
                    user2[currentUser].Admin = false;
                ValidateRole();
            }
        }

        /// <summary>
        /// Decides from the role text shown in the combo, not from the stored Admin flag, so the
        /// combo must already show the current record's role; the admin role disables all eight
        /// permission groups, whose values the role handler has set to Full.
        /// </summary>
        void ValidateRole()
        {
            if(comboBoxRole.Text==userSelectionUser[1])
            {
                groupBoxCustomer.Enabled = false;
                groupBoxTemplate.Enabled = false;
                groupBoxOrder.Enabled = false;
                groupBoxBill.Enabled = false;
                groupBoxPayment.Enabled = false;
                groupBoxVerification.Enabled = false;
                groupBoxCompany.Enabled = false;
                groupBoxTicket.Enabled = false;
            }
            else
            {
                groupBoxCustomer.Enabled = true;
                groupBoxTemplate.Enabled = true;
                groupBoxOrder.Enabled = true;
                groupBoxBill.Enabled = true;
                groupBoxPayment.Enabled = true;
                groupBoxVerification.Enabled = true;
                groupBoxCompany.Enabled = true;
                groupBoxTicket.Enabled = true;
            }
        }

        /// <summary>
        /// PasswordCriteria stores the position of the chosen text in passwordSecurity, so the
        /// order of that array defines the stored values; text not found there leaves the value
        /// unchanged.
        /// </summary>
        void comboBoxPasswordCriteria_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            short i;
            for(i=0;i<passwordSecurity.Length;i++)
                if(comboBoxPasswordCriteria.Text==passwordSecurity[i])
                    break;
            if(i<passwordSecurity.Length)
                user2[currentUser].PasswordCriteria = i;
        }

        /// <summary>
        /// Rebuilds the backup lists from scratch: one list holds every backup job name, and two
        /// lists split the users by their Backup flag; all three are sorted ascending.
        /// </summary>
        void UpdateBackup()
        {
            listViewBackup.Clear();
            for(short i=0;i<backup.Length;i++)
                listViewBackup.Items.Add(backup[i].Name);
            listViewBackup.Sorting = System.Windows.Forms.SortOrder.Ascending;
            listViewBackupUserAdded.Clear();
            listViewBackupUserRemoved.Clear();
            foreach(Users2 us in user2)
                if(us.Backup==true)
                    listViewBackupUserAdded.Items.Add(us.UserName);
                else
                    listViewBackupUserRemoved.Items.Add(us.UserName);
            listViewBackupUserAdded.Sorting = System.Windows.Forms.SortOrder.Ascending;
            listViewBackupUserRemoved.Sorting = System.Windows.Forms.SortOrder.Ascending;
        }

        /// <summary>
        /// Only the database part of a job is handled here: the file of the connection at
        /// DatabaseNumber is copied under the same file name into the job's folder. With Overwrite
        /// false, File.Copy throws IOException when that file already exists.
        /// </summary>
        void Backup(Backups backup)
        {
            if(backup.Database==true)
            {
                string TextFileName = System.IO.Path.GetFileName(databaseConnection[backup.DatabaseNumber].FileName);
                System.IO.File.Copy(databaseConnection[backup.DatabaseNumber].FileName,backup.Folder+"\\"+TextFileName,backup.Overwrite);
            }
        }

        /// <summary>
        /// Returns the chosen folder path, or an empty string when the dialog is cancelled or no
        /// path was selected, so callers test for empty.
        /// </summary>
        string OpenFolderBrowser()
        {
            if((folderBrowserDialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)&&(!String.IsNullOrEmpty(folderBrowserDialog.SelectedPath)))
                return folderBrowserDialog.SelectedPath;
            return "";
        }

        /// <summary>
        /// Reads the file in a fixed order that must match the order it was written: users, then
        /// database connections, then backup jobs, each section preceded by its count. Counts are
        /// read as plain text through Convert.ToInt16, so a non-numeric count or one above 32767
        /// throws; every field passes through DeCryptString or DeCryptBool.
        /// </summary>
        private bool LoadUsers2()
        {
            string formText = Text;
            FileStream fs = new FileStream(GetUsersFileName(),FileMode.Open, FileAccess.Read);
            BinaryReader br = new BinaryReader(fs);
            // The first string in the file is read and discarded before the user count.
            br.ReadString();
            short length = Convert.ToInt16(br.ReadString());
            try
            {
                this.user2 = null;
            }
            catch(Exception)
            {}
            // Each user takes 44 strings in the order of the assignments below; reading one too
            // few or too many shifts every later field and section.
            user2 = new Users2[length];
            short i;
            for(i=0;i<this.user2.Length;i++)
                this.user2[i] = new Users2();
            for(i=0;i<length;i++)
            {
                user2[i].UserName = this.DeCryptString(br.ReadString());
                user2[i].FullName = this.DeCryptString(br.ReadString());
                user2[i].Password = this.DeCryptString(br.ReadString());
                user2[i].PasswordCriteria = Convert.ToInt16(this.DeCryptString(br.ReadString()));
                user2[i].Admin = Convert.ToBoolean(this.DeCryptBool(br.ReadString()));
                // Access levels are stored as numbers and turned into UserAccess values by
                // ConvertToUserAccess, while the maximum search result counts are read as Int32.
                user2[i].CustomerRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CustomerSaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CustomerSaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CustomerDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CustomerMaxSearchResults = Convert.ToInt32(this.DeCryptString(br.ReadString()));
                user2[i].TemplateRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].TemplateSaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].TemplateSaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].TemplateDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].OrderRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].OrderSaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].OrderSaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].OrderDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].OrderMaxSearchResults = Convert.ToInt32(this.DeCryptString(br.ReadString()));
                user2[i].BillRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].BillSaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].BillSaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].BillDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].BillMaxSearchResults = Convert.ToInt32(this.DeCryptString(br.ReadString()));
                user2[i].PaymentRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].PaymentSaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].PaymentSaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].PaymentDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].PaymentMaxSearchResults = Convert.ToInt32(this.DeCryptString(br.ReadString()));
                user2[i].VerificationRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].VerificationSaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].VerificationSaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].VerificationDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CompanyRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CompanySaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CompanySaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].CompanyDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].TicketRead = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].TicketSaveNew = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].TicketSaveChanges = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].TicketDelete = this.ConvertToUserAccess(Convert.ToInt16(this.DeCryptString(br.ReadString())));
                user2[i].Print = Convert.ToBoolean(this.DeCryptBool(br.ReadString()));
                user2[i].Settings = Convert.ToBoolean(this.DeCryptBool(br.ReadString()));
                user2[i].Backup = Convert.ToBoolean(this.DeCryptBool(br.ReadString()));
            }
            // Database connections
            short length2 = Convert.ToInt16(br.ReadString());
            try
            {
                this.databaseConnection = null;
            }
            catch(Exception)
            {}
            // Each database connection takes six strings, read in the order of the assignments
            // below.
            databaseConnection = new DatabaseConnections[length2];
            for(short j=0;j<this.databaseConnection.Length;j++)
                this.databaseConnection[j] = new DatabaseConnections();
            for(short j=0;j<length2;j++)
            {
                databaseConnection[j].Name = this.DeCryptString(br.ReadString());
                databaseConnection[j].FileName = this.DeCryptString(br.ReadString());
                databaseConnection[j].DataSource = this.DeCryptString(br.ReadString());
                databaseConnection[j].IntegratedSecurity = this.DeCryptBool(br.ReadString());
                databaseConnection[j].UserInstance = this.DeCryptBool(br.ReadString());
                databaseConnection[j].ConnectTimeOut = Convert.ToInt16(this.DeCryptString(br.ReadString()));
            }
            // Backup
            length2 = Convert.ToInt16(br.ReadString());
            try
            {
                backup = null;
            }
            catch(Exception)
            {}
            // Each backup job takes nine strings; DatabaseNumber is later used by Backup as an
            // index into databaseConnection.
            backup = new Backups[length2];
            for(short j=0;j<backup.Length;j++)
                backup[j] = new Backups();
            for(short j=0;j<length2;j++)
            {
                backup[j].Name = DeCryptString(br.ReadString());
                backup[j].Folder = DeCryptString(br.ReadString());
                backup[j].Frequency = Convert.ToInt16(DeCryptString(br.ReadString()));
                backup[j].Overwrite = DeCryptBool(br.ReadString());
                backup[j].Message = Convert.ToInt16(DeCryptString(br.ReadString()));
                backup[j].Database = DeCryptBool(br.ReadString());
                backup[j].Settings = DeCryptBool(br.ReadString());
                backup[j].Users = DeCryptBool(br.ReadString());
                backup[j].DatabaseNumber = Convert.ToInt16(DeCryptString(br.ReadString()));
            }
            // End
            fs.Close();
            // The form title captured before reading is written back here; the method returns true
            // whenever it reaches this point, and a read or conversion error surfaces as an
            // exception instead.
            Text = formText;
            return(true);
        }

        /// <summary>
        /// Returns its argument unchanged, as XDeCryptString below also does.
        /// </summary>
        private string XEnCryptString(string word)
        {
            return(word);
        }

        private string XDeCryptString(string word)
        {
            return(word);
        }
    }
}
