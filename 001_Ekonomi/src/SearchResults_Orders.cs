/*
 * Shows one search-result order agreement in detail and keeps it in step with two list views, one
 * for rows not finalised and one for finalised rows. LoadSelectedItem fills the controls from a
 * joined query and stores the row ID in currentSearchOrderAgreementResult. SaveChanges and Delete
 * use that ID as the key of their UPDATEs, and Clear empties it. Every database step opens the
 * connection, runs one command, closes it in finally and ends the method on a SqlException. The
 * window's position, size and ten column widths are saved to a file and loaded back, and a resize
 * routine lays out the controls.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.IO;
using System.Runtime.InteropServices;
using BarcodeLib;

namespace Ekonomi {

    //*********************************************************************
    //**
    //** The form "Search Results"
    //**
    //*********************************************************************

    public partial class SearchResults: System.Windows.Forms.Form {

        //
        // The following method will load user selected item
        //

        private void LoadSelectedItem(string sqlString) {

            // Enable appropriate Buttons and Groupbox
            groupBoxMonitor.Enabled            = true; 
            // Both group boxes are enabled before the query runs, so they stay enabled even when
            // no row is found or the query throws.
            groupBoxAgreement.Enabled          = true; 
            buttonDelete.Enabled               = true; 
          
            // Create SQL Connection, Initialize Sqldatareader and convertVariables
            SqlConnection            sqlConn = new SqlConnection();
            SqlDataReader            sqlReader;
            // result only carries each computed price into ConvertToPrice as a string; the same
            // variable is reused for all six price boxes below.
            double                   result;

            // Open SQL Connection
            SqlConnection conn    = ConnectToDatabase(databaseConnection2);

            // The query and the Opened update after it share conn. It is closed in each finally
            // and opened again, which SqlConnection allows.
            try {

                // Create SQL Statment
                SqlCommand sqlcommand     = new SqlCommand();
                sqlcommand.Connection     = conn;
                sqlcommand.CommandType    = CommandType.Text;
                string sqlCom             = "";
                // sqlString is the caller's filter and comes first in the WHERE clause. It is
                // joined by AND to the conditions that link the result row to its agreement, and
                // the agreement to its template and customer. The aliases ResultNumber,
                // CustomerName and TemplateAgreementName keep apart the Number and Name columns
                // that several tables share.
                sqlCom  = "SELECT SearchOrderAgreementResult.SearchOrderAgreementResultID,SearchOrderAgreementResult.Number AS 'ResultNumber',SearchOrderAgreementResult.New,SearchOrderAgreementResult.Finalised,SearchOrderAgreementResult.Inactive,SearchOrderAgreementResult.Comment,OrderAgreement.CustomerID,OrderAgreement.YourReference,OrderAgreement.OrderNumber,OrderAgreement.TemplateAgreementID,OrderAgreement.Amount,OrderAgreement.OurReference,OrderAgreement.Price,OrderAgreement.Discount,OrderAgreement.Length,OrderAgreement.BillIntervall,OrderAgreement.CancelTime,OrderAgreement.Renew,OrderAgreement.UpdatePrice,OrderAgreement.Description,OrderAgreement.Campaign,OrderAgreement.Supplier,OrderAgreement.AgreementReference,OrderAgreement.Other,OrderAgreement.OrderDate,OrderAgreement.FirstStartDate,OrderAgreement.StartDate,OrderAgreement.BillDate,OrderAgreement.Canceled,OrderAgreement.CanceledDate,OrderAgreement.Terminated,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.Name AS 'CustomerName',TemplateAgreement.Number,TemplateAgreement.Name AS 'TemplateAgreementName',TemplateAgreement.Unit,TemplateAgreement.Currency,TemplateAgreement.VatText FROM SearchOrderAgreementResult, SearchOrderAgreement, OrderAgreement, TemplateAgreement, Customer WHERE " + sqlString + " AND SearchOrderAgreementResult.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND OrderAgreement.CustomerID = Customer.CustomerID";
                sqlcommand.CommandText    = String.Format(sqlCom,this.Name);
                conn.Open();

                // Execute Reader
                sqlReader = sqlcommand.ExecuteReader();
                   
                // Read Database and set value
                if(sqlReader.HasRows) {

                    // Retrieve Values
                    sqlReader.Read();

                    // Only the first row read is used, and any further rows matching the filter
                    // are ignored. The ID kept here is the key for the Opened update below and for
                    // later saves and deletes.
                    currentSearchOrderAgreementResult      = sqlReader["SearchOrderAgreementResultID"].ToString();
                    textBoxResultNumber.Text               = sqlReader["ResultNumber"].ToString();
                    textBoxComment.Text                    = sqlReader["Comment"].ToString();
                    // The bit columns come back as the text True or False and are converted back
                    // to bool. They must not be null, because a null gives an empty string, which
                    // Convert.ToBoolean rejects.
                    checkBoxNew.Checked                    = Convert.ToBoolean(sqlReader["New"].ToString());
                    checkBoxFinalised.Checked              = Convert.ToBoolean(sqlReader["Finalised"].ToString());
                    checkBoxInactive.Checked               = Convert.ToBoolean(sqlReader["Inactive"].ToString());
                  
                    // Calculate Agreement dates
                    DateTime tempdate    = Convert.ToDateTime(sqlReader["StartDate"].ToString());
                    textBoxOrderAgreementStart.Text            = tempdate.ToShortDateString();
                    tempdate = Convert.ToDateTime(sqlReader["StartDate"].ToString());
                    DateTime tempdate2   = tempdate.AddMonths((System.Convert.ToInt16(sqlReader["Length"].ToString())));
                    textBoxOrderAgreementEnd.Text              = tempdate2.ToShortDateString();
                    tempdate         = Convert.ToDateTime(sqlReader["BillDate"].ToString());
                    textBoxOrderAgreementBillStart.Text        = tempdate.ToShortDateString();
                    tempdate         = Convert.ToDateTime(sqlReader["BillDate"].ToString());
                    tempdate2        = tempdate.AddMonths((System.Convert.ToInt16(sqlReader["BillIntervall"].ToString())));
                    textBoxOrderAgreementBillEnd.Text          = tempdate2.ToShortDateString();
                    textBoxOrderAgreementCurrency.Text         = sqlReader["Currency"].ToString();
                    textBoxOrderAgreementVat.Text              = sqlReader["VatText"].ToString();
                  
                    // Place values in Form                 
                    textBoxCustomerNumber.Text                 = sqlReader["CustomerNumber"].ToString();
                    textBoxOrganisationNumber.Text             = sqlReader["OrganisationNumber"].ToString();
                    textBoxCustomerName.Text                   = sqlReader["CustomerName"].ToString();
                    textBoxYourReference.Text                  = sqlReader["YourReference"].ToString();
                    textBoxNumber.Text                         = sqlReader["Number"].ToString();
                    textBoxName.Text                           = sqlReader["TemplateAgreementName"].ToString();
                    textBoxAmount.Text                         = sqlReader["Amount"].ToString();
                    textBoxOurReference.Text                   = sqlReader["OurReference"].ToString();
                    textBoxDiscount.Text                       = sqlReader["Discount"].ToString();
                    textBoxLength.Text                         = sqlReader["Length"].ToString();
                    textBoxBillIntervall.Text                  = sqlReader["BillIntervall"].ToString();
                    textBoxCancelTime.Text                     = sqlReader["CancelTime"].ToString();
                    checkBoxOrderAgreementRenew.Checked        = Convert.ToBoolean(sqlReader["Renew"].ToString());
                    checkBoxOrderAgreementUpdatePrice.Checked  = Convert.ToBoolean(sqlReader["UpdatePrice"].ToString());
                    textBoxOrderAgreementDescription.Text      = sqlReader["Description"].ToString();
                    textBoxCampaign.Text                       = sqlReader["Campaign"].ToString();
                    textBoxSupplier.Text                       = sqlReader["Supplier"].ToString();
                    textBoxOrderAgreementReference.Text        = sqlReader["AgreementReference"].ToString();
                    textBoxOrderAgreementOther.Text            = sqlReader["Other"].ToString();
                    checkBoxOrderAgreementCanceled.Checked     = Convert.ToBoolean(sqlReader["Canceled"].ToString());
                    checkBoxOrderAgreementTerminated.Checked   = Convert.ToBoolean(sqlReader["Terminated"].ToString());
                    // CanceledDate is parsed only for cancelled agreements, so it may be null on
                    // other rows without breaking the load.
                    if (checkBoxOrderAgreementCanceled.Checked == true)
                    {
                        DateTime cancelDate                    = Convert.ToDateTime(sqlReader["CanceledDate"].ToString());
                        textBoxCanceledDate.Text               = cancelDate.ToShortDateString();
                    }

                    // Initialize values                 
                    double price                               = Convert.ToDouble(sqlReader["Price"].ToString());
                    double monthlyPrice                        = 0;
                    double amount                              = Convert.ToDouble(sqlReader["Amount"].ToString());
                    double billIntervall                       = Convert.ToDouble(sqlReader["BillIntervall"].ToString());

                    // Calculate Price, Monthprice, Periodprice
                    result                                     = price;
                    textBoxOrderAgreementPrice.Text            = ConvertToPrice(textBoxOrderAgreementCurrency.Text,Convert.ToString(result),false,false);
                    monthlyPrice                               = price / 12;
                    result                                     = monthlyPrice;
                    textBoxOrderAgreementMonthlyPrice.Text     = ConvertToPrice(textBoxOrderAgreementCurrency.Text,Convert.ToString(result),false,false);
                    // monthlyPrice is used as a scratch value. Here it becomes the price of one
                    // billing period of BillIntervall months, and below it becomes the total for
                    // all units.
                    monthlyPrice                               = monthlyPrice*billIntervall;
                    result                                     = monthlyPrice;
                    textBoxOrderAgreementPeriodPrice.Text      = ConvertToPrice(textBoxOrderAgreementCurrency.Text,Convert.ToString(result),false,false);
                    // Totalprice calculation
                    monthlyPrice                               = amount*price;
                    result                                     = monthlyPrice;
                    textBoxOrderAgreementTotalPrice.Text       = ConvertToPrice(textBoxOrderAgreementCurrency.Text,Convert.ToString(result),false,false);
                    // The monthly and period totals are worked out again from price, because
                    // monthlyPrice now holds the full total.
                    result                                     = (price/12)*amount; 
                    textBoxOrderAgreementMonthlyTotalPrice.Text= ConvertToPrice(textBoxOrderAgreementCurrency.Text,Convert.ToString(result),false,false);
                    result                                     = (price/12)*amount*billIntervall;
                    textBoxOrderAgreementPeriodTotalPrice.Text = ConvertToPrice(textBoxOrderAgreementCurrency.Text,Convert.ToString(result),false,false);
                }
                else {
                
                    // Display error 
                    MessageBox.Show("Could not find the selected Agreement","Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException sqle) {
                // A failed query returns here, so the row is not marked as opened and Delete is
                // not re-enabled at the end.
                SqlExceptionError(sqle);
                return;
            }
            finally {
                conn.Close();
            }

            // Open SQL Connection
            try {

                // Create SQL Statment
                SqlCommand sqlcommand    = new SqlCommand();
                sqlcommand.Connection    = conn;
                sqlcommand.CommandType   = CommandType.Text;
                string sqlCom            = "";
                // Loading a row marks it as opened in the database, and SaveChanges later sets
                // Opened from the New checkbox. The key is the ID read above; when no row was
                // found, the ID held before is used.
                sqlCom                   = "UPDATE SearchOrderAgreementResult SET Opened = 'True'  WHERE SearchOrderAgreementResultID = @SearchOrderAgreementResultID";
                sqlcommand.CommandText   = String.Format(sqlCom,this.Name);
                sqlcommand.Parameters.AddWithValue("@SearchOrderAgreementResultID", currentSearchOrderAgreementResult ?? "");
                conn.Open();

                // Execute SQL Statment and get result
                int sqlResult            = sqlcommand.ExecuteNonQuery();
            }   
            catch (SqlException sqle) {
                SqlExceptionError(sqle);
                return;
            }
            finally {
                conn.Close();
            }

            buttonDelete.Enabled = true; 
        }

        //
        // Enables buttons when the user changes some value
        //

        private void ValueChanged() {

            // Enable buttons
            buttonSaveChanges.Enabled            = true;
        }

        //
        // The checkbox was checked or deselected
        //

        private void checkBoxNew_CheckedChanged(System.Object sender, System.EventArgs e) {

            // Check if the form is still initializing controls
            if (this.checkBoxNew.Focused == true) {

                // Focused is true only for a change the user makes on this checkbox. Changes made
                // in code by LoadSelectedItem, Clear or the other handlers therefore skip this
                // logic. Toggling New while Finalised is checked clears Finalised and Inactive, so
                // a new row is never left finalised.
                if (checkBoxFinalised.Checked == true) {
                    this.checkBoxInactive.Checked   = false;
                    this.checkBoxFinalised.Checked  = false;
                }

                // Enable buttons
                ValueChanged();
            }
        }

        //
        // The checkbox was checked or deselected
        //

        private void checkBoxFinalised_CheckedChanged(System.Object sender, System.EventArgs e) {

            // Check if the form is still initializing controls
            if (this.checkBoxFinalised.Focused == true) {

                // Enable buttons
                if (checkBoxFinalised.Checked == true) {
                    // New and Finalised exclude each other. Setting New here from code does not
                    // re-enter its handler, because New does not have focus.
                    this.checkBoxNew.Checked      = false;
                }
                else {
                    // Inactive requires Finalised, so unfinalising a row also clears Inactive.
                    this.checkBoxInactive.Checked = false;
                }

                ValueChanged();
            }
        }

        //
        // The checkbox was checked or deselected
        //

        private void checkBoxInactive_CheckedChanged(System.Object sender, System.EventArgs e) {

            // Check if the form is still initializing controls
            if (this.checkBoxInactive.Focused == true) {

                // Enable buttons
                if (checkBoxInactive.Checked == true) {
                    // Marking a row inactive forces it to be finalised and not new, the same rules
                    // the other two handlers enforce. Unchecking Inactive leaves Finalised as it
                    // is.
                    checkBoxFinalised.Checked     = true;
                    this.checkBoxNew.Checked      = false;
                }

                // Any user change to a flag enables Save; SaveChanges disables it again only after
                // its UPDATE succeeds.
                ValueChanged();
            }
        }

        //
        // The event saves any changes the user has made to the database
        //

        private void buttonSaveChanges_Click(System.Object sender, System.EventArgs e) {

            // Save Data
            SaveChanges();
        }

        //
        // The event marks the OrderAgreement as deleted
        //

        private void buttonDelete_Click(System.Object sender, System.EventArgs e) {

            // Delete Contact
            Delete();
        }

        //
        // The method clears all data
        //

        private void Clear() {

            // Clear Information
            currentSearchOrderAgreementResult      = "";
            // With the ID emptied above, a save or delete before the next load sends an empty
            // string as its key.
            textBoxResultNumber.Text               = "";
            textBoxComment.Text                    = "";
            // Clearing the checkboxes in code does not run their handlers' logic, since none has
            // focus, so this reset does not enable Save.
            checkBoxNew.Checked                    = false; 
            checkBoxFinalised.Checked              = false; 
            checkBoxInactive.Checked               = false;
            textBoxOrderAgreementStart.Text        = "";
            textBoxOrderAgreementEnd.Text          = "";
            textBoxOrderAgreementBillStart.Text    = "";
            textBoxOrderAgreementBillEnd.Text      = "";
            textBoxOrderAgreementCurrency.Text     = "";
            textBoxOrderAgreementVat.Text          = "";
            textBoxCustomerNumber.Text             = "";
            textBoxOrganisationNumber.Text         = "";
            textBoxCustomerName.Text               = "";
            textBoxYourReference.Text              = "";
            textBoxNumber.Text                     = "";
            textBoxName.Text                       = "";
            textBoxAmount.Text                     = "";
            textBoxOurReference.Text               = "";
            textBoxDiscount.Text                   = "";
            textBoxLength.Text                     = "";
            textBoxBillIntervall.Text              = "";
            textBoxCancelTime.Text                 = "";
            checkBoxOrderAgreementRenew.Checked    = false;
            checkBoxOrderAgreementUpdatePrice.Checked = false;
            textBoxOrderAgreementDescription.Text  = "";
            textBoxCampaign.Text                   = "";
            textBoxSupplier.Text                   = "";
            textBoxOrderAgreementReference.Text    = "";
            textBoxOrderAgreementOther.Text        = "";
            checkBoxOrderAgreementCanceled.Checked = false;
            checkBoxOrderAgreementTerminated.Checked = false;
            textBoxCanceledDate.Text               = "";
            textBoxOrderAgreementPrice.Text        = "";
            textBoxOrderAgreementMonthlyPrice.Text = "";
            textBoxOrderAgreementPeriodPrice.Text  = "";
            textBoxOrderAgreementTotalPrice.Text   = "";
            textBoxOrderAgreementMonthlyTotalPrice.Text = "";
            textBoxOrderAgreementPeriodTotalPrice.Text  = "";
            // Delete and both group boxes stay disabled until LoadSelectedItem enables them for
            // the next row.
            buttonDelete.Enabled                   = false; 

            // Disable Groupboxes
            groupBoxMonitor.Enabled                = false;
            groupBoxAgreement.Enabled              = false;
        }

        //
        // The method saves any changes made in the Form to the database
        //

        private void SaveChanges() {
                       
            // Create SQL Connection
            SqlConnection      sqlConn               = new SqlConnection();
            // finalised holds the flag as stored before this save, which tells which list view
            // holds the item now. It stays false when the row is not found.
            bool               finalised             = false;   
            
            // Open SQL Connection
            SqlConnection      conn                  = ConnectToDatabase(databaseConnection2);
            try {

                // Create SQL Statment
                SqlCommand           sqlcommand      = new SqlCommand();
                sqlcommand.Connection                = conn;
                sqlcommand.CommandType               = System.Data.CommandType.Text;
                string               sqlCom          = "";
                // The stored flag is read from the database rather than kept in the form, so the
                // move below compares the saved state with the checkbox.
                sqlCom                               = "SELECT Finalised FROM SearchOrderAgreementResult WHERE SearchOrderAgreementResultID = @SearchOrderAgreementResultID";
                sqlcommand.CommandText               = String.Format(sqlCom,this.Name);
                sqlcommand.Parameters.AddWithValue("@SearchOrderAgreementResultID", currentSearchOrderAgreementResult ?? "");
                conn.Open();

                // Execute Reader
                SqlDataReader        sqlReader       = sqlcommand.ExecuteReader();
                   
                // Read Database and set value
                if(sqlReader.HasRows) {

                    // Retrieve Values
                    sqlReader.Read();
                    finalised                        = Convert.ToBoolean(sqlReader["Finalised"].ToString());
                }
                else {
                
                    // Display error 
                    MessageBox.Show("Could not find the selected Agreement","Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (SqlException sqle) {
                SqlExceptionError(sqle);
                return;
            }
            finally {
                conn.Close();
            }

            // Check if we have changed list
            if (finalised != checkBoxFinalised.Checked) {

                // Move to correct listview
                if (finalised == false) {

                    // Now finalised - Move item to Finalised Listview
                    SwitchItem(textBoxResultNumber.Text,listViewNotFinalised,listViewFinalised);
                }
                else {

                    // No Longer finalised - Move item to NotFinalised Listview
                    SwitchItem(textBoxResultNumber.Text,listViewFinalised,listViewNotFinalised);
                }
            }

            //  Update Information in currect listview
            if (checkBoxFinalised.Checked == false) {
                // After any move, the item is refreshed in the list that matches the checkbox.
                // Example: stored false with the box now checked moves the item from
                // listViewNotFinalised to listViewFinalised, then updates it there.
                UpdateCurrentItem(listViewNotFinalised);
            }
            else {
                UpdateCurrentItem(listViewFinalised);
            }

            // Opened is the inverse of New, so saving with New checked marks the row unopened
            // again, and LoadSelectedItem marks it opened on the next load.
            bool opened                              = true;

            if ((checkBoxNew.Checked == true)) {
                opened                               = false;
            }
            else {
                opened                               = true;
            }

            // Open SQL Connection
            try {

                // Create SQL Statment
                SqlCommand           sqlcommand      = new SqlCommand();
                // The list views have already changed by this point. If this UPDATE throws, the
                // method returns with the lists changed and Save still enabled.
                sqlcommand.Connection                = conn;
                sqlcommand.CommandType               = System.Data.CommandType.Text;
                DateTime             currentTime     = DateTime.Now;
                string               sqlCom          = "";
                // The three flags are put into the text as bool.ToString() output, True or False.
                // The comment, user name and ID are passed as parameters, and DateModified is the
                // local current time through ConvertToSqlDateTime.
                sqlCom                               = "UPDATE SearchOrderAgreementResult SET Opened = '" + opened + "', New = '" + checkBoxNew.Checked + "', Finalised = '" + checkBoxFinalised.Checked + "', Inactive = '" + checkBoxInactive.Checked + "', Comment = @Comment, DateModified = '" + ConvertToSqlDateTime(currentTime) + "', UserModified = @UserModified WHERE SearchOrderAgreementResultID = @SearchOrderAgreementResultID";
                sqlcommand.CommandText               = String.Format(sqlCom,this.Name);
                sqlcommand.Parameters.AddWithValue("@Comment", textBoxComment.Text ?? "");
                sqlcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlcommand.Parameters.AddWithValue("@SearchOrderAgreementResultID", currentSearchOrderAgreementResult ?? "");
                conn.Open();

                // Execute SQL Statment and get result
                int      sqlResult                   = sqlcommand.ExecuteNonQuery();

            }
            catch (SqlException sqle) {
                SqlExceptionError(sqle);
                return;
            }
            finally {
                conn.Close();
            }
            
            // Disable buttons
            buttonSaveChanges.Enabled            = false;
        }

        //
        // Coppies the selected item to textboxes    
        //

        private void listViewFinalised_ItemActivate(System.Object sender, System.EventArgs e) {

            // Select Item
            SelectItem(listViewFinalised);
        }

        //
        // The method marks the OrderAgreement as deleted
        //

        private void Delete() {


            // Local SQL Connection for close
            SqlConnection sqlConn = new SqlConnection();

            // Open SQL Connection
            SqlConnection conn    = ConnectToDatabase(databaseConnection2);
            // A SqlException returns before the list views or the form are touched.
            try {

                // Create SQL Statment
                SqlCommand sqlcommand     = new SqlCommand();
                sqlcommand.Connection     = conn;
                sqlcommand.CommandType    = CommandType.Text;
                string sqlCom             = "";
                // The row is not removed: it is marked with Active = 'False' and stamped with the
                // user and time.
                sqlCom                    = "UPDATE SearchOrderAgreementResult SET Active = 'False', DateModified = '" + ConvertToSqlDateTime(DateTime.Now) + "', UserModified = @UserModified  WHERE SearchOrderAgreementResultID = @SearchOrderAgreementResultID";
                sqlcommand.CommandText    = String.Format(sqlCom,this.Name);
                sqlcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlcommand.Parameters.AddWithValue("@SearchOrderAgreementResultID", currentSearchOrderAgreementResult ?? "");
                conn.Open();

                // Execute SQL Statment and get result
                int sqlResult             = sqlcommand.ExecuteNonQuery();
            }
            catch (SqlException sqle) {
                SqlExceptionError(sqle);
                return;
            }
            finally {
                conn.Close();
            }

            // Remove Item from List
            int i    = 0;
            // The item may be in either list, so both are searched by result number. Only the
            // first item whose text matches is removed. The count check keeps the do-while from
            // indexing an empty list.
            if (0 < listViewFinalised.Items.Count) {
                do {
                    // break ends the loop right after RemoveAt, so no index is read from the
                    // shortened list.
                    if (listViewFinalised.Items[i].Text == textBoxResultNumber.Text) {
                        listViewFinalised.Items.RemoveAt(i);
                        break;
                    }
                    i   += 1; 
                } while (!(i >= listViewFinalised.Items.Count));
            }

            // Remove Item from List
            int j     = 0;
            // The same search in the other list, with its own index.
            if (0 < listViewNotFinalised.Items.Count) {
                do {
                    if (listViewNotFinalised.Items[j].Text == textBoxResultNumber.Text) {
                        listViewNotFinalised.Items.RemoveAt(j);
                        break;
                    }
                    j      += 1; 
                } while (!(j >= listViewNotFinalised.Items.Count));
            }

            // Clear Information
            Clear();
        }

        private void checkBoxIncludeInactive_CheckedChanged(System.Object sender, System.EventArgs e) {

            // Update Lists whith inactive or not
            UpdateLists();           
        }

        private void buttonClose_Click(System.Object sender, System.EventArgs e) {

            // Mark Item in List as inactive
            SearchResultMarkInactive();

            // Unmark Item in List as new
            SearchResultUnmarkNew();

            // Show Order Agreement Form
            SearchResultsClose();
        }

        /// <summary>
        /// Sorting for listViewNotFinalised keeps its own column and direction in currentColumnOld
        /// and currentSortAscendingOld. A second click on the same column flips the direction, and
        /// a click on another column starts ascending. Example: clicks on columns 2, 2 and then 3
        /// sort ascending, descending, then ascending.
        /// </summary>
        private void listViewNotFinalised_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {

            // Check if we are sorting on the same column as we did last sort operation
            if (e.Column == currentColumnOld) {

                // Determine if we are sorting ascending or desending
                if (currentSortAscendingOld == true) {
                    currentSortAscendingOld   = false;
                }
                else if
                    (currentSortAscendingOld == false) {
                    currentSortAscendingOld   = true;
                }
            }
            else {

                // Initialize Sorting column        
                currentSortAscendingOld       = true;

            }

            // Store Column
            currentColumnOld                  = (Int16) e.Column;

            // Sort Column
            SortListView(listViewNotFinalised, (Int16) e.Column, currentSortAscendingOld);

        }

        /// <summary>
        /// The same toggling for listViewFinalised, with its own state in currentColumnNew and
        /// currentSortAscendingNew, so sorting one list never changes the other's direction.
        /// </summary>
        private void listViewFinalised_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e) {

            // Check if we are sorting on the same column as we did last sort operation
            if (e.Column == currentColumnNew) {

                // Determine if we are sorting ascending or desending
                if (currentSortAscendingNew == true) {
                    currentSortAscendingNew   = false;
                }
                else if
                    (currentSortAscendingNew == false) {
                    currentSortAscendingNew   = true;
                }
            }
            else {

                // Initialize Sorting column        
                currentSortAscendingNew       = true;

            }

            // Store Column
            currentColumnNew                  = (Int16) e.Column;

            // Sort Column
            SortListView(listViewFinalised, (Int16) e.Column, currentSortAscendingNew);
        }

        /// <summary>
        /// Each SizeChanged event lays the controls out again from the current window size.
        /// </summary>
        private void SearchResults_SizeChanged(System.Object sender, System.EventArgs e) {

            // Resize Design
            SearchResultsResizeForm();
        }

        private void SearchResultsResizeForm() {

            // Calculate appropriate new size
            int     newX             = Size.Width -         (System.Convert.ToInt32(autoScaleRatioX * 909) + System.Convert.ToInt32(autoScaleExtraX * 0.5));
            int     newY             = Size.Height -        (System.Convert.ToInt32(autoScaleRatioY * 530) + System.Convert.ToInt32(autoScaleExtraY * 0.5));
            // resultY gives the list views the vertical growth beyond the first 90 scaled pixels
            // and never goes below zero.
            int     resultY          = newY - (System.Convert.ToInt32(autoScaleRatioY * 90));
            if (resultY < 0) {
                 resultY             = 0;
            }
            // yIncrement is a third of the growth, capped at 30 scaled pixels, and is not clamped
            // at zero. At ratio 1 with no extra, newY 200 gives resultY 110 and yIncrement 30. The
            // list groups' bottom edge then moves 3*30+110 = 200, the full growth.
            int     yIncrement       = newY/3;
            if (yIncrement > (System.Convert.ToInt32(autoScaleRatioY * 30))) {
                yIncrement           = (System.Convert.ToInt32(autoScaleRatioY * 30));
            }
            // xIncrement and xIncrement2 share the width growth between the two list groups. At
            // ratio 1, newX 200 gives xIncrement 10 and xIncrement2 60, and the finalised group's
            // right edge moves 3*60+2*10 = 200, matching the boxes above. Below 180, xIncrement is
            // 0 and xIncrement2 is a third of newX, giving the same sum up to integer rounding.
            int     xIncrement       = newX/2 - (System.Convert.ToInt32(autoScaleRatioX * 90));
            if (xIncrement < 0) {
                xIncrement           = 0;
            }
            int     xIncrement2      = newX/3;
            if (xIncrement2 > (System.Convert.ToInt32(autoScaleRatioX * 60))) {
                xIncrement2          = (System.Convert.ToInt32(autoScaleRatioX * 60));
            }

            //
            // Process data
            //

            this.groupBoxAgreement.Size                = new Size(System.Convert.ToInt32(autoScaleRatioX * 869) + newX, System.Convert.ToInt32(autoScaleRatioY * 258) + yIncrement);

            // The agreement text boxes and button follow the group box's right edge by adding the
            // full newX.
            this.textBoxOrderAgreementDescription.Size = new Size(System.Convert.ToInt32(autoScaleRatioX * 418) + newX, System.Convert.ToInt32(autoScaleRatioY *  20));
            this.textBoxOrderAgreementOther.Size       = new Size(System.Convert.ToInt32(autoScaleRatioX * 418) + newX, System.Convert.ToInt32(autoScaleRatioY *  29) + yIncrement);
            this.buttonAgreement.Location              = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 788) + newX, System.Convert.ToInt32(autoScaleRatioY *  19));
            
            // The monitor group moves down by the same yIncrement that the agreement group grows
            // by, so the gap between them stays fixed.
            this.groupBoxMonitor.Location              = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX *  12), System.Convert.ToInt32(autoScaleRatioY * 276) + yIncrement);
            this.groupBoxMonitor.Size                  = new Size(System.Convert.ToInt32(autoScaleRatioX * 869) + newX, System.Convert.ToInt32(autoScaleRatioY *  81) + yIncrement);
            
            this.textBoxComment.Size                   = new Size(System.Convert.ToInt32(autoScaleRatioX * 670) + newX, System.Convert.ToInt32(autoScaleRatioY *  30) + yIncrement);
            this.buttonSaveChanges.Location            = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 779) + newX, System.Convert.ToInt32(autoScaleRatioY *  19));
            this.buttonDelete.Location                 = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 779) + newX, System.Convert.ToInt32(autoScaleRatioY *  48));

            // Both list groups are 371 plus xIncrement2 plus xIncrement wide. The finalised group
            // starts at 510 plus twice xIncrement2 plus xIncrement, so at ratio 1 the gap between
            // the two groups stays 6 pixels at any width.
            this.groupBoxNotFinalised.Location         = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX * 133) + xIncrement2,                                                  System.Convert.ToInt32(autoScaleRatioY * 363) + yIncrement * 2);
            // Each list grows in height by yIncrement plus resultY, the rest of the growth after
            // the boxes above took theirs.
            this.groupBoxNotFinalised.Size             = new Size(System.Convert.ToInt32(autoScaleRatioX * 371) + xIncrement2 + xIncrement, System.Convert.ToInt32(autoScaleRatioY * 119) + yIncrement + resultY);
            this.listViewNotFinalised.Size             = new Size(System.Convert.ToInt32(autoScaleRatioX * 359) + xIncrement2 + xIncrement, System.Convert.ToInt32(autoScaleRatioY *  94) + yIncrement + resultY);

            this.groupBoxFinalised.Location            = new System.Drawing.Point(xIncrement2 * 2  + xIncrement + System.Convert.ToInt32(autoScaleRatioX * 510),               System.Convert.ToInt32(autoScaleRatioY * 363) + yIncrement * 2);
            this.groupBoxFinalised.Size                = new Size(System.Convert.ToInt32(autoScaleRatioX * 371) + xIncrement2 + xIncrement, System.Convert.ToInt32(autoScaleRatioY * 119) + yIncrement + resultY);
           
            this.listViewFinalised.Size                = new Size(System.Convert.ToInt32(autoScaleRatioX * 359) + xIncrement2 + xIncrement, System.Convert.ToInt32(autoScaleRatioY *  94) + yIncrement + resultY);
            
            // The search controls keep their design X and move down by two yIncrements like the
            // list groups. The combo box widens by xIncrement2, the same amount the not-finalised
            // group shifts right.
            this.labelSearchCriteria.Location          = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX *  12),                                                            System.Convert.ToInt32(autoScaleRatioY * 382) + yIncrement * 2);
            this.comboBoxSearchCriteria.Location       = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX *  12),                                                            System.Convert.ToInt32(autoScaleRatioY * 398) + yIncrement * 2);
            this.comboBoxSearchCriteria.Size           = new Size(System.Convert.ToInt32(autoScaleRatioX * 112) + xIncrement2,                System.Convert.ToInt32(autoScaleRatioY *  21));
                      
            this.checkBoxIncludeInactive.Location      = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX *  12),                                                            System.Convert.ToInt32(autoScaleRatioY * 425) + yIncrement * 2);

            this.buttonClose.Location                  = new System.Drawing.Point(System.Convert.ToInt32(autoScaleRatioX *  12),                                                            System.Convert.ToInt32(autoScaleRatioY * 459) + yIncrement * 2);
        }

        /// <summary>
        /// The attribute marshals the returned bool as one byte when called through interop;
        /// managed callers just get a bool.
        /// </summary>
        [return : MarshalAs(UnmanagedType.U1)]
        private bool SaveSearchResultsForm() {

            // Initialize Variable
            BinaryWriter fsWrite;
            // The save is tried up to maxSaveAttempts times, sleeping timeBetweenSaveLoad
            // milliseconds after each failure. The first complete write returns true.
            FileStream    fs              = null;

            // Lock out error handling
            for (int i= 0; i < maxSaveAttempts; i++) {

                // Allow error handling
                try {

                    // Open File
                    fs                    = new FileStream(this.formDirectory + "SearchRes.frm", System.IO.FileMode.Create);
                    // FileMode.Create truncates any existing file. BinaryWriter writes each value
                    // as a length-prefixed string in the order LoadSearchResultsForm reads them
                    // back: a fixed tag, X, Y, width, height and the ten column widths.
                    fsWrite               = new BinaryWriter(fs);

                    // Write to file
                    fsWrite.Write("SearchRes");
                    fsWrite.Write(Location.X.ToString());
                    fsWrite.Write(Location.Y.ToString());
                    fsWrite.Write(Size.Width.ToString());
                    fsWrite.Write(Size.Height.ToString());
                    fsWrite.Write(columnHeader1.Width.ToString());
                    fsWrite.Write(columnHeader2.Width.ToString());
                    fsWrite.Write(columnHeader3.Width.ToString());
                    fsWrite.Write(columnHeader4.Width.ToString());
                    fsWrite.Write(columnHeader5.Width.ToString());
                    fsWrite.Write(columnHeader6.Width.ToString());
                    fsWrite.Write(columnHeader7.Width.ToString());
                    fsWrite.Write(columnHeader8.Width.ToString());
                    fsWrite.Write(columnHeader9.Width.ToString());
                    fsWrite.Write(columnHeader10.Width.ToString());

                    // Closing the FileStream writes its buffered bytes to the file before true is
                    // returned.
                    fs.Close();

                    // Return TRUE
                    return (true);
                
                }
                catch {
            
                    // Remove resouces
                    try {
                        // fs is null here when the constructor threw, and the exception from Close
                        // is swallowed.
                        fs.Close();
                    }
                    catch {
                        //Remove resouces
                    }

                    // Suspend operation
                    System.Threading.Thread.Sleep((int) timeBetweenSaveLoad);
                }
            }
           
            // After the last failed attempt fs is closed once more, ignoring errors, and false
            // tells the caller the layout was not saved.
            try {
                    fs.Close();
            }
            catch {

            // Remove Resouces
            }
            
            // Return FALSE
            return (false);
        }

        [return : MarshalAs(UnmanagedType.U1)]
        private bool LoadSearchResultsForm() {

            // Initialize Variables
            BinaryReader fsRead;
            // Loading uses the same retry loop with maxLoadAttempts, except that a missing file
            // returns false at once.
            FileStream    fs              = null;

            // Lock out error handling
            for (int i= 0; i < maxLoadAttempts; i++) {

                // Allow error handling
                try {

                    // Open File
                    fs                    = new FileStream(this.formDirectory + "SearchRes.frm", System.IO.FileMode.Open, System.IO.FileAccess.Read);
                    // The leading tag is read and discarded without being checked. Each number
                    // goes through Convert.ToInt16, so non-numeric text or a value outside -32768
                    // to 32767 throws and counts as a failed attempt. A truncated file fails the
                    // same way through EndOfStreamException.
                    fsRead                = new BinaryReader(fs);

                    // Read File
                    fsRead.ReadString();
                    // Location and size are set before the column widths. If a later read fails,
                    // the values already set stay in place while the attempt is retried.
                    this.Location         = new System.Drawing.Point(Convert.ToInt16(fsRead.ReadString()), Convert.ToInt16(fsRead.ReadString()));
                    this.Size             = new System.Drawing.Size(Convert.ToInt16(fsRead.ReadString()), Convert.ToInt16(fsRead.ReadString()));
                    this.columnHeader1.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader2.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader3.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader4.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader5.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader6.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader7.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader8.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader9.Width   = Convert.ToInt16(fsRead.ReadString());
                    this.columnHeader10.Width   = Convert.ToInt16(fsRead.ReadString());

                    fs.Close();

                    // Return True
                    return (true);
                }
                catch (Exception e) {
            
                    // Remove resouces
                    try {
                        // fs is null here when opening failed. Only FileNotFoundException returns
                        // at once; other failures, such as a locked file, a missing directory or
                        // bad content, wait and try again.
                        fs.Close();
                    }
                    catch {
                        //Remove resouces
                    }

                    // Check if we have File
                    if (e is System.IO.FileNotFoundException) {

                        // return false
                        return (false);
                    }

                    // Suspend operation
                    System.Threading.Thread.Sleep((int) timeBetweenSaveLoad);
                }
            }
            
            // Return FALSE
            return (false);
        }
    }
}
