using System;
using System.Data;

using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Xml.Serialization;
using System.Globalization;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Ekonomi
{
    public partial class CustomerGroups : Form
    {
        private void CopyFeePostToBill(string searchString, string newBillID)
        {
            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            // Read post
            var orderFeeID = "";
            var templateFeeID = "";
            var price = "";
            var vatText = "";
            var vatPercent = "";
            var description = "";
            var billDate = "";
            var number = GetNewPostNumber();

            try
            {
                // Create command
                var commandSql = new SqlCommand();
                commandSql.Connection = connection;
                commandSql.CommandType = CommandType.Text;
                var stringQuery = "";

                stringQuery = "";
                stringQuery = "SELECT FeePost.OrderFeeID,FeePost.TemplateFeeID,FeePost.Price,FeePost.Description,FeePost.BillDate,FeePost.VatPercent,FeePost.VatText FROM FeePost WHERE FeePost.Active = 'True'" + searchString;
                commandSql.CommandText = string.Format(stringQuery, Name);
                connection.Open();
                SqlDataReader sqlReadFeePost = commandSql.ExecuteReader();

                if (sqlReadFeePost.HasRows)
                {
                    sqlReadFeePost.Read();
                    orderFeeID = sqlReadFeePost["OrderFeeID"].ToString();
                    templateFeeID = sqlReadFeePost["TemplateFeeID"].ToString();
                    price = sqlReadFeePost["Price"].ToString();
                    vatText = sqlReadFeePost["VatText"].ToString();
                    vatPercent = sqlReadFeePost["VatPercent"].ToString();
                    description = sqlReadFeePost["Description"].ToString();
                    billDate = sqlReadFeePost["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }

            catch (SqlException exception)
            {
                SqlExceptionError(exception);
                return;
            }

            finally
            {
                connection.Close();
            }

            // Save post
            var dateNow = DateTime.Now;

            try
            {
                var commandSql = new SqlCommand();
                commandSql.Connection = connection;
                commandSql.CommandType = CommandType.Text;
                var stringQuery = "";

                stringQuery = "";
                stringQuery = "INSERT INTO [FeePost] " +
                    "([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number]," +
                    "[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, " +
                    "@Price, @VatText, @VatPercent, @Description, 'False', @BillDate, " +
                    "@DateCreated, @DateModified, @UserCreated, @UserModified)";
                commandSql.CommandText = string.Format(stringQuery, Name);
                commandSql.Parameters.AddWithValue("@BillID", newBillID ?? "");
                commandSql.Parameters.AddWithValue("@OrderFeeID", orderFeeID);
                commandSql.Parameters.AddWithValue("@TemplateFeeID", templateFeeID);
                commandSql.Parameters.AddWithValue("@Number", number ?? "");
                commandSql.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                commandSql.Parameters.AddWithValue("@VatText", vatText);
                commandSql.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                commandSql.Parameters.AddWithValue("@Description", description);
                commandSql.Parameters.AddWithValue("@BillDate", billDate);
                commandSql.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
                commandSql.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                commandSql.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                commandSql.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader returnValue = commandSql.ExecuteReader();
            }

            catch (SqlException exception)
            {
                SqlExceptionError(exception);
            }

            finally
            {
                connection.Close();
            }
        }

        private int SyncStockWithOrder()
        {
            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            var returnValue = 0;

        try
            {
            var stringQuery = "";
            var commandSql = new SqlCommand();
            commandSql.Connection = connection;
            commandSql.CommandType = CommandType.Text;
            DateTime dateTimeNow = DateTime.Now;

            stringQuery = "";
            stringQuery = "UPDATE Stock SET Stock.Quantity = - OrderService.Amount, DateModified = @DateModified, UserModified = @UserModified " +
                                " FROM Stock, OrderService " +
                                "WHERE Stock.OrderServiceID = OrderService.OrderServiceID AND Stock.Quantity != - OrderService.Amount";
            commandSql.CommandText = string.Format(stringQuery, Name);
            commandSql.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTimeNow));
            commandSql.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
            connection.Open();
            returnValue = commandSql.ExecuteNonQuery();
            }

            catch (SqlException exception)
            {
            SqlExceptionError(exception);
            return 0;
            }

        finally
            {
            connection.Close();
            }

            if (returnValue > 0)
            {
            InsertLogEntry(SqlTransactionType.MultiUpdate, "Stock", "-1");
            }

            return returnValue;
        }

        private long GetNumberOfActiveRows(string table)
        {
            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            var stringQuery = "";

            // Create command
            var commandSql = new SqlCommand();
            commandSql.Connection = connection;
            commandSql.CommandType = CommandType.Text;

            long returnValue = 0;

        try
            {
            stringQuery = "";
            stringQuery = "SELECT COUNT (" + table + "ID) AS 'COUNT' FROM " + table + " WHERE Active = 'True'";
            commandSql.CommandText = string.Format(stringQuery, Name);
            connection.Open();
            SqlDataReader sqlNumberOfRows = commandSql.ExecuteReader();
            if (sqlNumberOfRows.HasRows)
            {
                sqlNumberOfRows.Read();
                returnValue = Convert.ToInt64(sqlNumberOfRows["COUNT"].ToString());
            }
            }

            catch (SqlException exception)
            {
            SqlExceptionError(exception);
            return -1;
            }

        finally
            {
            connection.Close();
            }

            return returnValue;
        }

        // Save file into database
        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath, string fileNameOnly)
        {
            // If no filename was added, create a filename from the full path
            if (fileNameOnly.Trim() == "")
            {
            fileNameOnly = Path.GetFileName(fullPath);
            }

            // Check if path exists
            if (!File.Exists(fullPath))
            {
            if (Directory.Exists(fullPath))
            {
                // Output message
                var messageText = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                if (selectedLanguage == "en")
                {
                    messageText = "'" + fullPath + "' is a directory and not a file.\r\n\r\nOnly files can be added.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "'" + fullPath + "' er en katalog og ikke en fil.\r\n\r\nBare filer kan legges til.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "'" + fullPath + "' er en mappe og ikke en fil.\r\n\r\nKun filer kan tilføjes.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "'" + fullPath + "' on hakemisto eikä tiedosto.\r\n\r\nVain tiedostoja voidaan lisätä.";
                }
                else
                {
                    messageText = "'" + fullPath + "' är en katalog och inte en fil.\r\n\r\nEndast filer kan läggas till.";
                }

                MessageBox.Show(messageText, strStandard_Message, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                return "";
            }
            else
            {
                // Output error message
                var messageText = "'" + fullPath + "' is an invalid file.";
                if (selectedLanguage == "en")
                {
                    messageText = "'" + fullPath + "' is an invalid file.";
                }
                else if (selectedLanguage == "no")
                {
                    messageText = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "de")
                {
                    messageText = "'" + fullPath + "' er en ugyldig fil.";
                }
                else if (selectedLanguage == "fi")
                {
                    messageText = "'" + fullPath + "' on virheellinen tiedosto.";
                }
                else
                {
                    messageText = "'" + fullPath + "' är en ogiltig fil.";
                }

                MessageBox.Show(messageText, strStandard_ErrorMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);

                return "";
            }
            }

            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            var stringQuery = "";

            // Create command
            var command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            var id = "";
            databaseConnection2.ConnectTimeOut = 0;

        try
            {
            stringQuery = "";
            stringQuery = "INSERT INTO FileTable(FileBinary) VALUES (@FileBinary) ; select @@identity as IdentityNo";
            command.CommandText = stringQuery;
            command.Parameters.Add("@FileBinary", SqlDbType.VarBinary, -1).Value = File.ReadAllBytes(fullPath);

            // Connect to database
            connection.Open();
            var returnValue = command.ExecuteReader();
            if (returnValue.HasRows)
            {
                returnValue.Read();
                id = returnValue["IdentityNo"].ToString();
            }
            }

            catch (SqlException exception)
            {
            // Error message
            SqlExceptionError(exception);
            return "";
            }

        finally
            {
            connection.Close();
            }

            // Update FileTable
        try
            {
            // Update
            command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            var dateTime = DateTime.Now;

            stringQuery = "";
            stringQuery = "UPDATE FileTable SET Active = 'True', CustomerID = @CustomerID, TableName = @TableName, TableID = @TableID, FileName = @FileName, FileExtension = " +
                    "@FileExtension, Comment = '', DateCreated = @DateCreated, DateModified = @DateModified, " +
                    "UserCreated = @UserCreated, UserModified = @UserModified WHERE FileTableID = @FileTableID";
            command.CommandText = string.Format(stringQuery, Name);
            command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
            command.Parameters.AddWithValue("@TableName", tableName ?? "");
            command.Parameters.AddWithValue("@TableID", tableId ?? "");
            command.Parameters.AddWithValue("@FileName", ProperSqlString(fileNameOnly, 100) ?? "");
            command.Parameters.AddWithValue("@FileExtension", ProperSqlString(Path.GetExtension(fileNameOnly), 9) ?? "");
            command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateTime));
            command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
            command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
            command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
            command.Parameters.AddWithValue("@FileTableID", id);

            // Connect to database
            connection.Open();
            var returnValue = command.ExecuteNonQuery();
            }

            catch (SqlException exception)
            {
            // Error message
            SqlExceptionError(exception);
            return "";
            }

        finally
            {
            connection.Close();
            }

            return id;
        }

        private string InsertFileIntoDatabase(string customerID, string tableName, string tableId, string fullPath)
        {
            return InsertFileIntoDatabase(customerID, tableName, tableId, fullPath, "");
        }

        // Get file from database
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string customerID, string tableName, string tableID, string fileName)
        {
            bool returnValue = true;

            var stringQuery = "";
            var customer = "";
            if (customerID != "")
            {
            customer = " AND CustomerID = @CustomerID";
            }

            var table = "";
            if (tableName != "" && tableID != "")
            {
            table = " AND TableName = @TableName AND TableID = @TableID";
            }

            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            var command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;
            byte[] fileByteArray = null;

        try
            {
            // Read
            stringQuery = "";
            stringQuery = "SELECT FileBinary FROM FileTable WHERE Active = 'True'" + customer + table + " AND FileName = @FileName";
            command.CommandText = string.Format(stringQuery, Name);
            command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
            command.Parameters.AddWithValue("@TableName", tableName ?? "");
            command.Parameters.AddWithValue("@TableID", tableID ?? "");
            command.Parameters.AddWithValue("@FileName", Path.GetFileName(fileName) ?? "");
            connection.Open();
            SqlDataReader sqlReturn = command.ExecuteReader();
            if (sqlReturn.HasRows)
            {
                sqlReturn.Read();
                fileByteArray = (byte[])sqlReturn["FileBinary"];      // SqlBytes does not work
            }
            }

            catch (SqlException exception)
            {
            // Error message
            SqlExceptionError(exception);
            fileByteArray = null;
            return false;
            }

        finally
            {
            connection.Close();
            }

            return SaveFileFromByteArray(fileByteArray, fileName) == returnValue;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string tableName, string tableId, string fileName)
        {
            return SelectFileFromDatabase("", tableName, tableId, fileName);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool SelectFileFromDatabase(string id, string fileName)
        {
            bool returnValue = true;

            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);

            // Create command
            var stringQuery = "";
            var command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            byte[] fileByteArray = null;

        try
            {
            stringQuery = "";
            stringQuery = "SELECT FileBinary FROM FileTable WHERE FileTableID = @FileTableID";
            command.CommandText = string.Format(stringQuery, Name);
            command.Parameters.AddWithValue("@FileTableID", id ?? "");
            connection.Open();
            SqlDataReader sqlReturn = command.ExecuteReader();
            if (sqlReturn.HasRows)
            {
                sqlReturn.Read();
                fileByteArray = (byte[])sqlReturn["FileBinary"];        // SqlBytes does not work
            }
            else
            {
                DateTime dateTimeNow = DateTime.Now;

                SaveErrorLogEntry(dateTimeNow, "Could not select FileBinary from database.", "Error entry.");
            }
            }

            catch (SqlException exception)
            {
            // Error message
            SqlExceptionError(exception);
            fileByteArray = null;
            return false;
            }

        finally
            {
            connection.Close();
            }

            return SaveFileFromByteArray(fileByteArray, fileName) == returnValue;
        }

        // Save the byte array to file
        [return: MarshalAs(UnmanagedType.U1)]
        private bool SaveFileFromByteArray(byte[] byteArray, string fileName)
        {
            if (byteArray != null)
            {
            // Get a file stream
            try
            {
                FileStream saveToFile = new FileStream(fileName, FileMode.Create);

                // Save file
                saveToFile.Write(byteArray, 0, byteArray.Length);

                // Close streams
                saveToFile.Close();

                return true;
            }
            catch (Exception exception)
            {
                // Save error message
                var now = DateTime.Now;
                SaveErrorLogEntry(now, "Could not create the file fetched from database.", exception.Message);

                return false;
            }
            }
            else
            {
            return false;
            }
        }

        // Support functions
        private string ReplaceWithCommonDateStrings(string text, DateTime dateTime)
        {
            text = text.Replace("%DATENOW%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIMENOW%", dateTime.ToString());
            text = text.Replace("%LONGDATENOW%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIMENOW%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIMENOW%", dateTime.ToShortTimeString());
            text = text.Replace("%YEARNOW%", dateTime.Year.ToString());
            text = text.Replace("%MONTHNOW%", dateTime.Month.ToString());

            text = text.Replace("%DATE%", dateTime.ToShortDateString());
            text = text.Replace("%DATETIME%", dateTime.ToString());
            text = text.Replace("%LONGDATE%", dateTime.ToLongDateString());
            text = text.Replace("%LONGTIME%", dateTime.ToLongTimeString());
            text = text.Replace("%SHORTTIME%", dateTime.ToShortTimeString());
            text = text.Replace("%YEAR%", dateTime.Year.ToString());
            text = text.Replace("%MONTH%", dateTime.Month.ToString());
            text = text.Replace("%DAYOFYEAR%", dateTime.DayOfYear.ToString());

            var thisCIInfo = DateTimeFormatInfo.CurrentInfo;
            text = text.Replace("%MONTHNAME%", thisCIInfo.GetMonthName(dateTime.Month));
            text = text.Replace("%DAYNAME%", thisCIInfo.GetDayName(dateTime.DayOfWeek));
            text = text.Replace("%ABBREVIATEDMONTHNAME%", thisCIInfo.GetAbbreviatedMonthName(dateTime.Month));
            text = text.Replace("%ABBREVIATEDDAYNAME%", thisCIInfo.GetAbbreviatedDayName(dateTime.DayOfWeek));
            return text;
        }

        private string ReplaceWithCommonDateStrings(string text)
        {
            var date = DateTime.Now;

            return ReplaceWithCommonDateStrings(text, date);
        }

        private string AddFileLink(string tableName, string tableID, string customerID, string path)
        {
            if (path == "")
            {
            return "";
            }

            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            var stringQuery = "";
            var command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            var returnValue = "";

        try
            {
            DateTime now = DateTime.Now;

            // Write into FileLink
            stringQuery = "";
            stringQuery = "INSERT INTO [FileLink] " +
                    "([Active],[CustomerID],[TableName],[TableID],[Path],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                    "VALUES('True', @CustomerID, @TableName, @TableID, @Path, '', " +
                    "@DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
            command.CommandText = string.Format(stringQuery, Name);
            command.Parameters.AddWithValue("@CustomerID", customerID ?? "");
            command.Parameters.AddWithValue("@TableName", tableName ?? "");
            command.Parameters.AddWithValue("@TableID", tableID ?? "");
            command.Parameters.AddWithValue("@Path", path ?? "");
            command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
            command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
            command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
            command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
            connection.Open();
            SqlDataReader sqlReturn = command.ExecuteReader();

            if (sqlReturn.HasRows)
            {
                sqlReturn.Read();
                returnValue = sqlReturn["IdentityNo"].ToString();
            }
            }

            catch (SqlException exception)
            {
            SqlExceptionError(exception);
            return "";
            }

        finally
            {
            connection.Close();
            }

            return returnValue;
        }

        private string GetDatabaseTableFromName(string name)
        {
            if (name == "")
            {
            return "";
            }

            if (name == strStandard_TextDocument)
            {
            return "TextDocument";
            }

            for (var count = 0; count < mainDatabaseTable.Length; count++)
            {
            if (mainDatabaseTable[count].ShowName == name)
            {
                return mainDatabaseTable[count].Name;
            }
            }

            return "?";
        }

        private string GetNameForDatabaseTable(string table)
        {
            if (table == "")
            {
            return "";
            }

            if (table == "TextDocument")
            {
            return strStandard_TextDocument;
            }

            for (var count = 0; count < mainDatabaseTable.Length; count++)
            {
            if (mainDatabaseTable[count].Name == table)
            {
                return mainDatabaseTable[count].ShowName;
            }
            }

            return "?";
        }

        // Listeners
        private void CustomerGroup_Load(object sender, EventArgs e)
        {
            if (boolLoadFinished == false)
            {
            LoadAtFirstRun();
            }
        }
        /// <summary>
        /// Load settings database at first run
        /// </summary>
        private void LoadAtFirstRun()
        {
            boolLoadFinished = true;

            DeclareCommonParameters();

            // Variables
            formOpen = false;
            currentColumnCustomerGroup = 0;
            currentSortAscendingCustomerGroup = true;
            currentCustomerGroup = "";

            // Pass variables to sub forms
            CustomerGroupAdvancedForm.autoScaleRatioX = autoScaleRatioX;
            CustomerGroupAdvancedForm.autoScaleRatioY = autoScaleRatioY;
            CustomerGroupAdvancedForm.autoScaleExtraX = autoScaleExtraX;
            CustomerGroupAdvancedForm.autoScaleExtraY = autoScaleExtraY;

            boolChangeText = true;
            strAll = "Alla";

            CustomerGroupAdvancedForm.mainDirectory = mainDirectory;

            CustomerGroupAdvancedForm.buttonOK.Click += new EventHandler(CustomerGroupAdvanced_buttonOK_Click);

            // Coordinates and language for forms
            LoadCustomerGroupForm();
            CustomerGroupResizeForm();

            // Check text
            CheckFormValues(this);
        }
        private void CustomerGroup_Activated(object sender, EventArgs e)
        {
            var value = true;
            // Do all customer load and updates at first activation
            if (formOpen != value)
            {
                formOpen = true;

                LoadFileSettings();
                LoadSettings();

                LoadCurrentServer();
                LoadCurrentConnection();

                LoadCurrentUser();
                if (GetDatabaseFromServer(currentConnectionName) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                if (LoadUserSettings(currentUserName, currentUserPassword) == false)
                {
                    NoConnectionToServerMessage();
                    return;
                }

                if (loggedInUser.CustomerRead == 0)
                {
                    NoUserAccessMessage();
                    CloseForm();
                }
                // Update fields
                UpdateCompanyList();
                UpdateCustomerGroupList();

                CustomerGroupClear();
                ProcessStop();
            }
        }
        private void CustomerGroup_FormClosing(Object sender, FormClosingEventArgs e)
        {
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            CloseForm();
        }
        private void CloseForm()
        {
            SaveCustomerGroupForm();

            formOpen = false;
            this.Visible = false;
        }
        // Prospect key functions
        private void controlBox_Leave(Object sender, EventArgs e)
        {
            // Format text
            var box = (Control)sender;
            box.Text = ProperSqlString(box.Text);
        }

        // Buttons
        private void buttonSaveNew_Click(object sender, EventArgs e)
        {
            CustomerGroupSaveNew();
        }

        private void buttonSaveChanges_Click(object sender, EventArgs e)
        {
            CustomerGroupSaveChanges();
        }

        private void buttonDelete_Click(object sender, EventArgs e)
        {
            CustomerGroupDelete();
        }

        private void buttonClear_Click(object sender, EventArgs e)
        {
            CustomerGroupClear();
        }
        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        private void listViewCustomerGroup_ColumnClick(Object sender, ColumnClickEventArgs e)
        {
            // Determine if clicked column is already the column that is
            // being sorted.
            var value = true;
            if (e.Column == currentColumnCustomerGroup)
            {
            if (currentSortAscendingCustomerGroup == value)
            {
                currentSortAscendingCustomerGroup = false;
            }

            else if (currentSortAscendingCustomerGroup == false)
            {
                currentSortAscendingCustomerGroup = value;
            }
            }
            else
            {
            // New column, sort ascending.
            currentSortAscendingCustomerGroup = true;
            }

            // Set the column number that is to be sorted.
            currentColumnCustomerGroup = (short)e.Column;

            // Sort by selected column and order
            SortListView(listViewCustomerGroup, (short)e.Column, currentSortAscendingCustomerGroup);
        }

        private void textBoxName_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxName);
            CustomerGroupTextBoxChanged();
        }
        private void textBoxOther_TextChanged(object sender, EventArgs e)
        {
            ValidateTextBoxChange(textBoxOther);
            CustomerGroupTextBoxChanged();
        }
        private void comboBoxCompany_SelectionChangeCommitted(object sender, EventArgs e)
        {
            CustomerGroupTextBoxChanged();
        }

        private void listViewCustomerGroup_ItemActivate(Object sender, EventArgs e)
        {
            SelectCustomerGroup();
        }
        // Text box functions
        private void CustomerGroupTextBoxChanged()
        {
            var value = true;
            if (!string.IsNullOrEmpty(currentCustomerGroup) && boolChangeText == value && !string.IsNullOrEmpty(textBoxName.Text))
            {
            buttonSaveChanges.Enabled = true;
            }
            else
            {
            buttonSaveChanges.Enabled = false;
            }

            if (string.IsNullOrEmpty(currentCustomerGroup) && !string.IsNullOrEmpty(textBoxName.Text))
            {
            buttonSaveNew.Enabled = true;
            }
            else
            {
            buttonSaveNew.Enabled = false;
            }
        }

        // Save new customer group
        private void CustomerGroupSaveNew()
        {
            var value = true;
            if (CheckIfExistCustomerGroup("CustomerGroup.Name = '" + textBoxName.Text.Trim().Replace("'", "''") + "'") == value)
            {
            var messageText = "En kundgrupp med samma namn existerar redan.";
            if (selectedLanguage == "en")
            {
                messageText = "A customer group with the same name already exists.";
            }
            else if (selectedLanguage == "no")
            {
                messageText = "En kundegruppe med samme navn eksisterer allerede.";
            }
            else if (selectedLanguage == "de")
            {
                messageText = "En kundegruppe med samme navn eksisterer allerede.";
            }
            else if (selectedLanguage == "fi")
            {
                messageText = "Saman nimen omaava asiakasryhmä on jo olemassa.";
            }

            MessageBox.Show(messageText, GetMessageTitle(messageText), MessageBoxButtons.OK, MessageBoxIcon.Information);

            return;
            }

            // Create connection
            var connection = new SqlConnection();
            connection = ConnectToDatabase(databaseConnection2);
            // Create command
            var stringQuery = "";
            var command = new SqlCommand();
            command.Connection = connection;
            command.CommandType = CommandType.Text;

            // Get company id from company text
            var companyId = GetCompanyID(comboBoxCompany.Text);

        ProcessStart();
        try
            {
            // Write into CustomerGroup
            DateTime now = DateTime.Now;

            DateTime date = DateTime.Now;
            var dateTime = date;

            stringQuery = "";
            stringQuery = "INSERT INTO [CustomerGroup] " +
                                "([Active],[Name],[CompanyID],[Other],[NextBill],[NextBillRemind],[NextCreditBill],[NextDocumentCustomer],[NextDocumentAgreement],[NextDocumentCancel]," +
                                "[NextBillPrint],[NextBillRemindPrint],[NextCreditBillPrint],[NextDocumentCustomerPrint],[NextDocumentAgreementPrint],[NextDocumentCancelPrint]," +
                                "[NextBillPrintFile],[NextBillRemindPrintFile],[NextCreditBillPrintFile],[NextDocumentCustomerPrintFile],[NextDocumentAgreementPrintFile],[NextDocumentCancelPrintFile]," +
                                "[PrintText],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                                "VALUES('True', @Name, @CompanyID, @Other, " +
                                "'False', 'False', 'False', 'False', 'False', 'False', " +
                                "'False', 'False', 'False', 'False', 'False', 'False', " +
                                "'False', 'False', 'False', 'False', 'False', 'False', " +
                                "'', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
            command.CommandText = string.Format(stringQuery, Name);
            command.Parameters.AddWithValue("@Name", textBoxName.Text ?? "");
            command.Parameters.AddWithValue("@CompanyID", companyId ?? "");
            command.Parameters.AddWithValue("@Other", textBoxOther.Text ?? "");
            command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
            command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateTime));
            command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
            command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
            connection.Open();
            SqlDataReader sqlReturn = command.ExecuteReader();
            if (sqlReturn.HasRows)
            {
                sqlReturn.Read();
                currentCustomerGroup = sqlReturn["IdentityNo"].ToString();
            }

            // Save new
            CustomerGroupSaved();
            }

            catch (SqlException exception)
            {
            SqlExceptionError(exception);
            return;
            }

        finally
            {
            connection.Close();
            }

            // Update list
            CustomerGroupAddItem(textBoxName.Text);

            // Log entry
            InsertLogEntry(SqlTransactionType.Insert, "CustomerGroup", currentCustomerGroup);

            ProcessStop();
        }
    }
}
