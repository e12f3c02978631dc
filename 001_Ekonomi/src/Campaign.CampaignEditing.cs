/*
 * Edits the Campaign table through this form. The list view is filled with the names of active
 * campaigns. Selecting one loads its ID, text fields and company into the editor. Save and delete
 * write back with UPDATE statements, then add a log entry and reload the list. The field
 * currentCampaign holds the loaded campaign's ID; it picks the row the updates touch and decides
 * whether delete can be enabled. The flag boolChangeText keeps code-driven text changes apart from
 * user edits for colouring. Window position, size and column width go to a small binary file, read
 * and written with retry loops.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    public partial class Campaign : Form
    {

        #region CampaignFunctions

        /// <summary>
        /// Saves the editor's name, information text and company onto the row whose ID is in
        /// currentCampaign. The duplicate check runs first, then the empty-name check, and only
        /// then the database write.
        /// </summary>
        void CampaignSaveChanges()
        {
            bool boolDucplicate = true;//for check of already existing
            // The condition excludes the current campaign's own ID, so saving an unchanged name
            // does not count as a duplicate. Quotes are doubled before the name is put into the
            // SQL text, so a name like O'Brien becomes O''Brien. Only active rows are searched,
            // because CheckIfExistCampaign adds that filter.
            if (CheckIfExistCampaign("Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "' AND CampaignID != '" + currentCampaign + "'") == boolDucplicate)
            {
                string message;
                // Any language code not listed, including an empty one, gets the final branch's
                // text.
                if (selectedLanguage == "en")
                {
                    message = "A campaign with the same name already exists.";
                }
                else if (selectedLanguage == "no")
                {
                    message = "En kampanje med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de")
                {
                    message = "Der findes allerede en kampagne med samme navn.";
                }
                else if (selectedLanguage == "fi")
                {
                    message = "Saman nimen omaava kampanja on jo olemassa.";
                }
                else
                {
                    message = "En kampanj med samma namn existerar redan.";
                }
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                // The company name is resolved before the write. When the combo box text matches
                // no company, for example when it shows strStandard_All, GetCompanyID returns
                // "-1", which is stored as "all companies".
                string companyID = GetCompanyID(this.comboBoxCompany.Text);
                // ProcessStart is called here, and ProcessStop is called on every path that leaves
                // this branch (on a database error by SqlExceptionError).
                ProcessStart();

                if (!string.IsNullOrEmpty(textBoxName.Text.Trim())) //if field Name not empty, allow save
                {
                    SqlConnection conn = new SqlConnection();
                    conn = ConnectToDatabase(databaseConnection2);

                    try
                    {
                        SqlCommand cmd = new SqlCommand();
                        cmd.Connection = conn;
                        cmd.CommandType = CommandType.Text;

                        // The same timestamp value feeds DateModified, converted to SQL text by
                        // ConvertToSqlDateTime.
                        var boolAccess = DateTime.Now;
                        string cmdString = "";
                        cmdString = "UPDATE Campaign SET Name = @Name, CompanyID = '" + companyID + "', Other = @Other, DateModified = '" + ConvertToSqlDateTime(boolAccess) + "', UserModified = @UserModified WHERE CampaignID = " + currentCampaign;
                        cmd.CommandText = string.Format(cmdString, this.Name);
                        cmd.Parameters.AddWithValue("@Name", textBoxName.Text);
                        cmd.Parameters.AddWithValue("@Other", textBoxOther.Text);
                        cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                        conn.Open();
                        int accessProduct = cmd.ExecuteNonQuery();
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        return;
                    }
                    finally
                    {
                        conn.Close();
                    }

                    // The order matters. The field colours and buttons are reset first, then the
                    // list is rebuilt so a renamed campaign appears under its new name, and the
                    // log entry uses currentCampaign, which still holds the saved ID.
                    CampaignSaved();
                    UpdateCampaignList();
                    InsertLogEntry(SqlTransactionType.Update, "Campaign", currentCampaign);
                    ProcessStop();
                }
                else
                {
                    string message;
                    if (selectedLanguage == "en")
                    {
                        message = "The 'Name' field must have a value.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Feltet 'Navn' må ha en verdi.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Feltet 'Navn' skal have en værdi.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Kenttään 'Nimi' on oltava arvo.";
                    }
                    else
                    {
                        message = "Fältet 'Namn' måste ha ett värde.";
                    }
                    ProcessStop();
                    MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Adds one row whose only text is the campaign name. SelectCampaign later uses that text
        /// to look the campaign up again.
        /// </summary>
        void CampaignAddItem(string name)
        {
            ListViewItem listItem = new ListViewItem();
            listItem.Text = name;
            this.listViewCampaign.Items.Add(listItem);
            var disposable = listItem as IDisposable; if (disposable != null) disposable.Dispose();
        }

        /// <summary>
        /// Deletes the loaded campaign by setting Active to False, which keeps the row. Every query
        /// in this code filters on Active = 'True', so the row drops out of the list, out of
        /// loading and out of the duplicate check. Its name can then be used again. Nothing happens
        /// when no campaign is loaded.
        /// </summary>
        void CampaignDelete()
        {
            bool boolDelete = true;

            if (!string.IsNullOrEmpty(currentCampaign))
            {
                SqlConnection conn = new SqlConnection(); ;
                conn = ConnectToDatabase(databaseConnection2);

                // The confirmation dialog is only shown when boolMessageDelete is true. Answering
                // No returns before ProcessStart, so there is nothing to stop.
                if (boolMessageDelete == boolDelete)
                {
                    string message;
                    if (selectedLanguage == "en")
                    {
                        message = "Do you want to delete this campaign?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        message = "Vil du slette denne kampanjen?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        message = "Vil du slette denne kampagne?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        message = "Haluatko poistaa tämän kampanjan?";
                    }
                    else
                    {
                        message = "Vill du ta bort denna kampanj?";
                    }
                    DialogResult result = MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Information);
                    if (result == DialogResult.No)
                    {
                        return;
                    }
                }

                ProcessStart();

                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;
                    cmd.CommandType = CommandType.Text;

                    string cmdString = "";
                    cmdString = "UPDATE Campaign SET Active = 'False', UserModified = @UserModified, DateModified = '" + (ConvertToSqlDateTime(DateTime.Now)) + "'  WHERE CampaignID = " + currentCampaign;
                    cmd.CommandText = string.Format(cmdString, this.Name);
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                    conn.Open();
                    int accessProduct = cmd.ExecuteNonQuery();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    conn.Close();
                }

                // The log entry must come before CampaignClear, because CampaignClear empties
                // currentCampaign, which is the ID logged here.
                UpdateCampaignList();
                InsertLogEntry(SqlTransactionType.Delete, "Campaign", currentCampaign);
                CampaignClear();

                ProcessStop();
            }
        }

        /// <summary>
        /// Returns the editor to the "nothing loaded" state. The empty currentCampaign is what
        /// CampaignSaved and CampaignDelete check to tell that no campaign is selected.
        /// </summary>
        void CampaignClear()
        {
            textBoxName.Text = "";
            textBoxOther.Text = "";
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            buttonDelete.Enabled = false;
            currentCampaign = "";
        }

        /// <summary>
        /// Finds the first selected list row by a linear scan. If nothing is selected, the loop
        /// ends with rowCounter equal to Items.Count and nothing is loaded. With items A, B, C and
        /// B selected, rowCounter stops at 1 and B is loaded by name.
        /// </summary>
        void SelectCampaign()
        {
            bool boolAccess = true;
            int rowCounter = 0;////index to get the selected row
            for (rowCounter = 0; rowCounter < listViewCampaign.Items.Count; rowCounter++)
            {
                if (listViewCampaign.Items[rowCounter].Selected == boolAccess)////when you find the row that is selected, break the loop
                    break;
            }
            if (rowCounter < listViewCampaign.Items.Count)
            {
                // Campaigns are looked up by name, not by ID. This relies on the duplicate check
                // keeping active names unique.
                LoadSelectedCampaign("Campaign.Name = '" + listViewCampaign.Items[rowCounter].Text.Replace("'", "''") + "'");
            }
        }

        /// <summary>
        /// Takes a ready-made SQL condition and loads the first matching active campaign into the
        /// editor. A second query then turns its CompanyID into a name for the combo box.
        /// </summary>
        void LoadSelectedCampaign(string sqlString)
        {
            buttonDelete.Enabled = true;
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            // While boolChangeText is false, ValidateTextBoxChange paints text in the saved
            // colour. That keeps the values filled in below from looking like user edits. The flag
            // is set back to true only after both queries succeed.
            boolChangeText = false;
            string campaignCompanyID = "";
            ProcessStart();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string cmdString = "";
                cmdString = "SELECT Campaign.CampaignID,Campaign.Name,Campaign.Other,Campaign.CompanyID FROM Campaign WHERE  Active = 'True' AND " + sqlString;
                cmd.CommandText = cmdString;

                conn.Open();
                SqlDataReader reader;
                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    // Only the first row is read, so if several active rows matched, the first one
                    // returned is shown.
                    reader.Read();
                    currentCampaign = reader["CampaignID"].ToString();
                    textBoxName.Text = reader["Name"].ToString();
                    textBoxOther.Text = reader["Other"].ToString(); ;

                    campaignCompanyID = reader["CompanyID"].ToString(); //Get Campaign.CompanyID of selected campaign
                }
                else
                {
                    MessageBox.Show("Could not find the selected Campaign", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                conn.Close();
            }

            // A CompanyID of "-1" is the value GetCompanyID produces for "no matching company",
            // and it is shown as strStandard_All.
            if (campaignCompanyID == "-1")
            {
                comboBoxCompany.Text = strStandard_All;
            }
            else
            {
                try
                {
                    SqlCommand cmd2 = new SqlCommand();
                    // The connection closed in the finally above is opened again for the company
                    // lookup. An SqlConnection can be reopened after Close.
                    cmd2.Connection = conn;
                    cmd2.CommandType = CommandType.Text;

                    string cmdString2 = "";
                    cmdString2 = "SELECT Name FROM Company WHERE CompanyID = '" + campaignCompanyID + "'";
                    cmd2.CommandText = string.Format(cmdString2, this.Name);

                    conn.Open();
                    SqlDataReader reader2;
                    reader2 = cmd2.ExecuteReader();

                    if (reader2.HasRows)
                    {
                        reader2.Read();
                        comboBoxCompany.Text = reader2["Name"].ToString();
                    }
                    else
                    {
                        // A stored CompanyID that matches no Company row also falls back to
                        // strStandard_All.
                        comboBoxCompany.Text = strStandard_All;
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    conn.Close();
                }
            }

            CampaignSaved();
            boolChangeText = true;

            ProcessStop();
        }

        /// <summary>
        /// Marks the editor as matching the database. Both text boxes get the saved colour and both
        /// save buttons are disabled. Delete is enabled only while currentCampaign holds an ID.
        /// Each Enabled assignment also passes through the EnabledChanged permission handlers
        /// further down.
        /// </summary>
        void CampaignSaved()
        {
            this.textBoxName.ForeColor = colorSavedText;
            this.textBoxOther.ForeColor = colorSavedText;
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            if (currentCampaign == "")
            {
                buttonDelete.Enabled = false;
            }
            else
            {
                buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Looks up a company ID by exact name, using a parameter. It returns the ID text when a
        /// row matches, "-1" when none does, and "" after a database error. If several companies
        /// share a name, the first row returned wins.
        /// </summary>
        string GetCompanyID(string name)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            string id;
            id = "";

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string cmdString = "";
                cmdString = "SELECT CompanyID FROM Company WHERE Name = @Name";
                cmd.CommandText = string.Format(cmdString, this.Name);
                cmd.Parameters.AddWithValue("@Name", name ?? "");

                conn.Open();
                SqlDataReader reader;
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    id = reader["CompanyID"].ToString();
                }
                else
                {
                    id = "-1";
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return "";
            }
            finally
            {
                conn.Close();
            }

            return id;
        }






        /// <summary>
        /// Rebuilds the company combo box. strStandard_All is added before the query, so it is
        /// always the first entry, and it is the only entry when the query fails or no company is
        /// active.
        /// </summary>
        void UpdateCompanyList()
        {
            comboBoxCompany.Items.Clear();
            comboBoxCompany.Items.Add(strStandard_All);

            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string cmdString = "";
                cmdString = "SELECT Name FROM Company WHERE Active = 'True'";
                cmd.CommandText = string.Format(cmdString, this.Name);

                conn.Open();
                SqlDataReader reader;
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        comboBoxCompany.Items.Add(reader["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                conn.Close();
            }

            ProcessStop();
        }

        /// <summary>
        /// Rebuilds the campaign list from active campaigns sorted by name. The list is cleared
        /// before connecting, so after a database error it stays empty.
        /// </summary>
        void UpdateCampaignList()
        {
            listViewCampaign.Items.Clear();
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);

            ProcessStart();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                string cmdString = "";
                cmdString = "SELECT Name FROM Campaign WHERE Active = 'True' ORDER BY Name ASC";
                cmd.CommandText = string.Format(cmdString, this.Name);

                conn.Open();
                SqlDataReader reader;
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        CampaignAddItem(reader["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                conn.Close();
            }

            ProcessStop();
        }






        /// <summary>
        /// Returns true when at least one active campaign matches the given SQL condition. It
        /// returns false when none matches and false after a database error. The condition is
        /// placed after AND as it stands, so callers must escape any values in it.
        /// </summary>
        bool CheckIfExistCampaign(string sqlString)
        {
            SqlConnection conn = new SqlConnection();
            conn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;

                string cmdString = "";
                cmdString = "SELECT Name FROM Campaign WHERE Active = 'True' AND " + sqlString;
                cmd.CommandText = cmdString;

                conn.Open();
                SqlDataReader reader;
                reader = cmd.ExecuteReader();

                if (reader.HasRows)
                {
                    reader.Read();
                    string nameDB = reader["Name"].ToString();
                    conn.Close();
                    return true;
                }
                else
                {
                    conn.Close();
                    return false;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        #endregion CampaignFunctions








        #region CampaignFile

        /////Form close////

        bool SaveCampaignForm()
        {

            // Writes the settings file in a fixed order: a "Campaign" marker, then X, Y, width,
            // height and the name column's width, each as a length-prefixed string.
            // LoadCampaignForm reads them back in the same order. FileMode.Create replaces any
            // earlier file.
            FileStream fileStream = null;

            // Tries up to maxSaveAttempts times, waiting timeBetweenSaveLoad between tries. If the
            // stream could not be created, fileStream is still null, and the empty catch absorbs
            // the resulting error from Close.
            for (int saveAttempts = 0; saveAttempts < maxSaveAttempts; saveAttempts++)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + @"Campaign.frm", FileMode.Create);
                    BinaryWriter w = new BinaryWriter(fileStream);

                    w.Write("Campaign");

                    w.Write(this.Location.X.ToString());
                    w.Write(this.Location.Y.ToString());
                    w.Write(this.Size.Width.ToString());
                    w.Write(this.Size.Height.ToString());
                    w.Write(this.columnHeaderName.Width.ToString());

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

            // Reached only when every attempt failed. When maxSaveAttempts is 0 the loop never
            // runs and the method returns false here.
            return false;
        }

        /////Form initialize////

        bool LoadCampaignForm()
        {
            // Restores position, size and column width from the file written by SaveCampaignForm.
            // The first string, the marker, is read and skipped without any check. Values are
            // applied as they are read, so a failure partway through leaves the earlier ones in
            // place.
            FileStream fileStream = null;

            for (int loadAttempts = 0; loadAttempts < maxLoadAttempts; loadAttempts++)
            {
                try
                {
                    fileStream = new FileStream(formDirectory + @"Campaign.frm", FileMode.Open, FileAccess.Read);
                    BinaryReader r = new BinaryReader(fileStream);

                    r.ReadString();
                    // Each value was stored as text, so Convert.ToInt32 parses it back. Text that
                    // does not parse throws and sends control into the retry path.
                    this.Location = new Point(Convert.ToInt32(r.ReadString()), Convert.ToInt32(r.ReadString()));
                    this.Size = new Size(new Point(Convert.ToInt32(r.ReadString()), Convert.ToInt32(r.ReadString())));
                    this.columnHeaderName.Width = Convert.ToInt32(r.ReadString());

                    fileStream.Close();
                    return true;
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

                    // A missing file ends the loop at once with false, since retrying cannot help.
                    // Other failures, such as a locked file or unreadable values, are retried up
                    // to maxLoadAttempts times.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }

                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }

            return false;
        }

        #endregion CampaignFile











        //////// Events  /////////


        private void Campaign_SizeChanged(object sender, EventArgs e)
        {
            CampaignResizeForm();
        }

        private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            // Setting Enabled to true on this button is undone at once when the permission
            // compares equal to 0. The inner assignment to false raises this event again, but that
            // second pass changes nothing, so the chain stops. The two handlers below follow the
            // same rule for their own permissions.
            if (loggedInUser.CustomerSaveNew == 0)
            {
                buttonSaveNew.Enabled = false;
            }
        }

        private void buttonSaveChanges_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerSaveChanges == 0)
            {
                buttonSaveChanges.Enabled = false;
            }
        }

        private void buttonDelete_EnabledChanged(object sender, EventArgs e)
        {
            if (loggedInUser.CustomerDelete == 0)
            {
                buttonDelete.Enabled = false;
            }
        }

        #region language

        /// <summary>
        /// Chooses the text colour from boolChangeText. When it is false the text was filled in by
        /// code and keeps the saved colour. When it is true the text counts as an edit and gets the
        /// changed colour and a tooltip.
        /// </summary>
        private void ValidateTextBoxChange(TextBox textBox)
        {
            if (!boolChangeText)
            {
                textBox.ForeColor = colorSavedText;
            }
            else
            {
                textBox.ForeColor = colorChangedText;
                SetControlToolTip(toolTip, textBox);
            }
        }

        /// <summary>
        /// Sets every visible caption for the given language code. Any code other than "en", "no"
        /// and "de", including "fi", gets the final branch's texts.
        /// </summary>
        public void SetSelectedLanguage(string selectedLanguage)
        {
            if (selectedLanguage == "en")
            {
                this.labelCompany.Text = "Company";
                this.buttonClose.Text = "Close";
                this.labelName.Text = "Name";
                this.buttonClear.Text = "Clear";
                this.buttonDelete.Text = "Delete";
                this.buttonSaveChanges.Text = "Save Changes";
                this.buttonSaveNew.Text = "Save New";
                this.columnHeaderName.Text = "Name";
                this.labelOther.Text = "Information";
                this.Text = "Campaigns";
            }
            else if (selectedLanguage == "no")
            {
                this.labelCompany.Text = "Bedrift";
                this.buttonClose.Text = "Lukk";
                this.labelName.Text = "Navn";
                this.buttonClear.Text = "Tøm";
                this.buttonDelete.Text = "Slette";
                this.buttonSaveChanges.Text = "Lagre Endring";
                this.buttonSaveNew.Text = "Lagre Ny";
                this.columnHeaderName.Text = "Navn";
                this.labelOther.Text = "Informasjon";
                this.Text = "Kampanjer";
            }
            else if (selectedLanguage == "de")
            {
                this.labelCompany.Text = "Selskab";
                this.buttonClose.Text = "Lukk";
                this.labelName.Text = "Navn";
                this.buttonClear.Text = "Tøm";
                this.buttonDelete.Text = "Slet";
                this.buttonSaveChanges.Text = "Gem Ændring";
                this.buttonSaveNew.Text = "Gem Ny";
                this.columnHeaderName.Text = "Navn";
                this.labelOther.Text = "Information";
                this.Text = "Kampagner";
            }
            else
            {
                this.labelCompany.Text = "Företag";
                this.buttonClose.Text = "Stäng";
                this.labelName.Text = "Namn";
                this.buttonClear.Text = "Rensa";
                this.buttonDelete.Text = "Ta Bort";
                this.buttonSaveChanges.Text = "Spara Ändring";
                this.buttonSaveNew.Text = "Spara Ny";
                this.columnHeaderName.Text = "Namn";
                this.labelOther.Text = "Information";
                this.Text = "Kampanjer";
            }
        }

        #endregion language






        /// <summary>
        /// Places each control from base coordinates scaled by autoScaleRatioX and autoScaleRatioY,
        /// plus the room gained when the form grows. Take ratios of 1, extras of 0 and a width of
        /// 647. Then panelWidth is 647 − 447 = 200, panelButtonWidth is 100, and panelSizeWidth is
        /// min(100, 90) = 90. The buttons sit at x = 333 + 200 = 533.
        /// </summary>
        private void CampaignResizeForm()
        {
            int panelWidth, panelHeight, panelButtonWidth, panelSizeWidth;

            panelWidth = this.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 447) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
            panelHeight = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 308) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
            // Half of the extra width goes to the list and the offset of the edit area. The width
            // of the name box and the company box grows by at most 90 scaled pixels.
            panelButtonWidth = panelWidth / 2;

            panelSizeWidth = panelWidth / 2;
            if (panelSizeWidth > Convert.ToInt32(this.autoScaleRatioX * 90))
            {
                panelSizeWidth = Convert.ToInt32(this.autoScaleRatioX * 90);
            }

            buttonSaveNew.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 333) + panelWidth, Convert.ToInt32(this.autoScaleRatioY * 12));
            buttonSaveChanges.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 333) + panelWidth, Convert.ToInt32(this.autoScaleRatioY * 41));
            buttonDelete.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 333) + panelWidth, Convert.ToInt32(this.autoScaleRatioY * 70));
            buttonClear.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 333) + panelWidth, Convert.ToInt32(this.autoScaleRatioY * 99));
            buttonClose.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 333) + panelWidth, Convert.ToInt32(this.autoScaleRatioY * 235) + panelHeight);    

            listViewCampaign.Size = new Size(new Point(Convert.ToInt32(this.autoScaleRatioX * 150) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 239) + panelHeight));

            labelName.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 168) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 137));
            textBoxName.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 244) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 134));
            textBoxName.Size = new Size(new Point(Convert.ToInt32(this.autoScaleRatioX * 175) + panelSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 20)));

            labelOther.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 168) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 190));
            textBoxOther.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 244) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 187));
            // The information box grows with panelButtonWidth, not the capped panelSizeWidth, and
            // it also takes all the extra height.
            textBoxOther.Size = new Size(new Point(Convert.ToInt32(this.autoScaleRatioX * 175) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 35) + panelHeight));

            labelCompany.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 168) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 164));
            comboBoxCompany.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 244) + panelButtonWidth, Convert.ToInt32(this.autoScaleRatioY * 160));
            comboBoxCompany.Size = new Size(new Point(Convert.ToInt32(this.autoScaleRatioX * 175) + panelSizeWidth, Convert.ToInt32(this.autoScaleRatioY * 21) + panelHeight));
        }









        #region IDisposable


        /// <summary>
        /// The nested finally blocks make sure base.Dispose and timerWait.Dispose both run even if
        /// an earlier step throws. When disposing is false, only base.Dispose(false) runs, and the
        /// timer is left alone.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(
            [MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    this.DisposeComponents();
                }
                finally
                {
                    try
                    {
                        base.Dispose(true);
                    }
                    finally
                    {
                        this.timerWait.Dispose();
                    }
                }
            }
            else
            {
                base.Dispose(false);
            }
        }


        #endregion


        /// <summary>
        /// A plain pair of strings, both starting empty.
        /// </summary>
        private class MainDatabaseTables
        {
            public string Name;
            public string ShowName;

            public MainDatabaseTables()
            {
                this.Name = "";
                this.ShowName = "";
            }
        }

        private class DocumentSize
        {
            public double X;
            public double Y;
            public string Name;

            public DocumentSize()
            {
                this.X = 0;
                this.Y = 0;
                this.Name = "";
            }

            /// <summary>
            /// Copies all three fields from another instance. The argument must not be null.
            /// </summary>
            public void Copy(DocumentSize copy)
            {
                this.X = copy.X;
                this.Y = copy.Y;
                this.Name = copy.Name;
            }
        }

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

            /// <summary>
            /// Starts with empty texts, zero levels and all flags false.
            /// </summary>
            public Users()
            {
                this.Name = "";
                this.Password = "";
                this.Administrator = 0;
                this.Customer = 0;
                this.Product = 0;
                this.Order = 0;
                this.Bill = 0;
                this.Print = false;
                this.Settings = false;
                this.Backup = false;
            }

            /// <summary>
            /// Copies every field from another instance. The argument must not be null.
            /// </summary>
            public void Copy(Users copy)
            {
                this.Name = copy.Name;
                this.Password = copy.Password;
                this.Customer = copy.Customer;
                this.Administrator = copy.Administrator;
                this.Product = copy.Product;
                this.Order = copy.Order;
                this.Bill = copy.Bill;
                this.Print = copy.Print;
                this.Settings = copy.Settings;
                this.Backup = copy.Backup;
            }
        }

        private partial class Users2
        {
            public string UserName;
            public string FullName;
            public string Password;
            public bool Admin;
            public short PasswordCriteria;
            
            public UserAccess CustomerRead;
            public UserAccess CustomerSaveNew;
            public UserAccess CustomerSaveChanges;
            public UserAccess CustomerDelete;
            public int CustomerMaxSearchResults;
            public UserAccess TemplateRead;
            public UserAccess TemplateSaveNew;
            public UserAccess TemplateSaveChanges;
            public UserAccess TemplateDelete;
            
            public UserAccess OrderRead;
            public UserAccess OrderSaveNew;
            public UserAccess OrderSaveChanges;
            public UserAccess OrderDelete;
            public int OrderMaxSearchResults;

            public UserAccess BillRead;
            public UserAccess BillSaveNew;
            public UserAccess BillSaveChanges;
            public UserAccess BillDelete;
            public int BillMaxSearchResults;

            public UserAccess PaymentRead;
            public UserAccess PaymentSaveNew;
            public UserAccess PaymentSaveChanges;
            public UserAccess PaymentDelete;
            public int PaymentMaxSearchResults;

            public UserAccess VerificationRead;
            public UserAccess VerificationSaveNew;
            public UserAccess VerificationSaveChanges;
            public UserAccess VerificationDelete;

            public UserAccess CompanyRead;
            public UserAccess CompanySaveNew;
            public UserAccess CompanySaveChanges;
            public UserAccess CompanyDelete;

            public UserAccess TicketRead;
            public UserAccess TicketSaveNew;
            public UserAccess TicketSaveChanges;
            public UserAccess TicketDelete;

            public UserAccess DocumentRead;
            public UserAccess DocumentSaveNew;
            public UserAccess DocumentSaveChanges;
            public UserAccess DocumentDelete;
            public int DocumentMaxSearchResults;

            public UserAccess OfferRead;
            public UserAccess OfferSaveNew;
            public UserAccess OfferSaveChanges;
            public UserAccess OfferDelete;
            public int OfferMaxSearchResults;

            public Boolean Print;
            public Boolean Settings;
            public Boolean Backup;
            public Boolean BackupRemote;
            public Boolean PrintTemplate;
            public Boolean MassUpdate;
            public Boolean Export;
            public Boolean Email;
            public Boolean ChangePassword;

            public Boolean LogSelect;
            public Boolean LogMultiSelect;
            public Boolean LogUpdate;
            public Boolean LogMultiUpdate;
            public Boolean LogInsert;
            public Boolean LogMultiInsert;
            public Boolean LogDelete;
            public Boolean LogMultiDelete;
            public Boolean LogExport;
            public Boolean LogPrint;
            public Boolean LogEmail;    
        }
    }
}
