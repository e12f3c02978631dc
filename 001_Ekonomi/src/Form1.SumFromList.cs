/*
 * Totals amounts for the rows listed in one of the form's list views, reading each row's values
 * from the database in the currency chosen in the sum dialog, and shows the total in a message
 * box. The OK handler first maps currentListView to a list view. It then queries or calls a helper
 * once per item, adding to a Double in list order while advancing a wait form. Last, it formats
 * the total as a price or a whole number. One SqlConnection is shared by the item loops and is
 * opened and closed for every item. The rest of the file forwards UI events to shared validators,
 * tooltip setters and form switchers, polls the logged-in state through a timer and background
 * worker, and fills the logged-in users list from paired strings.
 */
using BarcodeLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.DirectoryServices;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class Form1 : Form
    {
        #region SumFromListForm



        /// <summary>
        /// Works in three stages. First it picks the list view and the display mode. Then, if the
        /// view has at least one item, it adds every item's amount. Finally it formats and shows
        /// the total. An SqlException on any item hides the wait form, reports the error and
        /// returns, so no partial sum is ever shown.
        /// </summary>
        private void SumFromListForm_buttonOK_Click(object sender, EventArgs e)
        {
            // Passed as the last argument of every WaitFormUpdate call in this handler.
            const bool USE_THOUSAND_SEPARATOR = true;
            // Stays true except for bills and reminders at selection index 6 and credit bills at
            // selection index 3, which show the total as a whole number instead of a price.
            bool showAsPrice = true;
            // The dialog is closed before any work starts, yet comboBoxSelection and
            // comboBoxCurrency are read throughout the handler, so closing must leave those two
            // values readable.
            SumFromListForm.CloseForm();
            // Stays zero when no row matches the chosen currency.
            Double sumOfAllSelected = 0;
            // Select listView
            ListView activeListView;
            // Each SelectedListView value handled here maps to one list view. Any other value
            // leaves activeListView null and ends at the error box at the bottom.
            if (currentListView == SelectedListView.OrderAgreement)
            {
                activeListView = listViewOrderAgreement;
            }
            else if (currentListView == SelectedListView.OrderService)
            {
                activeListView = listViewOrderService;
            }
            else if (currentListView == SelectedListView.OrderFee)
            {
                activeListView = listViewOrderFee;
            }
            else if (currentListView == SelectedListView.Bill)
            {
                activeListView = listViewBill;
                // The selection text is compared with entries of the shared
                // strSumFromListSelection array, so reordering that array changes both this
                // display choice and the amount codes used further down.
                if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[6])
                {
                    showAsPrice = false;
                }
            }
            else if (currentListView == SelectedListView.BillRemind)
            {
                activeListView = listViewBillRemind;
                if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[6])
                {
                    showAsPrice = false;
                }
            }
            else if (currentListView == SelectedListView.CreditBill)
            {
                activeListView = listViewCreditBill;
                // Credit bills switch to whole-number output at index 3, not index 6 as bills and
                // reminders do.
                if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[3])
                {
                    showAsPrice = false;
                }
            }
            else if (currentListView == SelectedListView.Customer)
            {
                activeListView = listViewCustomerList;
            }
            else if (currentListView == SelectedListView.Payment)
            {
                activeListView = listViewPayment;
            }
            else if (currentListView == SelectedListView.Ocr)
            {
                activeListView = listViewImport;
            }
            else if (currentListView == SelectedListView.Document)
            {
                activeListView = listViewDocument;
            }
            else if (currentListView == SelectedListView.Agreement)
            {
                activeListView = listViewAgreementDocument;
            }
            else if (currentListView == SelectedListView.CancelConfirm)
            {
                activeListView = listViewCancelConfirm;
            }
            else
            {
                // Null here is the only way to reach the "No valid listView" message.
                activeListView = null;
            }
            // End: Select listView

            if ( activeListView != null)
            {
                int maxLength;
                // Also guards the division below: an empty list does nothing at all and shows no
                // message.
                if (activeListView.Items.Count > 0)
                {
                    // The wait form is shown from here on, so every exit below calls WaitFormHide
                    // first: each error catch and the normal end.
                    WaitFormShow();
                    // Splits a fixed total evenly over the items for the per-item WaitFormUpdate
                    // step. With 4 items each step is 255000. With 7 items it is 145714, because
                    // integer division drops the remainder.
                    maxLength = 1020000 / activeListView.Items.Count;
                    String messageTxt;
                    // Update WaitFormShow        
                    if (this.selectedLanguage == "en")
                    {
                        messageTxt = "Retrieving data...";
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        messageTxt = "Henter data...";
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        messageTxt = "Hentning af data...";
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        messageTxt = "Tietojen hakeminen...";
                    }
                    else
                    {
                        messageTxt = "Hämtar data...";
                    }
                    // One initial step with the message text; the per-item calls below pass empty
                    // text.
                    WaitFormUpdate(1000, messageTxt, USE_THOUSAND_SEPARATOR);

                    SqlConnection connection = new SqlConnection();
                    // This connection is used by every query below. Each item opens it and closes
                    // it in a finally, so it is closed again when each loop ends.
                    connection = ConnectToDatabase(databaseConnection2);

                    // Order agreements: every active agreement row on the listed order whose
                    // template uses the chosen currency is read and added. One order number may
                    // return several rows.
                    if (currentListView == SelectedListView.OrderAgreement)
                    {
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            // Progress advances before the query, so an item that fails has still
                            // been counted.
                            WaitFormUpdate(maxLength, "", USE_THOUSAND_SEPARATOR);
                            try
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                                String sqlSelectCommandText = "";
                                // Price, amount and discount come from the agreement row, while
                                // VAT and currency come from the joined template row.
                                sqlSelectCommandText = "SELECT OrderAgreement.Price,OrderAgreement.Amount,OrderAgreement.Discount,TemplateAgreement.VatPercent,OrderAgreement.BillDate,OrderAgreement.StartDate,OrderAgreement.Length FROM OrderAgreement, TemplateAgreement WHERE OrderAgreement.TemplateAgreementID = TemplateAgreement.TemplateAgreementID AND TemplateAgreement.Currency = @currency AND OrderAgreement.Active = 'True' AND OrderAgreement.OrderNumber = @orderNumber";
                                command.CommandText = String.Format(sqlSelectCommandText, this.Name);
                                // Currency and order number go in as parameters. Both are the raw
                                // text of the dialog and of the list item.
                                command.Parameters.AddWithValue("@currency", SumFromListForm.comboBoxCurrency.Text);
                                command.Parameters.AddWithValue("@orderNumber", activeListView.Items[i].Text);
                                // Opening an SqlConnection that is already open throws, so the
                                // Close in the finally is what lets the next item open it again.
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        Double price;
                                        Double amount;
                                        Double discount;
                                        Double vatPercent;
                                        Double priceForMonths;
                                        Double daysInMonth;
                                        Double wholeMonths;
                                        Double totalMonths;
                                        Double sum;
                                        DateTime billDate;
                                        DateTime startDate;
                                        DateTime stopDate;
                                        price = ConvertPriceFromStringToDouble(reader["Price"].ToString());
                                        amount = ConvertPriceFromStringToDouble(reader["Amount"].ToString());
                                        // Example: price 200 and amount 3 give a sum of 600. A
                                        // discount of 10 then leaves priceForMonths = 90 * 600 /
                                        // 100 = 540.
                                        sum = price * amount;
                                        discount = ConvertPriceFromStringToDouble(reader["Discount"].ToString());
                                        priceForMonths = (100 - discount) * sum / 100;
                                        vatPercent = ConvertPriceFromStringToDouble(reader["VatPercent"].ToString());
                                        // Index 0 adds the discounted amount without VAT.
                                        if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[0])
                                        {
                                            sumOfAllSelected = priceForMonths + sumOfAllSelected;
                                        }

                                        else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[1])
                                        {
                                            // Index 1 adds the amount including VAT. With a VAT
                                            // percent of 25: 1.25 * 540 = 675.
                                            sumOfAllSelected = ((vatPercent + 100) / 100 * priceForMonths) + sumOfAllSelected;
                                        }

                                        else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[3])
                                        {
                                            // Index 3 prorates the amount from BillDate up to
                                            // StartDate plus Length months. Convert.ToDateTime and
                                            // Convert.ToInt32 throw FormatException on text they
                                            // cannot parse. Only SqlException is caught below, so
                                            // such an error leaves the handler after the finally
                                            // closes the connection.
                                            startDate = Convert.ToDateTime(reader["StartDate"].ToString());
                                            stopDate = startDate.AddMonths(Convert.ToInt32(reader["Length"].ToString()));
                                            billDate = Convert.ToDateTime(reader["BillDate"].ToString());
                                            // The days of the bill date's month are the
                                            // denominator for the part-month fraction.
                                            daysInMonth = Convert.ToDouble(DateTime.DaysInMonth(billDate.Year, billDate.Month));
                                            // Counts month boundaries between the bill date and
                                            // the stop date. Example: bill month 3 of one year and
                                            // stop month 9 of the next year give 9 + (12 - 3) =
                                            // 18.
                                            wholeMonths = stopDate.Month + ((stopDate.Year - billDate.Year) * 12 - billDate.Month);
                                            // Adds the day difference as a fraction of the bill
                                            // month. With bill day 10, stop day 15 and 31 days in
                                            // the month: 18 + 5/31 ≈ 18.16. A negative difference
                                            // lowers the total, for example bill day 20 and stop
                                            // day 10 give 18 - 10/31.
                                            totalMonths = (stopDate.Day - billDate.Day) / daysInMonth + wholeMonths;

                                            // Hands the intermediate values for each row to
                                            // TempText.
                                            TempText("daysInMonth: " + daysInMonth.ToString());
                                            TempText("totalMonths: " + totalMonths);
                                            // A stop date at or before the bill date gives zero or
                                            // less and adds nothing.
                                            if (totalMonths > 0)
                                            {
                                                // Scales by totalMonths / 12. With the numbers
                                                // above: 18.16 * 540 / 12 ≈ 817.2.
                                                priceForMonths = totalMonths * priceForMonths / 12;
                                                sumOfAllSelected = priceForMonths + sumOfAllSelected;
                                            }
                                        }
                                        else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[2])
                                        {
                                            // Index 2 adds the VAT part only. With 25 percent:
                                            // 0.25 * 540 = 135.
                                            sumOfAllSelected = ((vatPercent / 100) * priceForMonths) + sumOfAllSelected;
                                        }
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                // Hides the wait form before the error dialog. The return skips
                                // the remaining items and discards the partial sum.
                                WaitFormHide();
                                SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                // Runs on the return in the catch as well, so the connection is
                                // never left open by this item.
                                connection.Close();
                            }
                        }
                    }

                    else if (currentListView == SelectedListView.OrderService)
                    {
                        // Services use the same price, amount and discount arithmetic as
                        // agreements, without proration. A selection that matches none of indices
                        // 0 to 2 adds nothing for the row.
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            WaitFormUpdate(maxLength, "", USE_THOUSAND_SEPARATOR);
                            try
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                                String sqlSelectCommandText = "";
                                sqlSelectCommandText = "SELECT OrderService.Price,OrderService.Amount,OrderService.Discount,TemplateService.VatPercent FROM OrderService, TemplateService WHERE OrderService.TemplateServiceID = TemplateService.TemplateServiceID AND TemplateService.Currency = @currency AND OrderService.Active = 'True' AND OrderService.OrderNumber = @orderNumber";
                                command.CommandText = String.Format(sqlSelectCommandText, this.Name);
                                command.Parameters.AddWithValue("@currency", SumFromListForm.comboBoxCurrency.Text);
                                command.Parameters.AddWithValue("@orderNumber", activeListView.Items[i].Text);
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        Double price;
                                        Double amount;
                                        Double discount;
                                        Double vatPercent;
                                        Double priceDiscount;
                                        Double sum;
                                        price = ConvertPriceFromStringToDouble(reader["Price"].ToString());
                                        amount = ConvertPriceFromStringToDouble(reader["Amount"].ToString());
                                        sum = price * amount;
                                        discount = ConvertPriceFromStringToDouble(reader["Discount"].ToString());
                                        // Example: price 100, amount 2 and a discount of 25 give
                                        // 75 * 200 / 100 = 150.
                                        priceDiscount = (100 - discount) * sum / 100;
                                        vatPercent = ConvertPriceFromStringToDouble(reader["VatPercent"].ToString());
                                        if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[0])
                                        {
                                            sumOfAllSelected = priceDiscount + sumOfAllSelected;
                                        }
                                        else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[1])
                                        {
                                            sumOfAllSelected = ((vatPercent + 100) / 100 * priceDiscount) + sumOfAllSelected;
                                        }
                                        else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[2])
                                        {
                                            sumOfAllSelected = ((vatPercent / 100) * priceDiscount) + sumOfAllSelected;
                                        }
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                WaitFormHide();
                                SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }

                    else if (currentListView == SelectedListView.OrderFee)
                    {
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            WaitFormUpdate(maxLength, "", USE_THOUSAND_SEPARATOR);
                            try
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                                String sqlSelectCommandText = "";
                                // Fees have only a price, with no amount or discount. With price
                                // 150 and VAT 25, index 1 adds 187.5 and index 2 adds 37.5.
                                sqlSelectCommandText = "SELECT OrderFee.Price,TemplateFee.VatPercent FROM OrderFee, TemplateFee WHERE OrderFee.TemplateFeeID = TemplateFee.TemplateFeeID AND TemplateFee.Currency = @currency AND OrderFee.Active = 'True' AND OrderFee.OrderNumber = @orderNumber";
                                command.CommandText = String.Format(sqlSelectCommandText, this.Name);
                                command.Parameters.AddWithValue("@currency", SumFromListForm.comboBoxCurrency.Text);
                                command.Parameters.AddWithValue("@orderNumber", activeListView.Items[i].Text);
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        Double price;
                                        Double vatPercent;
                                        price = ConvertPriceFromStringToDouble(reader["Price"].ToString());
                                        vatPercent = ConvertPriceFromStringToDouble(reader["VatPercent"].ToString());
                                        if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[0])
                                        {
                                            sumOfAllSelected = price + sumOfAllSelected;
                                        }
                                        else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[1])
                                        {
                                            sumOfAllSelected = ((vatPercent + 100) / 100 * price) + sumOfAllSelected;
                                        }
                                        else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[2])
                                        {
                                            sumOfAllSelected = ((vatPercent / 100) * price) + sumOfAllSelected;
                                        }
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                WaitFormHide();
                                SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }

                    else if (currentListView == SelectedListView.Bill)
                    {
                        // Bills take two steps per item. First the BillID is looked up by bill
                        // number and currency, then GetBillAmount is asked for an amount chosen by
                        // the selection index.
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            WaitFormUpdate(maxLength, "", USE_THOUSAND_SEPARATOR);
                            // Reset for every item; an empty value marks a bill that is not active
                            // or not in the chosen currency.
                            String billID = "";
                            try
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                                String sqlSelectCommandText = "";
                                sqlSelectCommandText = "SELECT Bill.BillID FROM Bill WHERE Bill.Active = 'True' AND Bill.BillNumber = @billNumber AND Bill.Currency = @currency";
                                command.CommandText = String.Format(sqlSelectCommandText, this.Name);
                                command.Parameters.AddWithValue("@billNumber", activeListView.Items[i].Text);
                                command.Parameters.AddWithValue("@currency", SumFromListForm.comboBoxCurrency.Text);
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    // Only the first matching row is read.
                                    reader.Read();
                                    billID = reader["BillID"].ToString();
                                }
                            }
                            catch (SqlException exception)
                            {
                                WaitFormHide();
                                SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }

                            // Runs after the finally has closed the shared connection. Bills that
                            // were not found add nothing.
                            if (billID != "")
                            {
                                // Selection index to GetBillAmount code for bills: 0→5, 1→6, 2→1,
                                // 3→10, 4→11, 5→7, 6→8. These pairs must stay aligned with the
                                // codes GetBillAmount understands.
                                if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[0])
                                {
                                    sumOfAllSelected = GetBillAmount(billID, 5) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[1])
                                {
                                    sumOfAllSelected = GetBillAmount(billID, 6) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[2])
                                {
                                    sumOfAllSelected = GetBillAmount(billID, 1) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[3])
                                {
                                    sumOfAllSelected = GetBillAmount(billID, 10) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[4])
                                {
                                    sumOfAllSelected = GetBillAmount(billID, 11) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[5])
                                {
                                    sumOfAllSelected = GetBillAmount(billID, 7) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[6])
                                {
                                    sumOfAllSelected = GetBillAmount(billID, 8) + sumOfAllSelected;
                                }
                            }
                        }
                    }

                    else if (currentListView == SelectedListView.BillRemind)
                    {

                        // One slot per list item, filled at the same index as the item.
                        String[] billID = new String[activeListView.Items.Count];
                        int updateProgressMaxLength1;
                        int updateProgressMaxLength2;

                        // Splits each item's progress share over the two passes. With maxLength
                        // 255000 the passes step 85000 and 170000, together about one full share
                        // per item.
                        updateProgressMaxLength1 = maxLength / 3;
                        updateProgressMaxLength2 = maxLength * 2 / 3;

                        //Get all bill ids
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            WaitFormUpdate(updateProgressMaxLength1, "", USE_THOUSAND_SEPARATOR);
                            billID[i] = "";
                            try
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                                String sqlSelectCommandText = "";
                                // The list holds reminder numbers. Each active reminder is joined
                                // to its bill, and the bill's currency must match the one chosen.
                                sqlSelectCommandText = "SELECT Bill.BillID FROM Bill, BillRemind WHERE BillRemind.Active = 'True' AND BillRemind.BillID = Bill.BillID AND BillRemind.Number = @remindNumber AND Bill.Currency = @currency";
                                command.CommandText = String.Format(sqlSelectCommandText, this.Name);
                                command.Parameters.AddWithValue("@remindNumber", activeListView.Items[i].Text);
                                command.Parameters.AddWithValue("@currency", SumFromListForm.comboBoxCurrency.Text);
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    reader.Read();
                                    billID[i] = reader["BillID"].ToString();
                                }
                            }
                            catch (SqlException exception)
                            {
                                WaitFormHide();
                                SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }

                        //Delete all dublicates
                        for (int i = 0; i < billID.Length; i++)
                        {
                            // Several reminders can point to the same bill, so later copies of a
                            // BillID are blanked and each bill is summed once. Example: 7, 9, 7,
                            // "" becomes 7, 9, "", "". The first occurrence is the one kept.
                            for (int ii = i + 1; ii < billID.Length; ii++)
                            {
                                if (i != ii)
                                {
                                    if (billID[i] == billID[ii] && billID[ii] != "")
                                    {
                                        billID[ii] = "";
                                    }
                                }
                            }
                        }

                        for (int i = 0; i < billID.Length; i++)
                        {
                            // Progress also advances for blank entries, so the total stays the
                            // same whatever the number of duplicates.
                            WaitFormUpdate(updateProgressMaxLength2, "", USE_THOUSAND_SEPARATOR);
                            if (billID[i] != "")
                            {
                                // Reminder mapping of selection index to GetBillAmount code: 0→2,
                                // 1→3, 2→1, 3→10, 4→11, 5→7, 6→8. Indices 0 and 1 differ from the
                                // bill mapping above.
                                if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[0])
                                {
                                    sumOfAllSelected = GetBillAmount(billID[i], 2) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[1])
                                {
                                    sumOfAllSelected = GetBillAmount(billID[i], 3) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[2])
                                {
                                    sumOfAllSelected = GetBillAmount(billID[i], 1) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[3])
                                {
                                    sumOfAllSelected = GetBillAmount(billID[i], 10) + sumOfAllSelected;
                                }

                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[4])
                                {
                                    sumOfAllSelected = GetBillAmount(billID[i], 11) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[5])
                                {
                                    sumOfAllSelected = GetBillAmount(billID[i], 7) + sumOfAllSelected;
                                }
                                else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[6])
                                {
                                    sumOfAllSelected = GetBillAmount(billID[i], 8) + sumOfAllSelected;
                                }
                            }
                        }
                    }

                    else if (currentListView == SelectedListView.CreditBill)
                    {
                        // Credit bills run no query here. GetCreditBillAmount gets an empty first
                        // argument, the item text, a code and the currency. The codes are 0→2,
                        // 1→3, 2→1, 3→4, 4→11 and 5→7. Index 6 has no branch, so it adds nothing.
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            WaitFormUpdate(maxLength, "", USE_THOUSAND_SEPARATOR);

                            if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[0])
                            {
                                sumOfAllSelected = GetCreditBillAmount("", activeListView.Items[i].Text, 2, SumFromListForm.comboBoxCurrency.Text) + sumOfAllSelected;
                            }
                            else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[1])
                            {
                                sumOfAllSelected = GetCreditBillAmount("", activeListView.Items[i].Text, 3, SumFromListForm.comboBoxCurrency.Text) + sumOfAllSelected;
                            }
                            else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[2])
                            {
                                sumOfAllSelected = GetCreditBillAmount("", activeListView.Items[i].Text, 1, SumFromListForm.comboBoxCurrency.Text) + sumOfAllSelected;
                            }
                            else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[3])
                            {
                                sumOfAllSelected = GetCreditBillAmount("", activeListView.Items[i].Text, 4, SumFromListForm.comboBoxCurrency.Text) + sumOfAllSelected;
                            }
                            else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[4])
                            {
                                sumOfAllSelected = GetCreditBillAmount("", activeListView.Items[i].Text, 11, SumFromListForm.comboBoxCurrency.Text) + sumOfAllSelected;
                            }
                            else if (SumFromListForm.comboBoxSelection.Text == strSumFromListSelection[5])
                            {
                                sumOfAllSelected = GetCreditBillAmount("", activeListView.Items[i].Text, 7, SumFromListForm.comboBoxCurrency.Text) + sumOfAllSelected;
                            }
                        }
                    }

                    else if (currentListView == SelectedListView.Payment)
                    {
                        // The item text is used as the PaymentID, and one row at most is read per
                        // item.
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            WaitFormUpdate(maxLength, "", USE_THOUSAND_SEPARATOR);
                            try
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                                String sqlSelectCommandText = "";
                                sqlSelectCommandText = "SELECT Amount FROM Payment WHERE PaymentID = @paymentID AND Currency = @currency";
                                command.CommandText = String.Format(sqlSelectCommandText, this.Name);
                                command.Parameters.AddWithValue("@paymentID", activeListView.Items[i].Text);
                                command.Parameters.AddWithValue("@currency", SumFromListForm.comboBoxCurrency.Text);
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    reader.Read();
                                    sumOfAllSelected = Convert.ToDouble(reader["Amount"].ToString()) + sumOfAllSelected;
                                }
                            }
                            catch (SqlException exception)
                            {
                                WaitFormHide();
                                SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }

                    else if (currentListView == SelectedListView.Ocr)
                    {
                        // The item text is an OCR file id. Every payment from that file in the
                        // chosen currency is added.
                        for (int i = 0; i < activeListView.Items.Count; i++)
                        {
                            WaitFormUpdate(maxLength, "", USE_THOUSAND_SEPARATOR);
                            try
                            {
                                SqlCommand command = new SqlCommand();
                                command.Connection = connection;
                                command.CommandType = CommandType.Text;
                                String sqlSelectCommandText = "";
                                sqlSelectCommandText = "SELECT Amount FROM Payment WHERE OCRfileID = @ocrFileID AND Currency = @currency";
                                command.CommandText = String.Format(sqlSelectCommandText, this.Name);
                                command.Parameters.AddWithValue("@ocrFileID", activeListView.Items[i].Text);
                                command.Parameters.AddWithValue("@currency", SumFromListForm.comboBoxCurrency.Text);
                                connection.Open();
                                SqlDataReader reader = command.ExecuteReader();
                                if (reader.HasRows)
                                {
                                    while (reader.Read())
                                    {
                                        sumOfAllSelected = Convert.ToDouble(reader["Amount"].ToString()) + sumOfAllSelected;
                                    }
                                }
                            }
                            catch (SqlException exception)
                            {
                                WaitFormHide();
                                SqlExceptionError(exception);
                                return;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }

                    // Hidden before the result box, so the message is not shown over the wait
                    // form.
                    WaitFormHide();

                    if (showAsPrice)
                    {
                        Double d;
                        d = sumOfAllSelected;
                        // ConvertToPrice receives the currency, the total as text from
                        // Double.ToString and two false flags.
                        messageTxt = ConvertToPrice(SumFromListForm.comboBoxCurrency.Text, d.ToString(),false,false);
                    }
                    else
                    {
                        Int32 i;
                        // Convert.ToInt32 rounds to the nearest integer with ties to even: 2.5
                        // gives 2 and 3.5 gives 4. A total outside the Int32 range throws
                        // OverflowException.
                        i = Convert.ToInt32(sumOfAllSelected);
                        messageTxt = i.ToString();
                    }

                    // The "en", "no" and "de" codes prefix "Sum: ", while "fi" and every other
                    // code prefix "Summa: ".
                    if (this.selectedLanguage == "en")
                    {
                        messageTxt = "Sum: " + messageTxt;
                    }
                    else if (this.selectedLanguage == "no")
                    {
                        messageTxt = "Sum: " + messageTxt;
                    }
                    else if (this.selectedLanguage == "de")
                    {
                        messageTxt = "Sum: " + messageTxt;
                    }
                    else if (this.selectedLanguage == "fi")
                    {
                        messageTxt = "Summa: " + messageTxt;
                    }
                    else
                    {
                        messageTxt = "Summa: " + messageTxt;
                    }
                    // GetMessageTitle receives the full message text, prefix included.
                    MessageBox.Show(messageTxt, GetMessageTitle(messageTxt), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            else
            {
                // Reached only when currentListView matched none of the mapped views.
                MessageBox.Show("No valid listView has been selected.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
        #endregion



        #region Menu
        #region Menu data

        /// <summary>
        /// Shows the statistics form, then records the current action.
        /// </summary>
        private void ToolStripMenuItemStatisticsDocuments_Click(object sender, EventArgs e)
        {
            MakeFormVisible(StatisticsDataForm);
            currentAction = Action.StatisticsData;
        }

        /// <summary>
        /// Each tick does three things: it queues the logged-in check in the background, recolors
        /// small customer grids and refreshes the sales charts while that form is visible.
        /// </summary>
        private void timerUserLoggedIn_Tick(object sender, EventArgs e)
        {
            // The constant is true; comparing Visible with it below means the charts refresh only
            // while SalesToolsForm is visible.
            const bool USE_THOUSAND_SEPARATOR = true;
            try
            {
                // RunWorkerAsync throws InvalidOperationException on a worker that is already
                // running. The IsBusy check skips that tick, and the empty catch swallows any
                // other error so the timer keeps running.
                if (backgroundWorkerUserLoggedIn.IsBusy == false)
                {
                    backgroundWorkerUserLoggedIn.RunWorkerAsync();  //Queue the background worker
                }
            }
            catch (Exception)
            {
            }

            // With the limit of 1001, a grid of 1000 rows is recolored on each tick and a grid of
            // 1001 or more rows is not.
            CustomerListRecolorAllRows(1001);

            if (SalesToolsForm.Visible == USE_THOUSAND_SEPARATOR)
            {
                UpdateSalesToolsCharts();
            }
        }

        /// <summary>
        /// Calls SetColorOfRow for every grid row, but only when the row count is below maxLength.
        /// </summary>
        private void CustomerListRecolorAllRows(int maxLength)
        {
            if (dataGridViewCustomer.Rows.Count < maxLength)
            {
                foreach (DataGridViewRow item in dataGridViewCustomer.Rows)
                {
                    SetColorOfRow(item);
                }
            }
        }

        private void ToolStripMenuItemLoggedInUsers_Click(object sender, EventArgs e)
        {
            // ProcessStart here and ProcessStop at the end bracket the whole lookup and list fill.
            ProcessStart();

            int i;
            // The returned array is read as pairs: the even index holds the first value and the
            // next odd index the second, passed in that order to LoggedInUsersAddItem.
            String[] loggedInUsers = GetLoggedInUsersFromServer(loggedInUser.UserName);
            // Cleared before filling, so reopening the form does not duplicate entries.
            LoggedInUsersForm.listView.Items.Clear();
            currentAction = Action.LoggedInUsers;
            this.MakeFormVisible(LoggedInUsersForm);
            // An array of length 0 or 1 adds no rows, but the form is still shown.
            if (loggedInUsers.Length > 1)
            {
                // Example: with length 5 the pairs (0,1) and (2,3) are added, and element 4 has no
                // partner and is ignored.
                for (i = 1; i < loggedInUsers.Length; i += 2)
                {
                    // A pair is skipped when either part is empty or only whitespace.
                    if (loggedInUsers[i - 1].Trim() != "" && loggedInUsers[i].Trim() != "")
                    {
                        LoggedInUsersForm.LoggedInUsersAddItem(loggedInUsers[i - 1], loggedInUsers[i]);
                    }
                }
            }

            ProcessStop();
        }

        #endregion



        /// <summary>
        /// Runs on the worker thread queued by the timer tick. It reports the user only when a user
        /// name is set and Module1.g_loggedIn equals the constant true.
        /// </summary>
        private void backgroundWorkerUserLoggedIn_DoWork(object sender, DoWorkEventArgs e)
        {
            const bool USE_THOUSAND_SEPARATOR = true;
            if (loggedInUser.UserName != "" && Module1.g_loggedIn == USE_THOUSAND_SEPARATOR)
            {
                UserLoggedIn(loggedInUser.UserName);
            }
        }

        private void checkBoxOrderAgreementKeepBilling_CheckedChanged(object sender, EventArgs e)
        {
            // Validates the check box first, then recomputes the order agreement state through the
            // shared text-change routine.
            ValidateCheckBoxChange(checkBoxOrderAgreementKeepBilling);
            OrderAgreementTextBoxChanged();
        }
        #endregion






        private void ServerSelectionForm_buttonCancel_Click(object sender, EventArgs e)
        {
            // Clears the current action before closing, so no server-selection action stays
            // recorded after a cancel.
            currentAction = Action.None;
            ServerSelectionForm.Close();
        }

        #region Template



        private void textBoxTemplateFeeVat_TextChanged(object sender, EventArgs e)
        {
            // Validates the VAT box first, then recomputes the fee template state.
            ValidateTextBoxChange(textBoxTemplateFeeVat);
            TemplateFeeTextBoxChanged();
        }

        private void textBoxTemplateFeeVat_Leave(object sender, EventArgs e)
        {
            // On leaving, the text is replaced with what GetDoubleFromString returns for it with
            // false and 999. The service and agreement VAT boxes use the same arguments, so keep
            // all three in step.
            textBoxTemplateFeeVat.Text = GetDoubleFromString(textBoxTemplateFeeVat.Text, false, 999);
        }
        #endregion
        #region Template three time

        private void textBoxTemplateServiceVat_TextChanged(object sender, EventArgs e)
        {
            // Validates the VAT box first, then recomputes the service template state.
            ValidateTextBoxChange(textBoxTemplateServiceVat);
            TemplateServiceTextBoxChanged();
        }

        private void textBoxTemplateServiceVat_Leave(object sender, EventArgs e)
        {
            textBoxTemplateServiceVat.Text = GetDoubleFromString(textBoxTemplateServiceVat.Text, false, 999);
        }

        private void textBoxTemplateAgreementVat_TextChanged(object sender, EventArgs e)
        {
            // Validates the VAT box first, then recomputes the agreement template state.
            ValidateTextBoxChange(textBoxTemplateAgreementVat);
            TemplateAgreementTextBoxChanged();
        }

        private void textBoxTemplateAgreementVat_Leave(object sender, EventArgs e)
        {
            textBoxTemplateAgreementVat.Text = GetDoubleFromString(textBoxTemplateAgreementVat.Text, false, 999);
        }
        #endregion



        #region Bill and creditbill
        private void toolStripMenuItemCreditBill_Click(object sender, EventArgs e)
        {
            // Records the mass credit action before showing its form.
            currentAction = Action.MassCreditBill;
            MakeFormVisible(MassCreditBillForm);
        }

        #endregion



        #region Bill      

        private void textBoxBillCustomerName_TextChanged(object sender, EventArgs e)
        {
            // Keeps the tooltip of the customer name box in step with its text.
            SetControlToolTip(textBoxBillCustomerName);
        }

        #endregion



        #region General

        private void controlAny_TextChanged(object sender, EventArgs e)
        {
            // The cast requires that this handler is attached only to controls; any other sender
            // throws InvalidCastException.
            Control control = (Control)sender;
            SetControlToolTip(control);
        }

        private void dateTimePickerOrderServiceOrderDate_ValueChanged(object sender, EventArgs e)
        {
            // A date change validates its label, then recomputes the order service state, as a
            // text box change would.
            ValidateLabelChange(labelOrderServiceOrderDate);
            OrderServiceTextBoxChanged();
        }

        private void dateTimePickerOrderServiceBillDate_ValueChanged(object sender, EventArgs e)
        {
            // Same steps as the order date: validate the label, then recompute the order service
            // state.
            ValidateLabelChange(labelOrderServiceBillDate);
            OrderServiceTextBoxChanged();
        }

        private void listView_Click(object sender, EventArgs e)
        {
            // The cast requires that this handler is attached only to list views. The tooltip is
            // set through the shared toolTipListView.
            ListView listView = (ListView)sender;
            MAIN_SetListViewToolTip(toolTipListView, listView);
        }

        private void toolStripComboBoxShowToolTipListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Forwards the combo box change to SetShowToolTipListView.
            SetShowToolTipListView();
        }

        #endregion
    }
}
