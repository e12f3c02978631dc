/*
 * Saves the label profile shown in the form as a new PrintLabel row. A name that already exists is
 * refused with a message in the selected language. Otherwise one INSERT stores the active flag,
 * the name, the company, and ten rows of visibility, text, font, alignment and ARGB colour taken
 * from the check boxes and rich text boxes, plus the audit dates and user. The same batch reads
 * back the new identity into currentPrintLabel, which later steps use to add the name to the list
 * and write a log entry.
 */
namespace Ekonomi
{
    #region USING

    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing;
    using System.Windows.Forms;

    #endregion USING

    public partial class PrintLabel : Form
    {
        #region PUBLIC METHODS

        #region DataBoundItems

        #region FROM DATABASE

        #endregion FROM DATABASE

        #region TO DATABASE

        /// <summary>
        /// Takes no arguments and reads everything from form controls and shared fields. It leaves
        /// currentPrintLabel set to the new row's id when the database returns one.
        /// </summary>
        void PrintLabelSaveNew()
        {
            bool yes = true;

            // The name is trimmed and each single quote is doubled before it goes into the
            // condition. For example, O'Brien becomes O''Brien, so the quote stays inside the
            // literal.
            if (CheckIfExistPrintLabel("PrintLabel.Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "'") == yes)

            {
                string message;

                // Each known selectedLanguage code picks its own text. Any other value, including
                // null, falls through to the final else branch.
                if (selectedLanguage == "en") { message = "A profile with the same name already exists."; }
                else if (selectedLanguage == "no") { message = "En profil med samme navn eksisterer allerede."; }
                else if (selectedLanguage == "de") { message = "Der findes allerede en profil med samme navn."; }
                else if (selectedLanguage == "fi") { message = "Saman nimen omaava profiili on jo olemassa."; }
                else { message = "En profil med samma namn existerar redan."; }

                // The title comes from GetMessageTitle for the chosen message. The return below
                // stops before any connection is opened or ProcessStart runs.
                MessageBox.Show(message, GetMessageTitle(message),
                    MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            SqlConnection conn = new SqlConnection();

            // The connection comes back closed. It is opened just before execution and closed in
            // the finally block, so it is never left open on either path.
            SqlConnection DbConn = ConnectToDatabase(databaseConnection2);

            // The company id is looked up from the combo box's display text and written into the
            // statement as a quoted literal.
            string companyID = GetCompanyID(comboBoxCompany.Text);

            // ProcessStart is paired with ProcessStop at the end of the method. That end is
            // reached only when no SqlException was caught.
            ProcessStart();

            FontConverter fc = new FontConverter();

            try
            {
                SqlCommand CmdDb = new SqlCommand();
                CmdDb.Connection = DbConn;
                CmdDb.CommandType = CommandType.Text;
                DateTime dateCreated;
                DateTime dateModified;
                // Both stamps come from two separate DateTime.Now calls, so they can differ by a
                // few ticks.
                dateCreated = DateTime.Now;
                dateModified = DateTime.Now;

                SqlDataReader reader;
                string rowSql = "";

                // Builds the 80 row column names, 8 per row for rows 1 to 10. Each row lists
                // visibility, text, font, position and the A, R, G, B colour channels, and every
                // name ends with a comma. For i = 1 this yields
                // "[RowVisible1],[RowText1],...,[RowColorB1],". The trailing comma is what
                // separates the last row column from [DateCreated] in the INSERT.
                for (int i = 1; i < 11; i++)
                {
                    rowSql = rowSql + "[RowVisible" + i + "]" + ",";
                    rowSql = rowSql + "[RowText" + i + "]" + ",";
                    rowSql = rowSql + "[RowFont" + i + "]" + ",";
                    rowSql = rowSql + "[RowTextPosition" + i + "]" + ",";
                    rowSql = rowSql + "[RowColorA" + i + "]" + ",";
                    rowSql = rowSql + "[RowColorR" + i + "]" + ",";
                    rowSql = rowSql + "[RowColorG" + i + "]" + ",";
                    rowSql = rowSql + "[RowColorB" + i + "]" + ",";
                }

                // The VALUES list must keep exactly the same order as the column list: Active,
                // Name, CompanyID, then for each row visibility, text, font, alignment, A, R, G,
                // B. Every value except @Name is wrapped in single quotes. Row 1's visibility is
                // always the literal True. Rows 2 to 10 use checkBoxRowN.Checked, whose text form
                // is True or False. Font and colour come from SelectionFont and SelectionColor, so
                // only the formatting at each box's current selection or caret is stored. Each
                // colour channel is a byte from 0 to 255.
                string sqlCommand = "INSERT INTO [PrintLabel] ([Active]," +
                                                           "[Name]," +
                                                           "[CompanyID]," +
                                                           "" + rowSql + "" +
                                                           "[DateCreated]," +
                                                           "[DateModified]," +
                                                           "[UserCreated]," +
                                                           "[UserModified])" +
                                    " VALUES('" +
                                            "" + "True" + "', " +
                                            "@Name, '" +
                                            "" + companyID + "', '" +

                                                    "" + "True" + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow1.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow1.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow1) + "', '" +
                                                    "" + richTextBoxRow1.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow1.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow1.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow1.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow2.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow2.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow2.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow2) + "', '" +
                                                    "" + richTextBoxRow2.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow2.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow2.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow2.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow3.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow3.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow3.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow3) + "', '" +
                                                    "" + richTextBoxRow3.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow3.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow3.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow3.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow4.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow4.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow4.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow4) + "', '" +
                                                    "" + richTextBoxRow4.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow4.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow4.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow4.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow5.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow5.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow5.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow5) + "', '" +
                                                    "" + richTextBoxRow5.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow5.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow5.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow5.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow6.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow6.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow6.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow6) + "', '" +
                                                    "" + richTextBoxRow6.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow6.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow6.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow6.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow7.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow7.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow7.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow7) + "', '" +
                                                    "" + richTextBoxRow7.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow7.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow7.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow7.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow8.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow8.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow8.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow8) + "', '" +
                                                    "" + richTextBoxRow8.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow8.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow8.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow8.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow9.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow9.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow9.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow9) + "', '" +
                                                    "" + richTextBoxRow9.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow9.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow9.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow9.SelectionColor.B + "', '" +
                                                    "" + checkBoxRow10.Checked + "', '" +
                                                    "" + ProperSqlString(richTextBoxRow10.Text) + "', '" +
                                                    "" + GetStringFromFont(richTextBoxRow10.SelectionFont) + "', '" +
                                                    "" + GetAlignmentAsInt(richTextBoxRow10) + "', '" +
                                                    "" + richTextBoxRow10.SelectionColor.A + "', '" +
                                                    "" + richTextBoxRow10.SelectionColor.R + "', '" +
                                                    "" + richTextBoxRow10.SelectionColor.G + "', '" +
                                                    "" + richTextBoxRow10.SelectionColor.B + "', '" +

                                            "" + ConvertToSqlDateTime(dateCreated) + "', '" +
                                            "" + ConvertToSqlDateTime(dateModified) + "', '" +
                                            "" + loggedInUser.UserName + "', '" +
                                            "" + loggedInUser.UserName + "');" +
                                            " select @@identity as IdentityNo";

                // The batch ends with a select of @@identity. This returns the identity generated
                // by the INSERT in the same call, without a second round trip.
                CmdDb.CommandText = sqlCommand;
                // Only the name is sent as a parameter. It uses the box text as typed, without the
                // Trim applied in the duplicate check.
                CmdDb.Parameters.AddWithValue("@Name", textBoxName.Text);
                DbConn.Open();
                // The INSERT produces no result set, so the reader is positioned on the IdentityNo
                // select.
                reader = CmdDb.ExecuteReader();
                // If the select returns no row, currentPrintLabel keeps whatever value it had
                // before this call.
                if (reader.HasRows)
                {
                    reader.Read();
                    // The identity is stored as a string, the form in which it is later passed to
                    // InsertLogEntry.
                    currentPrintLabel = reader["IdentityNo"].ToString();
                }

                // Runs only after ExecuteReader and the identity read succeed, while the
                // connection is still open.
                PrintLabelSaved();
            }

            catch (SqlException error)

            {
                // After the handler runs, the return still passes through the finally block, so
                // the connection is closed. The list update, the log entry and ProcessStop are not
                // reached.
                SqlExceptionError(error);
                return;
            }

            finally
            {
                // Runs on both the success path and the SqlException path.
                DbConn.Close();
            }

            // Adds the name exactly as typed, untrimmed, matching the value stored through @Name.
            // This happens after the connection is closed.
            PrintLabelAddItem(textBoxName.Text);

            // Records the insert against the PrintLabel table using the identity read back from
            // the batch.
            InsertLogEntry(SqlTransactionType.Insert, "PrintLabel", currentPrintLabel);
            // Ends the process started before the try block, on the successful path only.
            ProcessStop();
        }

        #endregion TO DATABASE

        #endregion DataBoundItems

        #region ClientAppToolStrip

        #region Accept (Save)

        #endregion Accept (Save)

        #region Close (or Exit)

        #endregion Close (or Exit)

        #region Cancel

        #endregion Cancel

        #region Edit

        #endregion Edit

        #region Help (About)

        #endregion Help (About)

        #region Save

        #endregion Save

        #region Back

        #endregion Back

        #region Forward

        #endregion Forward

        #region New

        #endregion New

        #region Delete

        #endregion Delete

        #region Print

        #endregion Print

        #region Mail

        #endregion Mail

        #region Archive

        #endregion Archive

        #region Filter

        #endregion Filter

        #region List

        #endregion List

        #endregion ClientAppToolStrip

        #region WindowsAppMethods

        #region CheckBoxes

        #endregion CheckBoxes

        #region NAVIGATE

        #endregion NAVIGATE

        #region CUSTOM BUTTONS used for special Actions

        #endregion CUSTOM BUTTONS used for special Actions

        #region QUICK SEARCHBOX And Button

        #endregion QUICK SEARCHBOX And Button

        #region DataBound ComboBoxes

        #endregion DataBound ComboBoxes

        #region LISTVIEW

        #endregion LISTVIEW

        #endregion WindowsAppMethods

        #region SUBTABS

        #endregion SUBTABS

        #endregion PUBLIC METHODS
    }
}
