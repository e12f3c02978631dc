/*
 * Event handlers for the credit-bill screen and the customer overview list. Clicking a customer
 * column sorts by that column and flips the direction on a repeated click. Deleting a credit-bill
 * row does not remove data. It looks for a matching active credit post in four places in a fixed
 * order: agreement posts, service posts, fee posts with a template, then fee posts tied only to a
 * bill. The first match is marked inactive and the credit bill is refreshed. The two loss check
 * boxes are kept mutually exclusive.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Imaging;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Net.Sockets;
using System.Windows.Forms;
using ZXing;
using ZXing.Common;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Runs whenever the delete button's Enabled value changes. If the logged-in user's
        /// BillSaveChanges is 0, the button is forced back to disabled, so code elsewhere that
        /// enables it is undone for such users. Setting Enabled to false raises this event again,
        /// but the same test holds and the value stays false.
        /// </summary>
        private void buttonCreditBillDeletePost_EnabledChanged(System.Object sender, System.EventArgs e)
        {
            if (loggedInUser.BillSaveChanges == 0)
            {
                buttonCreditBillDeletePost.Enabled = false;
            }
        }
        /// <summary>
        /// Sort state lives in two fields, the last sorted column and its direction. Clicking the
        /// same column again flips the direction. Clicking a different column always starts
        /// ascending. Example: clicking column 3, then 3 again, then 5 sorts column 3 ascending,
        /// column 3 descending, then column 5 ascending.
        /// </summary>
        private void listViewCustomerOverview_ColumnClick(object sender,
            ColumnClickEventArgs e)
        {
            if (e.Column == currentColumnCustomerOverview)
            {
                // The two branches cover both values of the bool, so a repeated click on the same
                // column always reverses the direction.
                if (currentSortAscendingCustomerOverview == true)
                {
                    currentSortAscendingCustomerOverview = false;
                }
                else if (currentSortAscendingCustomerOverview == false)
                {
                    currentSortAscendingCustomerOverview = true;
                }
            }
            else
            {
                currentSortAscendingCustomerOverview = true;
            }
            // The column is stored before sorting so the next click can compare against it. The
            // index is cast to short to match the field and SortListView's parameter.
            currentColumnCustomerOverview = (short) e.Column;
            SortListView(listViewCustomerOverview, (short) e.Column,
               currentSortAscendingCustomerOverview);
        }
        /// <summary>
        /// Finds the first selected row in listViewCreditBillPosts and asks for confirmation. It
        /// then tries to find the active credit post behind that row by matching the row's visible
        /// values against the database. The lookups run in order: agreement, service, templated
        /// fee, then bill-only fee. The first one that finds an id sets that post's Active flag to
        /// 'False', calls UpdateCurrentCreditBill and stops. If no lookup matches, nothing changes
        /// and no message is shown.
        /// </summary>
        private void buttonCreditBillDeletePost_Click(System.Object sender,
            System.EventArgs e)
        {
            // With exactly one row, it is selected automatically, so the loop below finds it
            // without the user clicking it first.
            if (listViewCreditBillPosts.Items.Count == 1)
            {
                listViewCreditBillPosts.Items[0].Selected = true;
                // Gives the list focus so the automatic selection is visible while the
                // confirmation dialog is open.
                listViewCreditBillPosts.Select();
            }
            else if (listViewCreditBillPosts.Items.Count == 0)
            {
                string messageBoxText;
                // The message text depends on selectedLanguage. Any code other than en, no, de or
                // fi falls through to the final default text.
                if (selectedLanguage == "en")
                    messageBoxText = "There is no item.";
                else if (selectedLanguage == "no")
                    messageBoxText = "Der er ingen oppføring.";
                else if (selectedLanguage == "de")
                    messageBoxText = "Der er ingen element.";
                else if (selectedLanguage == "fi")
                    messageBoxText = "Ei ole kohdetta.";
                else
                    messageBoxText = "Det finns ingen post.";
                string caption = GetMessageTitle(messageBoxText);
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result;
                result = MessageBox.Show(messageBoxText, caption, buttons,
                    MessageBoxIcon.Asterisk);
                return;
            }
            // Only the first selected row is handled. The return after the confirmation block ends
            // the method, so any other selected rows are ignored.
            for (int i = 0; i < listViewCreditBillPosts.Items.Count; i++)
            {
                if (listViewCreditBillPosts.Items[i].Selected == true)
                {
                    string messageBoxText;
                    if (selectedLanguage == "en")
                        messageBoxText = "Do you want to delete the selected item?";
                    else if (selectedLanguage == "no")
                        messageBoxText = "Vil du slette valgt oppføring?";
                    else if (selectedLanguage == "de")
                        messageBoxText = "Vil du slette valgt element?";
                    else if (selectedLanguage == "fi")
                        messageBoxText = "Haluatko poistaa valitun kohteen?";
                    else
                        messageBoxText = "Vill du ta bort markerad post?";
                    string caption = GetMessageTitle(messageBoxText);
                    MessageBoxButtons buttons =
                        MessageBoxButtons.YesNo;
                    DialogResult result;
                    result = MessageBox.Show(this, messageBoxText, caption, buttons,
                        MessageBoxIcon.Question);
                    // Answering No skips the whole lookup and leaves through the return at the end
                    // of the block, with no change and no message.
                    if (result == DialogResult.Yes)
                    {
                        SqlConnection myConnection = new SqlConnection
                            ();
                        // The connection returned by ConnectToDatabase replaces the freshly
                        // created one. That single connection is reused by every step below, and
                        // each step opens it and closes it in its own finally.
                        myConnection = ConnectToDatabase(databaseConnection2);
                        // Holds the id found by whichever lookup matched. An empty string means
                        // "not found yet" and decides whether the next lookup runs. Despite its
                        // name, it also receives service and fee post ids.
                        string creditAgreementPostId = "";
                        string SQLQuery;
                        try
                        {
                            SqlCommand myCommand = new SqlCommand();
                            myCommand.Connection = myConnection;
                            myCommand.CommandType = CommandType.Text;
                            SQLQuery = "";
                            // The tables are joined through the equality conditions at the end of
                            // the WHERE clause. The remaining conditions match the row's columns:
                            // 0 creation day, 1 bill number, 2 bill date, 3 post number, 4
                            // template number, 5 template name, 6 order number, 7 description, 8
                            // amount.
                            SQLQuery = "SELECT CreditAgreementPostID FROM CreditAgreementPost, AgreementPost, OrderAgreement, TemplateAgreement, Bill WHERE CreditAgreementPost.Active =";
                            SQLQuery += " 'True' AND CreditAgreementPost.CreditBillID = @CreditBillID";
                            // DateCreated is matched over a half-open one-day window, from the
                            // start of the row's day up to but not including the next day. For a
                            // row showing day D, any post created at any time during D matches.
                            SQLQuery += " AND CreditAgreementPost.DateCreated >= @DateFrom";
                            SQLQuery += " AND CreditAgreementPost.DateCreated < @DateTo";
                            SQLQuery += " AND Bill.BillNumber = @BillNumber";
                            SQLQuery += " AND Bill.BillDate = @BillDate";
                            SQLQuery += " AND AgreementPost.Number = @PostNumber";
                            SQLQuery += " AND TemplateAgreement.Number = @TemplateNumber";
                            SQLQuery += " AND TemplateAgreement.Name = @TemplateName";
                            SQLQuery += " AND OrderAgreement.OrderNumber = @OrderNumber";
                            SQLQuery += " AND AgreementPost.Description = @Description";
                            SQLQuery += " AND AgreementPost.Amount = @Amount";
                            SQLQuery += " AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND AgreementPost.BillID = Bill.BillID AND OrderAgreement.TemplateAgreementID = TemplateAgreement.TemplateAgreementID";
                            // A null currentCreditBill is sent as an empty string, which will not
                            // match any existing credit bill id.
                            myCommand.Parameters.AddWithValue("@CreditBillID", currentCreditBill ?? "");
                            // Column 0 must parse as a date in the current culture.
                            // Convert.ToDateTime throws FormatException otherwise, and only
                            // SqlException is caught here.
                            myCommand.Parameters.AddWithValue("@DateFrom", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text)));
                            myCommand.Parameters.AddWithValue("@DateTo", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text).AddDays(1)));
                            myCommand.Parameters.AddWithValue("@BillNumber", listViewCreditBillPosts.Items[i].SubItems[1].Text);
                            myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[2].Text)));
                            myCommand.Parameters.AddWithValue("@PostNumber", listViewCreditBillPosts.Items[i].SubItems[3].Text);
                            myCommand.Parameters.AddWithValue("@TemplateNumber", listViewCreditBillPosts.Items[i].SubItems[4].Text);
                            myCommand.Parameters.AddWithValue("@TemplateName", listViewCreditBillPosts.Items[i].SubItems[5].Text);
                            myCommand.Parameters.AddWithValue("@OrderNumber", listViewCreditBillPosts.Items[i].SubItems[6].Text);
                            myCommand.Parameters.AddWithValue("@Description", listViewCreditBillPosts.Items[i].SubItems[7].Text);
                            myCommand.Parameters.AddWithValue("@Amount", listViewCreditBillPosts.Items[i].SubItems[8].Text);
                            // The query text contains no format placeholders, so String.Format
                            // returns it unchanged.
                            myCommand.CommandText = String.Format(SQLQuery, this.Name);
                            myConnection.Open();
                            SqlDataReader myReader = myCommand.ExecuteReader();
                            // If several active posts match the same values, only the first row
                            // the reader returns is used. With no rows the id stays empty and the
                            // service lookup runs next.
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                creditAgreementPostId = myReader["CreditAgreementPostID"].ToString();
                            }
                        }
                        catch (SqlException myException)
                        {
                            // Any database error is reported through SqlExceptionError and the
                            // whole delete is abandoned. The finally block still closes the
                            // connection.
                            SqlExceptionError(myException);
                            return;
                        }
                        finally
                        {
                            // Closing here also ends the open reader. This is what allows the next
                            // block to call Open on the same connection object again.
                            myConnection.Close();
                        }
                        // kolla avtalade poster
                        if (creditAgreementPostId != "")
                        {
                            try
                            {
                                SqlCommand myCommand = new SqlCommand();
                                myCommand.Connection = myConnection;
                                myCommand.CommandType = CommandType.Text;
                                //Konvertera datum för SQL
                                DateTime tempDate = DateTime.Now;
                                SQLQuery = "";
                                // This is a soft delete. The row stays in the table, but Active
                                // becomes 'False', so it no longer satisfies the Active = 'True'
                                // filter used by these lookups. DateModified and UserModified
                                // record when and by whom.
                                SQLQuery = "UPDATE CreditAgreementPost SET Active = 'False', DateModified = @DateModified";
                                SQLQuery += ", UserModified = @UserModified";
                                SQLQuery += " WHERE CreditAgreementPostID = @PostID";
                                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempDate));
                                // A null user name is stored as an empty string rather than as a
                                // database null.
                                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                                myCommand.Parameters.AddWithValue("@PostID", creditAgreementPostId);
                                myCommand.CommandText = String.Format(SQLQuery, this.Name);
                                myConnection.Open();
                                myCommand.ExecuteNonQuery();
                            }
                            catch (SqlException myException)
                            {
                                SqlExceptionError(myException);
                                return;
                            }
                            finally
                            {
                                myConnection.Close();
                            }
                            // The refresh runs only after the connection has been closed in the
                            // finally block. The return then prevents the later lookups from
                            // deactivating a second post.
                            UpdateCurrentCreditBill();
                            return;
                        }
                        // Second lookup: the same matching on the same row columns, applied to
                        // credit service posts joined to ServicePost, OrderService,
                        // TemplateService and Bill.
                        try
                        {
                            SqlCommand myCommand = new SqlCommand();
                            myCommand.Connection = myConnection;
                            myCommand.CommandType = CommandType.Text;
                            SQLQuery = "";
                            SQLQuery = "SELECT CreditServicePostID FROM CreditServicePost, ServicePost, OrderService, TemplateService, Bill WHERE CreditServicePost.Active =";
                            SQLQuery += " 'True' AND CreditServicePost.CreditBillID = @CreditBillID";
                            SQLQuery += " AND CreditServicePost.DateCreated >= @DateFrom";
                            SQLQuery += " AND CreditServicePost.DateCreated < @DateTo";
                            SQLQuery += " AND Bill.BillNumber = @BillNumber";
                            SQLQuery += " AND Bill.BillDate = @BillDate";
                            SQLQuery += " AND ServicePost.Number = @PostNumber";
                            SQLQuery += " AND TemplateService.Number = @TemplateNumber";
                            SQLQuery += " AND TemplateService.Name = @TemplateName";
                            SQLQuery += " AND OrderService.OrderNumber = @OrderNumber";
                            SQLQuery += " AND ServicePost.Description = @Description";
                            SQLQuery += " AND ServicePost.Amount = @Amount";
                            SQLQuery += " AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND ServicePost.OrderServiceID = OrderService.OrderServiceID AND ServicePost.BillID = Bill.BillID AND OrderService.TemplateServiceID = TemplateService.TemplateServiceID";
                            myCommand.Parameters.AddWithValue("@CreditBillID", currentCreditBill ?? "");
                            myCommand.Parameters.AddWithValue("@DateFrom", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text)));
                            myCommand.Parameters.AddWithValue("@DateTo", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text).AddDays(1)));
                            myCommand.Parameters.AddWithValue("@BillNumber", listViewCreditBillPosts.Items[i].SubItems[1].Text);
                            myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[2].Text)));
                            myCommand.Parameters.AddWithValue("@PostNumber", listViewCreditBillPosts.Items[i].SubItems[3].Text);
                            myCommand.Parameters.AddWithValue("@TemplateNumber", listViewCreditBillPosts.Items[i].SubItems[4].Text);
                            myCommand.Parameters.AddWithValue("@TemplateName", listViewCreditBillPosts.Items[i].SubItems[5].Text);
                            myCommand.Parameters.AddWithValue("@OrderNumber", listViewCreditBillPosts.Items[i].SubItems[6].Text);
                            myCommand.Parameters.AddWithValue("@Description", listViewCreditBillPosts.Items[i].SubItems[7].Text);
                            myCommand.Parameters.AddWithValue("@Amount", listViewCreditBillPosts.Items[i].SubItems[8].Text);
                            myCommand.CommandText = String.Format(SQLQuery, this.Name);
                            myConnection.Open();
                            SqlDataReader myReader = myCommand.ExecuteReader();
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                // The service post id goes into the same variable, so the
                                // empty-string test below works as before.
                                creditAgreementPostId = myReader["CreditServicePostID"].ToString();
                            }
                        }
                        catch (SqlException myException)
                        {
                            SqlExceptionError(myException);
                            return;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                        // A service post matched, so it is deactivated in CreditServicePost and
                        // the fee lookups are skipped.
                        if (creditAgreementPostId != "")
                        {
                            try
                            {
                                SqlCommand myCommand = new SqlCommand();
                                myCommand.Connection = myConnection;
                                myCommand.CommandType = CommandType.Text;
                                //Konvertera datum för SQL
                                DateTime tempDate = DateTime.Now;
                                SQLQuery = "";
                                SQLQuery = "UPDATE CreditServicePost SET Active = 'False', DateModified = @DateModified";
                                SQLQuery += ", UserModified = @UserModified";
                                SQLQuery += " WHERE CreditServicePostID = @PostID";
                                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempDate));
                                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                                myCommand.Parameters.AddWithValue("@PostID", creditAgreementPostId);
                                myCommand.CommandText = String.Format(SQLQuery, this.Name);
                                myConnection.Open();
                                myCommand.ExecuteNonQuery();
                            }
                            catch (SqlException myException)
                            {
                                SqlExceptionError(myException);
                                return;
                            }
                            finally
                            {
                                myConnection.Close();
                            }
                            UpdateCurrentCreditBill();
                            return;
                        }
                        // Third lookup: credit fee posts joined through FeePost, OrderFee and
                        // TemplateFee. Unlike the first two lookups, there is no Amount condition,
                        // so column 8 is not used here.
                        try
                        {
                            SqlCommand myCommand = new SqlCommand();
                            myCommand.Connection = myConnection;
                            myCommand.CommandType = CommandType.Text;
                            SQLQuery = "";
                            SQLQuery = "SELECT CreditFeePostID FROM CreditFeePost, FeePost, OrderFee, TemplateFee, Bill WHERE CreditFeePost.Active =";
                            SQLQuery += " 'True' AND CreditFeePost.CreditBillID = @CreditBillID";
                            SQLQuery += " AND CreditFeePost.DateCreated >= @DateFrom";
                            SQLQuery += " AND CreditFeePost.DateCreated < @DateTo";
                            SQLQuery += " AND Bill.BillNumber = @BillNumber";
                            SQLQuery += " AND Bill.BillDate = @BillDate";
                            SQLQuery += " AND FeePost.Number = @PostNumber";
                            SQLQuery += " AND TemplateFee.Number = @TemplateNumber";
                            SQLQuery += " AND TemplateFee.Name = @TemplateName";
                            SQLQuery += " AND OrderFee.OrderNumber = @OrderNumber";
                            SQLQuery += " AND FeePost.Description = @Description";
                            SQLQuery += " AND CreditFeePost.FeePostID = FeePost.FeePostID AND FeePost.OrderFeeID = OrderFee.OrderFeeID AND FeePost.BillID = Bill.BillID AND OrderFee.TemplateFeeID = TemplateFee.TemplateFeeID";
                            myCommand.Parameters.AddWithValue("@CreditBillID", currentCreditBill ?? "");
                            myCommand.Parameters.AddWithValue("@DateFrom", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text)));
                            myCommand.Parameters.AddWithValue("@DateTo", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text).AddDays(1)));
                            myCommand.Parameters.AddWithValue("@BillNumber", listViewCreditBillPosts.Items[i].SubItems[1].Text);
                            myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[2].Text)));
                            myCommand.Parameters.AddWithValue("@PostNumber", listViewCreditBillPosts.Items[i].SubItems[3].Text);
                            myCommand.Parameters.AddWithValue("@TemplateNumber", listViewCreditBillPosts.Items[i].SubItems[4].Text);
                            myCommand.Parameters.AddWithValue("@TemplateName", listViewCreditBillPosts.Items[i].SubItems[5].Text);
                            myCommand.Parameters.AddWithValue("@OrderNumber", listViewCreditBillPosts.Items[i].SubItems[6].Text);
                            myCommand.Parameters.AddWithValue("@Description", listViewCreditBillPosts.Items[i].SubItems[7].Text);
                            myCommand.CommandText = String.Format(SQLQuery, this.Name);
                            myConnection.Open();
                            SqlDataReader myReader = myCommand.ExecuteReader();
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                creditAgreementPostId = myReader["CreditFeePostID"].ToString();
                            }
                        }
                        catch (SqlException myException)
                        {
                            SqlExceptionError(myException);
                            return;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                        // A templated fee post matched, so it is deactivated and the bill-only
                        // lookup is skipped.
                        if (creditAgreementPostId != "")
                        {
                            try
                            {
                                SqlCommand myCommand = new SqlCommand();
                                myCommand.Connection = myConnection;
                                myCommand.CommandType = CommandType.Text;
                                //Konvertera datum för SQL
                                DateTime tempDate = DateTime.Now;
                                SQLQuery = "";
                                SQLQuery = "UPDATE CreditFeePost SET Active = 'False', DateModified = @DateModified";
                                SQLQuery += ", UserModified = @UserModified";
                                SQLQuery += " WHERE CreditFeePostID = @PostID";
                                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempDate));
                                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                                myCommand.Parameters.AddWithValue("@PostID", creditAgreementPostId);
                                myCommand.CommandText = String.Format(SQLQuery, this.Name);
                                myConnection.Open();
                                myCommand.ExecuteNonQuery();
                            }
                            catch (SqlException myException)
                            {
                                SqlExceptionError(myException);
                                return;
                            }
                            finally
                            {
                                myConnection.Close();
                            }
                            UpdateCurrentCreditBill();
                            return;
                        }
                        // Last lookup: credit fee posts linked to a bill directly through
                        // CreditFeePost.BillID, without FeePost or template tables. Only the
                        // creation-day window, CreditFeePost's own description, the bill number
                        // and the bill date must match.
                        try
                        {
                            SqlCommand myCommand = new SqlCommand();
                            myCommand.Connection = myConnection;
                            myCommand.CommandType = CommandType.Text;
                            SQLQuery = "";
                            // Columns 3 to 6 and 8 are not used here, so a row whose template and
                            // order columns hold no linked data can still be matched by
                            // description and bill.
                            SQLQuery = "SELECT CreditFeePostID FROM CreditFeePost, Bill WHERE CreditFeePost.Active =";
                            SQLQuery += " 'True' AND CreditFeePost.CreditBillID = @CreditBillID";
                            SQLQuery += " AND CreditFeePost.DateCreated >= @DateFrom";
                            SQLQuery += " AND CreditFeePost.DateCreated < @DateTo";
                            SQLQuery += " AND CreditFeePost.Description = @Description";
                            SQLQuery += " AND Bill.BillNumber = @BillNumber";
                            SQLQuery += " AND Bill.BillDate = @BillDate";
                            SQLQuery += " AND CreditFeePost.BillID = Bill.BillID";
                            myCommand.Parameters.AddWithValue("@CreditBillID", currentCreditBill ?? "");
                            myCommand.Parameters.AddWithValue("@DateFrom", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text)));
                            myCommand.Parameters.AddWithValue("@DateTo", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[0].Text).AddDays(1)));
                            myCommand.Parameters.AddWithValue("@Description", listViewCreditBillPosts.Items[i].SubItems[7].Text);
                            myCommand.Parameters.AddWithValue("@BillNumber", listViewCreditBillPosts.Items[i].SubItems[1].Text);
                            myCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(Convert.ToDateTime(listViewCreditBillPosts.Items[i].SubItems[2].Text)));
                            myCommand.CommandText = String.Format(SQLQuery, this.Name);
                            myConnection.Open();
                            SqlDataReader myReader = myCommand.ExecuteReader();
                            if (myReader.HasRows)
                            {
                                myReader.Read();
                                creditAgreementPostId = myReader["CreditFeePostID"].ToString();
                            }
                        }
                        catch (SqlException myException)
                        {
                            SqlExceptionError(myException);
                            return;
                        }
                        finally
                        {
                            myConnection.Close();
                        }
                        // If this final lookup also finds nothing, the method returns without
                        // changing anything or showing a message.
                        if (creditAgreementPostId != "")
                        {
                            try
                            {
                                SqlCommand myCommand = new SqlCommand();
                                myCommand.Connection = myConnection;
                                myCommand.CommandType = CommandType.Text;
                                //Konvertera datum för SQL
                                DateTime tempDate = DateTime.Now;
                                SQLQuery = "";
                                SQLQuery = "UPDATE CreditFeePost SET Active = 'False', DateModified = @DateModified";
                                SQLQuery += ", UserModified = @UserModified";
                                SQLQuery += " WHERE CreditFeePostID = @PostID";
                                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempDate));
                                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                                myCommand.Parameters.AddWithValue("@PostID", creditAgreementPostId);
                                myCommand.CommandText = String.Format(SQLQuery, this.Name);
                                myConnection.Open();
                                myCommand.ExecuteNonQuery();
                            }
                            catch (SqlException myException)
                            {
                                SqlExceptionError(myException);
                                return;
                            }
                            finally
                            {
                                myConnection.Close();
                            }
                            // There is no return here; control falls through to the return below,
                            // which ends the method either way.
                            UpdateCurrentCreditBill();
                        }
                    }
                    // Leaving here keeps the "must be selected" message below from appearing after
                    // a handled row.
                    return;
                }
            }
            // Reached only when the list has two or more rows and none is selected. With one row
            // the row is auto-selected, and with zero rows the method has already returned.
            string messageBoxText2;
            if (selectedLanguage == "en")
                messageBoxText2 = "An item must be selected.";
            else if (selectedLanguage == "no")
                messageBoxText2 = "En oppføring må velges.";
            else if (selectedLanguage == "de")
                messageBoxText2 = "Et element må vælges.";
            else if (selectedLanguage == "fi")
                messageBoxText2 = "Laskuosa on valittava.";
            else
                messageBoxText2 = "En post måste vara markerad.";
            string caption2 = GetMessageTitle(messageBoxText2);
            MessageBoxButtons buttons2 =
                MessageBoxButtons.OK;
            DialogResult result2;
            result2 = MessageBox.Show(messageBoxText2, caption2, buttons2,
                MessageBoxIcon.Asterisk);
        }
        /// <summary>
        /// Actual loss and suspected loss are mutually exclusive. Checking this box unchecks the
        /// other, and that change raises the other box's handler, which runs its own validation and
        /// change marking. Because that box is now unchecked, it does not uncheck this one back, so
        /// the chain stops after one step.
        /// </summary>
        private void checkBoxCreditBillActualLoss_CheckedChanged(Object sender,
            EventArgs e)
        {
            // Validation and change marking run for every change, including unchecking. They
            // happen before the other box is touched, so this box's change is handled first.
            ValidateCheckBoxChange(checkBoxCreditBillActualLoss);
            CreditBillTextBoxChanged();
            if (checkBoxCreditBillActualLoss.Checked == true)
            {
                checkBoxCreditBillSuspectedLoss.Checked = false;
            }
        }
        /// <summary>
        /// Mirror of the actual-loss handler. Checking suspected loss clears actual loss, and
        /// clearing it runs the actual-loss handler once without any further cascade.
        /// </summary>
        private void checkBoxCreditBillSuspectedLoss_CheckedChanged(Object sender,
            EventArgs e)
        {
            ValidateCheckBoxChange(checkBoxCreditBillSuspectedLoss);
            CreditBillTextBoxChanged();
            if (checkBoxCreditBillSuspectedLoss.Checked == true)
            {
                checkBoxCreditBillActualLoss.Checked = false;
            }
        }
        private void ToolStripMenuRegisterCurrent_Click(object sender,
            EventArgs e)
        {
            AskRegisterProduct("renew");
        }
    }
}
