/*
 * Divides a bill by moving selected posts onto a new bill, or copies chosen posts onto a new bill,
 * and also handles the form's list, button, text box, resize and layout-file events. CreateBill
 * reads the current bill joined to its customer and may move the LastBill flag from the old bill
 * to the new one. It then inserts the new bill, takes its identity, and either re-points
 * AgreementPost, ServicePost and FeePost rows to it (Divide) or copies them through the
 * Copy*PostToBill helpers. State is shared through form fields such as currentBill,
 * currentBillNumber, currentAction, loggedInUser and selectedLanguage, and one SqlConnection is
 * opened and closed around each database step. SaveBillDivideForm and LoadBillDivideForm write and
 * read the same fixed sequence of strings in a binary layout file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class BillDivide : Form
    {
		//////////////////////////////////////
        /////////////   METHODS     //////////  
        //////////////////////////////////////

        //////////////////////
        // CREATE BILL
        //////////////////////
        private void CreateBill()
        {
            // Nothing happens unless both lists hold at least one item; the whole create sequence
            // runs inside this check.
            if (listViewOld.Items.Count != 0 && listViewNew.Items.Count != 0)
            {
                // These locals take their values from the current bill row, not from what their
                // names suggest: currentBillCopyBillNumber gets CustomerID, oldtotalAmount gets
                // Currency, ocrParameter gets OfferID, ocsParameter gets TermID and oldOCR gets
                // TermDeliveryID. They are then passed unchanged into the INSERT of the new bill.
                String currentBillCopyBillNumber = "";
                DateTime currentDate;
                currentDate = DateTime.Now;
                String oldlastBill = "";
                String oldtotalAmount = "";
                string query;
                // similarBill carries the old bill's LastBill flag; it decides both whether the
                // old bill's flag is cleared and what LastBill value the new bill is inserted
                // with.
                bool similarBill = false;
                string oldOCR = oldlastBill;
                string ocrParameter = oldlastBill;
                string ocsParameter = oldlastBill;
                string customerNumberParameter;
                string organisationNumberParameter;
                // Every database step below reuses this one connection; each step opens it and
                // closes it in a finally block, so it is closed again before the next Open.
                SqlConnection con = new SqlConnection();
                con = ConnectToDatabase(databaseConnection2);
                // ProcessStart is paired with ProcessStop further down, which is reached only when
                // no SqlException has ended the method early.
                ProcessStart();
                try
                {
                    // Get last bill status
                    SqlCommand cmdLastBillStatus = new SqlCommand();
                    cmdLastBillStatus.Connection = con;
                    cmdLastBillStatus.CommandType = CommandType.Text;

                    query = "";
                    // Joining Bill to Customer gives, in one row, the bill fields to copy and the
                    // customer's numbers; BillID is bound as a parameter, with a null currentBill
                    // sent as an empty string.
                    query = "SELECT Bill.CustomerID,Bill.OfferID,Bill.TermID,Bill.TermDeliveryID,Bill.BillDate,Bill.Currency,Bill.LastBill,Customer.CustomerNumber,Customer.OrganisationNumber FROM Bill, Customer WHERE  Bill.CustomerID = Customer.CustomerID AND BillID = @BillID";
                    cmdLastBillStatus.Parameters.AddWithValue("@BillID", currentBill ?? "");

                    // The query has no {0} placeholder, so String.Format returns it unchanged; the
                    // same pattern is used for every command in this method.
                    cmdLastBillStatus.CommandText = String.Format(query, this.Name);
                    con.Open();
                    SqlDataReader rssimilarBill = cmdLastBillStatus.ExecuteReader();
                    // Only the first matching row is read.
                    if (rssimilarBill.HasRows)
                    {
                        rssimilarBill.Read();
                        currentBillCopyBillNumber = rssimilarBill["CustomerID"].ToString();
                        DateTime oldDueDate = Convert.ToDateTime(rssimilarBill["BillDate"].ToString());
                        oldtotalAmount = rssimilarBill["Currency"].ToString();
                        // The LastBill value's ToString gives "True" or "False", which
                        // Convert.ToBoolean parses.
                        similarBill = Convert.ToBoolean(rssimilarBill["LastBill"].ToString());
                        ocrParameter = rssimilarBill["OfferID"].ToString();
                        ocsParameter = rssimilarBill["TermID"].ToString();
                        oldOCR = rssimilarBill["TermDeliveryID"].ToString();
                        customerNumberParameter = rssimilarBill["CustomerNumber"].ToString();
                        organisationNumberParameter = rssimilarBill["OrganisationNumber"].ToString();                        
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Could not find the selected Bill", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                catch (SqlException ex)
                {
                    // Any SqlException is reported through SqlExceptionError and ends CreateBill
                    // here, so none of the later steps run.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    con.Close();
                }

                // The flag only has to move when the old bill is currently marked as the last
                // bill.
                if (similarBill == true)
                {
                    DateTime billDate = dateTimePickerNewBillDate.Value;
                    // The old bill date is taken from the text box, not from the row read above.
                    // If it is on or after the new bill date, for example old bill on day 15 and
                    // new bill on day 10 of the same month, the flag stays on the old bill and
                    // similarBill becomes false, so the new bill is inserted with LastBill False.
                    if (Convert.ToDateTime(textBoxOldBillDate.Text) >= billDate)
                    {
                        similarBill = false;
                    }
                    else
                    {
                        // Otherwise the old bill's flag is cleared here and similarBill stays
                        // true, so the INSERT below puts the flag on the new bill instead.
                        try
                        {
                            // Remove last bill flag from old bill
                            SqlCommand cmdStatus = new SqlCommand();
                            cmdStatus.Connection = con;
                            cmdStatus.CommandType = CommandType.Text;

                            query = "";
                            query = "UPDATE Bill SET LastBill = 'False', DateModified = @DateModified,UserModified = @UserModified  WHERE BillID = @BillID";
                            // DateModified is stamped with the current time and UserModified with
                            // the logged-in user's name, or an empty string when that is null.
                            cmdStatus.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                            cmdStatus.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                            cmdStatus.Parameters.AddWithValue("@BillID", currentBill ?? "");
                            cmdStatus.CommandText = String.Format(query, this.Name);

                            con.Open();
                            int updatedRows = cmdStatus.ExecuteNonQuery();
                        }

                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            con.Close();
                        }
                    }
                }

                // Calculate new OCR
                string newOCR = XCreateOCR(currentBillNumber, oldtotalAmount ,currentBillCopyBillNumber);

                // create the new bill
                string IDDivBill = "";
                // The new bill gets fixed defaults (Active True; Billed, Paid, Collect, Accounted,
                // LateFee and Terminated False; TotalAmount 0; empty Comment) plus CustomerID,
                // OfferID, TermID, TermDeliveryID and Currency copied from the old bill.
                try{
                    // Create a new instance of SqlCommand
                    SqlCommand cmdBill = new SqlCommand();
                    // Set the Connection for the command you are creating
                    cmdBill.Connection = con;
                    cmdBill.CommandType = CommandType.Text;

                    query = "";
                    // The trailing select @@identity in the same batch returns the identity
                    // generated for the inserted row, read below under the alias IdentityNo.
                    query = "INSERT INTO [Bill] ([Active],[BillNumber],[OCR],[CustomerID],[OfferID],[TermID],[TermDeliveryID],[BillDate],[Billed],[DueDate],[PayDate],[Paid],[TotalAmount],[Currency],[Collect],[LastBill],[Accounted],[Comment],[LateFee],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillNumber, @OCR, @CustomerID, @OfferID, @TermID, @TermDeliveryID, @BillDate, 'False', @DueDate, @PayDate, 'False', '0', @Currency, 'False', @LastBill, 'False', '', 'False', 'False', @DateCreated, @DateModified, @UserCreated, @UserModified); select @@identity as IdentityNo";
                    cmdBill.Parameters.AddWithValue("@BillNumber", currentBillNumber ?? "");
                    cmdBill.Parameters.AddWithValue("@OCR", newOCR ?? "");
                    cmdBill.Parameters.AddWithValue("@CustomerID", currentBillCopyBillNumber);
                    cmdBill.Parameters.AddWithValue("@OfferID", ocrParameter);
                    cmdBill.Parameters.AddWithValue("@TermID", ocsParameter);
                    cmdBill.Parameters.AddWithValue("@TermDeliveryID", oldOCR);
                    // Both dates come from the pickers, and PayDate reuses the bill date;
                    // dateTimePickerNewBillDate_ValueChanged keeps the due date picker's minimum
                    // one day after the bill date.
                    cmdBill.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(dateTimePickerNewBillDate.Value));
                    cmdBill.Parameters.AddWithValue("@DueDate", ConvertToSqlDate(dateTimePickerNewDueDate.Value));
                    cmdBill.Parameters.AddWithValue("@PayDate", ConvertToSqlDate(dateTimePickerNewBillDate.Value));
                    cmdBill.Parameters.AddWithValue("@Currency", oldtotalAmount);
                    // similarBill.ToString() yields "True" or "False", the same string form used
                    // for the other flag columns in this INSERT.
                    cmdBill.Parameters.AddWithValue("@LastBill", similarBill.ToString());
                    cmdBill.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(DateTime.Now));
                    cmdBill.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(DateTime.Now));
                    cmdBill.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    cmdBill.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    cmdBill.CommandText = String.Format(query, this.Name);

                    con.Open();
                    SqlDataReader rsIdentity = cmdBill.ExecuteReader();
                    // If the batch returns no row, IDDivBill stays empty, and that empty string is
                    // what the log entry and the post updates below receive.
                    if (rsIdentity.HasRows)
                    {
                        rsIdentity.Read();
                        IDDivBill = rsIdentity["IdentityNo"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    con.Close();
                }

                // Log data to logmanager
                InsertLogEntry(SqlTransactionType.Insert, "Bill", IDDivBill);

                // Update agreementpost, servicepost and feepost to new bill
                if (currentAction == Action.Divide)
                {
                    // Update agreementpost
                    string query1 = "";
                    // Parameters shared by every statement (@NewBillID, @OldBillID, @DateModified,
                    // @UserModified) are added once; per-row parameters carry the row index as a
                    // suffix so all rows fit in one batch.
                    List<SqlParameter> postParameters = new List<SqlParameter>();
                    postParameters.Add(new SqlParameter("@NewBillID", IDDivBill));
                    postParameters.Add(new SqlParameter("@OldBillID", currentBill ?? ""));
                    postParameters.Add(new SqlParameter("@DateModified", ConvertToSqlDateTime(DateTime.Now)));
                    postParameters.Add(new SqlParameter("@UserModified", loggedInUser.UserName ?? ""));
                    // z indexes listViewNew rows, and the 0 < Count guard keeps the do-while body
                    // from running on an empty list.
                    short z = 0;
                    if (0 < listViewNew.Items.Count)
                    {
                        do
                        {
                            // Statements for successive rows are joined with " ; ", and no
                            // separator is placed before the first row.
                            if (!String.IsNullOrEmpty(query1))
                            {
                                query1 = query1 + " ; ";
                            }
                            string item = z.ToString();
                            // Each row identifies its posts through subitems: Text is the order
                            // number, 1 the post number, 2 the bill date (parsed with
                            // Convert.ToDateTime, so it must be a readable date), 3 the template
                            // number, 4 the template name and 5 the description.
                            postParameters.Add(new SqlParameter("@BillDate" + item, ConvertToSqlDate(Convert.ToDateTime(listViewNew.Items[z].SubItems[2].Text))));
                            postParameters.Add(new SqlParameter("@Number" + item, listViewNew.Items[z].SubItems[1].Text));
                            postParameters.Add(new SqlParameter("@Description" + item, listViewNew.Items[z].SubItems[5].Text));
                            postParameters.Add(new SqlParameter("@OrderNumber" + item, listViewNew.Items[z].Text));
                            postParameters.Add(new SqlParameter("@TemplateNumber" + item, listViewNew.Items[z].SubItems[3].Text));
                            postParameters.Add(new SqlParameter("@TemplateName" + item, listViewNew.Items[z].SubItems[4].Text));
                            // For each row, three UPDATEs move matching AgreementPost, ServicePost
                            // and FeePost rows from the old bill to the new one, matching on old
                            // BillID, bill date, number, description, order number and template
                            // number and name. With two rows the batch holds six statements using
                            // the suffixes 0 and 1. Posts not listed in listViewNew keep the old
                            // BillID and so stay on the old bill.
                            query1 = query1 + "UPDATE AgreementPost SET AgreementPost.BillID = @NewBillID,  AgreementPost.DateModified = @DateModified, AgreementPost.UserModified = @UserModified  FROM AgreementPost, OrderAgreement, TemplateAgreement WHERE AgreementPost.BillID = @OldBillID AND AgreementPost.BillDate = @BillDate" + item + " AND AgreementPost.Number = @Number" + item + " AND AgreementPost.Description = @Description" + item + " AND AgreementPost.OrderAgreementID = OrderAgreement.OrderAgreementID AND OrderAgreement.OrderNumber = @OrderNumber" + item + " AND OrderAgreement.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND TemplateAgreement.Number = @TemplateNumber" + item + " AND TemplateAgreement.Name = @TemplateName" + item + " ; UPDATE ServicePost SET ServicePost.BillID = @NewBillID,  ServicePost.DateModified = @DateModified, ServicePost.UserModified = @UserModified  FROM ServicePost, OrderService, TemplateService WHERE ServicePost.BillID = @OldBillID AND ServicePost.BillDate = @BillDate" + item + " AND ServicePost.Number = @Number" + item + " AND ServicePost.Description = @Description" + item + " AND ServicePost.OrderServiceID = OrderService.OrderServiceID AND OrderService.OrderNumber = @OrderNumber" + item + " AND OrderService.TemplateServiceID = TemplateService.TemplateServiceID AND TemplateService.Number = @TemplateNumber" + item + " AND TemplateService.Name = @TemplateName" + item + " ; UPDATE FeePost SET FeePost.BillID = @NewBillID,  FeePost.DateModified = @DateModified, FeePost.UserModified = @UserModified  FROM FeePost, OrderFee, TemplateFee WHERE FeePost.BillID = @OldBillID AND FeePost.BillDate = @BillDate" + item + " AND FeePost.Number = @Number" + item + " AND FeePost.Description = @Description" + item + " AND FeePost.OrderFeeID = OrderFee.OrderFeeID AND OrderFee.OrderNumber = @OrderNumber" + item + " AND OrderFee.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.Number = @TemplateNumber" + item + " AND TemplateFee.Name = @TemplateName" + item;
                            z += 1;
                        } while (z < listViewNew.Items.Count);


                        try
                        {
                            // Create a new instance of SqlCommand
                            SqlCommand cmdPost = new SqlCommand();
                            // Set the Connection for the command you are creating
                            cmdPost.Connection = con;
                            cmdPost.CommandType = CommandType.Text;
                            cmdPost.CommandText = String.Format(query1, this.Name);
                            // All parameters are attached to the one command, so the whole batch
                            // runs in a single ExecuteNonQuery.
                            cmdPost.Parameters.AddRange(postParameters.ToArray());

                            con.Open();

                            int updatedRows = cmdPost.ExecuteNonQuery();
                        }
                        catch (SqlException ex)
                        {
                            SqlExceptionError(ex);
                            return;
                        }
                        finally
                        {
                            con.Close();
                        }
                    }
                    ProcessStop();
                    string msg1 = "";
                    // The confirmation text is chosen by selectedLanguage; any value other than
                    // en, no, de or fi falls through to the last branch.
                    if (selectedLanguage == "en")
                    {
                        msg1 = "The invoice has been divided into no. " + textBoxOldBillNumber.Text.Trim() + " and " + textBoxNewBillNumber.Text.Trim();
                    }
                    else if (selectedLanguage == "no")
                    {
                        msg1 = "Fakturaen er delt inn i faktura nr. " + textBoxOldBillNumber.Text.Trim() + " og " + textBoxNewBillNumber.Text.Trim();
                    }
                    else if (selectedLanguage == "de")
                    {
                        msg1 = "Fakturaen er opdelt i faktura nr. " + textBoxOldBillNumber.Text.Trim() + " og " + textBoxNewBillNumber.Text.Trim();
                    }
                    else if (selectedLanguage == "fi")
                    {
                        msg1 = "Lasku on jaettu numeroon. " + textBoxOldBillNumber.Text.Trim() + " ja " + textBoxNewBillNumber.Text.Trim();
                    }
                    else
                    {
                        msg1 = "Fakturan har delats upp i fakturanummer " + textBoxOldBillNumber.Text.Trim() + " och " + textBoxNewBillNumber.Text.Trim();
                    }
                    // GetMessageTitle is given the message text itself to produce the caption.
                    System.Windows.Forms.MessageBox.Show(msg1, GetMessageTitle(msg1), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                {
                    // Copy not divide
                    short x = 0;
                    // In copy mode the source posts are not moved. For every row in listViewNew,
                    // the three Copy*PostToBill helpers receive the new bill ID and an extra WHERE
                    // fragment that selects the old bill's posts with that row's number.
                    if (0 < listViewNew.Items.Count)
                    {
                        do
                        {
                            // Both values are placed inside quoted SQL literals, so each passes
                            // through EscapeSqlString first.
                            string billIDLiteral = EscapeSqlString(currentBill);
                            string numberLiteral = EscapeSqlString(listViewNew.Items[x].SubItems[1].Text);
                            CopyAgreementPostToBill(" AND AgreementPost.BillID = '" + billIDLiteral + "' AND AgreementPost.Number = '" + numberLiteral + "'", IDDivBill);
                            CopyServicePostToBill(" AND ServicePost.BillID = '" + billIDLiteral + "' AND ServicePost.Number = '" + numberLiteral + "'", IDDivBill);
                            CopyFeePostToBill(" AND FeePost.BillID = '" + billIDLiteral + "' AND FeePost.Number = '" + numberLiteral + "'", IDDivBill);
                            x += 1;
                        } while (x < listViewNew.Items.Count);
                    }
                    ProcessStop();
                    string msg1 = "";
                    if (selectedLanguage == "en")
                    {
                        msg1 = "A copy with invoice number " + textBoxNewBillNumber.Text.Trim() + " has been created from invoice number " + textBoxOldBillNumber.Text.Trim();
                    }
                    else if (selectedLanguage == "no")
                    {
                        msg1 = "En kopi av faktura nummer " + textBoxNewBillNumber.Text.Trim() + " er opprettet fra faktura nummer " + textBoxOldBillNumber.Text.Trim();
                    }
                    else if (selectedLanguage == "de")
                    {
                        msg1 = "En kopi af faktura nr. " + textBoxNewBillNumber.Text.Trim() + " er oprettet fra faktura nummer " + textBoxOldBillNumber.Text.Trim();
                    }
                    else if (selectedLanguage == "fi")
                    {
                        msg1 = "Laskun numerosta " + textBoxNewBillNumber.Text.Trim() + " on luotu kopio laskuista " + textBoxOldBillNumber.Text.Trim();
                    }
                    else
                    {
                        msg1 = "En kopia med fakturanummer " + textBoxNewBillNumber.Text.Trim() + " har skapats från faktura nummer " + textBoxOldBillNumber.Text.Trim();
                    }
                    System.Windows.Forms.MessageBox.Show(msg1, GetMessageTitle(msg1), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                // The form closes before the update of the old bill is logged; this log entry is
                // written in both the divide and copy paths.
                Close();
                InsertLogEntry(SqlTransactionType.Update, "Bill", currentBill);
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil; null becomes an empty string.
        /// </summary>
        private static string EscapeSqlString(string value)
        {
            return (value ?? "").Replace("'", "''");
        }

        //////////////////////
        // LISTVIEW EVENTS
        //////////////////////
        private void listViewOld_ItemActivate(object sender, EventArgs e)
        {
            // Only in Divide mode does activation call SwitchItem, with the activated list first
            // and the other list second; otherwise it does nothing.
            if (currentAction == Action.Divide)
            {
                SwitchItem(listViewOld, listViewNew);
            }
        }

        /// <summary>
        /// Mirror of listViewOld_ItemActivate with the two lists' roles swapped.
        /// </summary>
        private void listViewNew_ItemActivate(object sender, EventArgs e)
        {
            if (currentAction == Action.Divide)
            {
                SwitchItem(listViewNew, listViewOld);
            }
        }

        //////////////////////
        // BUTTON EVENTS
        //////////////////////
        private void buttonCreate_Click(object sender, EventArgs e)
        {
            CreateBill();
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            CloseForm();
        }

        //////////////////////
        // TEXTBOX EVENTS
        //////////////////////
        private void textBoxNewBillNumber_Leave(object sender, EventArgs e)
        {
            // Accepts a new bill number only if it parses as a long, is greater than
            // textBoxLastBillNumber and is at most 999999999999999. Example: with last number
            // 1000, input 01001 becomes 1001 and is stored in currentBillNumber, while 1000, 999
            // or abc restore the previous currentBillNumber.
            long newValue = 0, max = Convert.ToInt64(textBoxLastBillNumber.Text);
            try
            {
                newValue = Convert.ToInt64(textBoxNewBillNumber.Text);
            }
            catch (Exception)
            {
                textBoxNewBillNumber.Text = currentBillNumber;
                return;
            }
            if (newValue > max && newValue <= 999999999999999)
            {
                // Writing the parsed value back normalises the text, so leading zeros are dropped.
                textBoxNewBillNumber.Text = newValue.ToString();
                currentBillNumber = textBoxNewBillNumber.Text;
            }
            else
            {
                textBoxNewBillNumber.Text = currentBillNumber;
            }
        }

        //////////////////////
        // VALUE CHANGES
        //////////////////////
        private void dateTimePickerNewBillDate_ValueChanged(object sender, EventArgs e)
        {
            // Keeps the earliest allowed due date one day after the bill date; a bill date on day
            // 10 makes day 11 the earliest due date.
            dateTimePickerNewDueDate.MinDate = dateTimePickerNewBillDate.Value.AddDays(1);
        }

        //////////////////////
        // RESIZE EVENTS
        //////////////////////
        private void BillDivide_SizeChanged(object sender, EventArgs e)
        {
            BillDivideResizeForm();
        }

        private void BillDivideResizeForm()
        {
            // rightSidePosition and bottomPosition measure how far the form exceeds 787 by 307
            // scaled by autoScaleRatio, less half of the autoScaleExtra values; controls are moved
            // or grown by these amounts.
            int rightSidePosition = Size.Width - Convert.ToInt32(autoScaleRatioX * 787) - Convert.ToInt32(autoScaleExtraX * 0.5);
            int bottomPosition = Size.Height - Convert.ToInt32(autoScaleRatioY * 307) - Convert.ToInt32(autoScaleExtraY * 0.5);
            // The extra width is shared between the two group boxes. With rightSidePosition 201,
            // totalGroupWidth is 100 (integer division), so each group box and list view widens by
            // 100, groupBoxNew moves right by 100, and the buttons move right by the full 201.
            Int16 totalGroupWidth = Convert.ToInt16(rightSidePosition / 2);

            buttonCreate.Location = new Point(Convert.ToInt32(autoScaleRatioX * 601) + rightSidePosition, Convert.ToInt32(autoScaleRatioY * 239) + bottomPosition);
            buttonClose.Location = new Point(Convert.ToInt32(autoScaleRatioX * 682) + rightSidePosition, Convert.ToInt32(autoScaleRatioY * 239) + bottomPosition);
            groupBoxOld.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 370) + totalGroupWidth, Convert.ToInt32(autoScaleRatioY * 221) + bottomPosition));
            groupBoxNew.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 369) + totalGroupWidth, Convert.ToInt32(autoScaleRatioY * 221) + bottomPosition));
            listViewOld.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 358) + totalGroupWidth, Convert.ToInt32(autoScaleRatioY * 102) + bottomPosition));
            listViewNew.Size = new Size(new Point(Convert.ToInt32(autoScaleRatioX * 357) + totalGroupWidth, Convert.ToInt32(autoScaleRatioY * 102) + bottomPosition));
            groupBoxNew.Location = new Point(Convert.ToInt32(autoScaleRatioX * 388) + totalGroupWidth, Convert.ToInt32(autoScaleRatioY * 12));
        }

        //////////////////////
        // COLUMN CLICKS
        //////////////////////
        private void listViewOld_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Clicking the current sort column flips its direction, and clicking any other column
            // starts ascending; the two inner branches together just toggle the bool.
            if (e.Column == currentColumnOld)
            {
                if (currentSortAscendingOld == true)
                {
                    currentSortAscendingOld = false;
                }
                else if (currentSortAscendingOld == false)
                {
                    currentSortAscendingOld = true;
                }
            }
            else
            {
                currentSortAscendingOld = true;
            }
            currentColumnOld = Convert.ToInt16(e.Column);
            SortListView(listViewOld, Convert.ToInt16(e.Column), currentSortAscendingOld);
        }

        /// <summary>
        /// Same toggle logic as listViewOld_ColumnClick, using the New list's own column and
        /// direction fields.
        /// </summary>
        private void listViewNew_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            if (e.Column == currentColumnNew)
            {
                if (currentSortAscendingNew == true)
                {
                    currentSortAscendingNew = false;
                }
                else if (currentSortAscendingNew == false)
                {
                    currentSortAscendingNew = true;
                }
            }
            else
            {
                currentSortAscendingNew = true;
            }
            currentColumnNew = Convert.ToInt16(e.Column);
            SortListView(listViewNew, Convert.ToInt16(e.Column), currentSortAscendingNew);
        }

        //////////////////////    
        // READ/WRITE FORMPOS
        //////////////////////
        private bool SaveBillDivideForm()
        {
            // Tries up to maxSaveAttempts times, sleeping timeBetweenSaveLoad between tries, and
            // returns true on the first complete write. FileMode.Create truncates any existing
            // BillDiv.frm.
            int retry = 0;
            BinaryWriter bw;
            FileStream output = null;
            while (retry < maxSaveAttempts)
            {
                try
                {
                    output = new FileStream(formDirectory + "BillDiv.frm", FileMode.Create);
                    bw = new BinaryWriter(output);

                    // Every value is written as a length-prefixed string in a fixed order: the
                    // BillDiv tag, location X and Y, width and height, then fourteen column header
                    // widths. LoadBillDivideForm reads them back in exactly this order, so the two
                    // methods must change together.
                    bw.Write("BillDiv");
                    bw.Write(Location.X.ToString());
                    bw.Write(Location.Y.ToString());
                    bw.Write(Size.Width.ToString());
                    bw.Write(Size.Height.ToString());
                    bw.Write(columnHeader1.Width.ToString());
                    bw.Write(columnHeader2.Width.ToString());
                    bw.Write(columnHeader3.Width.ToString());
                    bw.Write(columnHeader4.Width.ToString());
                    bw.Write(columnHeader5.Width.ToString());
                    bw.Write(columnHeader6.Width.ToString());
                    bw.Write(columnHeader7.Width.ToString());
                    bw.Write(columnHeader8.Width.ToString());
                    bw.Write(columnHeader9.Width.ToString());
                    bw.Write(columnHeader10.Width.ToString());
                    bw.Write(columnHeader11.Width.ToString());
                    bw.Write(columnHeader12.Width.ToString());
                    bw.Write(columnHeader13.Width.ToString());
                    bw.Write(columnHeader14.Width.ToString());

                    output.Close();

                    return true;
                }
                catch (Exception)
                {
                    try
                    {
                        // output is still null if the FileStream constructor failed on the first
                        // try; the NullReferenceException from Close is then swallowed by the
                        // empty catch.
                        output.Close();
                    }
                    catch (Exception)
                    {
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                    retry += 1;
                }
            }
            // After the last failed attempt the stream is closed once more, again swallowing any
            // exception.
            try
            {
                output.Close();
            }
            catch (Exception)
            {
            }
            return false;
        }
        private bool LoadBillDivideForm()
        {
            // Reads the layout written by SaveBillDivideForm, retrying up to maxLoadAttempts times
            // with the same pause as saving.
            int retry = 0;
            BinaryReader br;
            FileStream input = null;
            while (retry < maxLoadAttempts)
            {
                try
                {
                    input = new FileStream(formDirectory + "BillDiv.frm", FileMode.Open, FileAccess.Read);
                    br = new BinaryReader(input);
                    // The leading tag is read to advance the stream and then discarded; its value
                    // is not checked.
                    br.ReadString();
                    // Each value is parsed as Int16, so a non-numeric string or a stored value
                    // outside -32768..32767 throws and leads to a retry. Properties are applied as
                    // they are read, so a failure partway through leaves earlier ones, such as
                    // Location, already set.
                    Location = new Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString()));
                    Size = new Size(new Point(Convert.ToInt16(br.ReadString()), Convert.ToInt16(br.ReadString())));
                    columnHeader1.Width = Convert.ToInt16(br.ReadString());
                    columnHeader2.Width = Convert.ToInt16(br.ReadString());
                    columnHeader3.Width = Convert.ToInt16(br.ReadString());
                    columnHeader4.Width = Convert.ToInt16(br.ReadString());
                    columnHeader5.Width = Convert.ToInt16(br.ReadString());
                    columnHeader6.Width = Convert.ToInt16(br.ReadString());
                    columnHeader7.Width = Convert.ToInt16(br.ReadString());
                    columnHeader8.Width = Convert.ToInt16(br.ReadString());
                    columnHeader9.Width = Convert.ToInt16(br.ReadString());
                    columnHeader10.Width = Convert.ToInt16(br.ReadString());
                    columnHeader11.Width = Convert.ToInt16(br.ReadString());
                    columnHeader12.Width = Convert.ToInt16(br.ReadString());
                    columnHeader13.Width = Convert.ToInt16(br.ReadString());
                    columnHeader14.Width = Convert.ToInt16(br.ReadString());

                    input.Close();

                    return true;
                }
                catch (Exception ex)
                {
                    try
                    {
                        input.Close();
                    }
                    catch (Exception)
                    {
                    }
                    // A missing file returns false at once, without retrying; any other failure
                    // sleeps and tries again, and false is returned once the attempts run out.
                    if (ex is FileNotFoundException)
                    {
                        return false;
                    }
                    Thread.Sleep(timeBetweenSaveLoad);
                    retry += 1;
                }
            }
            return false;
        }
    }
}
