/*
 * Maintains OCR profiles stored in the OCRProfile table through a Windows Forms dialog: it lists
 * active profile names, inserts a placeholder profile, loads a chosen profile into the controls,
 * writes edits back and deactivates profiles by setting Active to 'False' instead of removing
 * rows. Control starts in UI events: clicking the list saves the profile in the controls before
 * loading the clicked one, leaving the name box checks for a duplicate and then saves, and the New
 * button inserts a row and loads it by its new identity. The field currentProfile holds the ID of
 * the profile shown in the controls, and the save, delete and log calls all key on it. Each
 * database method opens its own connection from ConnectToDatabase(databaseConnection2), passes any
 * SqlException to SqlExceptionError and closes the connection in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class OCRSettings : Form
    {
        #region Form Scaling

        /// <summary>
        /// Lays out the controls for the current form size against a design size of 768 by 565
        /// scaled by autoScaleRatioX and autoScaleRatioY. Half of any extra width goes to the
        /// profile list and half to the profile group beside it, while the Close button follows the
        /// full change. Example with ratio 1 and no extra: a width of 868 gives changeX 100 and
        /// changeXhalf 50, so listViewOcr becomes 228 wide, groupBoxProfile moves from x 196 to 246
        /// and widens to 594, and buttonClose moves to x 764.
        /// </summary>
        private void OCRSettingsResizeForm()
        {
            // The change is negative when the form is smaller than the scaled design size, and
            // Convert.ToInt16 throws OverflowException if the difference falls outside the short
            // range.
            var changeX = Convert.ToInt16(Size.Width - Convert.ToInt32(autoScaleRatioX * 768) - Convert.ToInt32(autoScaleExtraX * 0.5));
            var changeY = Convert.ToInt16(Size.Height - Convert.ToInt32(autoScaleRatioY * 565) - Convert.ToInt32(autoScaleExtraY * 0.5));
            // Integer division truncates toward zero, so an odd change of 101 gives 50 to each
            // half and the remaining pixel is dropped.
            var changeXhalf = Convert.ToInt16(changeX / 2);
            var changeYhalf = Convert.ToInt16(changeY / 2);

            // The list takes the full vertical change because it fills the height of the form on
            // the left.
            listViewOcr.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 178) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 468) + changeY));
            groupBoxProfile.Location = new Point(Convert.ToInt32(autoScaleRatioX * 196) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 41));
            groupBoxProfile.Size = new Size(Convert.ToInt32(autoScaleRatioX * 544) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 445) + changeY);
            // The company and currency groups are stacked inside the profile group, so each takes
            // half the vertical change and the currency group is pushed down by the same half.
            groupBoxCompany.Size = new Size(Convert.ToInt32(autoScaleRatioX * 290) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 231) + changeYhalf);
            groupBoxCurrency.Location = new Point(Convert.ToInt32(autoScaleRatioX * 248), Convert.ToInt32(autoScaleRatioY * 256) + changeYhalf);
            groupBoxCurrency.Size = new Size(Convert.ToInt32(autoScaleRatioX * 290) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 183) + changeYhalf);
            listViewCompany.Size = new Size(Convert.ToInt32(autoScaleRatioX * 172) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 179) + changeYhalf);
            listViewCurrency.Size = new Size(Convert.ToInt32(autoScaleRatioX * 172) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 165) + changeYhalf);

            // New and Delete sit above the profile group and move right with it by the half width
            // change.
            buttonNew.Location = new Point(Convert.ToInt32(autoScaleRatioX * 196) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 12));
            buttonDelete.Location = new Point(Convert.ToInt32(autoScaleRatioX * 277) + changeXhalf, Convert.ToInt32(autoScaleRatioY * 12));
            // Close is held to the bottom-right corner by the full change on both axes.
            buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 664) + changeX, Convert.ToInt32(autoScaleRatioY * 492) + changeY);
        }

        #endregion

        #region Event Procedures

        /// <summary>
        /// Creating a profile runs entirely through SaveNew, which checks for a duplicate name,
        /// inserts the row, reloads the list and loads the new profile.
        /// </summary>
        private void buttonNew_Click(object sender, EventArgs e)
        {
            SaveNew();
        }
        /// <summary>
        /// Deactivates the profile in currentProfile together with its company and currency links,
        /// after an optional confirmation, then logs the change and refreshes the list.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            var plural = true;
            // The confirmation is asked only when boolMessageDelete is true; otherwise the delete
            // runs at once.
            if (boolMessageDelete == plural)
            {
                string strMessage;
                string strQuestion;

                // The question text is chosen by selectedLanguage; "en", "no", "de" and "fi" have
                // their own text and any other code gets the last branch.
                if (selectedLanguage == "en")
                {
                    strQuestion = "Do you want to delete this profile?";
                }
                else if (selectedLanguage == "no")
                {
                    strQuestion = "Vil du slette denne profilen?";
                }
                else if (selectedLanguage == "de")
                {
                    strQuestion = "Vil du slette denne profil?";
                }
                else if (selectedLanguage == "fi")
                {
                    strQuestion = "Haluatko poistaa tämän profiilin?";
                }
                else
                {
                    strQuestion = "Vill du ta bort denna profil?";
                }
                // Answering No returns before any connection is made, so nothing in the database
                // changes. The assignment inside the call passes the question text to
                // GetMessageTitle.
                if (MessageBox.Show(this, strQuestion, GetMessageTitle(strMessage = strQuestion), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.No) { return; }
            }

            var myConnection = new SqlConnection();
            var myCommand = default(SqlCommand);
            SqlConnection myConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;

                myCommand.CommandType = CommandType.Text;
                DateTime timeNow = DateTime.Now;
                DateTime timeNowLastModified = timeNow;
                string strSQL = "";

                // One batch runs three UPDATE statements that share the same @OCRProfileID
                // parameter, so the profile and its company and currency rows are deactivated by a
                // single ExecuteNonQuery. The modified date is written into the text from
                // ConvertToSqlDateTime, while the user and the ID go in as parameters.
                strSQL = "UPDATE OCRProfile SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(timeNow) + "', UserModified = @UserModified WHERE OCRProfileID = @OCRProfileID ; UPDATE OCRProfileCompany SET Active = 'False' WHERE OCRProfileID = @OCRProfileID ; UPDATE OCRProfileCurrency SET Active = 'False' WHERE OCRProfileID = @OCRProfileID";
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");

                // CommandText goes through string.Format with the form's Name, so any literal
                // brace added to this SQL would be read as a format item.
                myCommand.CommandText = string.Format(strSQL, Name);
                myConnection2.Open();
                var recordsAffected = myCommand.ExecuteNonQuery();
            }

            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                // On a SQL error the method returns after the finally block has closed the
                // connection, so no log entry is written and the list and form are left as they
                // were.
                return;
            }
            finally
            {
                myConnection2.Close();
            }

            // The log entry is written while currentProfile still holds the deactivated ID, and
            // UpdateList then reloads only active names, so the deleted profile leaves the list.
            InsertLogEntry(SqlTransactionType.Delete, "OCRProfile", currentProfile);
            UpdateList();
            ClearForm();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }
        #endregion

        #region Form Procedures
        /// <summary>
        /// Inserts a new active profile with default settings, reads back its identity into
        /// currentProfile, then reloads the list and loads that row so the user can name it at
        /// once.
        /// </summary>
        private void SaveNew()
        {
            // An active profile already named newString means an unrenamed new profile exists, so
            // the user is told to rename it and nothing is inserted.
            if (!string.IsNullOrEmpty(CheckIfProfileExists("Name = @Name", new[] { new SqlParameter("@Name", newString ?? "") })))
            {
                string strMessage;
                string strQuestion;

                if (selectedLanguage == "en")
                {
                    strQuestion = "A new profile already exists. The name of this profile must be changed before a new profile can be added.";
                }
                else if (selectedLanguage == "no")
                {
                    strQuestion = "En ny profil eksisterer allerede. Navnet på denne profilen må endres før en ny profil kan legges til.";
                }
                else if (selectedLanguage == "de")
                {
                    strQuestion = "Der findes allerede en ny profil. Navnet på denne profil skal ændres, før en ny profil kan tilføjes.";
                }
                else if (selectedLanguage == "fi")
                {
                    strQuestion = "Uusi profiili on jo olemassa. Tämän profiilin nimeä on muutettava ennen uuden profiilin lisäämistä.";
                }
                else
                {
                    strQuestion = "En ny profil existerar redan. Namnet på denna måste ändras innan en ny profil kan läggas till.";
                }
                MessageBox.Show(strQuestion, GetMessageTitle(strMessage = strQuestion), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            var myConnection = new SqlConnection();
            var myCommand = default(SqlCommand);
            SqlDataReader mySQLReader = default(SqlDataReader);
            SqlConnection myConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;

                myCommand.CommandType = CommandType.Text;
                DateTime timeNow = DateTime.Now;
                DateTime timeNowLastModified = timeNow;
                var timeNowDateModified = DateTime.Now;
                string strSQL = "";

                // The VALUES list matches the column list in order: Active 'True', Name '--Ny--',
                // the three number parts 'False', their orders '0', their length checks 'False',
                // their lengths 5, LengthMin 5, LengthMax 10, an empty StartFill, Fill
                // '0000000000', FillPosition 0, then FillRandom, CheckLength and CheckModulus
                // 'False' and Modulus 0. The trailing select @@identity in the same batch returns
                // the key of the inserted row as IdentityNo.
                strSQL = "INSERT INTO[OCRProfile] ([Active],[Name],[CustomerNumber],[BillNumber],[OrganisationNumber],[CustomerNumberOrder],[BillNumberOrder],[OrganisationNumberOrder],[CustomerNumberLength],[BillNumberLength],[OrganisationNumberLength],[CustomerNumberLengthInt],[BillNumberLengthInt],[OrganisationNumberLengthInt],[LengthMin],[LengthMax],[StartFill],[Fill],[FillPosition],[FillRandom],[CheckLength],[CheckModulus],[Modulus],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', '" + "--Ny--" + "', '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + "0" + "', '" + "0" + "', '" + "0" + "', '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + "5" + "', '" + "5" + "', '" + "5" + "', '" + "5" + "', '" + "10" + "', '" + "" + "', '" + "0000000000" + "', '" + "0" + "', '" + "False" + "', '" + "False" + "', '" + "False" + "', '" + "0" + "', '" + ConvertToSqlDateTime(timeNow) + "', '" + ConvertToSqlDateTime(timeNowDateModified) + "', @UserCreated, @UserModified); select @@identity as IdentityNo";
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myCommand.CommandText = string.Format(strSQL, Name);
                myConnection2.Open();
                mySQLReader = myCommand.ExecuteReader();
                var currentCustomer = "";
                // If the reader returns no row, currentProfile keeps its earlier value, and that
                // earlier profile is what LoadProfile loads next.
                if (mySQLReader.HasRows)
                {
                    mySQLReader.Read();
                    currentProfile = mySQLReader["IdentityNo"].ToString();

                }
            }

            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return;
            }
            finally
            {
                myConnection2.Close();
                if (mySQLReader != null)
                {
                    mySQLReader.Close();
                }
            }

            UpdateList();
            // Loading by the new ID, not by name, picks out the inserted row even if another
            // profile has the same name.
            LoadProfile("OCRProfileID = @OCRProfileID", new[] { new SqlParameter("@OCRProfileID", currentProfile ?? "") });

            // Focusing and selecting the placeholder name lets the user type over it straight
            // away; leaving the box then runs the duplicate check and the save.
            textBoxName.Focus();
            textBoxName.SelectAll();

            InsertLogEntry(SqlTransactionType.Insert, "OCRProfile", currentProfile);
        }
        /// <summary>
        /// Overload for a WHERE clause that needs no parameters; it passes an empty parameter array
        /// to the full version.
        /// </summary>
        private void LoadProfile(string searchString)
        {
            LoadProfile(searchString, new SqlParameter[0]);
        }
        private void LoadProfile(string searchString, SqlParameter[] parameters)
        {
            const int setMinNumberMax = 3;
            const int setMaxNumberMin = 100;

            // The profile group is enabled before the query, so it stays enabled even when no row
            // is found or the query fails.
            groupBoxProfile.Enabled = true;

            var myConnection = new SqlConnection();
            var myCommand = default(SqlCommand);
            SqlDataReader mySQLReader = default(SqlDataReader);
            SqlConnection myConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;

                myCommand.CommandType = CommandType.Text;
                var strSQL = "";

                strSQL = "SELECT OCRProfileID,Name,CustomerNumber,BillNumber,OrganisationNumber,CustomerNumberOrder,BillNumberOrder,OrganisationNumberOrder,CustomerNumberLength,BillNumberLength,OrganisationNumberLength,CustomerNumberLengthInt,BillNumberLengthInt,OrganisationNumberLengthInt,LengthMin,LengthMax,StartFill,Fill,FillPosition,FillRandom,CheckLength,CheckModulus,Modulus FROM OCRProfile WHERE " + searchString;
                myCommand.Parameters.AddRange(parameters);

                myCommand.CommandText = string.Format(strSQL, Name);
                myConnection2.Open();
                mySQLReader = myCommand.ExecuteReader();
                if (mySQLReader.HasRows)
                {
                    mySQLReader.Read();
                    currentProfile = mySQLReader["OCRProfileID"].ToString();
                    textBoxName.Text = mySQLReader["Name"].ToString();
                    // Convert.ToBoolean on the text accepts only "True" or "False" in any case;
                    // the values written by SaveProfile come from bool.ToString and so read back.
                    // Any other text throws FormatException, which the SqlException handler does
                    // not catch.
                    checkBoxCustomerNumber.Checked = Convert.ToBoolean(mySQLReader["CustomerNumber"].ToString());
                    checkBoxBillNumber.Checked = Convert.ToBoolean(mySQLReader["BillNumber"].ToString());
                    checkBoxOrganisationNumber.Checked = Convert.ToBoolean(mySQLReader["OrganisationNumber"].ToString());

                    // An order below 1 means the number part has no position and the combo box is
                    // left blank; a value of 2 is shown as "2". SaveProfile writes the combo text
                    // back, so a blank box is saved as an empty string.
                    var intOrder = default(short);
                    intOrder = Convert.ToInt16(mySQLReader["CustomerNumberOrder"].ToString());
                    if (intOrder < 1)
                    {
                        comboBoxCustomerNumber.Text = "";
                    }
                    else
                    {
                        var loopTo = intOrder;
                        comboBoxCustomerNumber.Text = loopTo.ToString();
                    }

                    intOrder = Convert.ToInt16(mySQLReader["BillNumberOrder"].ToString());
                    if (intOrder < 1)
                    {
                        comboBoxBillNumber.Text = "";
                    }
                    else
                    {
                        var loopTo1 = intOrder;
                        comboBoxBillNumber.Text = loopTo1.ToString();
                    }

                    intOrder = Convert.ToInt16(mySQLReader["OrganisationNumberOrder"].ToString());
                    if (intOrder < 1)
                    {
                        comboBoxOrganisationNumber.Text = "";
                    }
                    else
                    {
                        var loopTo2 = intOrder;
                        comboBoxOrganisationNumber.Text = loopTo2.ToString();
                    }
                    checkBoxCustomerNumberLength.Checked = Convert.ToBoolean(mySQLReader["CustomerNumberLength"].ToString());
                    checkBoxBillNumberLength.Checked = Convert.ToBoolean(mySQLReader["BillNumberLength"].ToString());
                    checkBoxOrganisationNumberLength.Checked = Convert.ToBoolean(mySQLReader["OrganisationNumberLength"].ToString());

                    var intCustomerNumberLength = Convert.ToInt16(mySQLReader["CustomerNumberLengthInt"].ToString());
                    numericUpDownCustomerNumberLength.Value = intCustomerNumberLength;

                    var intBillNumberLength = Convert.ToInt16(mySQLReader["BillNumberLengthInt"].ToString());
                    numericUpDownBillNumberLength.Value = intBillNumberLength;

                    var intOrganisationNumberLength = Convert.ToInt16(mySQLReader["OrganisationNumberLengthInt"].ToString());
                    numericUpDownOrganisationNumberLength.Value = intOrganisationNumberLength;

                    // Before the stored lengths are assigned, the Maximum field's lower bound is
                    // dropped to 3 and the Minimum field's upper bound raised to 100, because
                    // NumericUpDown throws ArgumentOutOfRangeException when Value falls outside
                    // its bounds. Example: if the previous profile left LengthMin.Maximum at 12,
                    // loading a LengthMin of 15 would throw without this step.
                    numericUpDownLengthMax.Minimum = setMinNumberMax;
                    numericUpDownLengthMin.Maximum = setMaxNumberMin;

                    var intLengthMinMax = Convert.ToInt16(mySQLReader["LengthMin"].ToString());
                    numericUpDownLengthMin.Value = intLengthMinMax;

                    intLengthMinMax = Convert.ToInt16(mySQLReader["LengthMax"].ToString());
                    numericUpDownLengthMax.Value = intLengthMinMax;

                    // After both values are set the bounds are tightened again, so the minimum
                    // length cannot exceed the maximum: with 5 and 10 loaded, LengthMax cannot go
                    // below 5 and LengthMin cannot go above 10.
                    var nudValueGet = numericUpDownLengthMin.Value;
                    numericUpDownLengthMax.Minimum = nudValueGet;
                    var nudValueSet = numericUpDownLengthMax.Value;
                    numericUpDownLengthMin.Maximum = nudValueSet;

                    textBoxStart.Text = mySQLReader["StartFill"].ToString();
                    textBoxFill.Text = mySQLReader["Fill"].ToString();
                    checkBoxFillRandom.Checked = Convert.ToBoolean(mySQLReader["FillRandom"].ToString());
                    // ValidateFillPositions runs after the start text, fill text and random flag
                    // are loaded and before the fill position is chosen.
                    ValidateFillPositions();

                    var intPosition = Convert.ToInt16(mySQLReader["FillPosition"].ToString());
                    // FillPosition is stored as an index into strFillPosition, and SaveProfile
                    // turns the combo text back into that index; an index outside the array throws
                    // IndexOutOfRangeException.
                    comboBoxFillPosition.Text = strFillPosition[intPosition];

                    checkBoxCheckLength.Checked = Convert.ToBoolean(mySQLReader["CheckLength"].ToString());
                    checkBoxCheckModulus.Checked = Convert.ToBoolean(mySQLReader["CheckModulus"].ToString());

                    // A stored Modulus of 1 shows strModulus[1] and every other value shows
                    // strModulus[0], matching SaveProfile, which writes 1 only for strModulus[1].
                    if (Convert.ToInt16(mySQLReader["Modulus"].ToString()) == 1)
                    {
                        comboBoxModulus.Text = strModulus[1];
                    }
                    else
                    {
                        comboBoxModulus.Text = strModulus[0];
                    }
                }
                else
                {
                    // With no matching row the method returns early; finally still closes the
                    // connection, but the company and currency lists are not refreshed and no log
                    // entry is made.
                    MessageBox.Show("Could not find the current Company", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
            }

            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return;
            }
            finally
            {
                myConnection2.Close();
            }
            // The company and currency lists are refreshed only after a successful load, so they
            // follow the currentProfile just set.
            UpdateListCompany();
            UpdateListCurrency();
            InsertLogEntry(SqlTransactionType.Select, "OCRProfile", currentProfile);
        }

        // Save the profile
        private void SaveProfile()
        {
            // Writes every setting in the controls back to the row in currentProfile; with an
            // empty currentProfile nothing is saved and nothing is logged.
            if (!(currentProfile == ""))
            {
                var myConnection = new SqlConnection();
                var myCommand = default(SqlCommand);
                SqlConnection myConnection2 = ConnectToDatabase(databaseConnection2);

                // Turns the modulus combo text back into the stored number: 1 for strModulus[1]
                // and 0 for anything else.
                var intModulus = default(short);
                intModulus = 0;
                if (comboBoxModulus.Text == strModulus[1])
                {
                    intModulus = 1;
                }
                var strSQL = "";
                var timeNow = default(DateTime);
                var intFillPosition = default(short);

                var intReturn = default(short);
                intFillPosition = 0;
                short i;
                // Searches strFillPosition for the combo text and stores the index of the first
                // match; if the combo text equals strFillPosition[2], FillPosition is 2, and text
                // that matches nothing keeps 0.
                var loopTo = strFillPosition.Length;
                for (i = 0; i < loopTo; i++)
                {
                    if (comboBoxFillPosition.Text == strFillPosition[i])
                    {
                        intFillPosition = i;
                        break;
                    }
                }

                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = myConnection2;

                    myCommand.CommandType = CommandType.Text;
                    timeNow = DateTime.Now;
                    var timeNowLastModified = timeNow;
                    strSQL = "";
                    // Check boxes are written as "True" or "False" and numeric fields as their
                    // decimal text, such as "5", which are the forms LoadProfile reads back. Only
                    // the modified date is written into the text; every other value, including the
                    // profile ID in WHERE, goes in as a parameter.
                    strSQL = "UPDATE OCRProfile SET Name = @Name, CustomerNumber = @CustomerNumber, BillNumber = @BillNumber, OrganisationNumber = @OrganisationNumber, CustomerNumberOrder = @CustomerNumberOrder, BillNumberOrder = @BillNumberOrder, OrganisationNumberOrder = @OrganisationNumberOrder, CustomerNumberLength = @CustomerNumberLength, BillNumberLength = @BillNumberLength, OrganisationNumberLength = @OrganisationNumberLength, CustomerNumberLengthInt = @CustomerNumberLengthInt, BillNumberLengthInt = @BillNumberLengthInt, OrganisationNumberLengthInt = @OrganisationNumberLengthInt, LengthMin = @LengthMin, LengthMax = @LengthMax, StartFill = @StartFill, Fill = @Fill, FillPosition = @FillPosition, FillRandom = @FillRandom, CheckLength = @CheckLength, CheckModulus = @CheckModulus, Modulus = @Modulus, DateModified = '" + ConvertToSqlDateTime(timeNow) + "', UserModified = @UserModified WHERE OCRProfileID = @OCRProfileID";
                    myCommand.Parameters.AddWithValue("@Name", textBoxName.Text ?? "");
                    myCommand.Parameters.AddWithValue("@CustomerNumber", checkBoxCustomerNumber.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@BillNumber", checkBoxBillNumber.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@OrganisationNumber", checkBoxOrganisationNumber.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@CustomerNumberOrder", comboBoxCustomerNumber.Text ?? "");
                    myCommand.Parameters.AddWithValue("@BillNumberOrder", comboBoxBillNumber.Text ?? "");
                    myCommand.Parameters.AddWithValue("@OrganisationNumberOrder", comboBoxOrganisationNumber.Text ?? "");
                    myCommand.Parameters.AddWithValue("@CustomerNumberLength", checkBoxCustomerNumberLength.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@BillNumberLength", checkBoxBillNumberLength.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@OrganisationNumberLength", checkBoxOrganisationNumberLength.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@CustomerNumberLengthInt", numericUpDownCustomerNumberLength.Value.ToString());
                    myCommand.Parameters.AddWithValue("@BillNumberLengthInt", numericUpDownBillNumberLength.Value.ToString());
                    myCommand.Parameters.AddWithValue("@OrganisationNumberLengthInt", numericUpDownOrganisationNumberLength.Value.ToString());
                    myCommand.Parameters.AddWithValue("@LengthMin", numericUpDownLengthMin.Value.ToString());
                    myCommand.Parameters.AddWithValue("@LengthMax", numericUpDownLengthMax.Value.ToString());
                    myCommand.Parameters.AddWithValue("@StartFill", textBoxStart.Text ?? "");
                    myCommand.Parameters.AddWithValue("@Fill", textBoxFill.Text ?? "");
                    myCommand.Parameters.AddWithValue("@FillPosition", intFillPosition.ToString());
                    myCommand.Parameters.AddWithValue("@FillRandom", checkBoxFillRandom.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@CheckLength", checkBoxCheckLength.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@CheckModulus", checkBoxCheckModulus.Checked.ToString());
                    myCommand.Parameters.AddWithValue("@Modulus", intModulus.ToString());
                    myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@OCRProfileID", currentProfile ?? "");

                    myCommand.CommandText = string.Format(strSQL, Name);
                    myConnection2.Open();
                    intReturn = Convert.ToInt16(myCommand.ExecuteNonQuery());
                }

                catch (SqlException myException)
                {
                    SqlExceptionError(myException);
                    return;
                }
                finally
                {
                    myConnection2.Close();
                }
                // The update is logged only when the command finished without a SqlException.
                InsertLogEntry(SqlTransactionType.Update, "OCRProfile", currentProfile);
            }
        }
        /// <summary>
        /// Overload for a condition that needs no parameters; it passes an empty parameter array.
        /// </summary>
        private string CheckIfProfileExists(string searchString)
        {
            return CheckIfProfileExists(searchString, new SqlParameter[0]);
        }
        /// <summary>
        /// Returns the ID of the first active profile matching searchString, or an empty string
        /// when none matches. A SQL error also returns an empty string, so callers that treat a
        /// non-empty result as a conflict see an error as no conflict.
        /// </summary>
        private string CheckIfProfileExists(string searchString, SqlParameter[] parameters)
        {
            SqlCommand myCommand;
            SqlDataReader mySQLReader;
            SqlConnection myConnection2;
            var strReturn = "";
            var myConnection = new SqlConnection();
            myConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;

                myCommand.CommandType = CommandType.Text;
                string strSQL = "";

                // The Active = 'True' prefix means deactivated profiles never block a name, and
                // searchString is joined with AND, so it must be a complete condition.
                strSQL = "SELECT OCRProfileID, Name  FROM OCRProfile WHERE Active = 'True' AND " + searchString;
                myCommand.Parameters.AddRange(parameters);

                myConnection2.Open();
                myCommand.CommandText = string.Format(strSQL, Name);
                mySQLReader = myCommand.ExecuteReader();
                if (mySQLReader.HasRows)
                {
                    mySQLReader.Read();
                    strReturn = mySQLReader["OCRProfileID"].ToString();
                }
                else
                {
                    strReturn = "";
                }
            }

            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return "";
            }
            finally
            {
                myConnection2.Close();
            }
            return strReturn;
        }
        /// <summary>
        /// Rebuilds the profile list from the names of all active profiles. The list is cleared
        /// before the query, so after a SQL error it stays empty.
        /// </summary>
        private void UpdateList()
        {
            var myConnection = new SqlConnection();
            var myCommand = default(SqlCommand);
            SqlDataReader mySQLReader = default(SqlDataReader);
            SqlConnection myConnection2 = ConnectToDatabase(databaseConnection2);
            listViewOcr.Items.Clear();
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;

                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT Name  FROM OCRProfile WHERE Active = 'True'";
                myCommand.CommandText = string.Format(strSQL, Name);
                myConnection2.Open();
                mySQLReader = myCommand.ExecuteReader();
                if (mySQLReader.HasRows)
                {
                    // With sorting off, items appear in the order the reader returns them;
                    // SelectProfile finds the profile again by the item's text, not its position.
                    listViewOcr.Sorting = System.Windows.Forms.SortOrder.None;
                    while (mySQLReader.Read())
                        listViewOcr.Items.Add(mySQLReader["Name"].ToString());
                }
            }

            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return;
            }

            finally
            {
                myConnection2.Close();
            }
        }

        #endregion

        /// <summary>
        /// Keeps the minimum length at or below the maximum: raising the minimum to 7 makes 7 the
        /// lowest value the maximum field accepts.
        /// </summary>
        private void numericUpDownLengthMin_ValueChanged(object sender, EventArgs e)
        {
            var nudValueGet = numericUpDownLengthMin.Value;
            numericUpDownLengthMax.Minimum = nudValueGet;
        }

        /// <summary>
        /// Matching rule for the other field: lowering the maximum to 9 makes 9 the highest value
        /// the minimum field accepts.
        /// </summary>
        private void numericUpDownLengthMax_ValueChanged(object sender, EventArgs e)
        {
            var nudValueSet = numericUpDownLengthMax.Value;
            numericUpDownLengthMin.Maximum = nudValueSet;
        }

        private void listViewOcr_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The profile in the controls is saved before the clicked one is loaded, because
        /// LoadProfile overwrites currentProfile and the controls; reversing the order would write
        /// the new profile's values over the old ID or drop the edits.
        /// </summary>
        private void listViewOcr_MouseClick(object sender, MouseEventArgs e)
        {
            if (!string.IsNullOrEmpty(currentProfile))
            {
                SaveProfile();
            }
            SelectProfile();
        }
        /// <summary>
        /// Loads the first selected item in the profile list by name among active profiles. When
        /// nothing is selected the loop ends with i equal to the item count and nothing is loaded.
        /// </summary>
        private void SelectProfile()
        {
            const bool isTrue = true;
            var i = default(int);
            if (listViewOcr.Items.Count > 0)
            {
                var loopTo = listViewOcr.Items.Count;
                for (i = 0; i < loopTo; i++)
                {
                    if (listViewOcr.Items[i].Selected == isTrue)
                    {
                        break;
                    }
                }
                if (i < loopTo)
                {
                    LoadProfile("Active = 'True' AND Name = @Name", new[] { new SqlParameter("@Name", listViewOcr.Items[i].Text ?? "") });
                }
            }
        }

        // List companies from the database
        private void UpdateCompanyList()
        {
            var myConnection = new SqlConnection();
            var myCommand = default(SqlCommand);
            SqlDataReader mySQLReader = default(SqlDataReader);
            SqlConnection myConnection2 = ConnectToDatabase(databaseConnection2);
            comboBoxCompany.Items.Clear();
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = myConnection2;

                myCommand.CommandType = CommandType.Text;
                string strSQL = "";
                strSQL = "SELECT Name  FROM Company WHERE Active = 'True'";
                myCommand.CommandText = string.Format(strSQL, Name);
                myConnection2.Open();
                mySQLReader = myCommand.ExecuteReader();
                if (mySQLReader.HasRows)
                {
                    while (mySQLReader.Read())
                    {
                        comboBoxCompany.Items.Add(mySQLReader["Name"].ToString());
                    }
                }
            }

            catch (SqlException myException)
            {
                SqlExceptionError(myException);
                return;
            }
            finally
            {
                myConnection2.Close();
            }
        }

        /// <summary>
        /// Checking the customer number enables its order box and its length check box; unchecking
        /// disables both and clears the order, so SaveProfile then writes an empty order.
        /// ValidateComboBoxes gets the changed box first and the other two after it.
        /// </summary>
        private void checkBoxCustomerNumber_CheckedChanged(object sender, EventArgs e)
        {
            const bool isTrue = true;
            if (checkBoxCustomerNumber.Checked == isTrue)
            {
                comboBoxCustomerNumber.Enabled = true;
                checkBoxCustomerNumberLength.Enabled = true;
            }
            else
            {
                comboBoxCustomerNumber.Enabled = false;
                checkBoxCustomerNumberLength.Enabled = false;
                comboBoxCustomerNumber.Text = "";
            }
            ValidateComboBoxes(comboBoxCustomerNumber, comboBoxOrganisationNumber, comboBoxBillNumber);
        }
        /// <summary>
        /// Same rule for the bill number: its order box is cleared when unchecked, and
        /// ValidateComboBoxes receives the bill number box first.
        /// </summary>
        private void checkBoxBillNumber_CheckedChanged(object sender, EventArgs e)
        {
            const bool isTrue = true;
            if (checkBoxBillNumber.Checked == isTrue)
            {
                comboBoxBillNumber.Enabled = true;
                checkBoxBillNumberLength.Enabled = true;
            }
            else
            {
                comboBoxBillNumber.Enabled = false;
                checkBoxBillNumberLength.Enabled = false;
                comboBoxBillNumber.Text = "";
            }
            ValidateComboBoxes(comboBoxBillNumber, comboBoxCustomerNumber, comboBoxOrganisationNumber);
        }
        /// <summary>
        /// Same rule for the organisation number, which is passed to ValidateComboBoxes first.
        /// </summary>
        private void checkBoxOrganisationNumber_CheckedChanged(object sender, EventArgs e)
        {
            const bool isTrue = true;
            if (checkBoxOrganisationNumber.Checked == isTrue)
            {
                comboBoxOrganisationNumber.Enabled = true;
                checkBoxOrganisationNumberLength.Enabled = true;
            }
            else
            {
                comboBoxOrganisationNumber.Enabled = false;
                checkBoxOrganisationNumberLength.Enabled = false;
                comboBoxOrganisationNumber.Text = "";
            }
            ValidateComboBoxes(comboBoxOrganisationNumber, comboBoxCustomerNumber, comboBoxBillNumber);
        }
        /// <summary>
        /// On leaving, the fill text goes through ProperSqlString and then GetIntFromString, and
        /// the result of each step is written back to the box.
        /// </summary>
        private void textBoxFill_Leave(object sender, EventArgs e)
        {
            textBoxFill.Text = ProperSqlString(textBoxFill.Text);
            textBoxFill.Text = GetIntFromString(textBoxFill.Text);
        }

        /// <summary>
        /// The modulus choice can be edited only while the modulus check is on; its text is not
        /// cleared when disabled, so SaveProfile still writes the chosen value.
        /// </summary>
        private void checkBoxCheckModulus_CheckedChanged(object sender, EventArgs e)
        {
            const bool isTrue = true;
            if (checkBoxCheckModulus.Checked == isTrue)
            {
                comboBoxModulus.Enabled = true;
            }
            else
            {
                comboBoxModulus.Enabled = false;
            }
        }

        private void textBoxName_Enter(object sender, EventArgs e)
        {
            // The text on entry is kept so it can be restored if the name is left blank or taken.
            enterString = textBoxName.Text;
        }

        /// <summary>
        /// The fill box shares enterString with the name box; each Enter overwrites it, so the name
        /// box always restores the text it had when it was last entered.
        /// </summary>
        private void textBoxFill_Enter(object sender, EventArgs e)
        {
            enterString = textBoxFill.Text;
        }

        /// <summary>
        /// An empty or whitespace name is replaced by the text from entry. Any other name is
        /// cleaned with ProperSqlString and checked against other active profiles, excluding this
        /// profile's own ID so keeping the current name is allowed. On a conflict the old name is
        /// restored and focus returned; otherwise the profile is saved and the list reloaded so the
        /// new name shows.
        /// </summary>
        private void textBoxName_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBoxName.Text.Trim()))
            {
                textBoxName.Text = enterString;
            }
            else
            {
                textBoxName.Text = ProperSqlString(textBoxName.Text);
                string strMessage;
                string strQuestion;
                if (!string.IsNullOrEmpty(CheckIfProfileExists("Name = @Name AND OCRProfileID != @OCRProfileID", new[] { new SqlParameter("@Name", textBoxName.Text ?? ""), new SqlParameter("@OCRProfileID", currentProfile ?? "") })))
                {
                    if (selectedLanguage == "en")
                    {
                        strQuestion = "A profile with the same name already exists.";
                    }
                    else if (selectedLanguage == "no")
                    {
                        strQuestion = "En profil med samme navn eksisterer allerede.";
                    }
                    else if (selectedLanguage == "de")
                    {
                        strQuestion = "Der findes allerede en profil med samme navn.";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        strQuestion = "Saman nimen omaava profiili on jo olemassa.";
                    }
                    else
                    {
                        strQuestion = "En profil med samma namn existerar redan.";
                    }
                    MessageBox.Show(strQuestion, GetMessageTitle(strMessage = strQuestion), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    textBoxName.Text = enterString;
                    textBoxName.Focus();
                    textBoxName.SelectAll();
                    return;
                }
                SaveProfile();
                UpdateList();
            }

        }

        /// <summary>
        /// Each order box passes itself first to ValidateComboBoxes, followed by the other two
        /// order boxes.
        /// </summary>
        private void comboBoxCustomerNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxCustomerNumber, comboBoxOrganisationNumber, comboBoxBillNumber);
        }

        private void comboBoxBillNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxBillNumber, comboBoxOrganisationNumber, comboBoxCustomerNumber);
        }

        private void comboBoxOrganisationNumber_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateComboBoxes(comboBoxOrganisationNumber, comboBoxCustomerNumber, comboBoxBillNumber);
        }
    }
}
