/*
 * Stores the form's settings as a new active row in the Settings table, then turns off every older
 * active row. It also saves and restores the form's screen position in a small binary file,
 * retrying when the file cannot be opened. Control events enable the OK button when a value is
 * edited and switch dependent fields on or off. The order of saving is insert first, then
 * deactivate, and the second step depends on the identity value that the insert returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class DatabaseSettings : Form
    {
        /// <summary>
        /// Save the database settings
        /// </summary>
        private void SaveDatabaseSettings()
        {
            // Each Checked value below is compared with this true flag, which gives the same
            // result as testing Checked on its own.
            bool boolStatus = true;

            // An empty or whitespace-only first price group name is replaced by "PG1" before
            // saving, so that column is never stored blank and the text box shows the default
            // afterwards.
            if (textBoxPriceGroup1.Text.Trim() == "")
            {
                textBoxPriceGroup1.Text = "PG1";
            }

            // File option codes are 1 when the database radio button is checked, 2 when the folder
            // radio button is checked, and 0 when neither is; for example, a checked folder button
            // for customer files gives customerFileOption = 2.
            int noteFileOption;
            int customerFileOption;

            if (radioButtonNoteFileDatabase.Checked == boolStatus)
            {
                noteFileOption = 1;
            }
            else
            {
                noteFileOption = (radioButtonNoteFileFolder.Checked == boolStatus ? 2 : 0);
            }

            if (radioButtonCustomerFileDatabase.Checked == boolStatus)
            {
                customerFileOption = 1;
            }
            else
            {
                customerFileOption = (radioButtonCustomerFileFolder.Checked == boolStatus ? 2 : 0);
            }

            // Insert with database connection
            System.Data.SqlClient.SqlConnection sqlConnection1 = new System.Data.SqlClient.SqlConnection();
            // The same connection object serves both the insert below and the later update, and it
            // is opened and closed around each of them.
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            // identityNo stays empty unless the insert returns a row, and the deactivation step is
            // skipped in that case, so a failed insert leaves the previous settings active.
            string identityNo = "";
            try
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Connection = sqlConnection1;
                cmd.CommandType = System.Data.CommandType.Text;
                DateTime dateTimeStart = DateTime.Now, dateTimeEnd = DateTime.Now;
                string sqlSearch = "";
                // The statement has 68 fragments: index 0 lists the columns, 1 opens VALUES with a
                // literal true for Active, each even index from 2 to 66 holds one of 33 parameter
                // names, each odd index between them holds a comma separator, and 67 closes the
                // list; the parameters must follow the column order, so a new column needs a
                // larger array and renumbered slots.
                string[] sqlList = new string[68];
                sqlList[0] = "INSERT INTO [Settings] ([Active],[CustomerNumberMin],[CustomerNumberIncrement],[CustomerNumberGenerate],[TicketNumberMin],[TicketNumberIncrement],[PriceGroupName1],[PriceGroupName2],[PriceGroupName3],[PriceGroupName4],[PriceGroupName5],[OrderNumberMin],[OrderNumberIncrement],[OrderNumberUseSeparate],[OrderAgreementNumberMin],[OrderAgreementNumberIncrement],[OrderFeeNumberMin],[OrderFeeNumberIncrement],[BillNumberMin],[BillNumberIncrement],[CreditBillNumberMin],[CreditBillNumberIncrement],[BillRemindMax],[BillRemindFee],[BillRemindMaxOneFee],[BillRemindRebill],[BillRemindUpdate],[BillRemindUpdateDescription],[NoteFileOption],[NoteFileFolder],[CustomerFileOption],[CustomerFileFolder],[DateCreated],[UserCreated]) ";
                sqlList[1] = "VALUES('True', ";
                sqlList[2] = AddSqlParameter(cmd, "@CustomerNumberMin", textBoxCustomerNumberMin.Text);
                sqlList[3] = ", ";
                // Numeric and boolean values are passed as strings, for example "5" or "True", and
                // conversion to each column's type is left to SQL Server.
                sqlList[4] = AddSqlParameter(cmd, "@CustomerNumberIncrement", numericUpDownCustomerNumberIncreament.Value.ToString());
                sqlList[5] = ", ";
                sqlList[6] = AddSqlParameter(cmd, "@CustomerNumberGenerate", checkBoxCustomerNumberGenerate.Checked.ToString());
                sqlList[7] = ", ";
                sqlList[8] = AddSqlParameter(cmd, "@TicketNumberMin", textBoxTicketNumberMin.Text);
                sqlList[9] = ", ";
                sqlList[10] = AddSqlParameter(cmd, "@TicketNumberIncrement", numericUpDownTicketNumberIncreament.Value.ToString());
                sqlList[11] = ", ";
                sqlList[12] = AddSqlParameter(cmd, "@PriceGroupName1", textBoxPriceGroup1.Text);
                sqlList[13] = ", ";
                sqlList[14] = AddSqlParameter(cmd, "@PriceGroupName2", textBoxPriceGroup2.Text);
                sqlList[15] = ", ";
                sqlList[16] = AddSqlParameter(cmd, "@PriceGroupName3", textBoxPriceGroup3.Text);
                sqlList[17] = ", ";
                sqlList[18] = AddSqlParameter(cmd, "@PriceGroupName4", textBoxPriceGroup4.Text);
                sqlList[19] = ", ";
                sqlList[20] = AddSqlParameter(cmd, "@PriceGroupName5", textBoxPriceGroup5.Text);
                sqlList[21] = ", ";
                sqlList[22] = AddSqlParameter(cmd, "@OrderNumberMin", textBoxOrderNumberMin.Text);
                sqlList[23] = ", ";
                sqlList[24] = AddSqlParameter(cmd, "@OrderNumberIncrement", numericUpDownOrderNumberIncreament.Value.ToString());
                sqlList[25] = ", ";
                sqlList[26] = AddSqlParameter(cmd, "@OrderNumberUseSeparate", checkBoxOrderNumberSeparate.Checked.ToString());
                sqlList[27] = ", ";
                sqlList[28] = AddSqlParameter(cmd, "@OrderAgreementNumberMin", textBoxAgreementNumberMin.Text);
                sqlList[29] = ", ";
                sqlList[30] = AddSqlParameter(cmd, "@OrderAgreementNumberIncrement", numericUpDownAgreementNumberIncreament.Value.ToString());
                sqlList[31] = ", ";
                sqlList[32] = AddSqlParameter(cmd, "@OrderFeeNumberMin", textBoxFeeNumberMin.Text);
                sqlList[33] = ", ";
                sqlList[34] = AddSqlParameter(cmd, "@OrderFeeNumberIncrement", numericUpDownFeeNumberIncreament.Value.ToString());
                sqlList[35] = ", ";
                sqlList[36] = AddSqlParameter(cmd, "@BillNumberMin", textBoxBillNumberMin.Text);
                sqlList[37] = ", ";
                sqlList[38] = AddSqlParameter(cmd, "@BillNumberIncrement", numericUpDownBillNumberIncreament.Value.ToString());
                sqlList[39] = ", ";
                sqlList[40] = AddSqlParameter(cmd, "@CreditBillNumberMin", textBoxCreditBillNumberMin.Text);
                sqlList[41] = ", ";
                sqlList[42] = AddSqlParameter(cmd, "@CreditBillNumberIncrement", numericUpDownCreditBillNumberIncreament.Value.ToString());
                sqlList[43] = ", ";
                sqlList[44] = AddSqlParameter(cmd, "@BillRemindMax", numericUpDownBillRemindMax.Value.ToString());
                sqlList[45] = ", ";
                sqlList[46] = AddSqlParameter(cmd, "@BillRemindFee", numericUpDownBillRemindFee.Value.ToString());
                sqlList[47] = ", ";
                sqlList[48] = AddSqlParameter(cmd, "@BillRemindMaxOneFee", checkBoxBillRemind.Checked.ToString());
                sqlList[49] = ", ";
                sqlList[50] = AddSqlParameter(cmd, "@BillRemindRebill", checkBoxBillRemindRebill.Checked.ToString());
                sqlList[51] = ", ";
                sqlList[52] = AddSqlParameter(cmd, "@BillRemindUpdate", checkBoxBillRemindUpdate.Checked.ToString());
                sqlList[53] = ", ";
                sqlList[54] = AddSqlParameter(cmd, "@BillRemindUpdateDescription", textBoxBillRemindUpdate.Text);
                sqlList[55] = ", ";
                sqlList[56] = AddSqlParameter(cmd, "@NoteFileOption", noteFileOption.ToString());
                sqlList[57] = ", ";
                sqlList[58] = AddSqlParameter(cmd, "@NoteFileFolder", textBoxNoteFileFolder.Text);
                sqlList[59] = ", ";
                sqlList[60] = AddSqlParameter(cmd, "@CustomerFileOption", customerFileOption.ToString());
                sqlList[61] = ", ";
                sqlList[62] = AddSqlParameter(cmd, "@CustomerFileFolder", textBoxCustomerFileFolder.Text);
                sqlList[63] = ", ";
                // The creation time is taken just before use and converted by
                // ConvertToSqlDateTime, then stored with the logged-in user's name.
                dateTimeStart = DateTime.Now;
                sqlList[64] = AddSqlParameter(cmd, "@DateCreated", ConvertToSqlDateTime(dateTimeStart));
                sqlList[65] = ", ";
                sqlList[66] = AddSqlParameter(cmd, "@UserCreated", loggedInUser.UserName);
                // @@identity returns the last identity value created in this session, and it is
                // read back under the alias IdentityNo so that the update below can treat it as
                // the new row's SettingsID.
                sqlList[67] = "); select @@identity as IdentityNo";

                sqlSearch = string.Concat(sqlList);

                cmd.CommandText = string.Format(sqlSearch, this.Name);
                sqlConnection1.Open();
                var reader = cmd.ExecuteReader();
                string executedSqlStatement = "";
                // Only the first row is read, and the identity is kept as a string for the next
                // parameter.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    identityNo = reader["IdentityNo"].ToString();
                }
            }
            catch (System.Data.SqlClient.SqlException sqlError)
            {
                // Only SqlException is handled here, through SqlExceptionError; the finally block
                // closes the connection on every path.
                SqlExceptionError(sqlError);
            }
            finally
            {
                sqlConnection1.Close();
            }

            // Update (disable) the rest of the active settings
            if (identityNo != "")
            {
                try
                {
                    System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                    cmd.Connection = sqlConnection1;
                    cmd.CommandType = System.Data.CommandType.Text;
                    string sqlUpdate = "";
                    // Every other row marked 'True' is set to 'False' and the new row is excluded,
                    // so after a successful update the new row is the only active settings row.
                    sqlUpdate = "UPDATE Settings SET Active = 'False'  WHERE Active = 'True' AND SettingsID != @SettingsID";
                    cmd.Parameters.AddWithValue("@SettingsID", identityNo);
                    cmd.CommandText = string.Format(sqlUpdate, this.Name);
                    sqlConnection1.Open();
                    int n = cmd.ExecuteNonQuery();
                }
                catch (System.Data.SqlClient.SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                }
                finally
                {
                    sqlConnection1.Close();
                }
            }
        }

        /// <summary>
        /// Adds a parameter with the given value to the command and returns its name.
        /// </summary>
        private static string AddSqlParameter(System.Data.SqlClient.SqlCommand cmd, string name, string value)
        {
            // A null value becomes an empty string so that each parameter carries a value;
            // returning the name lets the caller add the parameter and its placeholder in one
            // expression.
            cmd.Parameters.AddWithValue(name, value ?? "");
            return name;
        }

        /// <summary>
        /// Saves the position of the form.
        /// </summary>
        /// <returns>true if saving succesful</returns>
        private bool SaveDatabaseSettingsForm()
        {
            // Up to maxSaveAttempts tries are made to create or overwrite DbdSet.frm in
            // formDirectory; it holds three length-prefixed strings, a tag followed by X and Y,
            // and LoadDatabaseSettingsForm reads them back in the same order.
            System.IO.FileStream fileStream = null;
            int numberIfAttempts = 0;
            while (numberIfAttempts < maxSaveAttempts)
            {
                try
                {
                    fileStream = new System.IO.FileStream(formDirectory + "DbdSet.frm", System.IO.FileMode.Create);
                    System.IO.BinaryWriter binaryWriter = new System.IO.BinaryWriter(fileStream);
                    binaryWriter.Write("DbdSet");
                    binaryWriter.Write(Location.X.ToString());
                    binaryWriter.Write(Location.Y.ToString());
                    fileStream.Close();
                    return true;
                }
                catch (System.Exception) // Om filen redan används...
                {
                    try
                    {
                        // fileStream is still null if the constructor failed on the first try, and
                        // this inner catch absorbs the resulting error.
                        fileStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    // Thread.Sleep takes milliseconds, so timeBetweenSaveLoad sets the pause
                    // before the next attempt.
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                numberIfAttempts++;
            }
            // This point is reached only after every attempt has failed, so the method reports
            // false.
            try
            {
                fileStream.Close();
            }
            catch (System.Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// Loads the position of the form from the file 'DbdSet.frm'.
        /// If the file doesn't exist, the current position is kept.
        /// </summary>
        /// <returns>true if loading succesful.</returns>
        private bool LoadDatabaseSettingsForm()
        {
            System.IO.FileStream fileStream = null;
            int numberIfAttempts = 0;
            while (numberIfAttempts < maxLoadAttempts)
            {
                try
                {
                    fileStream = new System.IO.FileStream(formDirectory + "DbdSet.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    System.IO.BinaryReader binaryReader = new System.IO.BinaryReader(fileStream);
                    // The first string is the tag, and it is skipped without being checked.
                    binaryReader.ReadString();
                    // Coordinates are parsed with Convert.ToInt16, so "120" becomes 120, while
                    // non-numeric text or a value outside -32768 to 32767 throws and sends control
                    // to the retry path.
                    this.Location = new System.Drawing.Point((int)System.Convert.ToInt16(binaryReader.ReadString()), (int)System.Convert.ToInt16(binaryReader.ReadString()));
                    fileStream.Close();
                    return true;
                }
                catch (System.Exception ex) // Om det inde finns en sparad fil, tom på filen o s v.
                {
                    try
                    {
                        fileStream.Close();
                    }
                    catch (System.Exception)
                    {
                    }
                    // A missing file ends the method at once with false and keeps the current
                    // position; other errors, such as a truncated file or a locked file, are
                    // retried after a pause until maxLoadAttempts is reached.
                    if (ex is System.IO.FileNotFoundException)
                        return false;
                    System.Threading.Thread.Sleep(timeBetweenSaveLoad);
                }
                numberIfAttempts++;
            }
            return false;
        }

        /// <summary>
        /// Save the settings in the database, close the form.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            // The form closes after the save whether or not it succeeded, because SQL errors are
            // reported inside SaveDatabaseSettings and not passed back.
            SaveDatabaseSettings();
            CloseForm();
        }

        /// <summary>
        /// Close the form.
        /// </summary>
        private void buttonCancel_Click(object sender, System.EventArgs e)
        {
            CloseForm();
        }

        /// <summary>
        /// The agreement and fee number fields can be edited only while separate order numbers are
        /// selected; when the box is cleared, their values stay in the controls and are still
        /// saved.
        /// </summary>
        private void checkBoxOrderNumberSeparate_CheckedChanged(object sender, EventArgs e)
        {
            bool boolStatus = true;
            if (checkBoxOrderNumberSeparate.Checked == boolStatus)
            {
                this.textBoxAgreementNumberMin.Enabled = true;
                this.numericUpDownAgreementNumberIncreament.Enabled = (bool)boolStatus;
                this.textBoxFeeNumberMin.Enabled = (bool)boolStatus;
                this.numericUpDownFeeNumberIncreament.Enabled = (bool)boolStatus;
            }
            else
            {
                this.textBoxAgreementNumberMin.Enabled = false;
                this.numericUpDownAgreementNumberIncreament.Enabled = false;
                this.textBoxFeeNumberMin.Enabled = false;
                this.numericUpDownFeeNumberIncreament.Enabled = false;
            }
        }

        private void numericUpDownBillRemindMax_ValueChanged(object sender, EventArgs e)
        {
            // The reminder fee's upper limit follows the maximum reminder count; NumericUpDown
            // clamps a larger current value, so lowering the count from 5 to 3 reduces a fee of 4
            // to 3.
            numericUpDownBillRemindFee.Maximum = numericUpDownBillRemindMax.Value;
            ValueChanged();
        }

        private void numericUpDown_ValueChanged(object sender, EventArgs e)
        {
            ValueChanged();
        }

        private void textBox_TextChanged(object sender, EventArgs e)
        {
            ValueChanged();
        }

        /// <summary>
        /// Several controls share these handlers, so any edit makes the OK button available.
        /// </summary>
        private void ValueChanged()
        {
            this.buttonOK.Enabled = true;
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            bool boolStatus = true;
            // A change counts only while the box has focus, so Checked values set from code, for
            // example when loading settings, do not enable OK.
            if (((System.Windows.Forms.Control)sender).Focused == boolStatus)
            {
                ValueChanged();
            }
        }

        private void buttonNoteFileBrowse_Click(object sender, EventArgs e)
        {
            // A path is accepted only when the dialog returns OK and the path is not empty, so
            // cancelling keeps the existing folder text.
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK && !String.IsNullOrEmpty(folderBrowserDialog.SelectedPath))
            {
                textBoxNoteFileFolder.Text = folderBrowserDialog.SelectedPath;
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The form fields are filled again through LoadDatabaseSettingsToForm.
            LoadDatabaseSettingsToForm();
        }
    }
}
