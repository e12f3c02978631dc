/*
 * Manages the fiscal years of one company and currency on this form: it lists them, creates them,
 * edits them and deactivates them, all through the VerificationYear table. Creating or editing
 * goes through a separate date form. Its OK handler reads currentAction to call either SaveNew or
 * SaveChanges, and each of these checks the chosen range against the other active years of that
 * company and currency before it writes. Picking a list row first loads that year into the date
 * pickers and into currentVerificationYear, the ID that SaveChanges later updates. Each database
 * step opens the connection from ConnectToDatabase, closes it in a finally block and runs between
 * ProcessStart and ProcessStop. A SqlException is passed to SqlExceptionError and ends the method.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;
using System.Management;
using Font = System.Drawing.Font;

namespace Ekonomi {
    public partial class VerificationYear : System.Windows.Forms.Form
    {
        /**
        * SaveNew 
        * @return void
        */
        private void SaveNew()
        {
            // The guards check the company, then the currency, then the date order. Each failure
            // shows a localized message and returns before ProcessStart or any query has run. Any
            // language code other than en, no, de or fi gets the text in the final else branch.
            if (comboBoxCompany.Text == "")
            {
                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "A company must be selected.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "En bedrift må velges.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Et firma må vælges.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Yritys on valittava.";
                }
                else
                {
                    messageText = "Ett företag måste vara valt.";
                }
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            if (comboBoxCurrency.Text == "")
            {
                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "A currency must be selected.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "En valuta må velges.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "En valuta må vælges.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Valuutta on valittava.";
                }
                else
                {
                    messageText = "En valuta måste vara valt.";
                }
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // This turns the company name into its ID with a separate query on its own connection.
            // The guard above has already rejected an empty name, so this lookup always gets a
            // non-empty string.
            string currentCompany = GetCompanyID(comboBoxCompany.Text);
            DateTime dateFrom = VerificationYearDateForm.dateTimePickerFrom.Value;
            // DateTime is a struct, so dateFrom2 and dateTo2 are independent copies. The overlap
            // check uses dateFrom and dateTo, the INSERT uses the copies, and both pairs hold the
            // same picker values.
            DateTime dateFrom2 = dateFrom;
            DateTime dateTo = VerificationYearDateForm.dateTimePickerTo.Value;
            DateTime dateTo2 = dateTo;

            // Only a start strictly after the end is rejected. Equal dates pass, so a year of a
            // single day is accepted.
            if (dateFrom > dateTo)
            {
                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "The start date of the period must be earlier than the date of the end of the period.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Startdato for perioden må være tidligere enn datoen for slutten av perioden.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Periodens startdato skal være tidligere end datoen for slutningen af perioden.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Kauden aloituspäivä on aikaisempi kuin kauden päättymispäivä.";
                }
                else
                {
                    messageText = "Datumet för periodens start måste ligga tidigare än datumet för periodens slut.";
                }
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            // One connection object is opened and closed twice below, first for the overlap check
            // and then for the insert. The finally blocks close it each time, so the second Open
            // starts from a closed connection.
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            // result stays true unless the overlap query returns a row. False blocks the insert
            // further down.
            bool result = true;

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStart();
            // *** MODULE / PROCESS_TIMER *** END

            // TEST IF THERE IS AN ACTIVE VERIFICATION YEAR WITH A DIFFERENT ID THAT IS WITHIN THE SELECTED PERIOD OF TIME!
            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string sqlCommand = "";
                // An active year with the same currency and company clashes if it contains the new
                // start, contains the new end, or lies wholly inside the new range. For example,
                // with an existing year of 2020-01-01 to 2020-12-31, a new range of 2020-07-01 to
                // 2021-06-30 matches the first clause. A new range of 2019-01-01 to 2021-12-31
                // matches only the third. The company is matched by its displayed name through the
                // join.
                sqlCommand = "SELECT " +
                    "VerificationYearID " +
                    "FROM VerificationYear, Company " +
                    "WHERE VerificationYear.Active = 'True' " +
                    "AND VerificationYear.Currency = @Currency " +
                    "AND VerificationYear.CompanyID = Company.CompanyID " +
                    "AND Company.Name = @CompanyName " +
                    "AND ( " +
                        "( VerificationYear.DateStart <= @DateFrom AND VerificationYear.DateEnd >= @DateFrom ) " +
                        "OR ( VerificationYear.DateStart <= @DateTo AND VerificationYear.DateEnd >= @DateTo ) " +
                        "OR ( VerificationYear.DateStart >= @DateFrom AND VerificationYear.DateEnd <= @DateTo ) " +
                    ")";
                // The SQL text has no format placeholders, so String.Format returns it unchanged.
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                myCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                myCommand1.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text);
                // Both bounds go through ConvertToSqlDate, the same conversion the INSERT uses for
                // DateStart and DateEnd.
                myCommand1.Parameters.AddWithValue("@DateFrom", ConvertToSqlDate(dateFrom));
                myCommand1.Parameters.AddWithValue("@DateTo", ConvertToSqlDate(dateTo));
                myConnection.Open();

                SqlDataReader myReader1 = myCommand1.ExecuteReader();
                // A single matching row is enough to refuse the new year. Only the first row is
                // read, and it sets result to false.
                if (myReader1.HasRows)
                {
                    myReader1.Read();
                    string test = myReader1["VerificationYearID"].ToString();
                    result = false;
                }
            }
            catch (SqlException e)
            {
                // On a database error the method returns straight away, after the finally block
                // has closed the connection.
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // An overlap ends the save here with a localized message, and nothing is inserted.
            if (result == false)
            {
                // *** MODULE / PROCESS_TIMER *** BEGIN
                ProcessStop();
                // *** MODULE / PROCESS_TIMER *** END

                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "There is already a fiscal year that includes dates in the new fiscal year.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Det er allerede et regnskapsår som inkluderer datoer i det nye regnskapsåret.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Der er allerede et regnskabsår, der indeholder datoer i det nye regnskabsår.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Uusi tilikausi on jo tilikausi.";
                }
                else
                {
                    messageText = "Det finns redan ett bokföringsår som inkluderar datum i det nya bokföringsåret.";
                }
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                // Both timestamps are taken from DateTime.Now a moment apart, and they become the
                // created and modified stamps of the new row.
                DateTime t1 = DateTime.Now;
                DateTime t2 = DateTime.Now;
                string sqlCommand = "";
                // The insert and the identity read run as one batch. The trailing select returns
                // the new row's identity as IdentityNo, which is why ExecuteReader is used here
                // instead of ExecuteNonQuery. A new year always starts with Active set to 'True'.
                sqlCommand = "INSERT INTO [VerificationYear] (" +
                    "[Active]" +
                    ",[CompanyID]" +
                    ",[Currency]" +
                    ",[DateStart]" +
                    ",[DateEnd]" +
                    ",[DateCreated]" +
                    ",[DateModified]" +
                    ",[UserCreated]" +
                    ",[UserModified]) " +
                "VALUES(" +
                    "'True', " +
                    "@CompanyID, " +
                    "@Currency, " +
                    "@DateStart, " +
                    "@DateEnd, " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified); select @@identity as IdentityNo";
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                // CompanyID comes from GetCompanyID. If no company with that name exists, it is an
                // empty string.
                myCommand1.Parameters.AddWithValue("@CompanyID", currentCompany);
                myCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                myCommand1.Parameters.AddWithValue("@DateStart", ConvertToSqlDate(dateFrom2));
                myCommand1.Parameters.AddWithValue("@DateEnd", ConvertToSqlDate(dateTo2));
                myCommand1.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(t1));
                myCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(t2));
                myCommand1.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName);
                myCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                myConnection.Open();

                SqlDataReader myReader1 = myCommand1.ExecuteReader();
                string test = "";
                // After a successful insert, currentVerificationYear holds the new ID, so a later
                // SaveChanges without a new selection targets this row.
                if (myReader1.HasRows)
                {
                    myReader1.Read();
                    currentVerificationYear = myReader1["IdentityNo"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // ValidateForm runs after the write has finished. It is the same routine the two
            // combo-box handlers call.
            ValidateForm();
            // The log entry names the table and the ID of the year just created.
            InsertLogEntry(SqlTransactionType.Update, "VerificationYear", currentVerificationYear);

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStop();
            // *** MODULE / PROCESS_TIMER *** END
        }

        /**
        * SaveChanges 
        * @return void
        */
        private void SaveChanges()
        {

            // The ID must already have been set by LoadVerificationYear or SaveNew. When it is
            // empty, the update stops before any query and shows a message that is not localized.
            if (currentVerificationYear == "")
            {
                MessageBox.Show("currentVerificationYear is empty.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            DateTime dateFrom = VerificationYearDateForm.dateTimePickerFrom.Value;
            DateTime dateTo = VerificationYearDateForm.dateTimePickerTo.Value;
            // The UPDATE writes this copy as DateEnd. It holds the same value as dateTo.
            DateTime dateTo2 = dateTo;

            // Same date-order rule as in SaveNew: only a start strictly after the end is refused.
            if (dateFrom > dateTo)
            {
                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "The start date of the period must be earlier than the date of the end of the period.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Startdato for perioden må være tidligere enn datoen for slutten av perioden.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Periodens startdato skal være tidligere end datoen for slutningen af perioden.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Kauden aloituspäivä on aikaisempi kuin kauden päättymispäivä.";
                }
                else
                {
                    messageText = "Datumet för periodens start måste ligga tidigare än datumet för periodens slut.";
                }
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            // As in SaveNew, one connection object is opened and closed twice, once for the check
            // and once for the update.
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);
            bool result = true;

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStart();
            // *** MODULE / PROCESS_TIMER *** END

            // TEST IF THERE IS AN ACTIVE VERIFICATION YEAR WITH A DIFFERENT ID THAT IS WITHIN THE SELECTED PERIOD OF TIME!
            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string sqlCommand = "";
                // This is the overlap query from SaveNew plus an ID exclusion, so the year being
                // edited never clashes with its own stored dates. For example, moving a year's end
                // from 2020-12-31 to 2021-01-31 would otherwise always match the row itself
                // through the first clause.
                sqlCommand = "SELECT " +
                    "VerificationYearID " +
                    "FROM VerificationYear, Company " +
                    "WHERE VerificationYear.Active = 'True' " +
                    "AND VerificationYear.Currency = @Currency " +
                    "AND VerificationYear.VerificationYearID != @VerificationYearID " +
                    "AND VerificationYear.CompanyID = Company.CompanyID " +
                    "AND Company.Name = @CompanyName " +
                    "AND ( " +
                        "( VerificationYear.DateStart <= @DateFrom AND VerificationYear.DateEnd >= @DateFrom ) " +
                        "OR ( VerificationYear.DateStart <= @DateTo AND VerificationYear.DateEnd >= @DateTo ) " +
                        "OR ( VerificationYear.DateStart >= @DateFrom AND VerificationYear.DateEnd <= @DateTo ) " +
                    ")";
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                myCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                // The excluded ID is the string in currentVerificationYear, loaded when the row
                // was selected.
                myCommand1.Parameters.AddWithValue("@VerificationYearID", currentVerificationYear);
                myCommand1.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text);
                myCommand1.Parameters.AddWithValue("@DateFrom", ConvertToSqlDate(dateFrom));
                myCommand1.Parameters.AddWithValue("@DateTo", ConvertToSqlDate(dateTo));
                myConnection.Open();

                SqlDataReader myReader1 = myCommand1.ExecuteReader();
                if (myReader1.HasRows)
                {
                    myReader1.Read();
                    string test = myReader1["VerificationYearID"].ToString();
                    result = false;
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // A clash with another year stops the edit with a message, and the stored row keeps
            // its old dates.
            if (result == false)
            {
                // *** MODULE / PROCESS_TIMER *** BEGIN
                ProcessStop();
                // *** MODULE / PROCESS_TIMER *** END

                string messageText;
                if (selectedLanguage == "en")
                {
                    messageText = "There is already a fiscal year that includes dates in the new fiscal year.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "Det er allerede et regnskapsår som inkluderer datoer i det nye regnskapsåret.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "Der er allerede et regnskabsår, der indeholder datoer i det nye regnskabsår.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "Uusi tilikausi on jo tilikausi.";
                }
                else
                {
                    messageText = "Det finns redan ett bokföringsår som inkluderar datum i det nya bokföringsåret.";
                }
                MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                SqlCommand myCommand2 = new SqlCommand();
                myCommand2.Connection = myConnection;
                myCommand2.CommandType = CommandType.Text;

                string sqlCommand = "";
                // Only the two dates and the modified stamp and user change. Company, currency and
                // Active stay as stored. The check above used the company and currency now shown
                // in the combo boxes, not the values stored on this row.
                sqlCommand = "UPDATE VerificationYear SET " +
                    "DateStart = @DateStart, " +
                    "DateEnd = @DateEnd, " +
                    "DateModified = @DateModified, " +
                    "UserModified = @UserModified " +
                    "WHERE VerificationYearID = @VerificationYearID";
                myCommand2.CommandText = String.Format(sqlCommand, this.Name);
                myCommand2.Parameters.AddWithValue("@DateStart", ConvertToSqlDate(dateFrom));
                myCommand2.Parameters.AddWithValue("@DateEnd", ConvertToSqlDate(dateTo2));
                myCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                myCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                // The row is addressed by its ID, so exactly the loaded year is changed.
                myCommand2.Parameters.AddWithValue("@VerificationYearID", currentVerificationYear);
                myConnection.Open();

                int recordsUpdated = myCommand2.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            ValidateForm();
            // The update is logged with the ID of the edited year.
            InsertLogEntry(SqlTransactionType.Update, "VerificationYear", currentVerificationYear);

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStop();
            // *** MODULE / PROCESS_TIMER *** END
        }

        /**
        * UpdateListView 
        * @return void
        */
        private void UpdateListView()
        {
            // CLEAR LIST
            listView.Items.Clear();

            // With either combo box empty, the list stays cleared and no query runs.
            if ((comboBoxCurrency.Text == "") || (comboBoxCompany.Text == ""))
            {
                return;
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStart();
            // *** MODULE / PROCESS_TIMER *** END

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string sqlCommand = "";
                // Only active years are read, sorted by start date ascending. That is the list
                // order until a column click re-sorts it.
                sqlCommand = "SELECT " +
                    "VerificationYear.DateStart," +
                    "VerificationYear.DateEnd " +
                    "FROM VerificationYear, Company " +
                    "WHERE VerificationYear.Active = 'True' " +
                    "AND VerificationYear.Currency = @Currency " +
                    "AND VerificationYear.CompanyID = Company.CompanyID " +
                    "AND Company.Name = @CompanyName " +
                    "ORDER BY VerificationYear.DateStart ASC";
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                myCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                myCommand1.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text);
                myConnection.Open();

                SqlDataReader myReader1 = myCommand1.ExecuteReader();
                if (myReader1.HasRows)
                {
                    while (myReader1.Read())
                    {
                        // Here start holds DateEnd and end holds DateStart. Passing (end, start)
                        // to AddItem puts DateStart in the first column and DateEnd in the second.
                        System.DateTime start = Convert.ToDateTime(myReader1["DateEnd"].ToString());
                        System.DateTime end = Convert.ToDateTime(myReader1["DateStart"].ToString());

                        AddItem(end, start);
                    }
                }
            }
            catch (SqlException e)
            {
                // On an error, the list keeps whatever rows were added before the failure.
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStop();
            // *** MODULE / PROCESS_TIMER *** END

        }

        /**
        * AddItem 
        * @return void
        */
        private void AddItem(DateTime dateStart, DateTime dateEnd)
        {
            // The first column holds the start date and sub-item 1 holds the end date, both in the
            // current culture's short date form. LoadVerificationYear and VerificationYearDelete
            // read these texts back as SQL parameters, so this format is what links a list row to
            // its record.
            ListViewItem item1 = new ListViewItem();
            item1.Text = dateStart.ToShortDateString();
            item1.SubItems.Add(dateEnd.ToShortDateString());

            listView.Items.Add(item1);
            IDisposable id = item1 as IDisposable;
            if (id != null) id.Dispose();

        }

        /// <summary>
        /// The Delete button and the Delete key both go through the same first-selected-row path.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            SelectAndDeleteVerificationYear();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }


        /**
        * ResizeForm
        * @return void
        */
        private void VerificationYearResizeForm()
        {
            // extraWidth is how much wider the form is than its scaled design width of 328, less
            // half of autoScaleExtraX. For example, with autoScaleRatioX at 1 and autoScaleExtraX
            // at 0, a form 428 pixels wide gives extraWidth 100, and the buttons move to x 325.
            int extraWidth = (this.Size.Width - Convert.ToInt32(autoScaleRatioX * 328) - Convert.ToInt32(autoScaleExtraX * 0.5));
            // Height works the same way against a design height of 191. The resulting extraHeight
            // stretches the group box and list and pushes the Close button down.
            int extraHeight = (this.Size.Height - Convert.ToInt32(autoScaleRatioY * 191) - Convert.ToInt32(autoScaleExtraY * 0.5));
            int extraHeaderWidth = extraWidth;

            // *** BUTTONS/TEXTBOXES *** BEGIN
            if (extraWidth > Convert.ToInt32(autoScaleRatioX * 250))
            {
                // The header controls grow by at most 250 scaled pixels. For example, extraWidth
                // 372 is capped to 250, so comboBoxCompany becomes 339 wide and comboBoxCurrency
                // sits at x 490, while the list keeps growing by the full 372.
                extraHeaderWidth = Convert.ToInt32(autoScaleRatioX * 250);
            }

            // Add and Delete follow only the right edge and stay at fixed heights. Close also
            // moves down by extraHeight, so it stays at the bottom.
            buttonAdd.Location = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 225) + (extraWidth)), Convert.ToInt32(autoScaleRatioY * 49));
            buttonDelete.Location = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 225) + (extraWidth)), Convert.ToInt32(autoScaleRatioY * 78));
            buttonClose.Location = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 225) + (extraWidth)), Convert.ToInt32(autoScaleRatioY * 118) + extraHeight);
            // The group box and list stretch in both directions by the same extras. The list's
            // base size is 12 by 25 smaller, so it stays inside the group box at any form size.
            groupBoxYear.Size = new System.Drawing.Size((Convert.ToInt32(autoScaleRatioX * 207) + (extraWidth)), (Convert.ToInt32(autoScaleRatioY * 102) + extraHeight));
            listView.Size = new System.Drawing.Size((Convert.ToInt32(autoScaleRatioX * 195) + (extraWidth)), (Convert.ToInt32(autoScaleRatioY * 77) + extraHeight));
            comboBoxCompany.Size = new System.Drawing.Size((Convert.ToInt32(autoScaleRatioX * 89) + (extraHeaderWidth)), Convert.ToInt32(autoScaleRatioY * 21));
            labelCurrency.Location = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 185) + (extraHeaderWidth)), Convert.ToInt32(autoScaleRatioY * 15));
            comboBoxCurrency.Location = new System.Drawing.Point((Convert.ToInt32(autoScaleRatioX * 240) + (extraHeaderWidth)), Convert.ToInt32(autoScaleRatioY * 12));
            // *** BUTTONS/TEXTBOXES *** END

        }

        /// <summary>
        /// The date form closes first, then currentAction chooses between insert and update. With
        /// Action.None, neither runs.
        /// </summary>
        private void VerificationYearDate_buttonOK_Click(object sender, System.EventArgs e)
        {
            VerificationYearDateForm.CloseForm();
            switch (currentAction)
            {
                case Action.SaveNew:
                    SaveNew();
                    break;
                case Action.SaveChanges:
                    SaveChanges();
                    break;
            }
        }

        /// <summary>
        /// Cancel resets the action to None, so the dialog's OK alone saves nothing until a new add
        /// or row selection sets an action.
        /// </summary>
        private void VerificationYearDate_buttonCancel_Click(object sender, System.EventArgs e)
        {
            VerificationYearDateForm.CloseForm();
            currentAction = Action.None;
        }


        /// <summary>
        /// This rebuilds the company list. The leading empty item lets "no company" be chosen,
        /// which SaveNew rejects and UpdateListView treats as nothing to show. Only active
        /// companies are added after it.
        /// </summary>
        private void UpdateCompanyList()
        {
            comboBoxCompany.Items.Clear();
            comboBoxCompany.Items.Add("");

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStart();
            // *** MODULE / PROCESS_TIMER *** END

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string sqlCommand = "";
                sqlCommand = "SELECT " +
                    "Company.Name " +
                    "FROM Company " +
                    "WHERE Company.Active = 'True'";
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                myConnection.Open();

                SqlDataReader myReader1 = myCommand1.ExecuteReader();
                if (myReader1.HasRows)
                {
                    while (myReader1.Read())
                    {
                        comboBoxCompany.Items.Add(myReader1["Name"].ToString());
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStop();
            // *** MODULE / PROCESS_TIMER *** END

        }

        /**
        * GetCompanyID
        * @param {string} name
        * @return string
        */
        private string GetCompanyID(string name)
        {
            // A null or empty name returns an empty string without touching the database.
            if (string.IsNullOrEmpty(name)) return "";

            string result = "";
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStart();
            // *** MODULE / PROCESS_TIMER *** END

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string sqlCommand = "";
                // Unlike the year queries, this lookup does not filter on Active, so inactive
                // companies with the name are found too.
                sqlCommand = "SELECT " +
                    "CompanyID " +
                    " FROM Company " +
                    "WHERE Name = @Name";
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                myCommand1.Parameters.AddWithValue("@Name", name);
                myConnection.Open();

                SqlDataReader myReader1 = myCommand1.ExecuteReader();
                if (myReader1.HasRows)
                {
                    // If several companies share the name, the loop leaves the last row's ID in
                    // result. If none is found, result stays empty.
                    while (myReader1.Read())
                    {
                        result = myReader1["CompanyID"].ToString();
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // After an error this returns whatever result holds, which is the empty string
                // unless a row was already read.
                return result;
            }
            finally
            {
                myConnection.Close();
            }

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStop();
            // *** MODULE / PROCESS_TIMER *** END

            return result;
        }

        /// <summary>
        /// SelectionChangeCommitted fires only when the user picks an item, so setting the combo
        /// box from code does not run ValidateForm.
        /// </summary>
        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateForm();
        }

        private void comboBoxCurrency_SelectionChangeCommitted(object sender, EventArgs e)
        {
            ValidateForm();
        }

        /// <summary>
        /// Activating an item opens the selected year in the date form for editing.
        /// </summary>
        private void listView_ItemActivate(object sender, EventArgs e)
        {
            SelectVerificationYear();
        }


        /**
        * SelectVerificationYear 
        * @return void
        */
        private void SelectVerificationYear()
        {
            bool selectedBool = true;

            // Only the first selected row is handled. The break stops the loop there even when
            // several rows are selected.
            for (int a = 0; a < listView.Items.Count; a++)
            {
                if (listView.Items[a].Selected == selectedBool)
                {
                    // LoadVerificationYear fills the date pickers and currentVerificationYear from
                    // the database, using the row's displayed dates.
                    LoadVerificationYear(a);
                    // The date form opens in edit mode only when a matching active record was
                    // found. Otherwise the activation has no visible effect.
                    if (currentVerificationYear != "")
                    {
                        currentAction = Action.SaveChanges;
                        VerificationYearDateForm.Visible = true;
                    }
                    break;
                }
            }

        }

        private void LoadVerificationYear(int row)
        {
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            // The ID is cleared first, so a failed or empty lookup leaves no stale ID for
            // SaveChanges or SelectVerificationYear to act on.
            currentVerificationYear = "";

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStart();
            // *** MODULE / PROCESS_TIMER *** END

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string sqlCommand = "";
                // The list item stores no ID, so the record is found by company name, currency and
                // the exact start and end dates of the row.
                sqlCommand = "SELECT " +
                    "VerificationYear.VerificationYearID," +
                    "VerificationYear.DateStart," +
                    "VerificationYear.DateEnd " +
                    "FROM VerificationYear, Company " +
                    "WHERE VerificationYear.Active = 'True' " +
                    "AND VerificationYear.Currency = @Currency " +
                    "AND VerificationYear.CompanyID = Company.CompanyID " +
                    "AND Company.Name = @CompanyName " +
                    "AND VerificationYear.DateStart = @DateStart " +
                    "AND VerificationYear.DateEnd = @DateEnd";
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                myCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                myCommand1.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text);
                // The parameters are the list's short-date texts, passed as strings for the server
                // to compare against the date columns.
                myCommand1.Parameters.AddWithValue("@DateStart", listView.Items[row].Text);
                myCommand1.Parameters.AddWithValue("@DateEnd", listView.Items[row].SubItems[1].Text);
                myConnection.Open();

                SqlDataReader myReader1 = myCommand1.ExecuteReader();
                if (myReader1.HasRows)
                {
                    myReader1.Read();
                    // The pickers get the stored dates before the form is shown, so pressing OK
                    // without changes writes the same dates back.
                    System.DateTime start = Convert.ToDateTime(myReader1["DateStart"].ToString());
                    VerificationYearDateForm.dateTimePickerFrom.Value = start;
                    System.DateTime end = Convert.ToDateTime(myReader1["DateEnd"].ToString());
                    VerificationYearDateForm.dateTimePickerTo.Value = end;
                    // If several active rows share these values, only the first one read supplies
                    // the ID.
                    currentVerificationYear = myReader1["VerificationYearID"].ToString();
                }

            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStop();
            // *** MODULE / PROCESS_TIMER *** END

        }

        private void listView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool alwaysTrue = true;

            // Clicking the sorted column again flips the direction, and a different column starts
            // ascending. For example, a click on column 0 sorts ascending, a second click on 0
            // sorts descending, and a click on column 1 then sorts column 1 ascending.
            if (currentColumn == e.Column)
            {
                // CURRENT COLUMN CLICKED TWICE
                if (currentSortAscending == alwaysTrue)
                {
                    currentSortAscending = false;
                }
                else if (currentSortAscending == false)
                {
                    currentSortAscending = true;
                }
            }
            else
            {
                // NEW COLUMN
                currentSortAscending = true;
            }

            // The column is stored so the next click can tell a repeat from a new column.
            currentColumn = (short)e.Column;
            SortListView(listView, (short)e.Column, currentSortAscending);

        }

        private void VerificationYearDelete(int row)
        {
            string messageText;
            if (selectedLanguage == "en")
            {
                messageText = "Do you want to delete this fiscal year?";
            }
            else if (selectedLanguage == "no")
            {
                messageText = "Vil du slette dette regnskapsåret?";
            }
            else if (selectedLanguage == "de")
            {
                messageText = "Vil du slette dette regnskabsår?";
            }
            else if (selectedLanguage == "fi")
            {
                messageText = "Haluatko poistaa tämän tilikauden?";
            }
            else
            {
                messageText = "Vill du ta bort detta bokföringsår?";
            }
            // The dialog offers only Yes and No, so anything but No goes on to deactivate the
            // year.
            if (MessageBox.Show(this, messageText, GetMessageTitle(messageText), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == System.Windows.Forms.DialogResult.No)
            {
                return;
            }

            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection myConnection = ConnectToDatabase(databaseConnection2);

            // *** MODULE / PROCESS_TIMER *** BEGIN
            ProcessStart();
            // *** MODULE / PROCESS_TIMER *** END

            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                string sqlCommand = "";
                // Deletion is a soft delete: Active becomes 'False' and the row stays, so it drops
                // out of every Active = 'True' query in this class. Rows are matched by dates,
                // currency and company name with no Active filter, so every row with those values
                // is changed.
                sqlCommand = "UPDATE VerificationYear SET Active = 'False', " +
                    "DateModified = @DateModified, " +
                    "UserModified = @UserModified " +
                    " WHERE DateStart = @DateStart " +
                    "AND DateEnd = @DateEnd " +
                    "AND Currency = @Currency " +
                    "AND CompanyID IN (SELECT CompanyID FROM Company WHERE Name = @CompanyName)";
                myCommand1.CommandText = String.Format(sqlCommand, this.Name);
                myCommand1.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                myCommand1.Parameters.AddWithValue("@UserModified", loggedInUser.UserName);
                // The dates come from the list row's displayed texts, as in LoadVerificationYear.
                myCommand1.Parameters.AddWithValue("@DateStart", listView.Items[row].Text);
                myCommand1.Parameters.AddWithValue("@DateEnd", listView.Items[row].SubItems[1].Text);
                myCommand1.Parameters.AddWithValue("@Currency", comboBoxCurrency.Text);
                myCommand1.Parameters.AddWithValue("@CompanyName", comboBoxCompany.Text);
                myConnection.Open();

                int recordsUpdated = myCommand1.ExecuteNonQuery();
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                myConnection.Close();
            }

            // update log
            InsertLogEntry(SqlTransactionType.Delete, "VerificationYear", "-1");

            // *** MODULE / PROCESS_TIMER *** BEGIN
            UpdateListView();

            // The list is reloaded from the database before ProcessStop, so the deactivated year
            // disappears from view. The log entry above carries -1 as the ID, because the row was
            // matched by its values rather than by ID.
            ProcessStop();
            // *** MODULE / PROCESS_TIMER *** END

        }

        private void listView_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key on the list does the same as the Delete button.
            if (e.KeyCode == Keys.Delete)
            {
                SelectAndDeleteVerificationYear();
            }
        }

        /// <summary>
        /// Only the first selected row is offered for deletion. Any other selected rows are left
        /// untouched.
        /// </summary>
        private void SelectAndDeleteVerificationYear()
        {
            bool selectedBool = true;

            for (int a = 0; a < listView.Items.Count; a++)
            {
                if (listView.Items[a].Selected == selectedBool)
                {
                    VerificationYearDelete(a);
                    break;
                }
            }

        }


    }
}
