/*
 * Event handlers and helpers on the main form for customer work. They open the customer context
 * menu, list customers, print labels and mass-create text documents from templates. Two helpers
 * build SQL WHERE fragments that select customers: one from the rows of the list view currently in
 * use, one from the single record shown in the selected tab. The text-document path loads a stored
 * template into a string and queries customers with the columns listed in databaseKeyWord. For
 * each customer it replaces keywords in the text and the file name, writes one file and links it
 * to that customer. The remaining helpers find a free file name on disk or in a list view by
 * appending " (n)".
 */
using System;

namespace Ekonomi
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Shows the customer context menu only when the right mouse button is pressed inside the
        /// rightmost 20 pixels of the combo box, the area around its drop-down arrow; clicks
        /// elsewhere fall through to the control's normal behaviour.
        /// </summary>
        private void comboBoxCustomerMenu_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.Control combobox = (System.Windows.Forms.Control)sender;
            System.Drawing.Point point;
            System.Drawing.Point point_preTransform;
            int rightmostPoint;

            point = e.Location;
            // For a combo box 150 pixels wide this gives 130, so a click at X=135 opens the menu
            // and a click at X=130 does not, because the test is strictly greater.
            rightmostPoint=combobox.Width-20;
            
            if (point.X> rightmostPoint)
            {
                if(e.Button== System.Windows.Forms.MouseButtons.Right)
                {
                    point_preTransform = e.Location;
                    // e.Location is relative to the combo box, while ContextMenuStrip.Show(Point)
                    // expects screen coordinates, so the point is converted first; without it the
                    // menu would appear near the top-left of the screen.
                    point = combobox.PointToScreen(point_preTransform);
                    contextMenuStripCustomerComboBox.Show(point);
                }
            }
        }

        /// <summary>
        /// Builds a customer filter from the rows of the current list view and shows the matching
        /// customers in the customer list tab. ProcessStart and ProcessStop bracket the work, and
        /// ProcessStop runs on both branches before any tab switch or message box.
        /// </summary>
        private void ToolStripMenuItemCustomerList_Click(object sender, System.EventArgs e)
        {
            ProcessStart();
            
            string searchTerm;
            searchTerm=GetExtendedCustomerSearchString();
            
            // An empty string means either that the current list view is not one of the kinds
            // GetExtendedCustomerSearchString handles or that the list view has no rows, so
            // nothing is searched.
            if (searchTerm!="")
            {
                // The list is refilled before the tabs are switched, so the user lands on an
                // already updated list.
                CustomerListUpdate(searchTerm);
                ProcessStop();
                tabControlCustomer.SelectedTab=tabPageCustomerList;
                tabControlMain.SelectedTab=tabPageMainCustomer;
            }
            else
            {
                ProcessStop();
            

                string message;
                // The message text follows the selectedLanguage code; any code not listed gets the
                // same text as "sv".
                switch(selectedLanguage)
                {
                    case "en":
                        message="No customers found.";
                        break;
                    case "no":
                        message="Ingen kunder funnet.";
                        break;
                    case "de":
                        message="Ingen kunder fundet.";
                        break;
                    case "fi":
                        message="Mitään asiakkaita ei löytynyt.";
                        break;
                    case "sv":
                        message="Fann inga kunder.";
                        break;
                    default:
                        message="Fann inga kunder.";
                        break;					
                };
                // The dialog title is derived from the message itself through GetMessageTitle.
                System.Windows.Forms.MessageBox.Show(message, GetMessageTitle(message), System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Asterisk);
            }
        }
        
        /// <summary>
        /// Returns a WHERE fragment that selects the customers behind every row of the current list
        /// view, or "" when there is nothing to select. Each case picks the list view, the column
        /// its first cell matches and the join that leads from that table to Customer. For a bill
        /// list with rows 1001 and 1002 the result is " Bill.CustomerID = Customer.CustomerID AND (
        /// Bill.BillNumber = '1001' OR Bill.BillNumber = '1002' )", with each value passed through
        /// EscapeSqlText. Callers pass it to CustomerSearchStringAdditionalTables and append the
        /// returned tables to their FROM list.
        /// </summary>
        private string GetExtendedCustomerSearchString()
        {
            System.Windows.Forms.ListView tmp_listview;
            string tmp_column;
            string tmp_extendedString;
            string tmp_text="";

            switch (this.currentListView)
            {
                case SelectedListView.Customer:
                    tmp_listview=this.listViewCustomerList;
                    tmp_column="Customer.CustomerNumber";
                    // The customer list matches Customer directly, so no join text is needed and
                    // the fragment is just the parenthesised OR list.
                    tmp_extendedString="";
                    break;

                case SelectedListView.OrderAgreement:
                    tmp_listview=this.listViewOrderAgreement;
                    tmp_column="OrderAgreement.OrderNumber";
                    tmp_extendedString="OrderAgreement.CustomerID = Customer.CustomerID AND";
                    break;

                case SelectedListView.OrderService:
                    tmp_listview=this.listViewOrderService;
                    tmp_column="OrderService.OrderNumber";
                    tmp_extendedString="OrderService.CustomerID = Customer.CustomerID AND";
                    break;
                
                case SelectedListView.OrderFee:
                    tmp_listview=this.listViewOrderFee;
                    tmp_column="OrderFee.OrderNumber";
                    tmp_extendedString="OrderFee.CustomerID = Customer.CustomerID AND";
                    break;
                
                case SelectedListView.Bill:
                    tmp_listview=this.listViewBill;
                    tmp_column="Bill.BillNumber";
                    tmp_extendedString="Bill.CustomerID = Customer.CustomerID AND";
                    break;
                
                case SelectedListView.BillRemind:
                    tmp_listview=this.listViewBillRemind;
                    tmp_column="BillRemind.Number";
                    // Reminders have no CustomerID of their own here, so the join goes through
                    // Bill to reach the customer.
                    tmp_extendedString="BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID AND";
                    break;

                case SelectedListView.CreditBill:
                    tmp_listview=this.listViewCreditBill;
                    tmp_column="CreditBill.BillNumber";
                    tmp_extendedString="CreditBill.CustomerID = Customer.CustomerID AND";
                    break;
                
                case SelectedListView.Offer:
                    tmp_listview=this.listViewOffer;
                    tmp_column="Offer.Number";
                    tmp_extendedString="Offer.CustomerID = Customer.CustomerID AND";
                    break;
                
                case SelectedListView.MainTicket:
                    tmp_listview=this.listViewMainTicket;
                    tmp_column="Ticket.Number";
                    tmp_extendedString="Ticket.CustomerID = Customer.CustomerID AND";
                    break;
                    
                case SelectedListView.Document:
                    tmp_listview=this.listViewDocument;
                    tmp_column="DocumentCustomer.Number";
                    tmp_extendedString="DocumentCustomer.CustomerID = Customer.CustomerID AND";
                    break;

                case SelectedListView.Agreement:
                    tmp_listview=this.listViewAgreementDocument;
                    tmp_column="DocumentAgreement.Number";
                    tmp_extendedString="DocumentAgreement.CustomerID = Customer.CustomerID AND";
                    break;

                case SelectedListView.CancelConfirm:
                    tmp_listview=this.listViewCancelConfirm;
                    tmp_column="DocumentCancel.Number";
                    tmp_extendedString="DocumentCancel.CustomerID = Customer.CustomerID AND";
                    break;		
                    
                case SelectedListView.Payment:
                    tmp_listview=this.listViewPayment;
                    tmp_column="Payment.PaymentID";
                    // Payments also reach the customer through Bill, and only payments whose
                    // BillID compares above -1 take part in the join.
                    tmp_extendedString="Payment.BillID > '-1' AND Payment.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID AND";
                    break;				
                    
                // Any other list view returns "" before a list view is touched, which callers
                // treat as no selection.
                default:
                    return "";
            }
            
            // With no rows tmp_text stays "", and the join text and parentheses are not added, so
            // an empty list view also yields "".
            if(tmp_listview.Items.Count>0)
            {
                for(int i=0; i<tmp_listview.Items.Count; i++)
                {
                    // " OR " is placed before every term except the first, so the list never
                    // starts or ends with an operator.
                    if(string.IsNullOrEmpty(tmp_text))
                    { }
                    else
                    {
                        tmp_text=tmp_text+" OR ";
                    }					
                    
                    // SubItems[0] is the item's own text, i.e. the first visible column, which
                    // holds the number named by tmp_column.
                    tmp_text = tmp_text + tmp_column + " = \'"+ EscapeSqlText(tmp_listview.Items[i].SubItems[0].Text) + "\'";
                }
                // The parentheses group the OR terms so the join conditions before them apply to
                // all of them; the leading space lets callers write "... AND " followed directly
                // by this string.
                tmp_text=" "+tmp_extendedString+" ( "+tmp_text+" )";
            }

            return tmp_text;
        }

        /// <summary>
        /// Returns true when at least one active DocumentCancelPost of an active, non-terminated
        /// DocumentCancel refers to the given order agreement ID. It opens its own connection,
        /// closes it in the finally block, and on an SqlException reports it through
        /// SqlExceptionError and returns false.
        /// </summary>
        private bool CheckIfDocumentCancelPostExists(string orderAgreementID)
        {
            System.Data.SqlClient.SqlCommand mySqlCommand;
            System.Data.SqlClient.SqlConnection myDatabaseConnection_sqlConnection = new System.Data.SqlClient.SqlConnection();
            string tmp_commandText;
            bool tmp_result=false;
            
            myDatabaseConnection_sqlConnection = ConnectToDatabase(databaseConnection2);   // Establish a new database connection
            
            try
            {
                mySqlCommand = new System.Data.SqlClient.SqlCommand();
                mySqlCommand.Connection = myDatabaseConnection_sqlConnection;
                mySqlCommand.CommandType=System.Data.CommandType.Text;
            
                tmp_commandText="";

                tmp_commandText="SELECT DocumentCancelPost.DocumentCancelPostID FROM DocumentCancelPost, DocumentCancel"+
                    " WHERE DocumentCancelPost.Active = \'True\' AND DocumentCancel.Active = \'True\' AND DocumentCancel.Terminated = \'False\'"+
                    " AND DocumentCancelPost.DocumentCancelID = DocumentCancel.DocumentCancelID AND DocumentCancelPost.OrderAgreementID = @orderAgreementID";

                mySqlCommand.CommandText = string.Format(tmp_commandText, this.Name);
                // A null ID is replaced by an empty string, so the parameter always carries a
                // value when the command runs.
                mySqlCommand.Parameters.AddWithValue("@orderAgreementID", orderAgreementID ?? "");

                myDatabaseConnection_sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader reader = mySqlCommand.ExecuteReader();
                
                // Only the presence of a row matters; the selected ID is never read.
                if (reader.HasRows)
                {
                    reader.Read();
                    tmp_result=true;
                }
            }
                
            catch (System.Data.SqlClient.SqlException se)
            {
                SqlExceptionError(se);
            }
            
            finally
            {
                myDatabaseConnection_sqlConnection.Close();
            }
                
            return tmp_result;
        }
        
        /// <summary>
        /// Same check as CheckIfDocumentCancelPostExists, but against DocumentAgreementPost rows of
        /// active, non-terminated DocumentAgreement records; it returns false both when nothing
        /// matches and when an SqlException was reported.
        /// </summary>
        private bool CheckIfDocumentAgreementPostExists(string orderAgreementID)
        {
            System.Data.SqlClient.SqlCommand mySqlCommand;
            System.Data.SqlClient.SqlConnection myDatabaseConnection_sqlConnection = new System.Data.SqlClient.SqlConnection();
            string tmp_commandText;
            bool tmp_result=false;
            
            myDatabaseConnection_sqlConnection = ConnectToDatabase(databaseConnection2);   // Establish a new database connection
            
            try
            {
                mySqlCommand = new System.Data.SqlClient.SqlCommand();
                mySqlCommand.Connection = myDatabaseConnection_sqlConnection;
                mySqlCommand.CommandType=System.Data.CommandType.Text;
            
                tmp_commandText="";

                tmp_commandText="SELECT DocumentAgreementPost.DocumentAgreementPostID FROM DocumentAgreementPost, DocumentAgreement"+
                    " WHERE DocumentAgreementPost.Active = \'True\' AND DocumentAgreement.Active = \'True\' AND DocumentAgreement.Terminated = \'False\'"+
                    " AND DocumentAgreementPost.DocumentAgreementID = DocumentAgreement.DocumentAgreementID AND DocumentAgreementPost.OrderAgreementID = @orderAgreementID";

                mySqlCommand.CommandText = string.Format(tmp_commandText, this.Name);
                mySqlCommand.Parameters.AddWithValue("@orderAgreementID", orderAgreementID ?? "");

                myDatabaseConnection_sqlConnection.Open();
                System.Data.SqlClient.SqlDataReader reader = mySqlCommand.ExecuteReader();
                
                if (reader.HasRows)
                {
                    reader.Read();
                    tmp_result=true;
                }
            }
                
            catch (System.Data.SqlClient.SqlException se)
            {
                SqlExceptionError(se);
            }
            
            finally
            {
                myDatabaseConnection_sqlConnection.Close();
            }
                
            return tmp_result;
        }

        /// <summary>
        /// Opens the text document form and records Action.TextDocument as the current action.
        /// </summary>
        private void toolStripMenuItemTextDocument_Click(object sender, System.EventArgs e)
        {
            MakeFormVisible(TextDocumentForm);
            this.currentAction = Action.TextDocument;
        }
        
        /// <summary>
        /// Returns a WHERE fragment for the single record shown in the selected tab, matched by its
        /// ID column, or "" when that tab has no current record or is not handled. With the offer
        /// tab selected and currentOffer "17" the result is " Offer.OfferID = '17' AND
        /// Offer.CustomerID = Customer.CustomerID". It is a single condition, so unlike
        /// GetExtendedCustomerSearchString it has no parentheses.
        /// </summary>
        private string GetCurrentViewCustomerSearchString()
        {
            string tmp_text="";
            
            if(tabControlMain.SelectedTab==this.tabPageMainCustomer && currentCustomer!="")
            {
                tmp_text=" Customer.CustomerID = \'"+EscapeSqlText(currentCustomer)+"\'";
            }
            else if(tabControlMain.SelectedTab==tabPageOrder)
            {
                // Inside the order tab, a sub-tab without a matching record leaves tmp_text as "",
                // so the method still returns "" at the end.
                if(tabControlOrder.SelectedTab==this.tabPageOrderService && currentOrderService!="")
                {
                    tmp_text=" OrderService.OrderServiceID = \'"+EscapeSqlText(currentOrderService)+"\' AND OrderService.CustomerID = Customer.CustomerID";
                }
                else if(tabControlOrder.SelectedTab==this.tabPageOrderAgreement && currentOrderAgreement!="")
                {
                    tmp_text=" OrderAgreement.OrderAgreementID = \'"+EscapeSqlText(currentOrderAgreement)+"\' AND OrderAgreement.CustomerID = Customer.CustomerID";
                }
                else if(tabControlOrder.SelectedTab==this.tabPageOrderFee && currentOrderFee!="")
                {
                    tmp_text=" OrderFee.OrderFeeID = \'"+EscapeSqlText(currentOrderFee)+"\' AND OrderFee.CustomerID = Customer.CustomerID";
                }
            }
            else if(tabControlMain.SelectedTab==this.tabPageMainTicket && currentMainTicket!="")
            {
                tmp_text=" Ticket.TicketID = \'"+EscapeSqlText(currentMainTicket)+"\' AND Ticket.CustomerID = Customer.CustomerID";
            }
            else if(tabControlMain.SelectedTab==this.tabPageOffer && currentOffer!="")
            {
                tmp_text=" Offer.OfferID = \'"+EscapeSqlText(currentOffer)+"\' AND Offer.CustomerID = Customer.CustomerID";
            }
            else if(tabControlMain.SelectedTab==this.tabPageDocument)
            {
                // The document tab follows the same pattern: each sub-tab is paired with its own
                // current record field and its own table.
                if(tabControlDocument.SelectedTab==this.tabPageCancelConfirm && currentCancelConfirm!="")
                {
                    tmp_text=" DocumentCancel.DocumentCancelID = \'"+EscapeSqlText(currentCancelConfirm)+"\' AND DocumentCancel.CustomerID = Customer.CustomerID";
                }
                else if(tabControlDocument.SelectedTab==this.tabPageCustomerDocument && currentDocument!="")
                {
                    tmp_text=" DocumentCustomer.DocumentCustomerID = \'"+EscapeSqlText(currentDocument)+"\' AND DocumentCustomer.CustomerID = Customer.CustomerID";
                }
                else if(tabControlDocument.SelectedTab==this.tabPageAgreementDocument && currentAgreement!="")
                {
                    tmp_text=" DocumentAgreement.DocumentAgreementID = \'"+EscapeSqlText(currentAgreement)+"\' AND DocumentAgreement.CustomerID = Customer.CustomerID";
                }
            }
            else if(tabControlMain.SelectedTab==this.tabPageMainBill)
            {
                if(tabControlBill.SelectedTab==this.tabPageBill && currentBill!="")
                {
                    tmp_text=" Bill.BillID = \'"+EscapeSqlText(currentBill)+"\' AND Bill.CustomerID = Customer.CustomerID";
                }
                else if(tabControlBill.SelectedTab==this.tabPageBillRemind && currentBillRemind!="")
                {
                    // Reminders are linked to the customer through their bill, so two join
                    // conditions are needed here.
                    tmp_text=" BillRemind.BillRemindID = \'"+EscapeSqlText(currentBillRemind)+
                        "\' AND BillRemind.BillID = Bill.BillID AND Bill.CustomerID = Customer.CustomerID";
                }
                else if(tabControlBill.SelectedTab==this.tabPageCreditBill && currentCreditBill!="")
                {
                    tmp_text=" CreditBill.CreditBillID = \'"+EscapeSqlText(currentCreditBill)+"\' AND CreditBill.CustomerID = Customer.CustomerID";
                }
                else
                {
                    // In the bill tab an unmatched sub-tab returns "" at once, the same value the
                    // order and document tabs reach by falling through.
                    return "";
                }
            }
            else
            {
                // Every other main tab yields no selection.
                return "";
            }
            return tmp_text;
        }


        /// <summary>
        /// Opens the create dialog for every customer behind the current list view. The presence of
        /// " OR " in the search string decides whether the dialog runs in single-customer or
        /// multi-customer mode.
        /// </summary>
        private void toolStripMenuItemTextDocumentMassCreate_Click(object sender, System.EventArgs e)
        {
            ProcessStart();
            TextDocumentCreateForm.strCustomerSelectionString=GetExtendedCustomerSearchString();
            ProcessStop();
            
            if(TextDocumentCreateForm.strCustomerSelectionString!="")
            {
                // Two or more list rows always produce " OR " between their terms, while a single
                // row does not, so this counts as more than one customer.
                if(TextDocumentCreateForm.strCustomerSelectionString.Contains(" OR "))
                {
                    // In multi-customer mode, opening each created document is hidden and the
                    // DISTINCT choice is offered instead; TextDocumentCreateForm_buttonOK_Click
                    // reads oneCustomerExpected and the radio buttons.
                    TextDocumentCreateForm.oneCustomerExpected=false;
                    TextDocumentCreateForm.checkBoxOpenDocument.Visible=false;
                    TextDocumentCreateForm.radioButtonDistinct.Visible=true;
                    TextDocumentCreateForm.radioButtonNotDistinct.Visible=true;
                }
                else
                {
                    TextDocumentCreateForm.oneCustomerExpected=true;
                    TextDocumentCreateForm.checkBoxOpenDocument.Visible=true;
                    TextDocumentCreateForm.radioButtonDistinct.Visible=false;
                    TextDocumentCreateForm.radioButtonNotDistinct.Visible=false;
                }
                
                MakeFormVisible(TextDocumentCreateForm);
                this.currentAction=Action.TextDocumentCreate;
            }
            else
            {
                // An empty selection stops here and the dialog is not shown.
                System.Windows.Forms.MessageBox.Show("The returned customer search string is empty.", "Error", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }

        /// <summary>
        /// Opens the create dialog for the record shown in the current view and always configures
        /// it for a single customer, so the "open document" option is available and the DISTINCT
        /// choice is hidden.
        /// </summary>
        private void toolStripMenuItemTextDocumentCreate_Click(object sender, System.EventArgs e)
        {
            TextDocumentCreateForm.strCustomerSelectionString=GetCurrentViewCustomerSearchString();            
            TextDocumentCreateForm.oneCustomerExpected=true;
            TextDocumentCreateForm.checkBoxOpenDocument.Visible=true;
            TextDocumentCreateForm.radioButtonDistinct.Visible=false;
            TextDocumentCreateForm.radioButtonNotDistinct.Visible=false;
            
            MakeFormVisible(TextDocumentCreateForm);
            this.currentAction=Action.TextDocumentCreate;
        }

        /// <summary>
        /// Creates one document per selected customer from the chosen template. It closes the
        /// dialog, finds the active template by name and extracts its stored file to a temp file
        /// with SelectFileFromDatabase. It reads the file as RTF or plain text, deletes it, and
        /// runs a customer query with the keyword columns. For every row it replaces keywords in
        /// the text and in the document name, saves a file and registers it with AddFileLink. The
        /// same connection object is opened and closed twice, once for each query.
        /// </summary>
        private void TextDocumentCreateForm_buttonOK_Click(object sender, System.EventArgs e)
        {
            TextDocumentCreateForm.CloseForm();
            ProcessStart();
            
            System.Data.SqlClient.SqlConnection myDatabaseConnection_sqlConnection = new System.Data.SqlClient.SqlConnection();
            int i;
            string tmp_commandText, tmp_columnList, tmp_text, tmp_path, tmp_fileName, extendedTable, tmp_modifiedText, tmp_originalText, tmp_directory, tmp_TextDocumentID;
            System.Data.SqlClient.SqlDataReader reader;
            System.Data.SqlClient.SqlCommand mySqlCommand;
            System.Data.SqlClient.SqlDataReader iDataReader_ViewRecords;
            System.Data.SqlClient.SqlCommand SqlCommandTemp;
            System.Windows.Forms.RichTextBox tempRichTextBox;
            
            // The same code page is used to read the template and to write every generated
            // plain-text file, so characters survive the round trip unchanged.
            System.Text.Encoding encoding4=System.Text.Encoding.GetEncoding(encodingCodePage);

            // The RichTextBox is never shown; it only serves to load and save RTF and to hold the
            // template text.
            tempRichTextBox = new System.Windows.Forms.RichTextBox();
            tmp_path=tmp_fileName=tmp_originalText="";
            
            myDatabaseConnection_sqlConnection = ConnectToDatabase(databaseConnection2);   // Establish a new database connection
            try
            {	
                #region Retrieve fileName and load document
                SqlCommandTemp = new System.Data.SqlClient.SqlCommand();
                SqlCommandTemp.Connection = myDatabaseConnection_sqlConnection;
                SqlCommandTemp.CommandType=System.Data.CommandType.Text;

                tmp_TextDocumentID="";

                // Only an active template whose Name equals the text of the combo box is used; if
                // several match, only the first row read is taken.
                tmp_commandText="SELECT TextDocument.TextDocumentID,TextDocument.Rtf FROM TextDocument WHERE "+
                    " Active = \'True\' AND Name = @name";

                SqlCommandTemp.CommandText = string.Format(tmp_commandText, this.Name);
                SqlCommandTemp.Parameters.AddWithValue("@name", TextDocumentCreateForm.comboBoxTextDocument.Text);

                myDatabaseConnection_sqlConnection.Open();
                iDataReader_ViewRecords = SqlCommandTemp.ExecuteReader();

                if (iDataReader_ViewRecords.HasRows)
                {
                    iDataReader_ViewRecords.Read();
                    // The Rtf column's text must parse as a Boolean; it selects the temp file
                    // extension, and that extension later decides how the file is loaded and
                    // saved.
                    if(System.Convert.ToBoolean(iDataReader_ViewRecords["Rtf"].ToString())==false)                // text document
                    {
                        tmp_path=tempDirectory+"text.txt";
                    }
                    else
                    {
                        tmp_path=tempDirectory+"text.rtf";
                    }
                    // The ID of the row just read tells SelectFileFromDatabase which stored file
                    // to write to tmp_path.
                    if(SelectFileFromDatabase("TextDocument", iDataReader_ViewRecords["TextDocumentID"].ToString(),  tmp_path)==false)
                    {
                        System.Windows.Forms.MessageBox.Show("Could not read the selected TextDocument #1", "Error", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                        // Returning inside the try still runs the finally block, so the connection
                        // is closed on these early exits.
                        return;
                    }
                }
                else
                {
                    ProcessStop();
                    System.Windows.Forms.MessageBox.Show("Could not find the selected TextDocument #2", "Error", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
                #endregion
            }

            catch (System.Data.SqlClient.SqlException se)
            {
                SqlExceptionError(se);
                return;
            }
            
            finally
            {
                myDatabaseConnection_sqlConnection.Close();
            }
            #region load file
            // The extension chosen at the lookup above is the only record of whether the template
            // is RTF, which is why tmp_path is kept after the temp file is deleted.
            if(System.IO.Path.GetExtension(tmp_path)==".rtf")    // if file is rtf, load it as rich text
            {
                try
                {
                    tempRichTextBox.LoadFile(tmp_path);
                    // The raw RTF markup is stored, so keywords are later matched in the markup
                    // and are replaced only where they appear there as unbroken text.
                    tmp_originalText=tempRichTextBox.Rtf;
                }
                catch(System.Exception ex)
                {
                    ProcessStop();
                    System.DateTime myDateTime = System.DateTime.Now;
                    SaveErrorLogEntry(myDateTime, "Could not read the file: "+tmp_path, ex.Message);
                    System.Windows.Forms.MessageBox.Show("Could not read the selected file for TextDocument #3", "Error", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                    return;
                }
            }
            else
            {
                try
                {
                    // Plain text is read with the configured code page rather than the default
                    // encoding detection.
                    tempRichTextBox.Text=System.IO.File.ReadAllText(tmp_path, encoding4);
                    tmp_originalText=tempRichTextBox.Text;
                }
                catch(System.Exception ex)
                {
                    ProcessStop();
                    System.DateTime myDateTime = System.DateTime.Now;
                    SaveErrorLogEntry(myDateTime, "Could not read the file: "+tmp_path, ex.Message);
                    System.Windows.Forms.MessageBox.Show("Could not read the selected file for TextDocument #4", "Error", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);                    
                    return;
                }
            }
            #endregion			
            // The template now lives only in tmp_originalText; the temp name text.txt or text.rtf
            // is reused on every run.
            DeleteFile(tmp_path);

            #region search database
            tmp_columnList="";
            
            // DISTINCT is added only when that radio button is checked, and the button is visible
            // only in multi-customer mode.
            if(TextDocumentCreateForm.radioButtonDistinct.Checked==true)
            {
                tmp_columnList=" DISTINCT ";
            }
            
            try
            {
                mySqlCommand = new System.Data.SqlClient.SqlCommand();
                mySqlCommand.Connection = myDatabaseConnection_sqlConnection;
                mySqlCommand.CommandType=System.Data.CommandType.Text;

                tmp_text="";

                // Builds the column list from every keyword entry that has both a table and a
                // column, e.g. table Customer, column Name and alias CustName give "Customer.Name
                // AS 'CustName'"; entries missing either part are left out of the query.
                for(i=0; i<databaseKeyWord.Length; i++)				// loop to create a column list string
                {
                    if(databaseKeyWord[i].Table!="" && databaseKeyWord[i].Column!="")
                    {
                        if(string.IsNullOrEmpty(tmp_text))		// if string is empty (0 length) do not add ", "
                        { }
                        else
                        {
                            tmp_text=tmp_text+", ";
                        }
                        
                        
                        tmp_text = tmp_text + databaseKeyWord[i].Table + "."+databaseKeyWord[i].Column;
                        if(databaseKeyWord[i].Alias!="")
                        {
                            tmp_text=tmp_text+" AS \'"+ databaseKeyWord[i].Alias + "\'";
                        }
                    }
                }

                // The selection string may refer to tables such as Bill or Ticket, which must
                // appear in the FROM list for its join conditions to be valid.
                extendedTable=CustomerSearchStringAdditionalTables(TextDocumentCreateForm.strCustomerSelectionString);

                // The resulting statement has the form "SELECT [DISTINCT] Customer.CustomerID,
                // <columns> FROM Customer, Company<extra tables> WHERE Customer.CompanyID =
                // Company.CompanyID AND Customer.Active = 'True' AND <selection>", and the
                // selection string supplies its own leading space.
                tmp_commandText="SELECT "+tmp_columnList+"Customer.CustomerID," + tmp_text + " FROM Customer, Company"+extendedTable+
                    " WHERE Customer.CompanyID = Company.CompanyID AND Customer.Active = \'True\' AND " + TextDocumentCreateForm.strCustomerSelectionString;

                mySqlCommand.CommandText = string.Format(tmp_commandText, this.Name);

                myDatabaseConnection_sqlConnection.Open();
                reader = mySqlCommand.ExecuteReader();

                // When nothing matches, a message is shown and execution continues past this
                // region, so the file list refresh check and the final ProcessStop still run.
                if (reader.HasRows)				// customers found
                {
                    while(reader.Read())
                    {
                        #region merge text tags with database values
                        // Every row starts again from the untouched template and from the name
                        // typed in the dialog, so values from one customer never carry into the
                        // next file.
                        tmp_modifiedText=tmp_originalText;
                        tmp_text=TextDocumentCreateForm.textBoxTextDocumentName.Text;	// also update document name
                        tmp_TextDocumentID=reader["CustomerID"].ToString();	// will be a foreign key holding CustomerID!
                        
                        // Each entry's value is read under its alias when it has one, because the
                        // SELECT renamed the column, and otherwise under its bare column name;
                        // each of its up to three keyword forms is replaced by that same value in
                        // both the text and the name.
                        for(i=0; i<databaseKeyWord.Length; i++)		// loop to replace all the keywords
                        {
                            if(databaseKeyWord[i].Column!="")
                            {
                                if(databaseKeyWord[i].Alias!="")	// if the column alias is not empty use it when retrieving object
                                {
                                    if(databaseKeyWord[i].KeyWord1!="")
                                    {
                                        tmp_modifiedText=tmp_modifiedText.Replace(databaseKeyWord[i].KeyWord1, reader[databaseKeyWord[i].Alias].ToString());
                                        tmp_text=tmp_text.Replace(databaseKeyWord[i].KeyWord1, reader[databaseKeyWord[i].Alias].ToString());
                                    }
                                    if(databaseKeyWord[i].KeyWord2!="")
                                    {
                                        tmp_modifiedText=tmp_modifiedText.Replace(databaseKeyWord[i].KeyWord2, reader[databaseKeyWord[i].Alias].ToString());
                                        tmp_text=tmp_text.Replace(databaseKeyWord[i].KeyWord2, reader[databaseKeyWord[i].Alias].ToString());
                                    }
                                    if(databaseKeyWord[i].KeyWord3!="")
                                    {
                                        tmp_modifiedText=tmp_modifiedText.Replace(databaseKeyWord[i].KeyWord3, reader[databaseKeyWord[i].Alias].ToString());
                                        tmp_text=tmp_text.Replace(databaseKeyWord[i].KeyWord3, reader[databaseKeyWord[i].Alias].ToString());
                                    }
                                }
                                else
                                {
                                    if(databaseKeyWord[i].KeyWord1!="")
                                    {
                                        tmp_modifiedText=tmp_modifiedText.Replace(databaseKeyWord[i].KeyWord1, reader[databaseKeyWord[i].Column].ToString());
                                        tmp_text=tmp_text.Replace(databaseKeyWord[i].KeyWord1, reader[databaseKeyWord[i].Column].ToString());
                                    }
                                    if(databaseKeyWord[i].KeyWord2!="")
                                    {
                                        tmp_modifiedText=tmp_modifiedText.Replace(databaseKeyWord[i].KeyWord2, reader[databaseKeyWord[i].Column].ToString());
                                        tmp_text=tmp_text.Replace(databaseKeyWord[i].KeyWord2, reader[databaseKeyWord[i].Column].ToString());
                                    }
                                    if(databaseKeyWord[i].KeyWord3!="")
                                    {
                                        tmp_modifiedText=tmp_modifiedText.Replace(databaseKeyWord[i].KeyWord3, reader[databaseKeyWord[i].Column].ToString());
                                        tmp_text=tmp_text.Replace(databaseKeyWord[i].KeyWord3, reader[databaseKeyWord[i].Column].ToString());
                                    }
                                }
                            }

                            // This call sits inside the keyword loop, so it runs once per keyword
                            // entry, including entries without a column.
                            tmp_modifiedText=ReplaceWithCommonDateStrings(tmp_modifiedText);
                            tmp_text=ReplaceWithCommonDateStrings(tmp_text);
                        }
                        #endregion
                        // The file is written when the skip option is off, or when it is on and
                        // the body text changed; a template with no matching keyword is skipped
                        // only in the second case, and changes to the name alone do not count.
                        if(!(TextDocumentCreateForm.checkBoxSkipUnmodified.Checked==true) || TextDocumentCreateForm.checkBoxSkipUnmodified.Checked==true && tmp_modifiedText!=tmp_originalText)			// if user want to skip unmodified files
                        {
                            // The name is cleaned on its own first; the full path is cleaned again
                            // further down with the other flag value.
                            tmp_text=RemoveInvalidPathChar(tmp_text, true);		// remove invalid characters in name

                            tmp_directory=TextDocumentCreateForm.textBoxTextDocumentPath.Text;
                            // With the date option on, files go into a subfolder named by the
                            // current culture's short date; if CreatePath returns false, the base
                            // folder typed in the dialog is used instead.
                            if(TextDocumentCreateForm.checkBoxTextDocumentDate.Checked==true)
                            {
                                System.DateTime iDateTime = System.DateTime.Now;

                                if(CreatePath(TextDocumentCreateForm.textBoxTextDocumentPath.Text+"\\"+iDateTime.ToShortDateString())==true)
                                {
                                    System.DateTime tmp_d = System.DateTime.Now;
                                    tmp_directory=TextDocumentCreateForm.textBoxTextDocumentPath.Text+"\\"+tmp_d.ToShortDateString();
                                }
                            }
                            
                            // The extension of the temp file is reused, so generated documents
                            // keep the template's .txt or .rtf format.
                            tmp_fileName=tmp_directory + "\\"+tmp_text +System.IO.Path.GetExtension(tmp_path);

                            tmp_fileName=RemoveInvalidPathChar(tmp_fileName, false);	// remove invalid characters in path
                            // An existing file is never overwritten; a " (n)" suffix is added,
                            // e.g. "Letter.rtf" becomes "Letter (1).rtf".
                            tmp_fileName=GetNextFileName(tmp_fileName);	// check if file exists on disk and add next (#) if it does

                            if(System.IO.Path.GetExtension(tmp_path)==".rtf")	// if modified file is rtf, save it as rich text
                            {
                                // The merged markup is loaded back into the RichTextBox so that
                                // SaveFile writes it as an RTF document.
                                tempRichTextBox.Rtf=tmp_modifiedText;
                                try
                                {
                                    tempRichTextBox.SaveFile(tmp_fileName);
                                }
                                catch(System.Exception ex)
                                {
                                    System.DateTime myDateTime = System.DateTime.Now;
                                    // A failed save is only logged; the loop goes on to the link
                                    // step and then to the next customer.
                                    SaveErrorLogEntry(myDateTime, "Could not save the file: "+tmp_path, ex.Message);
                                }
                                
                            }
                            else
                            {                            
                                try
                                {						
                                    System.IO.File.WriteAllText(tmp_fileName, tmp_modifiedText, encoding4);			
                                }
                                catch(System.Exception ex)
                                {
                                    System.DateTime myDateTime = System.DateTime.Now;
                                    SaveErrorLogEntry(myDateTime, "Could not save the file: "+tmp_path, ex.Message);
                                }
                            }
                            #region add it to database
                            // Links the written file name to the customer ID read from this row.
                            AddFileLink("TextDocument", "-1", tmp_TextDocumentID, tmp_fileName);	// adding CustomerID instead of file
                            #endregion
                            #region open document if user has checked "open document"
                            // Opening the new file with its associated program is allowed only in
                            // single-customer mode, so a batch never launches many documents.
                            if(TextDocumentCreateForm.checkBoxOpenDocument.Checked==true && TextDocumentCreateForm.oneCustomerExpected==true)
                            {
                                try
                                {
                                    System.Diagnostics.Process.Start(tmp_fileName);
                                }
                                catch(System.Exception ex)
                                {
                                    System.DateTime myDateTime = System.DateTime.Now;
                                    SaveErrorLogEntry(myDateTime, "Could not open the file: "+tmp_path, ex.Message);
                                }
                            }
                            #endregion
                        }
                    }
                }
                else	// reader has no rows
                {
                    ProcessStop();
                    System.Windows.Forms.MessageBox.Show("Could not find any customers.", "Error", System.Windows.Forms.MessageBoxButtons.OK,System.Windows.Forms.MessageBoxIcon.Hand);
                }            
            }

            catch (System.Data.SqlClient.SqlException se)
            {
                SqlExceptionError(se);
                return;
            }
            
            finally
            {
                myDatabaseConnection_sqlConnection.Close();
            }
            #endregion			
            
            // If the files tab of the current customer is showing, it is refreshed so the newly
            // linked files appear.
            if(this.tabControlCustomerExpanded.SelectedTab==this.tabPageCustomerFiles && currentCustomer!="")
            {
                UpdateCurrentCustomerFiles();
            }
            ProcessStop();
        }

        /// <summary>
        /// Returns the path unchanged when no file exists there; otherwise it tries " (1)", " (2)"
        /// and so on before the extension. With "docs\Letter.rtf" and "docs\Letter (1).rtf" both
        /// present, it returns "docs\Letter (2).rtf". If the counter reaches its bound, the
        /// original path is returned.
        /// </summary>
        private string GetNextFileName(string path)
        {
            if(System.IO.File.Exists(path)==false)
            {
                return path;
            }
            
            long i=1;
            string tmp_path;
            
            while(i<1999999999999)		// may loop infinitely if more than 1999999999999, so this condition is added
            {
                // The name is rebuilt from directory, bare name, counter and extension, so only
                // the file name part changes.
                tmp_path = System.IO.Path.GetDirectoryName(path)+ "\\"+ System.IO.Path.GetFileNameWithoutExtension(path) +" ("+i.ToString()+")"+ System.IO.Path.GetExtension(path);
                if(System.IO.File.Exists(tmp_path)==true)
                {
                    i=i+1;
                }
                else
                {
                    return tmp_path;
                }
            }
            
            return path;
        }
        
        /// <summary>
        /// Reports whether any row of the list view shows the given name in the given column,
        /// ignoring surrounding spaces and letter case. Column 0 reads the item's own text and
        /// other indexes read that sub-item, so the index must exist on every row.
        /// </summary>
        private bool FileExistsInListView(string fileName, System.Windows.Forms.ListView listView, int columnIndex)
        {
            for(int i=0; i<listView.Items.Count; i++)
            {
                if(columnIndex==0)
                {
                    if(listView.Items[i].Text.Trim().ToLower()==fileName.Trim().ToLower())
                    {
                        return true;
                    }
                }
                else
                {
                    if(listView.Items[i].SubItems[columnIndex].Text.Trim().ToLower()==fileName.Trim().ToLower())
                    {
                        return true;
                    }
                }
            }
            
            return false;
        }    
        
        /// <summary>
        /// Works like GetNextFileName but checks names already shown in a list view column instead
        /// of files on disk; it works on bare file names, so "Report.txt" shown twice as
        /// "Report.txt" and "Report (1).txt" gives "Report (2).txt", and any directory part is
        /// dropped from a suffixed result.
        /// </summary>
        private string GetNextFileNameInListView(string fileName, System.Windows.Forms.ListView listView, int columnIndex)
        {
            if(FileExistsInListView(fileName, listView, columnIndex)==false)
            {
                return fileName;
            }
            
            long i=1;
            string tmp_path;
            
            while(i<1999999999999)	// may loop infinitely if more than 1999999999999, so this condition is added
            {
                tmp_path = System.IO.Path.GetFileNameWithoutExtension(fileName) + " ("+i.ToString()+")"+ System.IO.Path.GetExtension(fileName);
                if(FileExistsInListView(tmp_path, listView, columnIndex)==true)
                {
                    i=i+1;
                }
                else
                {
                    return tmp_path;
                }
            }
            
            return fileName;
        }

        /// <summary>
        /// Tab changes in the customer tab control refresh the view through SelectedTabPageChanged
        /// and then clear the busy state with ProcessStop.
        /// </summary>
        private void tabControlCustomer_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {
            SelectedTabPageChanged();
            ProcessStop();
        }
        
        /// <summary>
        /// Same handling as tabControlCustomer_Selected, for the customer list tab control.
        /// </summary>
        private void tabControlCustomerList_Selected(object sender, System.Windows.Forms.TabControlEventArgs e)
        {
            SelectedTabPageChanged();
            ProcessStop();
        }

        /// <summary>
        /// Opens the label profile form and records Action.PrintLabel as the current action.
        /// </summary>
        private void ToolStripMenuItemPrintLabelProfile_Click(object sender, System.EventArgs e)
        {
            this.currentAction=Action.PrintLabel;
            MakeFormVisible(PrintLabelForm);
        }

        /// <summary>
        /// Hands the label form the same list-based customer filter and the extra FROM tables it
        /// needs, then opens the form; an empty filter is passed on as it is.
        /// </summary>
        private void ToolStripMenuItemPrintCustomerLabelsProfile_Click(object sender, System.EventArgs e)
        {
            this.PrintCustomerLabelsForm.strCustomerSelectionString=GetExtendedCustomerSearchString();
            this.PrintCustomerLabelsForm.additionalTable=CustomerSearchStringAdditionalTables(PrintCustomerLabelsForm.strCustomerSelectionString);
            this.currentAction=Action.PrintCustomerLabels;
            MakeFormVisible(PrintCustomerLabelsForm);
        }

        private void ToolStripMenuItemStoredList_Click(object sender, System.EventArgs e)
        {
            // The form is reset and refilled with the stored lists before it becomes visible, so
            // it never shows entries from a previous opening.
            StoredListForm.ResetForm();
            StoredListUpdate();
            MakeFormVisible(StoredListForm);
        }

        private void ToolStripMenuItemStoreCurrentList_Click(object sender, System.EventArgs e)
        {
            // Storing the current list runs between ProcessStart and ProcessStop.
            ProcessStart();
            StoreCurrentListResults();
            ProcessStop();
        }

    }
}
