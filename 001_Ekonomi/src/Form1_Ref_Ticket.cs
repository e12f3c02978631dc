/*
 * Handles two parts of the main form: a customer's contact references (YourReference) and tickets,
 * each with create, update, load-selected, delete and clear operations against SQL Server through
 * ConnectToDatabase(databaseConnection2). Form-level state links the methods: currentCustomer
 * scopes the queries, and currentYourReference and currentTicket hold the database ID of the
 * record on screen, which later updates, deletes and log entries use. The list views hold names or
 * ticket numbers, and those texts are used to look the record up again when an item is loaded.
 * Deletes set Active to 'False' and keep the row; the list and combo loaders read only active
 * rows. Each completed write or load is recorded through InsertLogEntry with the affected ID.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
	public partial class Form1 : Form
	{
        #region YourReference
        /// <summary>
        /// Save new YourReference
        /// </summary>
        private void YourReferenceSaveNew()
        {
            // Only used to compare against the result of CheckIfYourReferenceExists, so the test
            // is the same as checking that bool directly.
            Boolean boolYes = true;

            // With an empty name the method returns at once with no message. The text is not
            // trimmed here, unlike in YourReferenceSaveChanges, so a name of only spaces passes
            // this check.
            if (!string.IsNullOrEmpty(textBoxYourReferenceName.Text))
            {
                // ---------------------------------------------
                // Make sure that there is not an existing YourReference with the same name
                // ---------------------------------------------
                if (CheckIfYourReferenceExists(textBoxYourReferenceName.Text, currentCustomer, "") == boolYes)
                {
                    // Reached when the duplicate check is true. The third argument is empty here,
                    // whereas YourReferenceSaveChanges passes currentYourReference for the same
                    // check.
                    String strMessage;
                    // Picks the message by language code; any code other than en, no, de or fi
                    // falls through to the final else.
                    if (selectedLanguage == "en")
                        strMessage = "A reference with the same name already exists.";
                    else if (selectedLanguage == "no")
                        strMessage = "En referanse med samme navn eksisterer allerede.";
                    else if (selectedLanguage == "de")
                        strMessage = "Der findes allerede en reference med samme navn.";
                    else if (selectedLanguage == "fi")
                        strMessage = "Viittaus, jolla on sama nimi, on jo olemassa.";
                    else // swedish
                        strMessage = "En referens med samma namn existerar redan.";

                    // Informational box only; nothing is written and the entered fields stay as
                    // they are, so the user can change the name and save again.
                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    SqlConnection myConnection = new SqlConnection();
                    SqlCommand myCommand;
                    // Each operation builds its own connection from databaseConnection2 and closes
                    // it in the finally block, so no connection stays open between calls.
                    SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
                    // ProcessStart here is paired with the ProcessStop at the end of the success
                    // path.
                    ProcessStart();
                    try
                    {
                        myCommand = new SqlCommand();
                        myCommand.Connection = sqlConnection1;
                        myCommand.CommandType = CommandType.Text;
                        
                        String myCommandText = "";
                        // Both stamps come from the local clock and are inlined as text through
                        // ConvertToSqlDateTime, not passed as parameters.
                        DateTime dateSaveCreated = System.DateTime.Now;
                        DateTime dateSaveModified = System.DateTime.Now;

                        // Active is written as 'True' so the new row shows up in the Active
                        // filtered loaders. The trailing select returns the new identity as column
                        // IdentityNo in the same batch, so one reader call gives both the insert
                        // and the new ID. The same @UserName fills UserCreated and UserModified.
                        myCommandText = "INSERT INTO [YourReference] ([Active],[CustomerID],[Name],[Title],[Phone],[Email],[Other],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                            "'True', @CustomerID, @Name, @Title, @Phone, @Email, @Other, '" + ConvertToSqlDateTime(dateSaveCreated) + "', '" + ConvertToSqlDateTime(dateSaveModified) + "', @UserName, @UserName); select @@identity as IdentityNo";
                        // A null currentCustomer is sent as an empty string rather than as null.
                        myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer ?? "");
                        myCommand.Parameters.AddWithValue("@Name", textBoxYourReferenceName.Text);
                        myCommand.Parameters.AddWithValue("@Title", comboBoxYourReferenceTitle.Text);
                        myCommand.Parameters.AddWithValue("@Phone", textBoxYourReferencePhone.Text);
                        myCommand.Parameters.AddWithValue("@Email", textBoxYourReferenceEmail.Text);
                        myCommand.Parameters.AddWithValue("@Other", textBoxYourReferenceOther.Text);
                        myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                        
                        // The command text contains no format placeholder, so String.Format
                        // returns it as built and this.Name is not inserted.
                        myCommand.CommandText = String.Format(myCommandText, this.Name);
                        sqlConnection1.Open();
                        // The single row holds the new ID; it becomes currentYourReference, which
                        // later saves, deletes and the log entry use. If no row comes back,
                        // currentYourReference keeps its previous value.
                        SqlDataReader SQLreader = myCommand.ExecuteReader();
                        String ident = "";
                        if (SQLreader.HasRows)
                        {
                            SQLreader.Read();
                            currentYourReference = SQLreader["IdentityNo"].ToString();
                        }
                        // Closing the connection also ends the open reader; the second Close in
                        // finally then has no further effect on an already closed SqlConnection.
                        sqlConnection1.Close();
                    }
                    catch (SqlException sqlExc)
                    {
                        // After the error is reported, return skips adding the list item, the
                        // combo reload, YourReferenceSaved and the log entry.
                        SqlExceptionError(sqlExc);
                        return;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }

                    // ---------------------------------------------
                    // Add the ID to the list
                    // ---------------------------------------------
                    ListViewItem listViewItem1 = new ListViewItem();
                    // The list stores only the name, because LoadSelectedYourReference finds a
                    // record by currentCustomer plus this text.
                    listViewItem1.Text = textBoxYourReferenceName.Text;
                    
                    listViewYourReference.Items.Add(listViewItem1);
                    // Reloads comboBoxCustomerYourReference from the database so it includes the
                    // new name.
                    LoadYourReferenceIntoComboBox();
                    
                    // Marks the fields as saved and disables both save buttons.
                    YourReferenceSaved();
                    // Logged with the identity just returned by the insert.
                    InsertLogEntry(SqlTransactionType.Insert, "YourReference", currentYourReference);
                    ProcessStop();
                }
            }
        }
        /// <summary>
        /// Calls for an update
        /// </summary>
        /// Save the selected YourReference
        private void YourReferenceSaveChanges()
        {
            // Used only in the duplicate test below.
            Boolean boolYes = true;
            // The trimmed test rejects names made only of whitespace, so such a name neither saves
            // nor shows a message.
            if (!string.IsNullOrEmpty(textBoxYourReferenceName.Text.Trim()))
            {
                // ---------------------------------------------
                // Make sure that there is not an existing YourReference with the same name
                // ---------------------------------------------
                if (CheckIfYourReferenceExists(textBoxYourReferenceName.Text, currentCustomer, currentYourReference) == boolYes)
                {
                    // Here currentYourReference is passed as the third argument, unlike in
                    // YourReferenceSaveNew, where it is empty.
                    String strMessage;
                    if (selectedLanguage == "en")
                        strMessage = "A reference with the same name already exists.";
                    else if (selectedLanguage == "no")
                        strMessage = "En referanse med samme navn eksisterer allerede.";
                    else if (selectedLanguage == "de")
                        strMessage = "Der findes allerede en reference med samme navn.";
                    else if (selectedLanguage == "fi")
                        strMessage = "Viittaus, jolla on sama nimi, on jo olemassa.";
                    else // swedish
                        strMessage = "En referens med samma namn existerar redan.";

                    MessageBox.Show(strMessage, GetMessageTitle(strMessage), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);					
				}
                else if (!string.IsNullOrEmpty(textBoxYourReferenceName.Text))
                {
                    SqlConnection myConnection = new SqlConnection();
                    // Holds the name as stored before the update, so the matching list item can be
                    // found and renamed afterwards.
                    String strOldName = "";
                    SqlCommand myCommand;
                    SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
                    ProcessStart();
                    try
                    {
                        myCommand = new SqlCommand();
                        myCommand.Connection = sqlConnection1;
                        myCommand.CommandType = CommandType.Text;
                    
                        String myCommandText = "";
                        DateTime dateSaveModified = System.DateTime.Now;
						
                        // Only the name, contact fields and modification stamp change; CustomerID,
                        // Active, DateCreated and UserCreated keep their stored values. The row is
                        // chosen by ID, not by name, so a rename still hits the right record.
                        myCommandText = 
                            "UPDATE YourReference SET Name = @Name" +
                            ", Title = @Title" +
                            ", Phone = @Phone" +
							", Email = @Email" +
							", Other = @Other" +
                            ", DateModified = '" + ConvertToSqlDateTime(dateSaveModified) +
                            "', UserModified = @UserName" +
                            " WHERE YourReferenceID = @YourReferenceID";
                        myCommand.Parameters.AddWithValue("@Name", textBoxYourReferenceName.Text);
                        myCommand.Parameters.AddWithValue("@Title", comboBoxYourReferenceTitle.Text);
                        myCommand.Parameters.AddWithValue("@Phone", textBoxYourReferencePhone.Text);
                        myCommand.Parameters.AddWithValue("@Email", textBoxYourReferenceEmail.Text);
                        myCommand.Parameters.AddWithValue("@Other", textBoxYourReferenceOther.Text);
                        myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                        // A null currentYourReference is sent as an empty string.
                        myCommand.Parameters.AddWithValue("@YourReferenceID", currentYourReference ?? "");

                        myCommand.CommandText = String.Format(myCommandText, this.Name);
                        sqlConnection1.Open();
                        // The old name is read on the same open connection before the update runs.
                        // Reading it afterwards would return the new name, and the list item would
                        // not be found.
                        SqlCommand nameCommand = new SqlCommand("SELECT Name FROM YourReference WHERE YourReferenceID = @YourReferenceID", sqlConnection1);
                        nameCommand.Parameters.AddWithValue("@YourReferenceID", currentYourReference ?? "");
                        strOldName = Convert.ToString(nameCommand.ExecuteScalar());
                        // The affected row count is not inspected, so YourReferenceSaved runs even
                        // if no row matched the ID.
                        int result = myCommand.ExecuteNonQuery();

                        // Called inside try, so after an SqlException the fields keep their
                        // unsaved look.
                        YourReferenceSaved();
                    }
                    catch (SqlException sqlExc)
                    {
                        SqlExceptionError(sqlExc);
                        return;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                    
                    // Renames the first list item whose text equals the old name, then stops; if
                    // the old name is empty or not in the list, nothing is renamed. Example: old
                    // name Anna, new name Anna B, so the item Anna becomes Anna B.
                    foreach (ListViewItem listViewItemRename in listViewYourReference.Items)
                    {
                        if (listViewItemRename.Text == strOldName)
                        {
                            listViewItemRename.Text = textBoxYourReferenceName.Text;
                            break;
                        }
                    }
                    // Refreshes the customer reference combo so it shows the new name.
                    LoadYourReferenceIntoComboBox();

                    InsertLogEntry(SqlTransactionType.Update, "YourReference", currentYourReference);
                    ProcessStop();
                }
            }
        }
        /// <summary>
        /// Deativate the SaveChanges button
        /// </summary>
        private void YourReferenceSaved()
        {
            // colorSavedText on every editable field marks them as matching what is stored.
            textBoxYourReferenceName.ForeColor = colorSavedText;
            comboBoxYourReferenceTitle.ForeColor = colorSavedText;
            textBoxYourReferencePhone.ForeColor = colorSavedText;
            textBoxYourReferenceEmail.ForeColor = colorSavedText;
			textBoxYourReferenceOther.ForeColor = colorSavedText;
			
            // Both save buttons end disabled, whichever save path called this.
            buttonYourReferenceSaveNew.Enabled = false;
            buttonYourReferenceSaveChanges.Enabled = false;
        }
        /// <summary>
        /// Load all OurReference and add into ComboBox
        /// </summary>
        /// Load OurReference for the current Company
        private void LoadOurReferenceIntoComboBox()
        {
            // boolChangeText is held false while the combo boxes are refilled and set true again
            // once loading finishes.
            boolChangeText = false;
            comboBoxCustomerOurReference.Items.Clear();
            // Both combos are rebuilt from scratch on each call, so repeated calls do not pile up
            // duplicate names.
            comboBoxCustomerAssignedReference.Items.Clear();
            // The assigned-reference combo always gets an empty first entry, so it holds at least
            // one item even when currentCompany is empty or no names load.
            comboBoxCustomerAssignedReference.Items.Add("");
            // With no current company no query runs; the OurReference combo stays empty and the
            // assigned combo holds only the blank entry.
            if (!string.IsNullOrEmpty(currentCompany))
            {
                SqlConnection myConnection = new SqlConnection();
                SqlDataReader mySqlDataReader;
                SqlCommand myCommand;
                
                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = sqlConnection1;
                    myCommand.CommandType = CommandType.Text;
                    String strCommandText = "";

                    // Returns active references of the current company plus any active ones
                    // flagged Common, whichever company they belong to.
                    strCommandText = "SELECT Name FROM OurReference WHERE Active = 'True' AND ( CompanyID = @CompanyID OR Common = 'True' )";
                    myCommand.Parameters.AddWithValue("@CompanyID", currentCompany);

                    myCommand.CommandText = String.Format(strCommandText, this.Name);
                    sqlConnection1.Open();

                    mySqlDataReader = myCommand.ExecuteReader();

                    Int32 counter = 0;
                    if (mySqlDataReader.HasRows)
                    {
                        boolChangeText = false;
                        while (mySqlDataReader.Read())
                        {
                            // Every name goes into both combos in reader order, so the assigned
                            // combo is shifted by one: item 0 in the OurReference combo is item 1
                            // in the assigned combo, after the blank.
                            comboBoxCustomerOurReference.Items.Add((String)mySqlDataReader["Name"].ToString());
                            comboBoxCustomerAssignedReference.Items.Add((String)mySqlDataReader["Name"].ToString());
                        }
                        boolChangeText = true;
                    }
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                boolChangeText = true;
            }
        }
        /// <summary>
        /// Load YourReference
        /// </summary>
        private void LoadYourReferenceIntoComboBox()
        {
            // boolChangeText is false while the customer reference combo is refilled and true
            // again at the end.
            boolChangeText = false;
            // The combo is always cleared first, so with no current customer it is left empty.
            comboBoxCustomerYourReference.Items.Clear();
            if (!string.IsNullOrEmpty(currentCustomer))
            {
                SqlConnection myConnection = new SqlConnection();
                SqlCommand myCommand;
                SqlDataReader mySqlDataReader;
                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = sqlConnection1;
                    myCommand.CommandType = CommandType.Text;
                    String strCommandText = "";

                    // Only active references of the current customer, so deleted ones drop out of
                    // the combo.
                    strCommandText = "SELECT Name FROM YourReference WHERE Active = 'True' AND CustomerID = @CustomerID";
                    myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer);

                    myCommand.CommandText = String.Format(strCommandText, this.Name);
                    sqlConnection1.Open();

                    mySqlDataReader = myCommand.ExecuteReader();

                    Int32 counter = 0;
                    if (mySqlDataReader.HasRows)
                    {
                        boolChangeText = false;
                        while (mySqlDataReader.Read())
                        {
                            // Only names are loaded; the combo carries no IDs.
                            comboBoxCustomerYourReference.Items.Add((String)mySqlDataReader["Name"].ToString());
                        }
                        boolChangeText = true;
                    }
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                boolChangeText = true;
            }
        }
        /// <summary>
        /// Load the Selected YourReference from the list
        /// </summary>
        /// <param name="selectedItem"></param>
        private void LoadSelectedYourReference(Int16 selectedItem)
        {
            // A loaded record can be deleted at once, while both save buttons stay off until the
            // fields are edited.
            buttonYourReferenceDelete.Enabled = true;
            buttonYourReferenceSaveNew.Enabled = false;
            buttonYourReferenceSaveChanges.Enabled = false;

            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            SqlDataReader mySqlDataReader;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            boolChangeText = false;
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                String strCommandText = "";

                // Finds the record by customer and displayed name; there is no Active filter, and
                // if several rows match, only the first row read is used.
                strCommandText = "SELECT YourReferenceID,Name,Title,Phone,Email,Other FROM YourReference WHERE CustomerID = @CustomerID AND Name = @Name";
                myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer ?? "");
                // selectedItem is an index into listViewYourReference.Items and must lie within
                // its range, or the indexer throws ArgumentOutOfRangeException, which the
                // SqlException catch does not handle.
                myCommand.Parameters.AddWithValue("@Name", listViewYourReference.Items[selectedItem].Text);

                myCommand.CommandText = String.Format(strCommandText, this.Name);
                sqlConnection1.Open();

                mySqlDataReader = myCommand.ExecuteReader();
                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    // Sets the ID that YourReferenceSaveChanges, YourReferenceDelete and the log
                    // entry below act on.
                    currentYourReference = mySqlDataReader["YourReferenceID"].ToString();
                    textBoxYourReferenceName.Text = mySqlDataReader["Name"].ToString();
                    comboBoxYourReferenceTitle.Text = mySqlDataReader["Title"].ToString();
                    textBoxYourReferencePhone.Text = mySqlDataReader["Phone"].ToString();
                    textBoxYourReferenceEmail.Text = mySqlDataReader["Email"].ToString();
				    textBoxYourReferenceOther.Text = mySqlDataReader["Other"].ToString();
                }
                else
                {
                    // When no row matches, the fields and currentYourReference keep their previous
                    // values, and the Select log entry below is still written with that ID.
                    MessageBox.Show("Could not find the selected YourReference", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // Turned back on only after all fields are filled, so filling them counts as loading,
            // not editing.
            boolChangeText = true;
            InsertLogEntry(SqlTransactionType.Select, "YourReference", currentYourReference);
        }
        /// <summary>
        /// Delete YourReference
        /// </summary>
        private void YourReferenceDelete()
        {
            // With nothing selected, the method does nothing, not even the confirmation prompt.
            if (!string.IsNullOrEmpty(currentYourReference))
            {

                // The timestamp is taken before the confirmation dialog, so DateModified records
                // the moment before the user answered.
                DateTime dateSaveModified = System.DateTime.Now;
                String strMessage;

                if (selectedLanguage == "en")
                    strMessage = "Do you want to remove this contact?";
                else if (selectedLanguage == "no")
                    strMessage = "Vil du fjerne denne kontakten?";
                else if (selectedLanguage == "de")
                    strMessage = "Vil du fjerne denne kontakt?";
                else if (selectedLanguage == "fi")
                    strMessage = "Haluatko poistaa tämän yhteyden?";
                else // swedish
                    strMessage = "Vill du ta bort denna kontakt?";

                // Any answer other than No goes ahead; with YesNo buttons that means Yes.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.No)
                {
                    SqlConnection myConnection = new SqlConnection();
                    SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
                    try
                    {
                        SqlCommand myCommand = new SqlCommand();
                        myCommand.Connection = sqlConnection1;
                        myCommand.CommandType = CommandType.Text;
                        String strCommandText = "";

                        // Deletion only sets Active to 'False'; the row stays in the table but
                        // drops out of every query here that filters on Active = 'True'.
                        strCommandText = "UPDATE YourReference SET Active = 'False', DateModified = '" +
                            ConvertToSqlDateTime(dateSaveModified) + "', UserModified = @UserName" + 
                            "  WHERE YourReferenceID = @YourReferenceID";
                        myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                        myCommand.Parameters.AddWithValue("@YourReferenceID", currentYourReference);
                        
                        myCommand.CommandText = String.Format(strCommandText, this.Name);
                        sqlConnection1.Open();

                        int updateResult = myCommand.ExecuteNonQuery();
                    }
                    catch (SqlException sqlExc)
                    {
                        SqlExceptionError(sqlExc);
                        return;
                    }
                    finally
                    {
                        sqlConnection1.Close();
                    }
                    // Removes the first list item whose text equals the current contents of the
                    // name box; the list holds names, not IDs.
                    Int32 counter = 0;
                    while (counter < listViewYourReference.Items.Count)
                    {
                        if (listViewYourReference.Items[counter].Text == textBoxYourReferenceName.Text)
                        {
                            listViewYourReference.Items.RemoveAt(counter);
                            break;
                        }
                        counter++;
                    }
                    InsertLogEntry(SqlTransactionType.Delete, "YourReference", currentYourReference);

                    // Clearing empties currentYourReference, so a second delete right after does
                    // nothing.
                    YourReferenceClear();
                }
            }
        }
        /// <summary>
        /// Clear YourReference and make ready for next entry
        /// </summary>
        private void YourReferenceClear()
        {
            // An empty currentYourReference is the state YourReferenceDelete treats as nothing
            // selected.
            currentYourReference = "";
            textBoxYourReferenceName.Text = "";
            comboBoxYourReferenceTitle.Text = "";
            textBoxYourReferencePhone.Text = "";
            textBoxYourReferenceEmail.Text = "";
			textBoxYourReferenceOther.Text = "";
			
            // All three buttons end disabled until another record is loaded or entered.
            buttonYourReferenceDelete.Enabled = false;
        
            buttonYourReferenceSaveNew.Enabled = false;
            buttonYourReferenceSaveChanges.Enabled = false;
        }
        /// <summary>
        /// Update list
        /// </summary>
        private void YourReferenceListUpdate()
        {
            ProcessStart();
            // Clear the list
            listViewYourReference.Items.Clear();
            // Resets the fields and currentYourReference, so no selection is left pointing at an
            // item that is being removed from the list.
            YourReferenceClear();

            // List items from the database and add into the list
            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            ListViewItem listViewItem1;
            SqlDataReader mySqlDataReader;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                String strCommandText = "";

                // Only active references of the current customer; just the Name column is used
                // below.
                strCommandText = "SELECT Name,Title,Phone,Email,Other FROM YourReference WHERE Active = 'True' AND CustomerID = @CustomerID";
                myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer ?? "");

                myCommand.CommandText = String.Format(strCommandText, this.Name);
                sqlConnection1.Open();

                mySqlDataReader = myCommand.ExecuteReader();

                if (mySqlDataReader.HasRows)
                {
                    // Sorting is off while items are added and set to Ascending afterwards, so the
                    // ListView sorts once instead of placing each item as it arrives.
                    listViewYourReference.Sorting = System.Windows.Forms.SortOrder.None;
                    boolChangeText = false;
                    while (mySqlDataReader.Read())
                    {
                        listViewItem1 = new ListViewItem();
                        listViewItem1.Text = mySqlDataReader["Name"].ToString();
                        listViewYourReference.Items.Add(listViewItem1);
                    }
                    boolChangeText = true;
                    // Marks the just-cleared fields as saved and disables both save buttons.
                    YourReferenceSaved();
                    listViewYourReference.Sorting = System.Windows.Forms.SortOrder.Ascending;
                    // Delete is enabled only when rows were found; with an empty result it stays
                    // disabled from YourReferenceClear.
                    buttonYourReferenceDelete.Enabled = true;
                    buttonYourReferenceSaveNew.Enabled = false;
                    buttonYourReferenceSaveChanges.Enabled = false;
                }
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            ProcessStop();
       }
        #endregion

        #region Ticket
        /// <summary>
        /// Save new Ticket
        /// </summary>
        private void TicketSaveNew()
        {
            // A ticket needs a title; with an empty title nothing is saved and no message appears.
            if (!string.IsNullOrEmpty(comboBoxTicketTitle.Text))
            {
                // The next number is GetLatestValue's result, raised to minimumTicketNumber if
                // lower, plus increamentTicketNumber. Example: latest 1005, minimum 1000, step 1
                // gives 1006; latest 0, minimum 1000, step 1 gives 1001. Convert.ToInt32 throws
                // OverflowException for values outside the Int32 range, even though the variables
                // are Int64.
                String strDatabaseMaxIdentity = Convert.ToString(Convert.ToInt32(GetLatestValue("Ticket", "Number", "TicketID", false)));
                Int64 iDatabaseMaxIdentity = Convert.ToInt32(strDatabaseMaxIdentity);
                Int64 iMinimumTicketNumber = minimumTicketNumber;
                if (iDatabaseMaxIdentity < iMinimumTicketNumber)
                {
                    strDatabaseMaxIdentity = Convert.ToString(iMinimumTicketNumber);
                }
                strDatabaseMaxIdentity = Convert.ToString(Convert.ToInt32(strDatabaseMaxIdentity) + increamentTicketNumber);

                SqlConnection myConnection = new SqlConnection();
                SqlCommand myCommand;
                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

                ProcessStart();
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = sqlConnection1;
                    myCommand.CommandType = CommandType.Text;

                    String myCommandText = "";
                    DateTime dateSaveCreated = System.DateTime.Now;
                    DateTime dateSaveModified = System.DateTime.Now;

                    // Number is inlined as a quoted string and Finalised as the checkbox's True or
                    // False text. FinalisedDate is always written from its picker, even when the
                    // ticket is not finalised.
                    myCommandText = "INSERT INTO [Ticket] ([Active],[CustomerID],[Date],[Number],[Title],[YourReference],[Finalised],[FinalisedDate]," +
                        "[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                        "'True', @CustomerID, '" + ConvertToSqlDate(dateTimePickerTicketDate.Value) + "', '" + strDatabaseMaxIdentity + "', " + 
                        "@Title, @YourReference, '" + checkBoxTicketFinalised.Checked.ToString() + "', '" +
                        ConvertToSqlDate(dateTimePickerTicketFinalised.Value) + "', '" + ConvertToSqlDateTime(dateSaveCreated) + "', '" + ConvertToSqlDateTime(dateSaveModified) + "', " +
                        "@UserName, @UserName); select @@identity as IdentityNo";
                    myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer ?? "");
                    myCommand.Parameters.AddWithValue("@Title", comboBoxTicketTitle.Text);
                    myCommand.Parameters.AddWithValue("@YourReference", comboBoxTicketYourReference.Text);
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                    myCommand.CommandText = String.Format(myCommandText, this.Name);
                    sqlConnection1.Open();
                    // The using block disposes the reader when it ends; the connection is closed
                    // inside it and again in finally.
                    using (SqlDataReader SQLreader = myCommand.ExecuteReader()) 
                    {
                        String ident = "";
                        if (SQLreader.HasRows)
                        {
                            SQLreader.Read();
                            // The new TicketID becomes currentTicket, which TicketSaveChanges,
                            // TicketDelete and the log entry use.
                            currentTicket = SQLreader["IdentityNo"].ToString();
                        }
                        sqlConnection1.Close();
                    }
                    // Runs only when the insert succeeds; after an SqlException the fields keep
                    // their unsaved look.
                    TicketSaved();
                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }

                // The number is shown only after a successful insert, because the catch block
                // returns before this point.
                textBoxTicketNumber.Text = strDatabaseMaxIdentity;

                // The list item has three columns: number, short date and title.
                // LoadSelectedTicket and TicketDelete both match on the first one.
                ListViewItem listViewItemTicket = new ListViewItem();
                listViewItemTicket.Text = strDatabaseMaxIdentity;
                listViewItemTicket.SubItems.Add(dateTimePickerTicketDate.Value.ToShortDateString());
                listViewItemTicket.SubItems.Add(comboBoxTicketTitle.Text);

                listViewTicket.Items.Add(listViewItemTicket);

                InsertLogEntry(SqlTransactionType.Insert, "Ticket", currentTicket);

                ProcessStop();
            }
        }
        /// <summary>
        /// Calls for an update
        /// </summary>
        /// Save the selected Ticket
        private void TicketSaveChanges()
        {
            // As for a new ticket, the title is required.
            if (!string.IsNullOrEmpty(comboBoxTicketTitle.Text))
            {
                SqlConnection myConnection = new SqlConnection();
                SqlCommand myCommand;
                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
                ProcessStart();
                try
                {
                    myCommand = new SqlCommand();
                    myCommand.Connection = sqlConnection1;
                    myCommand.CommandType = CommandType.Text;

                    String myCommandText = "";
                    DateTime dateSaveModified = System.DateTime.Now;

                    // Number, CustomerID and Active are not changed. The list view item's date and
                    // title columns are not refreshed by this method.
                    myCommandText = "UPDATE Ticket SET Date = '" + ConvertToSqlDate(dateTimePickerTicketDate.Value) +
                        "', Title = @Title, YourReference = @YourReference" +
                        ", Finalised = '" + checkBoxTicketFinalised.Checked.ToString() +
                        "', FinalisedDate = '" + ConvertToSqlDate(dateTimePickerTicketFinalised.Value) +
                        "', DateModified = '" + ConvertToSqlDateTime(dateSaveModified) + "', UserModified = @UserName" +
                        " WHERE TicketID = @TicketID";
                    myCommand.Parameters.AddWithValue("@Title", comboBoxTicketTitle.Text);
                    myCommand.Parameters.AddWithValue("@YourReference", comboBoxTicketYourReference.Text);
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    // A null currentTicket is sent as an empty string.
                    myCommand.Parameters.AddWithValue("@TicketID", currentTicket ?? "");

                    myCommand.CommandText = String.Format(myCommandText, this.Name);
                    sqlConnection1.Open();
                    int result = myCommand.ExecuteNonQuery();
                    // Runs whether or not a row matched, since the row count in result is not
                    // checked.
                    TicketSaved();
                }

                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                
                // Logged with the ticket ID in currentTicket.
                InsertLogEntry(SqlTransactionType.Update, "Ticket", currentTicket);

                ProcessStop();
            }
        }
        /// <summary>
        /// Deativate the SaveChanges button
        /// </summary>
        private void TicketSaved()
        {
            // Same role as YourReferenceSaved: the ticket fields take colorSavedText and both
            // ticket save buttons are disabled.
            comboBoxTicketTitle.ForeColor = colorSavedText;
            dateTimePickerTicketDate.ForeColor = colorSavedText;
            checkBoxTicketFinalised.ForeColor = colorSavedText;
            dateTimePickerTicketFinalised.ForeColor = colorSavedText;
			comboBoxTicketYourReference.ForeColor = colorSavedText;
			
            buttonTicketSaveNew.Enabled = false;
            buttonTicketSaveChanges.Enabled = false;
        }
        /// <summary>
        /// Load the Selected Ticket from the list
        /// </summary>
        /// <param name="selectedItem"></param>
        private void LoadSelectedTicket(Int32 selectedItem)
        {
            // Used only to test the Finalised checkbox below.
            Boolean boolYes = true;

            // Loading a ticket leaves both save buttons disabled until the fields are edited.
            buttonTicketSaveNew.Enabled = false;
            buttonTicketSaveChanges.Enabled = false;

            SqlConnection myConnection = new SqlConnection();
            SqlCommand myCommand;
            SqlDataReader mySqlDataReader;
            SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);

            boolChangeText = false;
            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = sqlConnection1;
                myCommand.CommandType = CommandType.Text;
                String strCommandText = "";

                // The ticket is found by customer and by the number shown in the first column of
                // the selected list item, with no Active filter.
                strCommandText = "SELECT TicketID,Number,Date,Title,YourReference,Finalised,FinalisedDate FROM Ticket WHERE CustomerID = @CustomerID AND Number = @Number";
                myCommand.Parameters.AddWithValue("@CustomerID", currentCustomer ?? "");
                // selectedItem must be a valid index into listViewTicket.Items.
                myCommand.Parameters.AddWithValue("@Number", listViewTicket.Items[selectedItem].Text);

                myCommand.CommandText = String.Format(strCommandText, this.Name);
                sqlConnection1.Open();

                mySqlDataReader = myCommand.ExecuteReader();
                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    currentTicket = mySqlDataReader["TicketID"].ToString();
                    textBoxTicketNumber.Text = mySqlDataReader["Number"].ToString();
                    comboBoxTicketTitle.Text = mySqlDataReader["Title"].ToString();
                    comboBoxTicketYourReference.Text = mySqlDataReader["YourReference"].ToString();
                    // The stored value is read back as text and parsed, so it must be True or
                    // False, matching what the save methods write.
                    checkBoxTicketFinalised.Checked = Convert.ToBoolean(mySqlDataReader["Finalised"].ToString());
                    // A finalised ticket shows its stored finalised date; otherwise the picker
                    // shows the current time.
                    if (checkBoxTicketFinalised.Checked == boolYes)
                    {
                        DateTime dateTimeFinalised = Convert.ToDateTime(mySqlDataReader["FinalisedDate"].ToString());
                        dateTimePickerTicketFinalised.Value = dateTimeFinalised;
                    }
                    else
                    {
                        DateTime dateTimeFinalised = System.DateTime.Now;
                        dateTimePickerTicketFinalised.Value = dateTimeFinalised;
                    }

                    // The ticket date is read as text and parsed by Convert.ToDateTime under the
                    // current culture.
                    DateTime dateTimeNow = Convert.ToDateTime(mySqlDataReader["Date"].ToString());
                    dateTimePickerTicketDate.Value = dateTimeNow;
                }
                else
                {
                    MessageBox.Show("Could not find the selected YourReference", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException sqlExc)
            {
                SqlExceptionError(sqlExc);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            boolChangeText = true;
            // Called after loading, once boolChangeText is back on.
            MainTicketSaved();
            // Logged as a Select with the ID of the ticket just loaded.
            InsertLogEntry(SqlTransactionType.Select, "Ticket", currentTicket);
        }
        /// <summary>
        /// Delete Ticket
        /// </summary>
        private void TicketDelete()
        {
            // Used only to test boolMessageDelete below.
            Boolean boolYes = true;
			
            // With no ticket selected, the method does nothing.
            if (!string.IsNullOrEmpty(currentTicket))
            {

                DateTime dateSaveModified = System.DateTime.Now;
                String strMessage;

            // The confirmation is asked only when boolMessageDelete is true; otherwise the ticket
            // is deactivated without a prompt.
            if (boolMessageDelete == boolYes) {

                if (selectedLanguage == "en")
                    strMessage = "Do you want to remove this ticket?";
                else if (selectedLanguage == "no")
                    strMessage = "Vil du fjerne denne saken?";
                else if (selectedLanguage == "de")
                    strMessage = "Vil du fjerne denne sag?";
                else if (selectedLanguage == "fi")
                    strMessage = "Haluatko poistaa tämän lipun?";
                else // swedish
                    strMessage = "Vill du ta bort detta ärende?";

                // Only an explicit No stops the deletion.
                if (MessageBox.Show(this, strMessage, GetMessageTitle(strMessage), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
            }
				
                SqlConnection myConnection = new SqlConnection();
                SqlConnection sqlConnection1 = ConnectToDatabase(databaseConnection2);
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = sqlConnection1;
                    myCommand.CommandType = CommandType.Text;
                    String strCommandText = "";

                    // Soft delete: Active becomes 'False' and the row is kept.
                    strCommandText = "UPDATE Ticket SET Active = 'False', DateModified = '" +
                        ConvertToSqlDateTime(dateSaveModified) + "', UserModified = @UserName" + 
                        "  WHERE TicketID = @TicketID";
                    myCommand.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");
                    myCommand.Parameters.AddWithValue("@TicketID", currentTicket);
                    
                    myCommand.CommandText = String.Format(strCommandText, this.Name);
                    sqlConnection1.Open();

                    int updateResult = myCommand.ExecuteNonQuery();

                }
                catch (SqlException sqlExc)
                {
                    SqlExceptionError(sqlExc);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }
                // Removes the first list item whose text equals textBoxTicketNumber, which
                // LoadSelectedTicket or TicketSaveNew filled with the ticket number.
                Int32 counter = 0;
                while (counter < listViewTicket.Items.Count)
                {
                    if (listViewTicket.Items[counter].Text == textBoxTicketNumber.Text)
                    {
                        listViewTicket.Items.RemoveAt(counter);
                        break;
                    }
                    counter++;
                }
                // Logged with the ID before TicketClear empties currentTicket.
                InsertLogEntry(SqlTransactionType.Delete, "Ticket", currentTicket);

                // Clearing empties currentTicket, so a repeated delete does nothing.
                TicketClear();
            }
        }

        /// <summary>
        /// Clear Ticket and make ready for next entry
        /// </summary>
        private void TicketClear()
        {
            // An empty currentTicket is the state TicketDelete treats as nothing selected.
            currentTicket = "";
            textBoxTicketNumber.Text = "";
            comboBoxTicketTitle.Text = "";
            comboBoxTicketYourReference.Text = "";
            // An unticked Finalised box with both pickers set to now is the starting state for a
            // new ticket.
            checkBoxTicketFinalised.Checked = false;
            DateTime dateTimeNow = System.DateTime.Now;
            dateTimePickerTicketFinalised.Value = dateTimeNow;
            dateTimeNow = System.DateTime.Now;
            dateTimePickerTicketDate.Value = dateTimeNow;

            buttonTicketSaveNew.Enabled = false;
            buttonTicketSaveChanges.Enabled = false;
            // Also turns the cleared fields to colorSavedText, so an empty form looks saved until
            // edited.
            TicketSaved();
        }
        #endregion
	}
}//Ekonomi
