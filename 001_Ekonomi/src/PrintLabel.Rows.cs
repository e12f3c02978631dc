/*
 * Manages the label profiles kept in the PrintLabel table and the ten formatted rows of one
 * profile on the form. Rows, RowCheckBoxes and RowPositions return arrays that run in parallel:
 * index i holds row number i+1's text box, visibility check box and alignment list, and i+1 is
 * also the suffix of that row's database columns. SelectPrintLabel fills these controls from the
 * selected list item, PrintLabelSaveChanges writes them all back in one UPDATE, and
 * PrintLabelDelete sets the profile inactive and clears the form. All of them share
 * currentPrintLabel, the loaded profile's ID as text; it is empty when nothing is loaded, and save
 * and delete then do nothing. The form's place, size and column width persist in PrintLabel.frm,
 * and the save and the load must keep the same field order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    /// <summary>
    /// The label profile jobs that the other pieces of PrintLabel call and that stand in none of
    /// them: the list of profiles in the PrintLabel table, loading, changing and deleting one, the
    /// row controls' events and the form file; written as the Campaign form does the same jobs.
    /// </summary>
    public partial class PrintLabel : Form
    {
        public PrintLabel()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A new array is built on each call, in row order, so index i is row i+1 and lines up with
        /// the RowText1..RowText10 columns that load and save use.
        /// </summary>
        private RichTextBox[] Rows()
        {
            return new RichTextBox[] { richTextBoxRow1, richTextBoxRow2, richTextBoxRow3, richTextBoxRow4, richTextBoxRow5, richTextBoxRow6, richTextBoxRow7, richTextBoxRow8, richTextBoxRow9, richTextBoxRow10 };
        }

        /// <summary>
        /// Index 0 is null because row 1 has no check box. Every loop over this array tests for
        /// null, and that null slot is what keeps row 1 always on.
        /// </summary>
        private CheckBox[] RowCheckBoxes()
        {
            return new CheckBox[] { null, checkBoxRow2, checkBoxRow3, checkBoxRow4, checkBoxRow5, checkBoxRow6, checkBoxRow7, checkBoxRow8, checkBoxRow9, checkBoxRow10 };
        }

        /// <summary>
        /// Holds the alignment lists in the same order as Rows, so RowPositions()[i] belongs to
        /// Rows()[i].
        /// </summary>
        private ComboBox[] RowPositions()
        {
            return new ComboBox[] { comboBoxPosition1, comboBoxPosition2, comboBoxPosition3, comboBoxPosition4, comboBoxPosition5, comboBoxPosition6, comboBoxPosition7, comboBoxPosition8, comboBoxPosition9, comboBoxPosition10 };
        }

        /// <summary>
        /// The alignment that a position list shows in the selected language (strAlignment: left,
        /// centered, right); any other text is left.
        /// </summary>
        private HorizontalAlignment SetAlignmentFromString(string text)
        {
            // Array.IndexOf gives the text's index in strAlignment, or -1 when the text is not
            // there. That index is the same integer stored as RowTextPosition, so the list text
            // and the saved number agree.
            return SetAlignmentFromInt(Array.IndexOf(strAlignment, text));
        }

        /// <summary>
        /// SelectionChangeCommitted is raised only when the user picks an entry. Code that sets the
        /// list's Text while loading or clearing a profile therefore does not mark the profile
        /// changed.
        /// </summary>
        private void comboBoxPosition1_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectionAlignment acts on the paragraphs covered by the current selection or caret,
            // not necessarily on every line of the row.
            richTextBoxRow1.SelectionAlignment = SetAlignmentFromString(comboBoxPosition1.Text);
            PrintLabelTextBoxChanged();
        }

        private void comboBoxPosition2_SelectionChangeCommitted(object sender, EventArgs e)
        {
            richTextBoxRow2.SelectionAlignment = SetAlignmentFromString(comboBoxPosition2.Text);
            PrintLabelTextBoxChanged();
        }

        private void comboBoxPosition3_SelectionChangeCommitted(object sender, EventArgs e)
        {
            richTextBoxRow3.SelectionAlignment = SetAlignmentFromString(comboBoxPosition3.Text);
            PrintLabelTextBoxChanged();
        }

        private void comboBoxPosition4_SelectionChangeCommitted(object sender, EventArgs e)
        {
            richTextBoxRow4.SelectionAlignment = SetAlignmentFromString(comboBoxPosition4.Text);
            PrintLabelTextBoxChanged();
        }

        /// <summary>
        /// The font dialog (which also shows the colour) for one row: the chosen font and colour
        /// become the row's, which is what a save stores.
        /// </summary>
        private void ChooseRowFont(RichTextBox row)
        {
            // SelectionFont is null when the selection mixes fonts; the control's own font then
            // gives the dialog a starting value.
            fontDialog.Font = row.SelectionFont ?? row.Font;
            fontDialog.Color = row.SelectionColor;
            if (fontDialog.ShowDialog(this) == DialogResult.OK)
            {
                // The whole row is selected first, so the chosen font and colour cover all of its
                // text and not just the previous selection.
                row.SelectAll();
                row.SelectionFont = fontDialog.Font;
                row.SelectionColor = fontDialog.Color;
                // Reached only on OK. A cancelled dialog leaves both the row and the changed state
                // as they were.
                PrintLabelTextBoxChanged();
            }
        }

        /// <summary>
        /// Each font button opens the dialog for the row with the same number.
        /// </summary>
        private void buttonFont1_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow1); }
        private void buttonFont2_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow2); }
        private void buttonFont3_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow3); }
        private void buttonFont4_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow4); }
        private void buttonFont5_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow5); }
        private void buttonFont6_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow6); }
        private void buttonFont7_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow7); }
        private void buttonFont8_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow8); }
        private void buttonFont9_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow9); }
        private void buttonFont10_Click(object sender, EventArgs e) { ChooseRowFont(richTextBoxRow10); }

        /// <summary>
        /// A row's check box turns the row on or off (row 1 is always on); a click by the user
        /// marks the profile changed.
        /// </summary>
        private void checkBoxRow_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox)sender;
            // The sender must be one of checkBoxRow2..checkBoxRow10. Its index is then 1..9, which
            // points at the matching row and position list; a box not in the array would give -1.
            int i = Array.IndexOf(RowCheckBoxes(), checkBox);
            Rows()[i].Enabled = checkBox.Checked;
            RowPositions()[i].Enabled = checkBox.Checked;
            // Focused tells a user click apart from code setting Checked, as PrintLabelClear and
            // SelectPrintLabel do. Both cases enable or disable the row, but only a click marks
            // the profile changed.
            if (checkBox.Focused)
            {
                PrintLabelTextBoxChanged();
            }
        }

        /// <summary>
        /// As controlBox_Leave does for the other fields: the text is made fit for SQL; it is set
        /// only when that changes it, so the row keeps its font.
        /// </summary>
        private void richTextBoxRow_Leave(object sender, EventArgs e)
        {
            RichTextBox row = (RichTextBox)sender;
            string text = ProperSqlString(row.Text);
            if (text != row.Text)
            {
                row.Text = text;
            }
        }

        private void PrintLabel_SizeChanged(object sender, EventArgs e)
        {
            PrintLabelResizeForm();
        }

        /// <summary>
        /// The list grows with the form's height; the profile box, the name and the buttons keep
        /// their place, and Close follows the lower right corner.
        /// </summary>
        private void PrintLabelResizeForm()
        {
            // The extra width and height beyond the scaled base size are what the list and Close
            // move by. With both ratios at 1 and both extras at 0, a form 1048 wide and 792 high
            // gives panelWidth 100 and panelHeight 100.
            int panelWidth = this.Size.Width - Convert.ToInt32(this.autoScaleRatioX * 948) - Convert.ToInt32(this.autoScaleExtraX * 0.5);
            int panelHeight = this.Size.Height - Convert.ToInt32(this.autoScaleRatioY * 692) - Convert.ToInt32(this.autoScaleExtraY * 0.5);
            // The width stays at the scaled 150; only the height grows. In the example above the
            // list becomes 730 high.
            listViewPrintLabel.Size = new Size(Convert.ToInt32(this.autoScaleRatioX * 150), Convert.ToInt32(this.autoScaleRatioY * 630) + panelHeight);
            // In the same example, Close moves to 933, 719.
            buttonClose.Location = new Point(Convert.ToInt32(this.autoScaleRatioX * 833) + panelWidth, Convert.ToInt32(this.autoScaleRatioY * 619) + panelHeight);
        }

        private void buttonSaveNew_EnabledChanged(object sender, EventArgs e)
        {
            // Any code that enables this button triggers this check, which disables it again when
            // the user lacks the right. Setting Enabled back to false changes the value only once,
            // so the event does not repeat endlessly.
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

        /// <summary>
        /// Without the right to change or add, the name and the rows can't be edited.
        /// </summary>
        private void ValidateForm()
        {
            // Either the change right or the add right is enough to allow editing.
            bool edit = loggedInUser.CustomerSaveChanges != UserAccess.None || loggedInUser.CustomerSaveNew != UserAccess.None;
            textBoxName.ReadOnly = !edit;
            foreach (RichTextBox row in Rows())
            {
                row.ReadOnly = !edit;
            }
        }

        private void SetControlToolTip(ToolTip toolTip, Control control)
        {
            // Copies the control's text as it is at the moment of the call; later changes to the
            // text do not update the tooltip.
            toolTip.SetToolTip(control, control.Text);
        }

        /// <summary>
        /// The form's own clean-up that Dispose runs first: the designer's components.
        /// </summary>
        private void Remove()
        {
            DisposeComponents();
        }

        private void PrintLabelAddItem(string name)
        {
            // The item's text is the profile name, and SelectPrintLabel later looks the profile up
            // by that text.
            listViewPrintLabel.Items.Add(new ListViewItem(name));
        }

        private void PrintLabelSaved()
        {
            // colorSavedText shows that the name matches what is stored.
            textBoxName.ForeColor = colorSavedText;
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            // Delete is offered only when a profile is loaded, and buttonDelete_EnabledChanged may
            // turn it straight off again.
            buttonDelete.Enabled = currentPrintLabel != "";
        }

        /// <summary>
        /// An empty profile: no name, row 1 alone on, every row empty, left aligned, in the form's
        /// font and black.
        /// </summary>
        private void PrintLabelClear()
        {
            textBoxName.Text = "";
            // With currentPrintLabel empty, PrintLabelSaveChanges and PrintLabelDelete return at
            // once.
            currentPrintLabel = "";
            RichTextBox[] rows = Rows();
            CheckBox[] checkBoxes = RowCheckBoxes();
            for (int i = 0; i < rows.Length; i++)
            {
                rows[i].Text = "";
                // Selecting the empty text makes the font, colour and alignment below apply to
                // whatever is typed next.
                rows[i].SelectAll();
                rows[i].SelectionFont = Font;
                rows[i].SelectionColor = Color.Black;
                rows[i].SelectionAlignment = HorizontalAlignment.Left;
                // strAlignment[0] is the text that SetAlignmentFromString maps to left, matching
                // the alignment set just above.
                RowPositions()[i].Text = strAlignment[0];
                if (checkBoxes[i] != null)
                {
                    // Unchecking raises CheckedChanged only when the box was checked. The two
                    // lines after it disable the row and list in every case.
                    checkBoxes[i].Checked = false;
                    rows[i].Enabled = false;
                    RowPositions()[i].Enabled = false;
                }
            }
            buttonSaveNew.Enabled = false;
            buttonSaveChanges.Enabled = false;
            buttonDelete.Enabled = false;
        }

        /// <summary>
        /// The names of the active profiles, in name order.
        /// </summary>
        private void UpdatePrintLabelList()
        {
            // The list is emptied first so it shows only the rows read now; on an SQL error it
            // stays empty.
            listViewPrintLabel.Items.Clear();
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                // Deleted profiles remain in the table with Active set to False, so they are
                // filtered out here.
                SqlCommand cmd = new SqlCommand("SELECT Name FROM PrintLabel WHERE Active = 'True' ORDER BY Name ASC", conn);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                while (reader.Read())
                {
                    PrintLabelAddItem(reader["Name"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                // The connection is closed on success and on error alike.
                conn.Close();
            }
            ProcessStop();
        }

        /// <summary>
        /// True when an active profile matches the condition (SQL, quotes escaped by the caller).
        /// </summary>
        private bool CheckIfExistPrintLabel(string sqlString)
        {
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            try
            {
                // The caller's condition is appended after AND. Quotes inside it must already be
                // doubled, so a name like O'Neil arrives as 'O''Neil'.
                SqlCommand cmd = new SqlCommand("SELECT Name FROM PrintLabel WHERE Active = 'True' AND " + sqlString, conn);
                conn.Open();
                // HasRows is true when at least one row matches, without reading any of them.
                return cmd.ExecuteReader().HasRows;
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

        /// <summary>
        /// Loads the profile selected in the list into the name and the rows.
        /// </summary>
        private void SelectPrintLabel()
        {
            // With nothing selected, nothing is loaded and the form keeps what it shows.
            if (listViewPrintLabel.SelectedItems.Count == 0)
            {
                return;
            }
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            // boolChangeText stays false while the controls are filled and is set back to true
            // only after a load that succeeds.
            boolChangeText = false;
            ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand("SELECT * FROM PrintLabel WHERE Active = 'True' AND Name = @Name", conn);
                // The name comes from the list item. If two active profiles share a name, only the
                // first row returned is loaded, because Read is called once.
                cmd.Parameters.AddWithValue("@Name", listViewPrintLabel.SelectedItems[0].Text);
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // The ID is kept as text. It is later part of the duplicate-name check and the
                    // @ID parameter.
                    currentPrintLabel = reader["PrintLabelID"].ToString();
                    textBoxName.Text = reader["Name"].ToString();
                    RichTextBox[] rows = Rows();
                    CheckBox[] checkBoxes = RowCheckBoxes();
                    for (int i = 0; i < rows.Length; i++)
                    {
                        int n = i + 1;
                        rows[i].Text = reader["RowText" + n].ToString();
                        rows[i].SelectAll();
                        // GetFontFromString reads the same text form that GetStringFromFont writes
                        // on save.
                        rows[i].SelectionFont = GetFontFromString(reader["RowFont" + n].ToString());
                        // The colour is rebuilt from four stored channels: alpha, red, green and
                        // blue.
                        rows[i].SelectionColor = GetColorFromArgb(Convert.ToInt32(reader["RowColorA" + n]), Convert.ToInt32(reader["RowColorR" + n]), Convert.ToInt32(reader["RowColorG" + n]), Convert.ToInt32(reader["RowColorB" + n]));
                        int position = Convert.ToInt32(reader["RowTextPosition" + n]);
                        rows[i].SelectionAlignment = SetAlignmentFromInt(position);
                        // Only 0 to 2 are valid indexes into strAlignment, so the stored value is
                        // clamped first. For example, -1 shows strAlignment[0] and 5 shows
                        // strAlignment[2].
                        RowPositions()[i].Text = strAlignment[Math.Max(0, Math.Min(2, position))];
                        if (checkBoxes[i] != null)
                        {
                            // Setting Checked from code raises CheckedChanged, which enables or
                            // disables the row. The box has no focus, so this does not mark the
                            // profile changed.
                            checkBoxes[i].Checked = Convert.ToBoolean(reader["RowVisible" + n]);
                        }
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
            // What is shown now equals what is stored, so the save buttons turn off.
            PrintLabelSaved();
            boolChangeText = true;
            ProcessStop();
        }

        /// <summary>
        /// Stores the name and the rows over the loaded profile; the name must not be empty nor
        /// another profile's.
        /// </summary>
        private void PrintLabelSaveChanges()
        {
            if (currentPrintLabel == "")
            {
                return;
            }
            // An empty name and a name in use both stop the save with the same message. The check
            // excludes the profile's own ID, so a profile with ID 7 named A can be saved as A
            // again.
            if (textBoxName.Text.Trim() == "" || CheckIfExistPrintLabel("PrintLabel.Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "' AND PrintLabel.PrintLabelID <> " + currentPrintLabel))
            {
                string message;
                // selectedLanguage picks the text; any code not listed gets the last one.
                if (selectedLanguage == "en") { message = "A profile with the same name already exists."; }
                else if (selectedLanguage == "no") { message = "En profil med samme navn eksisterer allerede."; }
                else if (selectedLanguage == "de") { message = "Der findes allerede en profil med samme navn."; }
                else if (selectedLanguage == "fi") { message = "Saman nimen omaava profiili on jo olemassa."; }
                else { message = "En profil med samma namn existerar redan."; }
                MessageBox.Show(message, GetMessageTitle(message), MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                // The SET list starts with the profile's fields, the loop appends eight columns
                // per row, and the WHERE clause comes last.
                string sql = "UPDATE PrintLabel SET Name = @Name, CompanyID = @CompanyID, DateModified = @DateModified, UserModified = @UserModified";
                cmd.Parameters.AddWithValue("@Name", textBoxName.Text);
                // The company is taken from the name shown in comboBoxCompany, converted to its
                // ID.
                cmd.Parameters.AddWithValue("@CompanyID", GetCompanyID(comboBoxCompany.Text));
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                RichTextBox[] rows = Rows();
                CheckBox[] checkBoxes = RowCheckBoxes();
                for (int i = 0; i < rows.Length; i++)
                {
                    int n = i + 1;
                    // For n = 3 this appends RowVisible3 = @V3 through RowColorB3 = @B3. Ten rows
                    // give 80 parameters, plus four fields and @ID, 85 in total.
                    sql += ", RowVisible" + n + " = @V" + n + ", RowText" + n + " = @T" + n + ", RowFont" + n + " = @F" + n + ", RowTextPosition" + n + " = @P" + n +
                        ", RowColorA" + n + " = @A" + n + ", RowColorR" + n + " = @R" + n + ", RowColorG" + n + " = @G" + n + ", RowColorB" + n + " = @B" + n;
                    Color color = rows[i].SelectionColor;
                    // Row 1 has a null check box, so it is always stored as visible. bool.ToString
                    // gives True or False, the same words the Active column uses.
                    cmd.Parameters.AddWithValue("@V" + n, (checkBoxes[i] == null || checkBoxes[i].Checked).ToString());
                    // The text gets the same conversion as when a row is left.
                    cmd.Parameters.AddWithValue("@T" + n, ProperSqlString(rows[i].Text));
                    cmd.Parameters.AddWithValue("@F" + n, GetStringFromFont(rows[i].SelectionFont));
                    // The integer returned here is the one SetAlignmentFromInt and the
                    // strAlignment index turn back into an alignment on load.
                    cmd.Parameters.AddWithValue("@P" + n, GetAlignmentAsInt(rows[i]));
                    // Each colour channel is stored as an int from 0 to 255.
                    cmd.Parameters.AddWithValue("@A" + n, (int)color.A);
                    cmd.Parameters.AddWithValue("@R" + n, (int)color.R);
                    cmd.Parameters.AddWithValue("@G" + n, (int)color.G);
                    cmd.Parameters.AddWithValue("@B" + n, (int)color.B);
                }
                cmd.CommandText = sql + " WHERE PrintLabelID = @ID";
                cmd.Parameters.AddWithValue("@ID", currentPrintLabel);
                conn.Open();
                cmd.ExecuteNonQuery();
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
            // After a successful update the buttons turn off, the list is reloaded because the
            // name may have changed, and the log entry gets the profile's ID.
            PrintLabelSaved();
            UpdatePrintLabelList();
            InsertLogEntry(SqlTransactionType.Update, "PrintLabel", currentPrintLabel);
            ProcessStop();
        }

        /// <summary>
        /// Marks the loaded profile inactive, after the question when boolMessageDelete is set.
        /// </summary>
        private void PrintLabelDelete()
        {
            if (currentPrintLabel == "")
            {
                return;
            }
            // With boolMessageDelete off, the profile is deleted without asking.
            if (boolMessageDelete)
            {
                string message;
                if (selectedLanguage == "en") { message = "Do you want to delete this profile?"; }
                else if (selectedLanguage == "no") { message = "Vil du slette denne profilen?"; }
                else if (selectedLanguage == "de") { message = "Vil du slette denne profil?"; }
                else if (selectedLanguage == "fi") { message = "Haluatko poistaa tämän profiilin?"; }
                else { message = "Vill du ta bort denna profil?"; }
                // Answering No stops before any change to the database.
                if (MessageBox.Show(this, message, GetMessageTitle(message), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.No)
                {
                    return;
                }
            }
            SqlConnection conn = ConnectToDatabase(databaseConnection2);
            ProcessStart();
            try
            {
                // This is a soft delete: the row stays in the table, and every query here skips it
                // because they all filter on Active = 'True'.
                SqlCommand cmd = new SqlCommand("UPDATE PrintLabel SET Active = 'False', UserModified = @UserModified, DateModified = @DateModified WHERE PrintLabelID = @ID", conn);
                cmd.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                cmd.Parameters.AddWithValue("@ID", currentPrintLabel);
                conn.Open();
                cmd.ExecuteNonQuery();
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
            UpdatePrintLabelList();
            // The log entry must be written before PrintLabelClear empties currentPrintLabel, or
            // it would record an empty ID.
            InsertLogEntry(SqlTransactionType.Delete, "PrintLabel", currentPrintLabel);
            PrintLabelClear();
            ProcessStop();
        }

        /// <summary>
        /// Stores the form's place, size and list column in PrintLabel.frm, as LoadPrintLabelForm
        /// reads them.
        /// </summary>
        private bool SavePrintLabelForm()
        {
            // Any failure, such as a locked file, is retried up to maxSaveAttempts times, with a
            // pause of timeBetweenSaveLoad after each. If every attempt fails, the result is
            // false.
            for (int attempt = 0; attempt < maxSaveAttempts; attempt++)
            {
                try
                {
                    // FileMode.Create makes a new file or empties an existing one. formDirectory
                    // is joined to the file name without a separator, so it must end in one.
                    using (BinaryWriter w = new BinaryWriter(new FileStream(formDirectory + "PrintLabel.frm", FileMode.Create)))
                    {
                        // Every value is written as a length-prefixed string in a fixed order: the
                        // tag, X, Y, width, height, then the column width.
                        w.Write("PrintLabel");
                        w.Write(Location.X.ToString());
                        w.Write(Location.Y.ToString());
                        w.Write(Size.Width.ToString());
                        w.Write(Size.Height.ToString());
                        w.Write(columnHeaderName.Width.ToString());
                    }
                    return true;
                }
                catch (Exception)
                {
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }

        private bool LoadPrintLabelForm()
        {
            for (int attempt = 0; attempt < maxLoadAttempts; attempt++)
            {
                try
                {
                    using (BinaryReader r = new BinaryReader(new FileStream(formDirectory + "PrintLabel.frm", FileMode.Open, FileAccess.Read)))
                    {
                        // The tag is read only to move past it; its value is not checked.
                        r.ReadString();
                        // Text that is not a number makes Convert.ToInt32 throw. That is retried
                        // like any other failure until maxLoadAttempts runs out.
                        Location = new Point(Convert.ToInt32(r.ReadString()), Convert.ToInt32(r.ReadString()));
                        Size = new Size(Convert.ToInt32(r.ReadString()), Convert.ToInt32(r.ReadString()));
                        columnHeaderName.Width = Convert.ToInt32(r.ReadString());
                    }
                    return true;
                }
                catch (Exception ex)
                {
                    // A missing file or folder returns false at once, since waiting would not make
                    // it appear.
                    if (ex is FileNotFoundException || ex is DirectoryNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                }
            }
            return false;
        }
    }
}
