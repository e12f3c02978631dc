/*
 * Creates, edits and soft-deletes Stock rows for a selected template service, and recomputes the
 * balance and value boxes from SQL sums after each change. Selecting a template in
 * listViewStockTemplate loads that template into the form and fills listViewStockTransaction with
 * its active rows. Activating a transaction row loads that row into the edit controls. The fields
 * currentStockTemplateService and currentStock carry the selected template ID and stock row ID
 * between these methods, so a template must be loaded before saving, and StockClear empties
 * currentStock. Each database method gets its own connection from ConnectToDatabase, opens it for
 * each query and closes it in finally.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Management;
using System.Web;
using System.Web.UI.DataVisualization.Charting;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        private void buttonStockSaveNew_Click(object sender, EventArgs e)
        {
            this.StockSaveNew();
        }

        private void buttonStockSaveChanges_Click(object sender, EventArgs e)
        {
            this.StockSaveChanges();
        }

        private void buttonStockDelete_Click(object sender, EventArgs e)
        {
            this.StockDelete();
        }

        private void buttonStockClear_Click(object sender, EventArgs e)
        {
            this.StockClear();
        }

        /// <summary>
        /// Inserts a new Stock row for the loaded template. The row gets OrderServiceID -1 (not
        /// tied to an order), Active True, Terminated False and an empty comment. Its identity
        /// becomes currentStock, and the row is then put at the top of the transaction list with
        /// the uppercased stock-transaction label as its status, the same label
        /// CheckOrderServiceStatus gives -1 rows on reload.
        /// </summary>
        private void StockSaveNew()
        {
            // The parsed quantity must differ from zero by at least 0.00001. A quantity of "0"
            // does nothing at all, while "-3" passes, so negative quantities can record stock
            // going out.
            if (this.ConvertPriceFromStringToDouble(this.textBoxStockQuantity.Text) >= 0.00001 || this.ConvertPriceFromStringToDouble(this.textBoxStockQuantity.Text) <= -0.00001)
            {
                SqlConnection databaseConnection2 = new SqlConnection();
                databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
                this.ProcessStart();

                try
                {
                    SqlCommand cmdDB = new SqlCommand();
                    cmdDB.Connection = databaseConnection2;
                    cmdDB.CommandType = CommandType.Text;

                    // now and dateNow are read separately, so DateCreated and DateModified can
                    // differ by the ticks between the two reads.
                    DateTime now = DateTime.Now;
                    DateTime dateNow = DateTime.Now;
                    // The template ID, date and timestamps are spliced into the text, while
                    // quantity, supplier, description and user go in as parameters. The trailing
                    // select @@identity returns the new StockID in the same batch, which is why
                    // ExecuteReader is used instead of ExecuteNonQuery.
                    string strSQL = "INSERT INTO [Stock] ([Active],[TemplateServiceID],[OrderServiceID],[Date],[Quantity],[Supplier],[Description],[Terminated],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" +
                        "True" + "', '" + this.currentStockTemplateService + "', '" + "-1" + "', '" + this.ConvertToSqlDate(this.dateTimePickerStockDate.Value) + "', @quantity, @supplier, @description, '" + "False" + "', '" + "" + "', '" + this.ConvertToSqlDateTime(now) + "', '" + this.ConvertToSqlDateTime(dateNow) + "', @userName, @userName); select @@identity as IdentityNo";

                    cmdDB.CommandText = String.Format(strSQL, this.Name);
                    // Commas become dots, so a quantity typed as "2,5" reaches the database as
                    // "2.5"; it is sent as a string parameter.
                    cmdDB.Parameters.AddWithValue("@quantity", this.textBoxStockQuantity.Text.Replace(",", "."));
                    cmdDB.Parameters.AddWithValue("@supplier", this.comboBoxStockSupplier.Text);
                    cmdDB.Parameters.AddWithValue("@description", this.comboBoxStockDescription.Text);
                    // A null user name is stored as an empty string, and the single @userName
                    // parameter fills both UserCreated and UserModified.
                    cmdDB.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                    databaseConnection2.Open();
                    SqlDataReader dataReader = cmdDB.ExecuteReader();
                    // If the batch returns no row, currentStock keeps its previous value, and that
                    // value is what the list item and log entry below use.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        this.currentStock = dataReader["IdentityNo"].ToString();
                    }
                    databaseConnection2.Close();

                    this.StockSaved();
                }
                catch (SqlException SqlDBexception)
                {
                    this.SqlExceptionError(SqlDBexception);
                    return;
                }
                finally
                {
                    databaseConnection2.Close();
                }

                // The list gets the picker date in short-date form; StockAddItem parses it again
                // and shows "Fel format" if that fails.
                string strID = this.dateTimePickerStockDate.Value.ToShortDateString();
                this.StockAddItem(true, this.currentStock, strID, this.textBoxStockQuantity.Text, this.strStandard_StockTransaction.ToUpper(), this.comboBoxStockSupplier.Text, this.comboBoxStockDescription.Text);

                // Passing value 0 and an empty currency makes UpdateStockValues reread the
                // template's unit value and currency before it recomputes balance and stock value.
                this.UpdateStockValues(this.currentStockTemplateService, 0, "");
                this.TemplateServiceListUpdateCurrentList(this.textBoxStockTemplateNumber.Text, this.listViewStockTemplate);
                this.InsertLogEntry(SqlTransactionType.Insert, "Stock", this.currentStock);
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Updates the current Stock row under the same nonzero-quantity rule as StockSaveNew.
        /// Before the update, each edit control whose fore colour equals colorChangedText gets a
        /// history entry under the key returned by HistoryAdd. The date is checked through its
        /// label's colour rather than the picker's. HistoryInsertSqlQuery runs only after the
        /// UPDATE succeeded, because a SqlException returns early.
        /// </summary>
        private void StockSaveChanges()
        {
            if (this.ConvertPriceFromStringToDouble(this.textBoxStockQuantity.Text) >= 0.00001 || this.ConvertPriceFromStringToDouble(this.textBoxStockQuantity.Text) <= -0.00001)
            {
                SqlConnection databaseConnection2 = new SqlConnection();
                databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
                this.ProcessStart();

                // One timestamp is shared by the history key, every history entry and
                // DateModified, so they all carry the same time.
                DateTime now = DateTime.Now;
                string strFT = this.HistoryAdd(now, "Stock", this.currentStock);
                if (this.comboBoxStockDescription.ForeColor == this.colorChangedText)
                {
                    this.HistoryAddNvarchar(strFT, now, "Stock", this.currentStock, "Description", this.comboBoxStockDescription.Text);
                }
                if (this.comboBoxStockSupplier.ForeColor == this.colorChangedText)
                {
                    this.HistoryAddNvarchar(strFT, now, "Stock", this.currentStock, "Supplier", this.comboBoxStockSupplier.Text);
                }
                if (this.labelStockDate.ForeColor == this.colorChangedText)
                {
                    DateTime date1 = this.dateTimePickerStockDate.Value;
                    this.HistoryAddDate(strFT, now, "Stock", this.currentStock, "Date", date1);
                }
                if (this.textBoxStockQuantity.ForeColor == this.colorChangedText)
                {
                    this.HistoryAddFloat(strFT, now, "Stock", this.currentStock, "Quantity", this.textBoxStockQuantity.Text);
                }

                try
                {
                    SqlCommand cmdDB = new SqlCommand();
                    cmdDB.Connection = databaseConnection2;
                    cmdDB.CommandType = CommandType.Text;
                    string strSQL = "";
                    // Only Date, Quantity, Supplier, Description and the modified stamps change.
                    // Active, Terminated, Comment, TemplateServiceID and OrderServiceID keep their
                    // stored values.
                    strSQL = "UPDATE Stock SET Date = '" + this.ConvertToSqlDate(this.dateTimePickerStockDate.Value) + "', Quantity = @quantity, Supplier = @supplier, Description = @description" +

                        ", DateModified = '" + this.ConvertToSqlDateTime(now) + "', UserModified = @userName WHERE StockID = '" + this.currentStock + "'";

                    cmdDB.CommandText = String.Format(strSQL, this.Name);
                    cmdDB.Parameters.AddWithValue("@quantity", this.textBoxStockQuantity.Text.Replace(",", "."));
                    cmdDB.Parameters.AddWithValue("@supplier", this.comboBoxStockSupplier.Text);
                    cmdDB.Parameters.AddWithValue("@description", this.comboBoxStockDescription.Text);
                    cmdDB.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                    databaseConnection2.Open();
                    int insertRowCount = cmdDB.ExecuteNonQuery();
                    this.StockSaved();
                }
                catch (SqlException SqlDBexception)
                {
                    this.SqlExceptionError(SqlDBexception);
                    return;
                }
                finally
                {
                    databaseConnection2.Close();
                }

                // After a successful update, the list row, the template balance and value, the
                // balance as of the edited date and the template list entry are refreshed in that
                // order, and then the change is logged.
                this.HistoryInsertSqlQuery();
                this.StockListUpdateCurrentList(this.currentStock, this.listViewStockTransaction);
                this.UpdateStockValues(this.currentStockTemplateService, 0, "");
                DateTime date = this.dateTimePickerStockDate.Value;
                this.UpdateStockTransactionValues(this.currentStockTemplateService, date);
                this.TemplateServiceListUpdateCurrentList(this.textBoxStockTemplateNumber.Text, this.listViewStockTemplate);
                this.InsertLogEntry(SqlTransactionType.Update, "Stock", this.currentStock);
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Soft-deletes the current stock transaction by setting Active to False. Every query in
        /// this file filters on Active = 'True', so the row drops out of lists, sums and balances
        /// while staying in the table. When boolMessageDelete is true, the user must first confirm
        /// a message chosen by selectedLanguage, and any unlisted language code gets the last text.
        /// Answering No leaves everything unchanged.
        /// </summary>
        private void StockDelete()
        {
            bool boolTemp = true;
            if (this.boolMessageDelete == boolTemp)
            {
                string strText;
                if (this.selectedLanguage == "en")
                {
                    strText = "Do you want to delete the warehouse transaction?";
                }
                else if (this.selectedLanguage == "no")
                {
                    strText = "Vil du slette lagertransaksjonen?";
                }
                else if (this.selectedLanguage == "de")
                {
                    strText = "Vil du slette lagertransaktionen?";
                }
                else if (this.selectedLanguage == "fi")
                {
                    strText = "Haluatko poistaa varastosopimuksen?";
                }
                else
                {
                    strText = "Vill du ta bort lagertransaktionen?";
                }

                if (MessageBox.Show(this, strText, this.GetMessageTitle(strText),
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
            }

            // Without a current stock row nothing is deleted, although the confirmation may
            // already have been shown.
            if (!string.IsNullOrEmpty(this.currentStock))
            {
                SqlConnection databaseConnection2 = new SqlConnection();
                databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);

                try
                {
                    SqlCommand cmdDB = new SqlCommand();
                    cmdDB.Connection = databaseConnection2;
                    cmdDB.CommandType = CommandType.Text;
                    string strSQL = "";
                    DateTime now = DateTime.Now;
                    strSQL = "UPDATE Stock SET Active = 'False', DateModified = '" + this.ConvertToSqlDateTime(now) + "', UserModified = @userName WHERE StockID = '" + this.currentStock + "'";

                    cmdDB.CommandText = String.Format(strSQL, this.Name);
                    cmdDB.Parameters.AddWithValue("@userName", this.loggedInUser.UserName ?? "");
                    databaseConnection2.Open();
                    int insertRowCount = cmdDB.ExecuteNonQuery();
                }
                catch (SqlException SqlDBexception)
                {
                    this.SqlExceptionError(SqlDBexception);
                    return;
                }
                finally
                {
                    databaseConnection2.Close();
                }

                // Removes only the first list item whose ID text equals currentStock; setting loop
                // to Count ends the for loop right after RemoveAt, so the shifted indexes are not
                // visited.
                int loop = 0;
                if (0 < this.listViewStockTransaction.Items.Count)
                {
                    for (loop = 0; loop < this.listViewStockTransaction.Items.Count; loop++)
                    {
                        if (this.listViewStockTransaction.Items[loop].Text == this.currentStock)
                        {
                            this.listViewStockTransaction.Items.RemoveAt(loop);
                            loop = this.listViewStockTransaction.Items.Count;
                        }
                    }
                }

                // The log entry is written before StockClear because StockClear empties
                // currentStock. The template ID survives StockClear, so the balance is recomputed
                // for the same template.
                this.InsertLogEntry(SqlTransactionType.Delete, "Stock", this.currentStock);
                this.StockClear();
                this.UpdateStockValues(this.currentStockTemplateService, 0, "");
            }
        }

        /// <summary>
        /// Clicking the already sorted column flips the direction, while a different column always
        /// starts ascending. The column is stored so the next click can be compared against it.
        /// Example: clicking column 2 twice sorts it ascending and then descending, and clicking
        /// column 0 next sorts that column ascending.
        /// </summary>
        private void listViewStockTransaction_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool boolTemp = true;
            if (e.Column == this.currentColumnStockTransaction)
            {
                bool boolOrder = this.currentSortAscendingStockTransaction;
                if (boolOrder == boolTemp)
                {
                    this.currentSortAscendingStockTransaction = false;
                }
                else if (boolOrder == false)
                {
                    this.currentSortAscendingStockTransaction = true;
                }
            }
            else
            {
                this.currentSortAscendingStockTransaction = true;
            }

            this.currentColumnStockTransaction = (short)e.Column;
            this.SortListView(this.listViewStockTransaction, (short)e.Column, this.currentSortAscendingStockTransaction);
        }

        private void listViewStockTransaction_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                this.RemoveSelectedItems(this.listViewStockTransaction);
            }
        }

        /// <summary>
        /// Any mouse button marks the transaction list as currentListView. A right click also opens
        /// the context menu, and because e.Location is relative to the list it is converted to
        /// screen coordinates for the menu position.
        /// </summary>
        private void listViewStockTransaction_MouseDown(object sender, MouseEventArgs e)
        {
            SelectedListView currentListView = SelectedListView.StockTransaction;
            this.currentListView = currentListView;

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Point point1 = e.Location;
                Point point = this.listViewStockTransaction.PointToScreen(point1);
                this.ShowContextMenu(this.listViewStockTransaction, point, false, false);
            }
        }

        private void listViewStockTransaction_ItemActivate(object sender, EventArgs e)
        {
            this.ProcessStart();
            this.SelectStockTransaction(this.listViewStockTransaction);
            this.ProcessStop();
        }

        /// <summary>
        /// Loads only the first selected item, whose text is the StockID. That text is embedded in
        /// a SQL literal with single quotes doubled, so ab'c becomes 'ab''c'. The loop is ended by
        /// setting loop to Count.
        /// </summary>
        private void SelectStockTransaction(ListView listView)
        {
            bool boolTemp = true;
            int loop = 0;
            if (0 < listView.Items.Count)
            {
                for (loop = 0; loop < listView.Items.Count; loop++)
                {
                    if (listView.Items[loop].Selected == boolTemp)
                    {
                        this.LoadSelectedStockTransaction("StockID = '" + listView.Items[loop].Text.Replace("'", "''") + "'");
                        loop = listView.Items.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same toggle rule as the transaction list, kept in separate column and direction
        /// fields so each list remembers its own sort.
        /// </summary>
        private void listViewStockTemplate_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            bool boolTemp = true;
            if (e.Column == this.currentColumnStockTemplate)
            {
                bool boolOrder = this.currentSortAscendingStockTemplate;
                if (boolOrder == boolTemp)
                {
                    this.currentSortAscendingStockTemplate = false;
                }
                else if (boolOrder == false)
                {
                    this.currentSortAscendingStockTemplate = true;
                }
            }
            else
            {
                this.currentSortAscendingStockTemplate = true;
            }

            this.currentColumnStockTemplate = (short)e.Column;
            this.SortListView(this.listViewStockTemplate, (short)e.Column, this.currentSortAscendingStockTemplate);
        }

        /// <summary>
        /// Marks the template list as currentListView and, on a right click, opens the context menu
        /// at the click's screen position.
        /// </summary>
        private void listViewStockTemplate_MouseDown(object sender, MouseEventArgs e)
        {
            SelectedListView currentListView = SelectedListView.StockTemplate;
            this.currentListView = currentListView;

            if (e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                Point point1 = e.Location;
                Point point = this.listViewStockTemplate.PointToScreen(point1);
                this.ShowContextMenu(this.listViewStockTemplate, point, false, false);
            }
        }

        private void listViewStockTemplate_ItemActivate(object sender, EventArgs e)
        {
            this.ProcessStart();
            this.SelectStockTemplate(this.listViewStockTemplate);
            this.ProcessStop();
        }

        /// <summary>
        /// Loads the first selected template by matching TemplateService.Number against the item
        /// text, with single quotes doubled. It asks LoadSelectedStockTemplate to refill the
        /// transaction list as well.
        /// </summary>
        private void SelectStockTemplate(ListView listView)
        {
            bool boolTemp = true;
            int loop = 0;
            if (0 < listView.Items.Count)
            {
                for (loop = 0; loop < listView.Items.Count; loop++)
                {
                    if (listView.Items[loop].Selected == boolTemp)
                    {
                        this.LoadSelectedStockTemplate("TemplateService.Number = '" + listView.Items[loop].Text.Replace("'", "''") + "'", true);
                        loop = listView.Items.Count;
                    }
                }
            }
        }

        /// <summary>
        /// Loads one active template, chosen by the caller's SQL condition, into the stock form,
        /// but only when the logged-in user's TemplateRead is nonzero. StockClear runs first, so
        /// currentStock is empty afterwards. The template's unit value is handed to
        /// UpdateStockValues, which then queries the template again only if that value is 0. With
        /// updateList true, the transaction list is rebuilt from the template's active,
        /// unterminated rows, newest date first and, on equal dates, newest created first.
        /// </summary>
        private void LoadSelectedStockTemplate(string sqlString, bool updateList)
        {
            bool boolTemp = true;
            if (this.loggedInUser.TemplateRead != 0)
            {
                this.ProcessStart();
                this.StockClear();

                SqlConnection databaseConnection2 = new SqlConnection();
                databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
                // boolChangeText is false while the controls are filled from the database and is
                // set back to true near the end of the method.
                this.boolChangeText = false;
                SqlDataReader dataReader;

                double value = 0;
                try
                {
                    SqlCommand cmdDB = new SqlCommand();
                    cmdDB.Connection = databaseConnection2;
                    cmdDB.CommandType = CommandType.Text;
                    string strSQL = "";

                    strSQL = "SELECT  TemplateService.TemplateServiceID, TemplateService.Number, TemplateService.Name, TemplateService.Unit, " +
                    "TemplateService.Currency, TemplateService.Value, TemplateService.OrderPoint, TemplateService.Warehouse, TemplateService.StockLocation " +
                    "FROM TemplateService WHERE TemplateService.Active = 'True' AND " + sqlString;

                    cmdDB.CommandText = String.Format(strSQL, this.Name);

                    databaseConnection2.Open();
                    dataReader = cmdDB.ExecuteReader();
                    // When no template matches, a message is shown and currentStockTemplateService
                    // keeps the value it held before, so the balance and list below are built for
                    // that earlier ID.
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        this.currentStockTemplateService = dataReader["TemplateServiceID"].ToString();
                        this.textBoxStockTemplateNumber.Text = dataReader["Number"].ToString();
                        this.textBoxStockTemplateName.Text = dataReader["Name"].ToString();
                        this.textBoxStockUnit.Text = dataReader["Unit"].ToString();
                        this.textBoxStockCurrency.Text = dataReader["Currency"].ToString();
                        this.textBoxStockWarehouse.Text = dataReader["Warehouse"].ToString();
                        this.textBoxStockLocation.Text = dataReader["StockLocation"].ToString();
                        value = this.ConvertPriceFromStringToDouble(dataReader["Value"].ToString());
                    }
                    else
                    {
                        MessageBox.Show("Could not find the selected Template", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
                catch (SqlException SqlDBexception)
                {
                    this.SqlExceptionError(SqlDBexception);
                    return;
                }
                finally
                {
                    databaseConnection2.Close();
                }

                this.UpdateStockValues(this.currentStockTemplateService, value, this.textBoxStockCurrency.Text);

                if (updateList == boolTemp)
                {
                    // The list is emptied before the query runs, so a failing query leaves it
                    // empty rather than showing the previous template's rows.
                    this.listViewStockTransaction.Items.Clear();

                    try
                    {
                        SqlCommand cmdDB = new SqlCommand();
                        // The same connection object is reused: it was closed in the finally above
                        // and is opened again for this query.
                        cmdDB.Connection = databaseConnection2;
                        cmdDB.CommandType = CommandType.Text;
                        string strSQL = "";

                        // strSqlRowMaxOrder is inserted right after SELECT, ahead of the column
                        // list.
                        strSQL = "SELECT " + this.strSqlRowMaxOrder + " Stock.StockID, Stock.OrderServiceID, Stock.Date, Stock.Quantity, " +
                            "Stock.Supplier, Stock.Description FROM Stock WHERE Stock.Active = 'True' AND Stock.Terminated = 'False' " +
                            "AND Stock.TemplateServiceID = '" + currentStockTemplateService + "' ORDER BY Date DESC, DateCreated DESC";

                        cmdDB.CommandText = String.Format(strSQL, this.Name);

                        databaseConnection2.Open();
                        dataReader = cmdDB.ExecuteReader();
                        if (dataReader.HasRows)
                        {
                            while (dataReader.Read())
                            {
                                // Rows are appended in query order. The status column comes from
                                // CheckOrderServiceStatus, which runs its own query for every row
                                // tied to an order.
                                this.StockAddItem(false, dataReader["StockID"].ToString(), dataReader["Date"].ToString(), dataReader["Quantity"].ToString(), this.CheckOrderServiceStatus(dataReader["OrderServiceID"].ToString()), dataReader["Supplier"].ToString(), dataReader["Description"].ToString());
                            }
                        }
                    }
                    catch (SqlException SqlDBexception)
                    {
                        this.SqlExceptionError(SqlDBexception);
                        return;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                }

                this.boolChangeText = true;
                this.StockSaved();
                this.InsertLogEntry(SqlTransactionType.Select, "TemplateService", this.currentTemplateService);
                this.ProcessStop();
            }
        }

        /// <summary>
        /// Turns a Stock row's OrderServiceID into the status text for the list. An empty ID gives
        /// "ID_EMPTY", and -1 gives the uppercased stock-transaction label, both returned before
        /// any connection is made. Otherwise the order row decides: Terminated wins over Billed,
        /// and an open order counts as an order when OfferID is -1 or contains a minus sign, else
        /// as an offer. Example: Terminated False, Billed False and OfferID 7 yield the offer
        /// label.
        /// </summary>
        private string CheckOrderServiceStatus(string id)
        {
            bool boolTemp = true;
            if (string.IsNullOrEmpty(id))
            {
                return "ID_EMPTY";
            }
            else if (id == "-1")
            {
                return this.strStandard_StockTransaction.ToUpper();
            }

            SqlConnection databaseConnection2 = new SqlConnection();
            databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            string strStatus = "ID_NOT_FOUND";

            if (!string.IsNullOrEmpty(id))
            {
                try
                {
                    SqlCommand cmdDB = new SqlCommand();
                    cmdDB.Connection = databaseConnection2;
                    cmdDB.CommandType = CommandType.Text;
                    string strSQL = "";

                    strSQL = "SELECT  OrderService.Terminated, OrderService.Billed, OrderService.OfferID FROM OrderService WHERE OrderService.OrderServiceID = '" + id + "'";

                    cmdDB.CommandText = String.Format(strSQL, this.Name);
                    databaseConnection2.Open();
                    SqlDataReader dataReader = cmdDB.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        if (Convert.ToBoolean(dataReader["Terminated"].ToString()) == boolTemp)
                        {
                            strStatus = this.strStandard_Terminated.ToUpper();
                        }
                        else if (Convert.ToBoolean(dataReader["Billed"].ToString()) == boolTemp)
                        {
                            strStatus = this.strStandard_Bill.ToUpper();
                        }
                        else
                        {
                            if (dataReader["OfferID"].ToString() == "-1" || dataReader["OfferID"].ToString().Contains("-"))
                            {
                                strStatus = this.strStandard_Order.ToUpper();
                            }
                            else
                            {
                                strStatus = this.strStandard_Offer.ToUpper();
                            }
                        }
                    }
                    else
                    {
                        // A missing order row shows a message box and yields "NONE_FOUND_ERROR",
                        // and a SqlException yields "SQL_ERROR", so callers always get a string to
                        // display.
                        MessageBox.Show("Could not find the selected Order", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                        strStatus = "NONE_FOUND_ERROR";
                    }
                }
                catch (SqlException SqlDBexception)
                {
                    this.SqlExceptionError(SqlDBexception);
                    return "SQL_ERROR";
                }
                finally
                {
                    databaseConnection2.Close();
                }
                return strStatus;
            }
            return strStatus;
        }

        /// <summary>
        /// Recomputes the template's stock balance and stock value into textBoxStockBalance and
        /// textBoxStockValue. The unit value and currency come from the arguments, unless value is
        /// 0 or currency is empty, in which case both are reread from the template row. The balance
        /// is the sum of Quantity over the template's active, unterminated rows. It is formatted
        /// with "#Q", parsed back and multiplied by the unit value, so 12 units at 25 give a value
        /// of 300 in the template's currency.
        /// </summary>
        private void UpdateStockValues(string id, double value, string currency)
        {
            SqlConnection databaseConnection2 = new SqlConnection();
            databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            SqlCommand cmdDB;
            SqlDataReader dataReader;

            // A real unit value of 0 also triggers this reread, since 0 cannot be told apart from
            // a value that was not supplied.
            if (value == 0 || string.IsNullOrEmpty(currency))
            {
                // Get stocktemplate values
                try
                {
                    SqlCommand cmdDB2 = new SqlCommand();
                    cmdDB2.Connection = databaseConnection2;
                    cmdDB2.CommandType = CommandType.Text;
                    string strSQL2 = "";

                    strSQL2 = "SELECT  TemplateService.Value, TemplateService.Currency FROM TemplateService WHERE TemplateService.TemplateServiceID = '" + id + "'";

                    cmdDB2.CommandText = String.Format(strSQL2, this.Name);

                    databaseConnection2.Open();
                    SqlDataReader dataReader2 = cmdDB2.ExecuteReader();
                    if (dataReader2.HasRows)
                    {
                        dataReader2.Read();
                        // If the template is missing, the message box is shown and value and
                        // currency stay as passed, so the stock value below is computed from them.
                        currency = dataReader2["Currency"].ToString();
                        value = this.ConvertPriceFromStringToDouble(dataReader2["Value"].ToString());
                    }
                    else
                    {
                        MessageBox.Show("Could not find the selected Template", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
                catch (SqlException SqlDBexception)
                {
                    this.SqlExceptionError(SqlDBexception);
                    // A failed template query ends the method and leaves both text boxes
                    // unchanged.
                    return;
                }
                finally
                {
                    databaseConnection2.Close();
                }
            }

            // Get quantity stock
            try
            {
                cmdDB = new SqlCommand();
                cmdDB.Connection = databaseConnection2;
                cmdDB.CommandType = CommandType.Text;
                string strSQL = "";

                // SUM with no matching rows still returns one row holding NULL, so HasRows is true
                // and TotalQuantity reads as an empty string through DBNull's ToString.
                strSQL = "SELECT  SUM(Stock.Quantity) AS 'TotalQuantity' FROM Stock WHERE Stock.Active = 'True' AND " +
                    "Stock.Terminated = 'False' AND Stock.TemplateServiceID = '" + id + "'";

                cmdDB.CommandText = String.Format(strSQL, this.Name);

                databaseConnection2.Open();
                dataReader = cmdDB.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    this.textBoxStockBalance.Text = this.ConvertToPrice("#Q", dataReader["TotalQuantity"].ToString(), false, false);
                    // The balance is parsed back from its formatted text, so the stock value is
                    // computed from the number as displayed.
                    value = this.ConvertPriceFromStringToDouble(this.textBoxStockBalance.Text) * value;
                    this.textBoxStockValue.Text = this.ConvertToPrice(currency, value.ToString(), false, false);
                }
            }
            catch (SqlException SqlDBexception)
            {
                this.SqlExceptionError(SqlDBexception);
            }
            finally
            {
                databaseConnection2.Close();
            }
        }

        /// <summary>
        /// Returns the summed Quantity of active, unterminated Stock rows that match the caller's
        /// condition, or 0 on a SqlException. When the condition mentions templateservice. in any
        /// letter case, TemplateService is added to the FROM list as a comma join. The condition
        /// itself must then hold the link between the two tables; without it, every Stock row pairs
        /// with every template row in the sum.
        /// </summary>
        private double GetStockQuantityBalance(string sqlString)
        {
            SqlConnection databaseConnection2 = new SqlConnection();
            databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            SqlCommand cmdDB;
            SqlDataReader dataReader;
            string extraColumn;
            double tempDouble = 0;
            extraColumn = "";
            if (sqlString.ToLower().Contains("templateservice."))
            {
                extraColumn = ",TemplateService";
            }

            try
            {
                cmdDB = new SqlCommand();
                cmdDB.Connection = databaseConnection2;
                cmdDB.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT  SUM(Stock.Quantity) AS 'TotalQuantity' FROM Stock" + extraColumn + " WHERE Stock.Active = 'True' AND " +
                    "Stock.Terminated = 'False' AND " + sqlString;

                cmdDB.CommandText = String.Format(strSQL, this.Name);
                databaseConnection2.Open();
                dataReader = cmdDB.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    tempDouble = ConvertPriceFromStringToDouble(dataReader["TotalQuantity"].ToString());
                }
            }
            catch (SqlException SqlDBexception)
            {
                this.SqlExceptionError(SqlDBexception);
                return 0;
            }
            finally
            {
                databaseConnection2.Close();
            }
            return tempDouble;
        }

        /// <summary>
        /// Shows the template's balance as of toDate, inclusive, in textBoxStockTransactionBalance.
        /// Example: rows of +10 on the 1st, -3 on the 5th and +4 on the 9th give 7 for a toDate on
        /// the 5th, since only rows with Date &lt;= toDate are summed.
        /// </summary>
        private void UpdateStockTransactionValues(string id, DateTime toDate)
        {
            SqlConnection databaseConnection2 = new SqlConnection();
            databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            SqlCommand cmdDB;
            SqlDataReader dataReader;

            // Get quantity stock
            try
            {
                cmdDB = new SqlCommand();
                cmdDB.Connection = databaseConnection2;
                cmdDB.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT  SUM(Stock.Quantity) AS 'TotalQuantity' FROM Stock WHERE Stock.Active = 'True' AND " +
                    "Stock.Terminated = 'False' AND Stock.TemplateServiceID = '" + id + "' AND Stock.Date <= '" + this.ConvertToSqlDate(toDate) + "'";

                cmdDB.CommandText = String.Format(strSQL, this.Name);
                databaseConnection2.Open();
                dataReader = cmdDB.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    this.textBoxStockTransactionBalance.Text = this.ConvertToPrice("#Q", dataReader["TotalQuantity"].ToString(), false, false);
                }
            }
            catch (SqlException SqlDBexception)
            {
                // Errors are reported, and the balance box keeps its previous text.
                this.SqlExceptionError(SqlDBexception);
            }
            finally
            {
                databaseConnection2.Close();
            }
        }

        /// <summary>
        /// Loads the Stock row chosen by the caller's condition into the edit controls, again only
        /// for users with nonzero TemplateRead. It sets currentStock from the row and shows through
        /// the comment button's text whether a comment exists. The order button is enabled only
        /// when OrderServiceID is not -1. The transaction balance then uses the loaded date, giving
        /// the running balance up to this transaction. currentStockTemplateService is not read from
        /// the row, so it must already name this transaction's template.
        /// </summary>
        private void LoadSelectedStockTransaction(string sqlString)
        {
            if (this.loggedInUser.TemplateRead != 0)
            {
                SqlConnection databaseConnection2 = new SqlConnection();
                databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
                this.boolChangeText = false;

                try
                {
                    SqlCommand cmdDB = new SqlCommand();
                    cmdDB.Connection = databaseConnection2;
                    cmdDB.CommandType = CommandType.Text;
                    string strSQL = "";

                    strSQL = "SELECT  Stock.StockID, Stock.OrderServiceID, Stock.Date, Stock.Quantity, Stock.Supplier, Stock.Description, Stock.Comment " + "FROM Stock WHERE Stock.Active = 'True' AND " + sqlString;

                    cmdDB.CommandText = String.Format(strSQL, this.Name);

                    databaseConnection2.Open();
                    SqlDataReader dataReader = cmdDB.ExecuteReader();
                    if (dataReader.HasRows)
                    {
                        dataReader.Read();
                        this.currentStock = dataReader["StockID"].ToString();
                        // The date goes through its string form and back via Convert.ToDateTime,
                        // which parses it with the current culture.
                        DateTime temp = Convert.ToDateTime(dataReader["Date"].ToString());
                        this.dateTimePickerStockDate.Value = temp;
                        this.textBoxStockQuantity.Text = this.ConvertToPrice("#Q", dataReader["Quantity"].ToString(), false, false);
                        this.comboBoxStockSupplier.Text = dataReader["Supplier"].ToString();
                        this.comboBoxStockDescription.Text = dataReader["Description"].ToString();
                        if (string.IsNullOrEmpty(dataReader["Comment"].ToString()))
                        {
                            this.buttonStockComment.Text = this.strCommentTextEmpty;
                        }
                        else
                        {
                            this.buttonStockComment.Text = this.strCommentTextText;
                        }
                        if (dataReader["OrderServiceID"].ToString() == "-1")
                        {
                            this.buttonStockOrder.Enabled = false;
                        }
                        else
                        {
                            this.buttonStockOrder.Enabled = true;
                        }
                    }
                    else
                    {
                        MessageBox.Show("Could not find the selected Stock item", "Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    }
                }
                catch (SqlException SqlDBexception)
                {
                    this.SqlExceptionError(SqlDBexception);
                    return;
                }
                finally
                {
                    databaseConnection2.Close();
                }

                this.UpdateNoteButton("Stock", this.currentStock, this.buttonStockNote);

                DateTime date = this.dateTimePickerStockDate.Value;
                this.UpdateStockTransactionValues(this.currentStockTemplateService, date);

                this.boolChangeText = true;
                this.StockSaved();
                this.InsertLogEntry(SqlTransactionType.Select, "Stock", this.currentStock);
            }
        }

        /// <summary>
        /// Returns the StockID of the first active row matching the caller's condition, or an empty
        /// string when nothing matches or the query fails, so callers can test the result with
        /// string.IsNullOrEmpty.
        /// </summary>
        private string GetStockID(string sqlString)
        {
            SqlConnection databaseConnection2 = new SqlConnection();
            databaseConnection2 = this.ConnectToDatabase(this.databaseConnection2);
            SqlCommand cmdDB;
            SqlDataReader dataReader;
            string id = "";

            try
            {
                cmdDB = new SqlCommand();
                cmdDB.Connection = databaseConnection2;
                cmdDB.CommandType = CommandType.Text;
                string strSQL = "";

                strSQL = "SELECT  Stock.StockID FROM Stock WHERE Stock.Active = 'True' AND " + sqlString;
                cmdDB.CommandText = String.Format(strSQL, this.Name);
                databaseConnection2.Open();
                dataReader = cmdDB.ExecuteReader();

                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    id = dataReader["StockID"].ToString();
                }
            }
            catch (SqlException SqlDBexception)
            {
                this.SqlExceptionError(SqlDBexception);
                return "";
            }
            finally
            {
                databaseConnection2.Close();
            }
            return id;
        }

        /// <summary>
        /// Builds one transaction-list row with the columns ID, short date, formatted quantity,
        /// status, supplier and description. The ID held in Text is what SelectStockTransaction and
        /// StockDelete compare against. A date that Convert.ToDateTime cannot parse is shown as
        /// "Fel format". onTop puts the row first, which StockSaveNew uses so a new transaction
        /// appears at the head of the date-descending list.
        /// </summary>
        private void StockAddItem(bool onTop, string id, string date, string quantity, string status, string supplier, string description)
        {
            bool boolTemp = true;
            try
            {
                DateTime tempDate = Convert.ToDateTime(date);
                date = Convert.ToString(tempDate.ToShortDateString());
            }
            catch (Exception)
            {
                date = "Fel format";
            }

            ListViewItem item1 = new ListViewItem();
            item1.Text = id;
            item1.SubItems.Add(date);
            item1.SubItems.Add(this.ConvertToPrice("#Q", quantity, false, false));
            item1.SubItems.Add(status);
            item1.SubItems.Add(supplier);
            item1.SubItems.Add(description);
            if (onTop == boolTemp)
            {
                this.listViewStockTransaction.Items.Insert(0, item1);
            }
            else
            {
                this.listViewStockTransaction.Items.Add(item1);
            }

            IDisposable disposable1 = item1 as IDisposable;
            if (disposable1 != null)
            {
                disposable1.Dispose();
            }
        }

        /// <summary>
        /// Resets the stock edit area to an empty new transaction. The save, delete, comment and
        /// note buttons are disabled, quantity and transaction balance show zero formatted with
        /// "#Q", and the date is set to now. currentStockTemplateService and the template fields
        /// are left as they are, so the template stays loaded.
        /// </summary>
        private void StockClear()
        {
            // currentStock is emptied before UpdateNoteButton runs, so the note button is
            // refreshed for no stock row.
            this.currentStock = "";
            this.buttonStockSaveNew.Enabled = false;
            this.buttonStockSaveChanges.Enabled = false;
            this.buttonStockDelete.Enabled = false;
            this.buttonStockComment.Enabled = false;
            this.buttonStockNote.Enabled = false;
            this.buttonStockComment.Text = this.strCommentTextEmpty;

            this.comboBoxStockSupplier.Text = "";
            this.comboBoxStockDescription.Text = "";
            DateTime dateNow = DateTime.Now;
            this.dateTimePickerStockDate.Value = dateNow;
            this.textBoxStockQuantity.Text = this.ConvertToPrice("#Q", "0", false, false);
            this.textBoxStockTransactionBalance.Text = this.ConvertToPrice("#Q", "0", false, false);

            this.UpdateNoteButton("Stock", this.currentStock, this.buttonStockNote);
            this.buttonStockOrder.Enabled = false;
            this.StockSaved();
        }
    }
}
