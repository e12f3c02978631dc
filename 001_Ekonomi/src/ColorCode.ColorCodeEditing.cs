/*
 * Manages named colour codes on this form: each code is stored as a row in the ColorCode table
 * with a name, a comment, a company ID and the separate A, R, G and B bytes of a foreground and a
 * background colour, all taken from the textBoxExample preview. The list view shows the names of
 * active rows. Selecting a name loads its row, and currentColorCode holds that row's ID, which
 * save-changes, delete, logging and Delete-button state all depend on. Deleting only marks a row
 * inactive. The boolChangeText flag stops the form from marking fields as edited while it fills
 * them itself. Window position, size and list column width are written to and read from a small
 * binary file.
 */
namespace Ekonomi
{
    using BarcodeLib;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.DirectoryServices;
    using System.Drawing;
    using System.IO;
    using System.Management;
    using System.Management.Instrumentation;
    using System.Runtime.InteropServices;
    using System.Windows.Forms.DataVisualization.Charting;
    using System.Threading;
    using System.Windows.Forms;

    public partial class ColorCode : System.Windows.Forms.Form
    {
        /// <summary>
        /// Inserts a new active row from the current field values and preview colours, refuses
        /// names already used by an active row, then stores the generated ID in currentColorCode
        /// and adds the name to the list view.
        /// </summary>
        private void ColorCodeSaveNew()
        {
            // CheckIfExistColorCode adds its own "Active = 'True' AND" prefix, so only active rows
            // count as duplicates, and a name freed by a delete can be used again. The name is
            // trimmed for this check only.
            if ((this.CheckIfExistColorCode("ColorCode.Name = @Name", new SqlParameter("@Name", this.textBoxName.Text.Trim())) == true))
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = "A color code with the same name already exists.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "En fargekode med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Der findes allerede en farvekode med samme navn.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Värikoodi, jolla on sama nimi, on jo olemassa.";
                }
                else
                {
                    strMessage = "En färgkod med samma namn existerar redan.";
                }
                System.Windows.Forms.MessageBox.Show(strMessage, this.GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            SqlConnection connection = new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            // GetCompanyID returns "-1" when no company has the selected name, which covers the
            // strStandard_All entry. LoadSelectedColorCode maps "-1" back to that entry. It
            // returns "" if its query fails.
            string id = this.GetCompanyID(this.comboBoxCompany.Text);
            this.ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType =CommandType.Text;
                DateTime dates = DateTime.Now;
                string s = "";
                DateTime dateTime = DateTime.Now;
                // The SELECT @@identity appended after the INSERT returns the new row's ID in the
                // same batch, so the reader below can read it as IdentityNo.
                s = "INSERT INTO [ColorCode] ([Active],[Name],[CompanyID],[Comment],[ForeColorA],[ForeColorR],[ForeColorG],[ForeColorB],[BackColorA],[BackColorR],[BackColorG],[BackColorB],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @Name, @CompanyID, @Comment, @ForeColorA, @ForeColorR, @ForeColorG, @ForeColorB, @BackColorA, @BackColorR, @BackColorG, @BackColorB, @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                // The SQL text has no {0} placeholder, so string.Format returns it unchanged and
                // this.Name is not used.
                cmd.CommandText = string.Format(s, this.Name);
                cmd.Parameters.AddWithValue("@Name", this.textBoxName.Text);
                cmd.Parameters.AddWithValue("@CompanyID", id ?? "");
                cmd.Parameters.AddWithValue("@Comment", this.textBoxComment.Text);
                // Each colour is split into four byte columns. For example, a preview foreground
                // of opaque red is stored as A=255, R=255, G=0, B=0. LoadSelectedColorCode
                // rebuilds it with Color.FromArgb.
                cmd.Parameters.AddWithValue("@ForeColorA", this.textBoxExample.ForeColor.A);
                cmd.Parameters.AddWithValue("@ForeColorR", this.textBoxExample.ForeColor.R);
                cmd.Parameters.AddWithValue("@ForeColorG", this.textBoxExample.ForeColor.G);
                cmd.Parameters.AddWithValue("@ForeColorB", this.textBoxExample.ForeColor.B);
                cmd.Parameters.AddWithValue("@BackColorA", this.textBoxExample.BackColor.A);
                cmd.Parameters.AddWithValue("@BackColorR", this.textBoxExample.BackColor.R);
                cmd.Parameters.AddWithValue("@BackColorG", this.textBoxExample.BackColor.G);
                cmd.Parameters.AddWithValue("@BackColorB", this.textBoxExample.BackColor.B);
                // Created and modified times come from two separate DateTime.Now reads taken one
                // after the other, so on a new row they can differ by a few ticks.
                cmd.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(dates));
                cmd.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(dateTime));
                cmd.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                SqlDataReader dataReader2 = cmd.ExecuteReader();
                string s1 = "";
                if (dataReader2.HasRows)
                {
                    dataReader2.Read();
                    // Setting currentColorCode before ColorCodeSaved is what enables the Delete
                    // button, because ColorCodeSaved enables Delete whenever the ID is not empty.
                    this.currentColorCode = dataReader2["IdentityNo"].ToString();
                }
                this.ColorCodeSaved();
            }
            catch (SqlException SqlEx)
            {
                this.SqlExceptionError(SqlEx);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // The name is added to the end of the list view without reloading, so the list is not
            // re-sorted until the next UpdateColorCodeList. On a SqlException the method has
            // already returned before this point, so nothing is added or logged.
            this.ColorCodeAddItem(this.textBoxName.Text);
            // The log entry uses the ID just read from IdentityNo. If the reader returned no row,
            // currentColorCode still holds whatever value it had before.
            this.InsertLogEntry(SqlTransactionType.Insert, "ColorCode", this.currentColorCode);
            this.ProcessStop();
        }

        /// <summary>
        /// Updates the row identified by currentColorCode with the current field values and preview
        /// colours, after a duplicate check that ignores that same row. It then reloads the whole
        /// list, because the name may have changed.
        /// </summary>
        private void ColorCodeSaveChanges()
        {
            // Excluding the row's own ID lets a code be saved under its unchanged name. Any other
            // active row with the same name blocks the save.
            if ((this.CheckIfExistColorCode("Name = @Name AND ColorCodeID != @ColorCodeID", new SqlParameter("@Name", this.textBoxName.Text.Trim()), new SqlParameter("@ColorCodeID", this.currentColorCode ?? "")) == true))
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = "A color code with the same name already exists.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "En fargekode med samme navn eksisterer allerede.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Der findes allerede en farvekode med samme navn.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Värikoodi, jolla on sama nimi, on jo olemassa.";
                }
                else
                {
                    strMessage = "En färgkod med samma namn existerar redan.";
                }
                System.Windows.Forms.MessageBox.Show(strMessage, this.GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                return;
            }
            SqlCommand sqlCommand;
            SqlConnection sqlConnection;
            string s;
            DateTime dateTime;
            string id = this.GetCompanyID(this.comboBoxCompany.Text);
            this.ProcessStart();
            // The empty-name check runs after the duplicate check and after ProcessStart, so the
            // else branch below calls ProcessStop itself before showing its message.
            if (!string.IsNullOrEmpty(this.textBoxName.Text.Trim()))
            {
                SqlConnection connection = new SqlConnection();
                sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                try
                {
                    sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType =CommandType.Text;
                    dateTime = DateTime.Now;
                    DateTime dateTime1 = dateTime;
                    s = "";
                    // The UPDATE leaves Active, DateCreated and UserCreated unchanged. Only the
                    // editable fields and the modification stamp are written.
                    s = "UPDATE ColorCode SET Name = @Name, CompanyID = @CompanyID, Comment = @Comment, ForeColorA = @ForeColorA, ForeColorR = @ForeColorR, ForeColorG = @ForeColorG, ForeColorB = @ForeColorB, BackColorA = @BackColorA, BackColorR = @BackColorR, BackColorG = @BackColorG, BackColorB = @BackColorB, DateModified = @DateModified, UserModified = @UserModified WHERE ColorCodeID = @ColorCodeID";
                    sqlCommand.CommandText = string.Format(s, this.Name);
                    sqlCommand.Parameters.AddWithValue("@Name", this.textBoxName.Text);
                    sqlCommand.Parameters.AddWithValue("@CompanyID", id ?? "");
                    sqlCommand.Parameters.AddWithValue("@Comment", this.textBoxComment.Text);
                    sqlCommand.Parameters.AddWithValue("@ForeColorA", this.textBoxExample.ForeColor.A);
                    sqlCommand.Parameters.AddWithValue("@ForeColorR", this.textBoxExample.ForeColor.R);
                    sqlCommand.Parameters.AddWithValue("@ForeColorG", this.textBoxExample.ForeColor.G);
                    sqlCommand.Parameters.AddWithValue("@ForeColorB", this.textBoxExample.ForeColor.B);
                    sqlCommand.Parameters.AddWithValue("@BackColorA", this.textBoxExample.BackColor.A);
                    sqlCommand.Parameters.AddWithValue("@BackColorR", this.textBoxExample.BackColor.R);
                    sqlCommand.Parameters.AddWithValue("@BackColorG", this.textBoxExample.BackColor.G);
                    sqlCommand.Parameters.AddWithValue("@BackColorB", this.textBoxExample.BackColor.B);
                    sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(dateTime));
                    sqlCommand.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    // When no code is loaded, currentColorCode is "" and the WHERE clause matches
                    // no row, so ExecuteNonQuery affects nothing.
                    sqlCommand.Parameters.AddWithValue("@ColorCodeID", this.currentColorCode ?? "");
                    sqlConnection.Open();
                    int num = sqlCommand.ExecuteNonQuery();
                }
                catch (SqlException SqlEx)
                {
                    this.SqlExceptionError(SqlEx);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // These follow-up steps run only if the UPDATE raised no SqlException, because the
                // catch block returns before reaching them.
                this.ColorCodeSaved();
                // Rebuilding the list, rather than renaming one item, keeps it sorted by name and
                // reflects the row's new name.
                this.UpdateColorCodeList();
                this.InsertLogEntry(SqlTransactionType.Update, "ColorCode", this.currentColorCode);
                this.ProcessStop();
            }
            else
            {
                string strMessage;
                if (selectedLanguage == "en")
                {
                    strMessage = "The field 'Name' must have a value.";
                }
                else if (selectedLanguage == "no")
                {
                    strMessage = "Feltet 'Navn' må ha en verdi.";
                }
                else if (selectedLanguage == "de")
                {
                    strMessage = "Feltet 'Navn' skal have en værdi.";
                }
                else if (selectedLanguage == "fi")
                {
                    strMessage = "Kenttään 'Nimi' on oltava arvo.";
                }
                else
                {
                    strMessage = "Fältet 'Namn' måste ha ett värde.";
                }
                // ProcessStop is called before the blocking message box so the busy state ends
                // while the message is shown.
                this.ProcessStop();
                System.Windows.Forms.MessageBox.Show(strMessage, this.GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Appends one list view item holding only the name. Items carry no ID, so later lookups
        /// from the list go by name.
        /// </summary>
        private void ColorCodeAddItem(string name)
        {
            ListViewItem listViewItem = new ListViewItem();
            listViewItem.Text = name;
            this.listViewColorCode.Items.Add(listViewItem);
            IDisposable disposable = listViewItem as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        /// <summary>
        /// Soft-deletes the loaded code by setting Active to 'False'. The row stays in the table,
        /// but it drops out of the list and out of duplicate checks. Does nothing when no code is
        /// loaded.
        /// </summary>
        private void ColorCodeDelete()
        {
            if ((!string.IsNullOrEmpty(this.currentColorCode)))
            {
                new SqlConnection();
                SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
                // boolMessageDelete decides whether the user must confirm first. When it is false,
                // the delete runs without asking.
                if ((this.boolMessageDelete == true))
                {
                    string strMessage;
                    if (selectedLanguage == "en")
                    {
                        strMessage = "Do you want to delete this color code?";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strMessage = "Vil du slette denne fargekoden?";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strMessage = "Vil du slette denne farvekode?";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strMessage = "Haluatko poistaa tämän värikoodin?";
                    }
                    else
                    {
                        strMessage = "Vill du ta bort denna färgkod?";
                    }
                    if ((System.Windows.Forms.MessageBox.Show(this, strMessage, this.GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No))
                    {
                        return;
                    }
                }

                this.ProcessStart();
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = sqlConnection;
                    cmd.CommandType =CommandType.Text;
                    string t = "";
                    DateTime now = DateTime.Now;
                    // Only the Active flag and the modification stamp change. The name and colours
                    // stay in the row.
                    string str16 = "UPDATE ColorCode SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified  WHERE ColorCodeID = @ColorCodeID";
                    cmd.CommandText = string.Format(str16, Name);
                    cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                    cmd.Parameters.AddWithValue("@ColorCodeID", currentColorCode);
                    sqlConnection.Open();
                    int num = cmd.ExecuteNonQuery();
                }
                catch (SqlException SqlEx)
                {
                    this.SqlExceptionError(SqlEx);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
                // The list is reloaded from active rows, so the deleted name disappears from it.
                this.UpdateColorCodeList();
                this.InsertLogEntry(SqlTransactionType.Delete, "ColorCode", this.currentColorCode);
                // The clear must come after InsertLogEntry, because ColorCodeClear resets
                // currentColorCode to "" and the log entry needs the deleted row's ID.
                this.ColorCodeClear();
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Resets the editor to an unloaded state. Setting currentColorCode to "" means a following
        /// save-changes or delete targets no row.
        /// </summary>
        private void ColorCodeClear()
        {
            this.textBoxName.Text = "";
            this.textBoxComment.Text = "";
            // Black text on white is the default preview. A new code saved without picking colours
            // stores these values, that is A=255 with R, G and B all 0 for the foreground and all
            // 255 for the background.
            this.textBoxExample.ForeColor = System.Drawing.Color.Black;
            this.textBoxExample.BackColor = System.Drawing.Color.White;
            this.buttonSaveNew.Enabled = false;
            this.buttonSaveChanges.Enabled = false;
            this.buttonDelete.Enabled = false;
            this.currentColorCode = "";
            // ColorCodeSaved runs after currentColorCode is cleared, so it leaves Delete disabled
            // and resets the text colours to the saved colour.
            this.ColorCodeSaved();
        }

        /// <summary>
        /// Loads the first selected list item by its name. With nothing selected, or an empty list,
        /// it does nothing.
        /// </summary>
        private void SelectColorCode()
        {
            if ((this.listViewColorCode.Items.Count > 0))
            {
                int i = 0;
                while (i < this.listViewColorCode.Items.Count)
                {
                    if (this.listViewColorCode.Items[i].Selected == true)
                    {
                        // Only active rows are matched. If several active rows share this name,
                        // only the first row returned is loaded.
                        this.LoadSelectedColorCode("ColorCode.Active = 'True' AND ColorCode.Name = @Name", new SqlParameter("@Name", this.listViewColorCode.Items[i].Text));
                        return;
                    }
                    i = (i + 1);
                }
            }
        }

        /// <summary>
        /// Runs a SELECT whose WHERE clause is the caller's fragment with its parameters, fills the
        /// fields and preview colours from the first returned row, then resolves the company ID to
        /// a name for the combo box in a second query on the same connection.
        /// </summary>
        private void LoadSelectedColorCode(string sqlString, params SqlParameter[] parameters)
        {
            // Delete is enabled before the query, and ColorCodeSaved at the end sets it again from
            // currentColorCode.
            this.buttonDelete.Enabled = true;
            new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            // While boolChangeText is false, ValidateTextBoxChange keeps text boxes in the saved
            // colour, so filling them here does not mark them as edited. It is set back to true
            // only at the end of a successful run.
            this.boolChangeText = false;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = sqlConnection;
            cmd.CommandType =CommandType.Text;
            string str20 = "";
            string str19 = "SELECT ColorCode.ColorCodeID,ColorCode.Name,ColorCode.Comment,ColorCode.CompanyID,ColorCode.ForeColorA,ColorCode.ForeColorR,ColorCode.ForeColorG,ColorCode.ForeColorB,ColorCode.BackColorA,ColorCode.BackColorR,ColorCode.BackColorG,ColorCode.BackColorB FROM ColorCode WHERE ";
            str20 = (str19 + sqlString);
            // The caller's fragment passes through string.Format along with the fixed text, so it
            // must not contain braces, which Format would treat as placeholders.
            cmd.CommandText = string.Format(str20, this.Name);
            if (parameters != null)
            {
                cmd.Parameters.AddRange(parameters);
            }
            string str18 = "";
            this.ProcessStart();
            try
            {
                sqlConnection.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if ((dataReader.HasRows == true))
                {
                    dataReader.Read();
                    this.currentColorCode = dataReader["ColorCodeID"].ToString();
                    this.textBoxName.Text = dataReader["Name"].ToString();
                    this.textBoxComment.Text = dataReader["Comment"].ToString();
                    // Each stored byte is read back as text and converted to int. FromArgb needs
                    // each value to be between 0 and 255, and the insert and update above only
                    // ever write bytes.
                    this.textBoxExample.ForeColor = Color.FromArgb(Convert.ToInt32(dataReader["ForeColorA"].ToString()), Convert.ToInt32(dataReader["ForeColorR"].ToString()), Convert.ToInt32(dataReader["ForeColorG"].ToString()), Convert.ToInt32(dataReader["ForeColorB"].ToString()));
                    this.textBoxExample.BackColor = Color.FromArgb(Convert.ToInt32(dataReader["BackColorA"].ToString()), Convert.ToInt32(dataReader["BackColorR"].ToString()), Convert.ToInt32(dataReader["BackColorG"].ToString()), Convert.ToInt32(dataReader["BackColorB"].ToString()));
                    // The company ID is kept in str18 and resolved after the reader's connection
                    // is closed. If no row was found it stays "".
                    str18 = dataReader["CompanyID"].ToString();
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show("Could not find the selected ColorCode", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            catch (SqlException SqlEx)
            {
                this.SqlExceptionError(SqlEx);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // "-1" is the ID that GetCompanyID stores when no company matched, so it is shown as
            // the strStandard_All entry instead of being looked up.
            if ((str18 == "-1"))
            {
                this.comboBoxCompany.Text = this.strStandard_All;
            }
            else
            {
                // The connection closed in the finally above is opened again for this lookup. A
                // company ID with no matching company also falls back to strStandard_All.
                try
                {
                    SqlCommand cmd2 = new SqlCommand();
                    cmd2.Connection = sqlConnection;
                    cmd2.CommandType =CommandType.Text;
                    string str15 = "";
                    str15 = "SELECT Name FROM Company WHERE CompanyID = @CompanyID";
                    cmd2.CommandText = string.Format(str15, this.Name);
                    cmd2.Parameters.AddWithValue("@CompanyID", str18);
                    sqlConnection.Open();
                    SqlDataReader dataReader2 = cmd2.ExecuteReader();
                    if ((dataReader2.HasRows == true))
                    {
                        dataReader2.Read();
                        this.comboBoxCompany.Text = dataReader2["Name"].ToString();
                    }
                    else
                    {
                        this.comboBoxCompany.Text = this.strStandard_All;
                    }
                }
                catch (SqlException SqlEx)
                {
                    this.SqlExceptionError(SqlEx);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            // ColorCodeSaved resets the colours and buttons from the loaded ID before
            // boolChangeText is turned back on, so later typing is highlighted as a change.
            this.ColorCodeSaved();
            this.boolChangeText = true;
            this.ProcessStop();
        }

        /// <summary>
        /// Puts the form in the no-unsaved-changes state: saved text colour, both save buttons off,
        /// and Delete on only when currentColorCode is not exactly the empty string.
        /// </summary>
        private void ColorCodeSaved()
        {
            this.textBoxName.ForeColor = this.colorSavedText;
            this.textBoxComment.ForeColor = this.colorSavedText;
            this.buttonSaveNew.Enabled = false;
            this.buttonSaveChanges.Enabled = false;
            if ((this.currentColorCode == ""))
            {
                this.buttonDelete.Enabled = false;
            }
            else
            {
                this.buttonDelete.Enabled = true;
            }
        }

        /// <summary>
        /// Looks up a company's ID by its exact name and returns it as text. It returns "-1" when
        /// there is no match and "" after a SqlException.
        /// </summary>
        private string GetCompanyID(string name)
        {
            new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string s = "";
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType =CommandType.Text;
                string str6 = "";
                str6 = "SELECT CompanyID FROM Company WHERE Name = @Name";
                cmd.CommandText = string.Format(str6, this.Name);
                cmd.Parameters.AddWithValue("@Name", name ?? "");
                sqlConnection.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if ((dataReader.HasRows == true))
                {
                    dataReader.Read();
                    s = dataReader["CompanyID"].ToString();
                }
                else
                {
                    // "-1" is the value that LoadSelectedColorCode maps back to strStandard_All,
                    // so a code saved with a name that is not a company reads back as the
                    // all-companies entry.
                    s = "-1";
                }
                return s;
            }
            catch (SqlException SqlEx)
            {
                // The error is shown here and "" is returned, which the callers then pass on as
                // the CompanyID parameter.
                this.SqlExceptionError(SqlEx);
                string str4;
                return str4 = "";
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Rebuilds the list view from the names of all active rows in ascending name order.
        /// </summary>
        private void UpdateColorCodeList()
        {
            // The list is cleared before the query, so it stays empty if the query throws a
            // SqlException.
            this.listViewColorCode.Items.Clear();
            new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            this.ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType =CommandType.Text;
                string str5 = "";
                str5 = ("SELECT Name FROM ColorCode WHERE Active = 'True' ORDER BY Name ASC");
                cmd.CommandText = string.Format(str5, this.Name);
                sqlConnection.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                if ((dataReader.HasRows == true))
                {
                    while (dataReader.Read())
                    {
                        this.ColorCodeAddItem(dataReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException SqlEx)
            {
                this.SqlExceptionError(SqlEx);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            this.ProcessStop();
        }

        /// <summary>
        /// MarshalAs only changes how the bool is marshalled across interop; ordinary managed calls
        /// are not affected.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool CheckIfExistColorCode(string sqlString, params SqlParameter[] parameters)
        {
            new SqlConnection();
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = sqlConnection;
                cmd.CommandType =CommandType.Text;
                string str5 = "";
                // The caller's WHERE fragment is appended after the Active filter. For example,
                // "Name = @Name" becomes "… WHERE Active = 'True' AND Name = @Name".
                str5 = ("SELECT Name FROM ColorCode WHERE Active = 'True' AND " + sqlString);
                cmd.CommandText = string.Format(str5, this.Name);
                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }
                sqlConnection.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                // One row is enough to count as a match. The value read below is not used.
                if ((dataReader.HasRows == true))
                {
                    dataReader.Read();
                    dataReader["Name"].ToString();
                    sqlConnection.Close();
                    return true;
                }
                sqlConnection.Close();
                return false;
            }
            catch (SqlException SqlEx)
            {
                // After showing the error this returns false, so a caller continues as if no
                // duplicate existed.
                this.SqlExceptionError(SqlEx);
                bool flag;
                return (flag = false);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Writes the window position, window size and list column width to ColorCode.frm in
        /// formDirectory, trying up to maxSaveAttempts times with a pause of timeBetweenSaveLoad
        /// between tries. Returns true on the first write that succeeds.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveColorCodeForm()
        {
            FileStream fileStream = null;
            for (int i = 0; (i < this.maxSaveAttempts); i++)
            {
                try
                {
                    // FileMode.Create replaces any existing file, so each save holds exactly one
                    // record.
                    fileStream = new FileStream((this.formDirectory + "ColorCode.frm"), FileMode.Create);
                    BinaryWriter binaryWriter = new BinaryWriter(fileStream);
                    // The tag comes first and each number is written as a length-prefixed string.
                    // LoadColorCodeForm reads these six strings back in this same order.
                    binaryWriter.Write("ColorCode");
                    binaryWriter.Write((this.Location.X.ToString()));
                    binaryWriter.Write((this.Location.Y.ToString()));
                    binaryWriter.Write((this.Size.Width.ToString()));
                    binaryWriter.Write((this.Size.Height.ToString()));
                    binaryWriter.Write((this.columnHeaderName.Width.ToString()));
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        // When the FileStream constructor itself threw, fileStream may still be
                        // null. The resulting exception from Close is swallowed by this inner
                        // catch.
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
            }
            // Reached only after every attempt failed. With zero attempts fileStream is null, and
            // the exception from Close is swallowed here.
            try
            {
                fileStream.Close();
            }
            catch (Exception exception2)
            {
            }
            return false;
        }

        /// <summary>
        /// Restores the window position, window size and list column width from ColorCode.frm,
        /// retrying up to maxLoadAttempts times. A missing file returns false at once, without
        /// retrying.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool LoadColorCodeForm()
        {
            FileStream fileStream = null;
            for (int i = 0; (i < this.maxLoadAttempts); i++)
            {
                try
                {
                    // The file is opened for reading only.
                    fileStream = new FileStream((this.formDirectory + "ColorCode.frm"), FileMode.Open, FileAccess.Read);
                    BinaryReader binaryReader = new BinaryReader(fileStream);
                    binaryReader.ReadString();
                    // The first string read is the tag and is skipped. The next two are X and Y.
                    // Convert.ToInt16 throws on text outside -32768 to 32767, and that is handled
                    // like any other failed attempt.
                    this.Location = new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString()));
                    // The width and height are read in the order SaveColorCodeForm wrote them and
                    // turned into a Size through a Point.
                    this.Size = new Size(new Point(Convert.ToInt16(binaryReader.ReadString()), Convert.ToInt16(binaryReader.ReadString())));
                    this.columnHeaderName.Width = Convert.ToInt16(binaryReader.ReadString());
                    fileStream.Close();
                    return true;
                }
                catch (Exception exception)
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file will not appear by waiting, so the loop stops here. Other
                    // errors, such as a locked file, are retried after the pause.
                    if (exception is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(this.timeBetweenSaveLoad);
                }
            }
            return false;
        }

        /// <summary>
        /// Lays out the controls for the current form size. Buttons move right by the whole extra
        /// width, the list and the field column share it half and half, and the height extra
        /// stretches the list, the comment box and the position of the close button.
        /// </summary>
        private void ColorCodeResizeForm()
        {
            // num is the width beyond the scaled design width of 447 minus half of
            // autoScaleExtraX. For example, with ratio 1, extra 0 and a width of 647, num is 200.
            // num2 works the same way from the design height of 387, so a height of 487 gives num2
            // = 100.
            int num = this.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 447) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
            int num2 = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 387) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
            // Half of the extra width moves and widens the field column, so with num = 200, num4 =
            // 100. num5 is the same value but capped at the scaled 90, so the company combo box
            // grows by at most 90. Negative values are not capped.
            int num4 = num / 2;
            short num5 = Convert.ToInt16(num4);
            if ((num5 > Convert.ToInt32(this.autoScaleRatioX * 90)))
            {
                num5 = Convert.ToInt16(Convert.ToInt32(this.autoScaleRatioX * 90));
            }
            // The buttons keep their design offset of 333 plus the whole extra width. With num =
            // 200 and ratio 1 they sit at x = 533.
            this.buttonSaveNew.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 333)) + num), Convert.ToInt32((this.autoScaleRatioY * 12)));
            this.buttonSaveChanges.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 333)) + num), Convert.ToInt32((this.autoScaleRatioY * 41)));
            this.buttonDelete.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 333)) + num), Convert.ToInt32((this.autoScaleRatioY * 70)));
            this.buttonClear.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 333)) + num), Convert.ToInt32((this.autoScaleRatioY * 99)));
            this.buttonClose.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 333)) + num), (Convert.ToInt32((this.autoScaleRatioY * 314)) + num2));
            // The list grows by half the extra width and by the whole extra height. With num4 =
            // 100 and num2 = 100 it becomes 250 by 395 at ratio 1.
            this.listViewColorCode.Size = new System.Drawing.Size(Convert.ToInt32((this.autoScaleRatioX * 150)) + num4, (Convert.ToInt32((this.autoScaleRatioY * 295)) + num2));
            this.labelName.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 168)) + num4), Convert.ToInt32((this.autoScaleRatioY * 137)));
            this.textBoxName.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 253)) + num4), Convert.ToInt32((this.autoScaleRatioY * 134)));
            this.textBoxName.Size = new System.Drawing.Size(Convert.ToInt32((this.autoScaleRatioX * 166)) + num4, Convert.ToInt32((this.autoScaleRatioY * 20)));
            this.labelComment.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 168)) + num4), Convert.ToInt32((this.autoScaleRatioY * 274)));
            this.textBoxComment.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 253)) + num4), Convert.ToInt32((this.autoScaleRatioY * 271)));
            this.textBoxComment.Size = new System.Drawing.Size(Convert.ToInt32((this.autoScaleRatioX * 166)) + num4, Convert.ToInt32((this.autoScaleRatioY * 36)) + num2);
            this.labelCompany.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 168)) + num4), Convert.ToInt32((this.autoScaleRatioY * 164)));
            this.comboBoxCompany.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 253)) + num4), Convert.ToInt32((this.autoScaleRatioY * 160)));
            // The combo box adds num2 to its height as well as num5 to its width.
            this.comboBoxCompany.Size = new System.Drawing.Size(Convert.ToInt32((this.autoScaleRatioX * 166)) + num5, Convert.ToInt32((this.autoScaleRatioY * 21)) + num2);

            this.groupBoxColor.Location = new System.Drawing.Point(Convert.ToInt32((this.autoScaleRatioX * 171)) + num4, Convert.ToInt32((this.autoScaleRatioY * 187)));
            this.groupBoxColor.Size = new System.Drawing.Size(Convert.ToInt32((this.autoScaleRatioX * 248)) + num4, Convert.ToInt32((this.autoScaleRatioY * 78)));

            // These buttons move right by num4, matching the num4 added to the group box width
            // above.
            this.buttonForeColor.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 156)) + num4), Convert.ToInt32((this.autoScaleRatioY * 19)));
            this.buttonBackColor.Location = new System.Drawing.Point((Convert.ToInt32((this.autoScaleRatioX * 156)) + num4), Convert.ToInt32((this.autoScaleRatioY * 48)));
        }

        /// <summary>
        /// Colours a text box as saved or as changed, depending on boolChangeText, and sets its
        /// tooltip only when the change came from the user.
        /// </summary>
        private void ValidateTextBoxChange(TextBox textBox)
        {
            // boolChangeText is false only while LoadSelectedColorCode is filling the fields.
            if ((this.boolChangeText == false))
            {
                textBox.ForeColor = this.colorSavedText;
            }
            else
            {
                textBox.ForeColor = this.colorChangedText;
                this.SetControlToolTip(this.toolTip, textBox);
            }
        }

        /// <summary>
        /// Every size change of the form recomputes the whole layout from the current size.
        /// </summary>
        private void ColorCode_SizeChanged(object sender, EventArgs e)
        {
            this.ColorCodeResizeForm();
        }

        /// <summary>
        /// Enforces the save-new permission whenever the button's Enabled state changes, so code
        /// that enables it elsewhere is overridden for users without the permission.
        /// </summary>
        private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            // A value of 0 means no permission. Setting Enabled to false raises this event once
            // more, and on that second call the value no longer changes, so it does not repeat
            // further.
            if (this.loggedInUser.CustomerSaveNew == 0)
            {
                this.buttonSaveNew.Enabled = false;
            }
        }
    }
}
