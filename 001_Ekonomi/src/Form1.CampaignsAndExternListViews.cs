/*
 * Fills combo boxes with active names from the Campaign, Supplier and TicketTitle tables, resizes
 * list and text panes to follow splitter positions, and opens detached copies of the current list
 * in separate ShowListView windows. The lookup methods first turn a customer number into a
 * CompanyID and then query names for that company plus rows whose CompanyID is '-1'. Detached
 * lists depend on shared state: a MouseDown handler sets currentListView, the Show menu command
 * finds a free slot in ShowListViewForm, and OpenNewListView copies the chosen list and wires its
 * events. Activating a row in a copy brings the main form to that record. Hiding a copy makes it
 * reload its rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Printing;
using System.Management;
using System.Resources;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs two queries on one connection from ConnectToDatabase(databaseConnection2). The
        /// connection is closed after the lookup and opened again for the name query. The combo box
        /// is cleared before any query runs, so on any return path it holds only what the second
        /// query added.
        /// </summary>
        private void LoadCampaigns(string customerNumber, ComboBox comboBox)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            comboBox.Items.Clear();
            string text3 = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                // The SQL has no format placeholders, so string.Format hands back the text
                // unchanged. The same pattern repeats in every query in this file.
                text = "SELECT CompanyID FROM Customer WHERE CustomerNumber = @CustomerNumber";
                sqlCommand.CommandText = string.Format(text, Name);
                // A null customer number is sent as DBNull. Because "= NULL" matches no row in
                // SQL, text3 then stays "".
                sqlCommand.Parameters.AddWithValue("@CustomerNumber", (object)customerNumber ?? DBNull.Value);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                // Only the first matching customer row is read. When no row matches, text3 stays
                // "" and the next query searches for CompanyID '' or '-1'.
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text3 = sqlDataReader["CompanyID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                // A failed lookup ends the method after the finally block closes the connection,
                // so the name query never runs.
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string text4 = "";
                // Returns active campaigns for the customer's company together with those stored
                // under CompanyID '-1'. For example, company 7 gives rows with CompanyID 7 or -1.
                text4 = "SELECT Name FROM Campaign WHERE Active = 'True' AND ( CompanyID = @CompanyID OR CompanyID = '-1' )";
                sqlCommand2.CommandText = string.Format(text4, Name);
                // text3 is never null here, so the value is passed without the DBNull mapping used
                // in the first query.
                sqlCommand2.Parameters.AddWithValue("@CompanyID", text3);
                sqlConnection.Open();
                SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        comboBox.Items.Add(sqlDataReader2["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Takes a CompanyID directly and skips the customer lookup. Apart from that it runs the
        /// same campaign query as LoadCampaigns.
        /// </summary>
        private void LoadCampaignsFromCompanyName(string companyID, ComboBox comboBox)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            comboBox.Items.Clear();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = "SELECT Name FROM Campaign WHERE Active = 'True' AND ( CompanyID = @CompanyID OR CompanyID = '-1' )";
                sqlCommand.CommandText = string.Format(text, Name);
                // A null companyID becomes DBNull, which matches no row, so only campaigns with
                // CompanyID '-1' are returned.
                sqlCommand.Parameters.AddWithValue("@CompanyID", (object)companyID ?? DBNull.Value);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        comboBox.Items.Add(sqlDataReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Follows the same two-step path as LoadCampaigns (customer → CompanyID → names), but
        /// reads from the Supplier table.
        /// </summary>
        private void LoadSuppliers(string customerNumber, ComboBox comboBox)
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            comboBox.Items.Clear();
            string text3 = "";
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = "SELECT CompanyID FROM Customer WHERE CustomerNumber = @CustomerNumber";
                sqlCommand.CommandText = string.Format(text, Name);
                sqlCommand.Parameters.AddWithValue("@CustomerNumber", (object)customerNumber ?? DBNull.Value);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    sqlDataReader.Read();
                    text3 = sqlDataReader["CompanyID"].ToString();
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string text4 = "";
                text4 = "SELECT Name FROM Supplier WHERE Active = 'True' AND ( CompanyID = @CompanyID OR CompanyID = '-1' )";
                sqlCommand2.CommandText = string.Format(text4, Name);
                sqlCommand2.Parameters.AddWithValue("@CompanyID", text3);
                sqlConnection.Open();
                SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        comboBox.Items.Add(sqlDataReader2["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Fills three supplier combo boxes from one query with no company filter. Each active
        /// supplier name is added to all three, so the boxes stay identical.
        /// </summary>
        private void LoadAllSuppliers()
        {
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            comboBoxTemplateServiceSupplier.Items.Clear();
            comboBoxTemplateAgreementSupplier.Items.Clear();
            comboBoxStockSupplier.Items.Clear();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string text = "";
                text = "SELECT Name FROM Supplier WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(text, Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                if (sqlDataReader.HasRows)
                {
                    while (sqlDataReader.Read())
                    {
                        comboBoxTemplateServiceSupplier.Items.Add(sqlDataReader["Name"].ToString());
                        comboBoxTemplateAgreementSupplier.Items.Add(sqlDataReader["Name"].ToString());
                        comboBoxStockSupplier.Items.Add(sqlDataReader["Name"].ToString());
                    }
                }
            }
            catch (SqlException e)
            {
                SqlExceptionError(e);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Loads active TicketTitle names for a customer's company, filtered by the two flags. It
        /// only reaches the database when at least one flag is set or a lookup is needed.
        /// </summary>
        private void LoadTicketTitles(string customerNumber, ComboBox comboBox, bool ticketTitles, bool noteTitles)
        {
            bool flag = true;
            SqlConnection sqlConnection = new SqlConnection();
            sqlConnection = ConnectToDatabase(databaseConnection2);
            comboBox.Items.Clear();
            // "-2" is the CompanyID used when the customer number is "" or when the lookup finds
            // no customer. The name query then matches CompanyID '-2' or '-1'.
            string text = "-2";
            // Only the empty string skips the lookup. A null customer number still enters the
            // lookup, is sent as DBNull, finds no row and leaves text at "-2".
            if (customerNumber != "")
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string text2 = "";
                    text2 = "SELECT CompanyID FROM Customer WHERE CustomerNumber = @CustomerNumber";
                    sqlCommand.CommandText = string.Format(text2, Name);
                    sqlCommand.Parameters.AddWithValue("@CustomerNumber", (object)customerNumber ?? DBNull.Value);
                    sqlConnection.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        text = sqlDataReader["CompanyID"].ToString();
                    }
                }
                catch (SqlException e)
                {
                    SqlExceptionError(e);
                    return;
                }
                finally
                {
                    sqlConnection.Close();
                }
            }
            string text4 = "";
            // Flag cases: (true,false) adds the TicketTitle filter; (false,true) adds the
            // NoteTitle filter; (true,true) adds no filter, so every active title is returned;
            // (false,false) returns with the combo box left empty.
            if (ticketTitles == flag && !noteTitles)
            {
                text4 = " AND TicketTitle = 'True'";
            }
            else if (noteTitles == flag)
            {
                if (!ticketTitles)
                {
                    text4 = " AND NoteTitle = 'True'";
                }
            }
            else if (!noteTitles && !ticketTitles)
            {
                // This return comes after the customer lookup has already run, so that query is
                // made even when nothing is loaded.
                return;
            }
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = sqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string text5 = "";
                // text4 is a fixed literal chosen above, so the concatenation only appends one of
                // the two filters or nothing.
                text5 = "SELECT Name FROM TicketTitle WHERE Active = 'True' AND ( CompanyID = @CompanyID OR CompanyID = '-1' )" + text4;
                sqlCommand2.CommandText = string.Format(text5, Name);
                sqlCommand2.Parameters.AddWithValue("@CompanyID", text);
                sqlConnection.Open();
                SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                if (sqlDataReader2.HasRows)
                {
                    while (sqlDataReader2.Read())
                    {
                        comboBox.Items.Add(sqlDataReader2["Name"].ToString());
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        private void comboBoxOrderAgreementCustomerNumber_TextChanged(object sender, EventArgs e)
        { }
        
        private void comboBoxOrderServiceCustomerNumber_TextChanged(object sender, EventArgs e)
        { }

        /// <summary>
        /// Resizes the bill panes when this panel's size changes. The handler for splitContainer2
        /// does the same thing.
        /// </summary>
        private void splitContainer1_Panel1_SizeChanged(object sender, EventArgs e)
        {
            ResizeBillSplitContainer();
        }

        /// <summary>
        /// Top list width is the container width less 8, and its height is the splitter distance
        /// less 8. The bottom list gets the height that remains less 83. For example, Height 500
        /// and SplitterDistance 200 give a top list 192 high and a bottom list 217 high.
        /// </summary>
        private void ResizeBillSplitContainer()
        {
            listViewAgreementPost.Size = new Size(splitContainer3.Width - 8, splitContainer3.SplitterDistance - 8);
            int num = -83 - splitContainer3.SplitterDistance;
            listViewBill.Size = new Size(splitContainer3.Width - 8, splitContainer3.Height + num);
        }

        private void splitContainer2_Panel1_SizeChanged(object sender, EventArgs e)
        {
            ResizeBillSplitContainer();
        }

        /// <summary>
        /// Same two-pane pattern as the bill layout, but the text box uses SplitterDistance − 22
        /// and the list uses Height − SplitterDistance − 61.
        /// </summary>
        private void ResizeOrderServiceSplitContainer()
        {
            textBoxOrderServiceOther.Size = new Size(splitContainer9.Width - 8, splitContainer9.SplitterDistance - 22);
            int num = -61 - splitContainer9.SplitterDistance;
            listViewOrderService.Size = new Size(splitContainer9.Width - 8, splitContainer9.Height + num);
        }

        private void ResizeOrderAgreementSplitContainer()
        {
            textBoxOrderAgreementOther.Size = new Size(splitContainer8.Width - 8, splitContainer8.SplitterDistance - 22);
            int num = -61 - splitContainer8.SplitterDistance;
            listViewOrderAgreement.Size = new Size(splitContainer8.Width - 8, splitContainer8.Height + num);
        }

        private void ResizeOrderFeeSplitContainer()
        {
            textBoxOrderFeeOther.Size = new Size(splitContainer7.Width - 8, splitContainer7.SplitterDistance - 22);
            int num = -61 - splitContainer7.SplitterDistance;
            listViewOrderFee.Size = new Size(splitContainer7.Width - 8, splitContainer7.Height + num);
        }

        /// <summary>
        /// Three-pane layout: splitContainer5 splits the upper area into two side-by-side lists,
        /// and splitContainer4 separates that area from the main list below.
        /// </summary>
        private void ResizeBillRemindSplitContainer()
        {
            // Left list width is splitContainer5's splitter distance less 8. Both upper lists
            // share the height splitContainer4.SplitterDistance − 22.
            listViewBillRemindOther.Size = new Size(splitContainer5.SplitterDistance - 8, splitContainer4.SplitterDistance - 22);
            int num = -12 - splitContainer5.SplitterDistance;
            // Right list width is Width − 12 − SplitterDistance of splitContainer5. For example,
            // Width 800 and distance 300 give 488, next to a left list 292 wide.
            listViewBillRemindFee.Size = new Size(splitContainer5.Width + num, splitContainer4.SplitterDistance - 22);
            // The bottom list fills splitContainer4 below its splitter, leaving 83 pixels, in the
            // same way as the bill layout.
            int num2 = -83 - splitContainer4.SplitterDistance;
            listViewBillRemind.Size = new Size(splitContainer4.Width - 8, splitContainer4.Height + num2);
        }

        private void ResizeCreditBillSplitContainer()
        {
            listViewCreditBillPosts.Size = new Size(splitContainer6.Width - 8, splitContainer6.SplitterDistance - 8);
            int num = -61 - splitContainer6.SplitterDistance;
            listViewCreditBill.Size = new Size(splitContainer6.Width - 8, splitContainer6.Height + num);
        }

        private void ResizePaymentSplitContainer()
        {
            listViewPaymentBill.Size = new Size(splitContainer10.Width - 8, splitContainer10.SplitterDistance - 22);
            int num = -61 - splitContainer10.SplitterDistance;
            listViewPayment.Size = new Size(splitContainer10.Width - 8, splitContainer10.Height + num);
        }

        /// <summary>
        /// Uses the same three-pane scheme as the reminder layout, with splitContainer13 across and
        /// splitContainer11 down, and a 61 margin under the bottom list.
        /// </summary>
        private void ResizeCancelConfirmSplitContainer()
        {
            textBoxCancelConfirmDescription.Size = new Size(splitContainer13.SplitterDistance - 8, splitContainer11.SplitterDistance - 22);
            int num = -12 - splitContainer13.SplitterDistance;
            listViewCancelConfirmAgreement.Size = new Size(splitContainer13.Width + num, splitContainer11.SplitterDistance - 22);
            int num2 = -61 - splitContainer11.SplitterDistance;
            listViewCancelConfirm.Size = new Size(splitContainer11.Width - 8, splitContainer11.Height + num2);
        }

        private void ResizeDocumentSplitContainer()
        {
            textBoxDocumentDescription.Size = new Size(splitContainer12.Width - 8, splitContainer12.SplitterDistance - 22);
            int num = -61 - splitContainer12.SplitterDistance;
            listViewDocument.Size = new Size(splitContainer12.Width - 8, splitContainer12.Height + num);
        }

        /// <summary>
        /// Same three-pane scheme, with splitContainer15 across and splitContainer14 down.
        /// </summary>
        private void ResizeAgreementSplitContainer()
        {
            textBoxAgreementDescription.Size = new Size(splitContainer15.SplitterDistance - 8, splitContainer14.SplitterDistance - 22);
            int num = -12 - splitContainer15.SplitterDistance;
            listViewAgreementDocumentPost.Size = new Size(splitContainer15.Width + num, splitContainer14.SplitterDistance - 22);
            int num2 = -61 - splitContainer14.SplitterDistance;
            listViewAgreementDocument.Size = new Size(splitContainer14.Width - 8, splitContainer14.Height + num2);
        }

        /// <summary>
        /// Same three-pane scheme, with splitContainer2 across and splitContainer1 down.
        /// </summary>
        private void ResizeOfferSplitContainer()
        {
            textBoxOfferText.Size = new Size(splitContainer2.SplitterDistance - 8, splitContainer1.SplitterDistance - 22);
            int num = -12 - splitContainer2.SplitterDistance;
            listViewOfferPosts.Size = new Size(splitContainer2.Width + num, splitContainer1.SplitterDistance - 22);
            int num2 = -61 - splitContainer1.SplitterDistance;
            listViewOffer.Size = new Size(splitContainer1.Width - 8, splitContainer1.Height + num2);
        }

        /// <summary>
        /// Bottom list height is Height − SplitterDistance − 12. For example, 400 and 150 give 238.
        /// </summary>
        private void ResizeStockSplitContainer()
        {
            listViewStockTransaction.Size = new Size(splitContainer16.Width - 8, splitContainer16.SplitterDistance - 8);
            int num = -12 - splitContainer16.SplitterDistance;
            listViewStockTemplate.Size = new Size(splitContainer16.Width - 8, splitContainer16.Height + num);
        }

        /// <summary>
        /// Opens the current list in the first ShowListViewForm slot whose window is not visible,
        /// and then returns. Only when every slot is visible does it show the limit message.
        /// </summary>
        private void ToolStripMenuItemShow_Click(object sender, EventArgs e)
        {
            short num = 0;
            while ((int)num < ShowListViewForm.Length)
            {
                try
                {
                    // A slot that has never been filled is null. Reading Visible on it throws, and
                    // the catch below fills the slot instead.
                    if (ShowListViewForm[(int)num].Visible)
                    {
                        num = (short)(num + 1);
                        continue;
                    }
                    // A slot whose form is hidden gets a fresh ShowListView that inherits the main
                    // form's scaling factors and language before it is opened.
                    ShowListViewForm[(int)num] = new ShowListView();
                    ShowListViewForm[(int)num].boolLoadFinished = false;
                    ShowListViewForm[(int)num].autoScaleRatioX = autoScaleRatioX;
                    ShowListViewForm[(int)num].autoScaleRatioY = autoScaleRatioY;
                    ShowListViewForm[(int)num].autoScaleExtraX = autoScaleExtraX;
                    ShowListViewForm[(int)num].autoScaleExtraY = autoScaleExtraY;
                    ShowListViewForm[(int)num].SetSelectedLanguage(selectedLanguage);
                    OpenNewListView(ShowListViewForm[(int)num]);
                }
                catch (Exception)
                {
                    // Any exception thrown in the try block lands here, including one from
                    // OpenNewListView. The slot is rebuilt without setting boolLoadFinished, and
                    // the list is opened again.
                    ShowListViewForm[(int)num] = new ShowListView();
                    ShowListViewForm[(int)num].autoScaleRatioX = autoScaleRatioX;
                    ShowListViewForm[(int)num].autoScaleRatioY = autoScaleRatioY;
                    ShowListViewForm[(int)num].autoScaleExtraX = autoScaleExtraX;
                    ShowListViewForm[(int)num].autoScaleExtraY = autoScaleExtraY;
                    ShowListViewForm[(int)num].SetSelectedLanguage(selectedLanguage);
                    OpenNewListView(ShowListViewForm[(int)num]);
                }
                // Only one window is opened per click.
                return;
            }
            // The limit shown in the message is the array length, which is the number of slots.
            string text;
            if (selectedLanguage == "en")
            {
                int num2 = ShowListViewForm.Length;
                text = "Maximum number of separate lists is " + num2.ToString();
            }
            else if (selectedLanguage == "no")
            {
                int num3 = ShowListViewForm.Length;
                text = "Maks antall separate lister er " + num3.ToString();
            }
            else if (selectedLanguage == "de")
            {
                int num4 = ShowListViewForm.Length;
                text = "Maksimum antal separate lister er " + num4.ToString();
            }
            else if (selectedLanguage == "fi")
            {
                int num5 = ShowListViewForm.Length;
                text = "Erillisten luetteloiden enimmäismäärä on " + num5.ToString();
            }
            else
            {
                // Any language code not matched above falls to this text.
                int num6 = ShowListViewForm.Length;
                text = "Maximalt antal separata listor är " + num6.ToString();
            }
            // MessageBoxIcon.Asterisk gives the information icon.
            MessageBox.Show(text, GetMessageTitle(text), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Copies the list picked by currentListView into the detached window's list view and hooks
        /// that copy back to the main form. Item activation jumps to the record, and VisibleChanged
        /// reloads the rows.
        /// </summary>
        private void OpenNewListView(ShowListView form)
        {
            ListView lv = form.listView;
            ListView listView;
            // The event handlers are attached before the copy is filled. Each call adds new
            // handlers to the copy's list view.
            switch (currentListView)
            {
                case SelectedListView.OrderAgreement:
                    listView = listViewOrderAgreement;
                    lv.ItemActivate += listViewOrderAgreement_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateOrderAgreement_Extern;
                    break;
                case SelectedListView.OrderService:
                    listView = listViewOrderService;
                    lv.ItemActivate += listViewOrderService_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateOrderService_Extern;
                    break;
                case SelectedListView.OrderFee:
                    listView = listViewOrderFee;
                    lv.ItemActivate += listViewOrderFee_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateOrderFee_Extern;
                    break;
                case SelectedListView.Bill:
                    listView = listViewBill;
                    lv.ItemActivate += listViewBill_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateBill_Extern;
                    break;
                case SelectedListView.BillRemind:
                    listView = listViewBillRemind;
                    lv.ItemActivate += listViewBillRemind_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateBillRemind_Extern;
                    break;
                case SelectedListView.CreditBill:
                    listView = listViewCreditBill;
                    lv.ItemActivate += listViewCreditBill_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateCreditBill_Extern;
                    break;
                case SelectedListView.Customer:
                    listView = listViewCustomerList;
                    lv.ItemActivate += listViewCustomer_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateCustomer_Extern;
                    break;
                case SelectedListView.Payment:
                    listView = listViewPayment;
                    lv.ItemActivate += listViewPayment_Extern_ItemActivate;
                    lv.VisibleChanged += UpdatePayment_Extern;
                    break;
                case SelectedListView.Ocr:
                    listView = listViewImport;
                    lv.ItemActivate += listViewOcr_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateOcr_Extern;
                    break;
                case SelectedListView.Offer:
                    listView = listViewOffer;
                    lv.ItemActivate += listViewOffer_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateOffer_Extern;
                    break;
                case SelectedListView.Document:
                    listView = listViewDocument;
                    lv.ItemActivate += listViewDocument_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateDocument_Extern;
                    break;
                case SelectedListView.Agreement:
                    listView = listViewAgreementDocument;
                    lv.ItemActivate += listViewAgreement_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateAgreement_Extern;
                    break;
                case SelectedListView.CancelConfirm:
                    listView = listViewCancelConfirm;
                    lv.ItemActivate += listViewCancelConfirm_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateCancelConfirm_Extern;
                    break;
                case SelectedListView.MainTicket:
                    listView = listViewMainTicket;
                    lv.ItemActivate += listViewMainTicket_Extern_ItemActivate;
                    lv.VisibleChanged += UpdateMainTicket_Extern;
                    break;
                // For any other list kind the method returns before anything is shown. The new
                // form stays in its slot hidden, so that slot can be used again.
                default:
                    return;
            }
            // Clear removes both the columns and the items, so the copy starts empty before the
            // headers are rebuilt.
            lv.Clear();
            // Only each column's header text and width are copied.
            ColumnHeader[] array = new ColumnHeader[listView.Columns.Count];
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = new ColumnHeader();
                array[i].Text = listView.Columns[i].Text;
                array[i].Width = listView.Columns[i].Width;
                lv.Columns.Add(array[i]);
            }
            // Each row is copied as text only. Other item data, such as tags or colours, stays
            // behind in the source list.
            for (int j = 0; j < listView.Items.Count; j++)
            {
                ListViewItem listViewItem = new ListViewItem();
                listViewItem.Text = listView.Items[j].Text;
                // SubItems[0] is the item's own Text, which was already copied, so the loop starts
                // at 1. For example, a row with 4 subitems adds 3.
                for (int k = 1; k < listView.Items[j].SubItems.Count; k++)
                {
                    listViewItem.SubItems.Add(listView.Items[j].SubItems[k].Text);
                }
                lv.Items.Add(listViewItem);
            }
            // The directory and theme are set before the form becomes visible, so it first appears
            // already styled.
            form.mainDirectory = mainDirectory;
            SetFormValues(form, themeSettings);
            form.Visible = true;
        }

        /// <summary>
        /// Selects the order-service record from the activated row of the detached list. It then
        /// switches the inner order tab and the main tab, between ProcessStart and ProcessStop.
        /// </summary>
        private void listViewOrderService_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectOrderService((ListView)sender);
            tabControlOrder.SelectedTab = tabPageOrderService;
            tabControlMain.SelectedTab = tabPageOrder;
            ProcessStop();
        }

        /// <summary>
        /// Runs when the detached list's visibility changes. When the list is hidden, its rows are
        /// reloaded through the order-service update routine, with an empty string and this list as
        /// the target, and its Visible flag is then set back to true.
        /// </summary>
        private void UpdateOrderService_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            // Setting Visible to true below raises this event again. On that second call the list
            // is visible, so no second reload happens.
            if (!list.Visible)
            {
                OrderServiceListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        private void listViewOrderAgreement_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectOrderAgreement((ListView)sender);
            tabControlOrder.SelectedTab = tabPageOrderAgreement;
            tabControlMain.SelectedTab = tabPageOrder;
            ProcessStop();
        }

        private void UpdateOrderAgreement_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (!list.Visible)
            {
                OrderAgreementListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        private void listViewOrderFee_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectOrderFee((ListView)sender);
            tabControlOrder.SelectedTab = tabPageOrderFee;
            tabControlMain.SelectedTab = tabPageOrder;
            ProcessStop();
        }

        private void UpdateOrderFee_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (!list.Visible)
            {
                OrderFeeListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        /// <summary>
        /// Works like the other activation handlers: it selects the bill from the sender list, then
        /// shows the bill sub-tab and the main bill tab.
        /// </summary>
        private void listViewBill_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectBill((ListView)sender);
            tabControlBill.SelectedTab = tabPageBill;
            tabControlMain.SelectedTab = tabPageMainBill;
            ProcessStop();
        }

        private void UpdateBill_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (!list.Visible)
            {
                BillListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        private void listViewBillRemind_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectBillRemind((ListView)sender);
            tabControlBill.SelectedTab = tabPageBillRemind;
            tabControlMain.SelectedTab = tabPageMainBill;
            ProcessStop();
        }

        private void UpdateBillRemind_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (!list.Visible)
            {
                BillRemindListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        private void listViewCreditBill_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectCreditBill((ListView)sender);
            tabControlBill.SelectedTab = tabPageCreditBill;
            tabControlMain.SelectedTab = tabPageMainBill;
            ProcessStop();
        }

        private void UpdateCreditBill_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (!list.Visible)
            {
                CreditBillListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        /// <summary>
        /// Activating a row in a detached payment list always opens the incoming-payment tab.
        /// </summary>
        private void listViewPayment_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectPayment((ListView)sender);
            tabControlPayment.SelectedTab = tabPagePaymentIn;
            tabControlMain.SelectedTab = tabPagePayment;
            ProcessStop();
        }

        private void UpdatePayment_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (!list.Visible)
            {
                PaymentListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        /// <summary>
        /// Offers have no inner tab control, so only the main tab is changed.
        /// </summary>
        private void listViewOffer_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectOffer((ListView)sender);
            tabControlMain.SelectedTab = tabPageOffer;
            ProcessStop();
        }

        // The list is recorded on any mouse button, as for the other lists, so that the context menu's
        // commands (export, clear) act on it.
        private void listViewOffer_MouseDown(object sender, MouseEventArgs e)
        {
            currentListView = SelectedListView.Offer;
            // Only the right button opens the menu, placed at the click point converted from list
            // coordinates to screen coordinates.
            if (e.Button == MouseButtons.Right)
            {
                ShowContextMenu(listViewOffer, listViewOffer.PointToScreen(e.Location), true);
            }
        }

        /// <summary>
        /// Same reload-on-hide pattern as the other update handlers, using the offer update
        /// routine.
        /// </summary>
        private void UpdateOffer_Extern(object sender, EventArgs e)
        {
            ListView list = (ListView)sender;
            if (!list.Visible)
            {
                OfferListUpdateCurrentList("", list);
            }
            list.Visible = true;
        }

        /// <summary>
        /// Selects the customer from the activated row, then shows the customer sub-tab and the
        /// main customer tab.
        /// </summary>
        private void listViewCustomer_Extern_ItemActivate(object sender, EventArgs e)
        {
            ProcessStart();
            SelectCustomer((ListView)sender);
            tabControlCustomer.SelectedTab = tabPageCustomer;
            tabControlMain.SelectedTab = tabPageMainCustomer;
            ProcessStop();
        }
    }
}
