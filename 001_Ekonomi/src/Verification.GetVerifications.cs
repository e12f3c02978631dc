/*
 * Builds the list of not yet accounted items for the chosen verification type, filtered by the
 * currency and company combo boxes and, when checked, by a date range. Query results land in
 * parallel arrays that share one index: ID, number, date, name, net amount, amount including VAT,
 * VAT and rounding. For bills, reminders and credit bills, each collected ID is then sent back to
 * the database to total its agreement, service and fee posts. Payments and OCR files take their
 * amount straight from the query. After that the list view gets column headers and rows for the
 * type, and the return value reports whether any row was shown.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Data;
using System.Data.SqlClient;
using Microsoft.Win32;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Verification : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the list view ends up with at least one row, and enables the
        /// clear button in that case. On a SqlException it reports the error through
        /// SqlExceptionError and returns false at once, leaving the list as it was.
        /// </summary>
        private bool GetVerifications()
        {
            /* Get the verifications */
            WaitFormShow();
            // Holds the number of rows collected so far and the next free slot in the parallel
            // arrays. Each branch resets it to zero before reading, and the display loops use it
            // as their upper bound.
            short j = 0;
            SqlConnection databaseConnection2;
            // Each array holds 10000 slots, and every array uses the same index for the same
            // verification. For example, slot 3 holds the fourth row's ID, number, date, name and
            // its summed amounts.
            double[] verification_amount = new double[10000];
            short i;
            int k;
            double[] verification_price = new double[10000];
            double[] verification_vat = new double[10000];
            double amount = 0;
            double price = 0;
            double vat = 0;
            double totalAmount = 0;
            string[] verification_ID = new string[10000];
            string[] verification_numbers = new string[10000];
            string[] verification_date = new string[10000];
            string[] verification_name = new string[10000];
            // Filling the string arrays with empty strings matters because later loops treat an
            // empty ID as the end of the filled part. Both the OCR duplicate search and the
            // rounding loop stop at the first empty entry.
            for (i = 0; i < verification_ID.Length; i++)
            {
                verification_ID[i] = "";
            }
            for (i = 0; i < verification_numbers.Length; i++)
            {
                verification_numbers[i] = "";
            }
            for (i = 0; i < verification_date.Length; i++)
            {
                verification_date[i] = "";
            }
            for (i = 0; i < verification_name.Length; i++)
            {
                verification_name[i] = "";
            }
            for (i = 0; i < verification_amount.Length; i++)
            {
                verification_amount[i] = 0;
            }
            for (i = 0; i < verification_price.Length; i++)
            {
                verification_price[i] = 0;
            }
            for (i = 0; i < verification_vat.Length; i++)
            {
                verification_vat[i] = 0;
            }
            // Holds the rounding value for each slot of the bill-type arrays. It is filled only
            // for bills, reminders and credit bills, and is shown in the seventh column.
            double[] intern_round = new double[10000];
            for (i = 0; i < intern_round.Length; i++)
            {
                intern_round[i] = 0;
            }
            double paymentsAmount;
            string where2;
            string where3;
            string ReturnString;
            string ReturnString2;
            string dateString;
            double totalAmountInsideFile;
            bool updatePostResult;
            string verificationSelect;
            string dateString2;
            SqlDataReader customerReader;
            double amounts;
            string paymentDate;
            string verificationTypeSelect;
            string creditBillStatus;
            double rounding;
            string waitText;
            SqlCommand verificationSQLCommand;
            SqlDataReader postReader;
            SqlCommand databaseCommand;
            SqlCommand databaseCommand2;
            SqlCommand databaseCommand3;
            SqlCommand databaseCommand4;
            SqlCommand databaseCommand5;
            SqlCommand databaseCommand6;
            SqlCommand databaseCommand7;
            SqlCommand databaseCommand8;
            SqlCommand databaseCommand9;
            // Picks the wait text from the selected language code. Any code other than the four
            // tested, including an empty one, falls through to the last text.
            if (selectedLanguage == "en")
            {
                waitText = "Retrieving data...";
            }
            else if (selectedLanguage == "no")
            {
                waitText = "Henter data...";
            }
            else if (selectedLanguage == "de")
            {
                waitText = "Hentning af data...";
            }
            else if (selectedLanguage == "fi")
            {
                waitText = "Tietojen hakeminen...";
            }
            else
            {
                waitText = "Hämtar data...";
            }
            WaitFormUpdate(300, waitText);
            j = 0;
            string where = "";
            // The same connection object serves every query below. Each query opens it, reads, and
            // closes it in a finally block, so no query finds it already open.
            databaseConnection2 = ConnectToDatabase(this.databaseConnection2);
            WaitFormUpdate(100, waitText);
            /* Bills */
            if (currentVerificationType == VerificationType.Bill)
            {
                /* Check date */
                if (checkBoxDate.Checked == true)
                {
                    where = " AND Bill.BillDate >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) +
                            "' AND Bill.BillDate <= '" + ConvertToSqlDate(dateTimePickerTo.Value) + "'";
                }
                else
                {
                    where = "";
                }
                /* Get the bills */
                verificationSQLCommand = new SqlCommand();
                verificationSQLCommand.Connection = databaseConnection2;
                verificationSQLCommand.CommandType = CommandType.Text;
                verificationSelect = "";
                // Lists billed, active bills that are not yet accounted, joined through Customer
                // to the company named in the combo box. Currency and company go in as parameters.
                // The optional date range is appended as literal text built from the two date
                // pickers.
                verificationSelect = "SELECT Bill.BillID,Bill.BillNumber,Bill.BillDate,Customer.Name FROM Bill, Customer, Company WHERE Bill.Active = 'True' AND Bill.Currency = @currency" +
                " AND Bill.Billed = 'True' AND Bill.Accounted = 'False' AND Customer.CustomerID = Bill.CustomerID " +
                " AND Customer.CompanyID = Company.CompanyID " +
                " AND Company.Name = @companyName" +
                where;
                verificationSQLCommand.CommandText = (string)String.Format(verificationSelect, this.Name);
                verificationSQLCommand.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
                verificationSQLCommand.Parameters.AddWithValue("@companyName", comboBoxCompany.Text);
                try
                {
                    // The reader is read to the end in this block, and the finally below closes
                    // the connection whether the read succeeds or throws.
                    databaseConnection2.Open();
                    postReader = verificationSQLCommand.ExecuteReader();
                    j = 0;
                    if (postReader.HasRows == true)
                    {
                        while (postReader.Read())
                        {
                            verification_ID[j] = postReader["BillID"].ToString();
                            verification_numbers[j] = postReader["BillNumber"].ToString();
                            // When the date cannot be parsed, the slot keeps its empty string. The
                            // row is still collected and later shows with a blank date.
                            try
                            {
                                dateString = Convert.ToDateTime(postReader["BillDate"].ToString()).ToShortDateString();
                                verification_date[j] = dateString;
                            }
                            catch (Exception)
                            {

                            }
                            verification_name[j] = postReader["Name"].ToString();
                            // Each row read moves the shared index forward by one. Three bills
                            // give slots 0 to 2 and j equals 3.
                            j++;
                        }
                    }
                }
                catch (SqlException error2)
                {
                    // Reports the SQL error and stops the whole method. No list update or wait
                    // form handling below this point runs on this path.
                    SqlExceptionError(error2);
                    return false;
                }
                finally
                {
                    databaseConnection2.Close();
                }
                /* Calculate and check postlist */
                for (i = 0; i < j + 1; i++)
                {
                    /* Check agreement posts */
                    try
                    {
                        // This is the second phase for each collected bill: its active agreement
                        // posts are fetched by bill ID, with one reader per bill and the
                        // connection reopened each time.
                        databaseCommand6 = new SqlCommand();
                        databaseCommand6.Connection = databaseConnection2;
                        databaseCommand6.CommandType = CommandType.Text;
                        databaseCommand6.CommandText = (string)String.Format("SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent FROM AgreementPost WHERE AgreementPost.Active = 'True' AND AgreementPost.BillID = @billID", this.Name);
                        databaseCommand6.Parameters.AddWithValue("@billID", verification_ID[i]);
                        databaseConnection2.Open();
                        SqlDataReader postReader4 = databaseCommand6.ExecuteReader();
                        if (postReader4.HasRows == true)
                        {
                            while (postReader4.Read())
                            {
                                /* Calculate prices */
                                amount = CalculateAgreementPrice(Convert.ToDouble(postReader4["Price"].ToString()), Convert.ToDouble(postReader4["Amount"].ToString()), Convert.ToDouble(postReader4["Discount"].ToString()), Convert.ToDouble(postReader4["BillIntervall"].ToString()), Convert.ToDouble(postReader4["BillIntervallDays"].ToString()));
                                // CalculateAgreementPrice turns price, quantity, discount and the
                                // billing interval fields into a net amount. That net is added to
                                // the bill's running total, and the VAT and the price including
                                // VAT are derived from it at the post's own VAT percent. A bill
                                // with posts at different VAT rates therefore sums correctly row
                                // by row.
                                verification_amount[i] += amount;
                                verification_price[i] += CalculatePriceInclVat(amount, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                                verification_vat[i] += CalculateVat(amount, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                            }
                        }
                    }
                    catch (SqlException error2)
                    {
                        SqlExceptionError(error2);
                        return false;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                    /* Check service posts */
                    try
                    {
                        // Service posts of the same bill are added on top of the agreement totals
                        // in the same slot, so the slot ends with the sum of all post kinds.
                        databaseCommand7 = new SqlCommand();
                        databaseCommand7.Connection = databaseConnection2;
                        databaseCommand7.CommandType = CommandType.Text;
                        databaseCommand7.CommandText = (string)String.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent FROM ServicePost WHERE ServicePost.Active = 'True' AND ServicePost.BillID = @billID", this.Name);
                        databaseCommand7.Parameters.AddWithValue("@billID", verification_ID[i]);
                        databaseConnection2.Open();
                        SqlDataReader postReader4 = databaseCommand7.ExecuteReader();
                        if (postReader4.HasRows == true)
                        {
                            while (postReader4.Read())
                            {
                                /* Calculate prices */
                                amount = CalculateServicePrice(Convert.ToDouble(postReader4["Price"].ToString()), Convert.ToDouble(postReader4["Amount"].ToString()), Convert.ToDouble(postReader4["Discount"].ToString()));
                                // Service posts use CalculateServicePrice, which takes no interval
                                // fields, only price, quantity and discount.
                                verification_amount[i] += amount;
                                verification_price[i] += CalculatePriceInclVat(amount, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                                verification_vat[i] += CalculateVat(amount, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                            }
                        }
                    }
                    catch (SqlException error2)
                    {
                        SqlExceptionError(error2);
                        return false;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                    /*Check fee posts */
                    try
                    {
                        // Fee posts are the third and last contribution to the bill's totals.
                        databaseCommand8 = new SqlCommand();
                        databaseCommand8.Connection = databaseConnection2;
                        databaseCommand8.CommandType = CommandType.Text;
                        databaseCommand8.CommandText = (string)String.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillID = @billID", this.Name);
                        databaseCommand8.Parameters.AddWithValue("@billID", verification_ID[i]);
                        databaseConnection2.Open();
                        SqlDataReader postReader4 = databaseCommand8.ExecuteReader();
                        if (postReader4.HasRows == true)
                        {
                            while (postReader4.Read())
                            {
                                // A fee's price is taken as its net amount directly, with no
                                // quantity or discount applied. For example, a fee of 50 at 25
                                // percent adds 50 to the net and whatever CalculateVat returns for
                                // 50 and 25 to the VAT.
                                price = Convert.ToDouble(postReader4["Price"].ToString());
                                verification_amount[i] += price;
                                verification_price[i] += CalculatePriceInclVat(price, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                                verification_vat[i] += CalculateVat(price, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                            }
                        }
                    }
                    catch (SqlException error2)
                    {
                        SqlExceptionError(error2);
                        return false;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                }

            }
            /* Bill Reminds */
            if (currentVerificationType == VerificationType.BillRemind)
            {
                /* Check date */
                if (checkBoxDate.Checked == true)
                {
                    where = " AND BillRemind.BillDate >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) +
                            "' AND BillRemind.BillDate <= '" + ConvertToSqlDate(dateTimePickerTo.Value) + "'";
                }
                else
                {
                    where = "";
                }
                /* Get the bills */
                databaseCommand5 = new SqlCommand();
                databaseCommand5.Connection = databaseConnection2;
                databaseCommand5.CommandType = CommandType.Text;
                // Reminders are filtered on their own Billed and Accounted flags. The currency and
                // company come from the bill each reminder points to, so the query joins
                // BillRemind to Bill, Customer and Company.
                databaseCommand5.CommandText = (string)String.Format("SELECT BillRemind.BillRemindID,BillRemind.Number,BillRemind.BillDate,Customer.Name FROM BillRemind, Bill, Customer, Company WHERE BillRemind.Active = 'True' AND BillRemind.BillID = Bill.BillID AND Bill.Currency = @currency AND BillRemind.Billed = 'True' AND BillRemind.Accounted = 'False' AND Customer.CustomerID = Bill.CustomerID " +
                " AND Customer.CompanyID = Company.CompanyID " +
                " AND Company.Name = @companyName" +
                where, this.Name);
                databaseCommand5.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
                databaseCommand5.Parameters.AddWithValue("@companyName", comboBoxCompany.Text);
                try
                {
                    databaseConnection2.Open();
                    postReader = databaseCommand5.ExecuteReader();
                    // Reminders fill the same arrays from slot zero. Their number column comes
                    // from BillRemind.Number rather than from a bill number.
                    j = 0;
                    if (postReader.HasRows == true)
                    {
                        while (postReader.Read())
                        {
                            // In this mode the ID slots hold reminder IDs. The fee query below
                            // looks them up by BillRemindID, not by BillID.
                            verification_ID[j] = postReader["BillRemindID"].ToString();
                            verification_numbers[j] = postReader["Number"].ToString();
                            try
                            {
                                dateString2 = Convert.ToDateTime(postReader["BillDate"].ToString()).ToShortDateString();
                                verification_date[j] = dateString2;
                            }
                            catch (Exception)
                            {

                            }
                            verification_name[j] = postReader["Name"].ToString();
                            j++;
                        }
                    }
                }
                catch (SqlException error2)
                {
                    SqlExceptionError(error2);
                    return false;
                }
                finally
                {
                    databaseConnection2.Close();
                }
                /* Calculate and check postlist */
                for (i = 0; i < (j + 1); i++)
                {
                    /*Check fee posts */
                    try
                    {
                        databaseCommand8 = new SqlCommand();
                        databaseCommand8.Connection = databaseConnection2;
                        databaseCommand8.CommandType = CommandType.Text;
                        // Fee posts are the only amounts totalled for a reminder. Agreement and
                        // service posts are not queried for this type.
                        databaseCommand8.CommandText = (string)String.Format("SELECT FeePost.Price,FeePost.VatPercent FROM FeePost WHERE FeePost.Active = 'True' AND FeePost.BillRemindID = @billRemindID", this.Name);
                        databaseCommand8.Parameters.AddWithValue("@billRemindID", verification_ID[i]);
                        databaseConnection2.Open();
                        SqlDataReader postReader4 = databaseCommand8.ExecuteReader();
                        if (postReader4.HasRows == true)
                        {
                            while (postReader4.Read())
                            {
                                price = Convert.ToDouble(postReader4["Price"].ToString());
                                verification_amount[i] += price;
                                verification_price[i] += CalculatePriceInclVat(price, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                                verification_vat[i] += CalculateVat(price, Convert.ToDouble(postReader4["VatPercent"].ToString()));
                            }
                        }
                    }
                    catch (SqlException error2)
                    {
                        SqlExceptionError(error2);
                        return false;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                }
            }
            /* Credit bills */
            if (currentVerificationType == VerificationType.CreditBill || currentVerificationType == VerificationType.CreditBillSuspectedLoss || currentVerificationType == VerificationType.CreditBillActualLoss)
            {
                /* Check date */
                if (checkBoxDate.Checked == true)
                {
                    where = " AND CreditBill.BillDate >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) +
                            "' AND CreditBill.BillDate <= '" + ConvertToSqlDate(dateTimePickerTo.Value) + "'";
                }
                else
                {
                    where = "";
                }

                /* Get the bills */
                j = 0;
                // The three credit types share one query and differ only in this condition.
                // Suspected loss needs SuspectedLoss true, actual loss needs ActualLoss true, and
                // a plain credit bill needs both flags false.
                if (currentVerificationType == VerificationType.CreditBillSuspectedLoss)
                {
                    creditBillStatus = " AND CreditBill.SuspectedLoss = 'True'";
                }
                else if (currentVerificationType == VerificationType.CreditBillActualLoss)
                {
                    creditBillStatus = " AND CreditBill.ActualLoss = 'True'";
                }
                else
                {
                    creditBillStatus = " AND CreditBill.SuspectedLoss = 'False' AND CreditBill.ActualLoss = 'False'";
                }
                try
                {
                    databaseCommand4 = new SqlCommand();
                    databaseCommand4.Connection = databaseConnection2;
                    databaseCommand4.CommandType = CommandType.Text;
                    verificationTypeSelect = "";
                    // The currency and company parameters, the loss condition and the optional
                    // date range are combined into one query over active, billed, unaccounted
                    // credit bills.
                    verificationTypeSelect = "SELECT CreditBill.CreditBillID,CreditBill.BillNumber,CreditBill.BillDate,Customer.Name FROM CreditBill, Customer, Company WHERE CreditBill.Active = 'True' AND Customer.CustomerID = CreditBill.CustomerID " +
                    " AND CreditBill.Billed = 'True' AND CreditBill.Accounted = 'False' AND CreditBill.Currency = @currency" + creditBillStatus +
                    " AND Customer.CompanyID = Company.CompanyID " +
                    " AND Company.Name = @companyName" +
                    where;
                    databaseCommand4.CommandText = (string)String.Format(verificationTypeSelect, this.Name);
                    databaseCommand4.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
                    databaseCommand4.Parameters.AddWithValue("@companyName", comboBoxCompany.Text);
                    databaseConnection2.Open();
                    postReader = databaseCommand4.ExecuteReader();
                    if (postReader.HasRows == true)
                    {
                        while (postReader.Read())
                        {
                            // Credit bill IDs fill the ID slots, and the post queries below use
                            // them through the credit link tables.
                            verification_ID[j] = postReader["CreditBillID"].ToString();
                            try
                            {
                                dateString2 = Convert.ToDateTime(postReader["BillDate"].ToString()).ToShortDateString();
                                verification_date[j] = dateString2;
                            }
                            catch (Exception)
                            {

                            }
                            verification_numbers[j] = postReader["BillNumber"].ToString();
                            verification_name[j] = postReader["Name"].ToString();
                            j++;
                        }
                    }
                }
                catch (SqlException error2)
                {
                    SqlExceptionError(error2);
                    return false;
                }
                finally
                {
                    databaseConnection2.Close();
                }
                /* Calculate and check postlist */
                for (i = 0; i < j + 1; i++)
                {
                    /* Check agreement posts */
                    try
                    {
                        databaseCommand = new SqlCommand();
                        databaseCommand.Connection = databaseConnection2;
                        databaseCommand.CommandType = CommandType.Text;
                        // A credit bill's agreement amounts come from the original agreement
                        // posts, reached through active CreditAgreementPost links. The totals are
                        // therefore computed from the original post's price, quantity, discount
                        // and interval.
                        databaseCommand.CommandText = (string)String.Format("SELECT AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.VatPercent FROM CreditAgreementPost, AgreementPost WHERE CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID", this.Name);
                        databaseCommand.Parameters.AddWithValue("@creditBillID", verification_ID[i]);
                        databaseConnection2.Open();
                        SqlDataReader postReader3 = databaseCommand.ExecuteReader();
                        if (postReader3.HasRows == true)
                        {
                            while (postReader3.Read())
                            {
                                /* Calculate prices */
                                amount = CalculateAgreementPrice(Convert.ToDouble(postReader3["Price"].ToString()), Convert.ToDouble(postReader3["Amount"].ToString()), Convert.ToDouble(postReader3["Discount"].ToString()), Convert.ToDouble(postReader3["BillIntervall"].ToString()), Convert.ToDouble(postReader3["BillIntervallDays"].ToString()));
                                verification_amount[i] += amount;
                                verification_price[i] += CalculatePriceInclVat(amount, Convert.ToDouble(postReader3["VatPercent"].ToString()));
                                verification_vat[i] += CalculateVat(amount, Convert.ToDouble(postReader3["VatPercent"].ToString()));
                            }
                        }
                    }
                    catch (SqlException error2)
                    {
                        SqlExceptionError(error2);
                        return false;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                    /* Check service posts */
                    try
                    {
                        databaseCommand2 = new SqlCommand();
                        databaseCommand2.Connection = databaseConnection2;
                        databaseCommand2.CommandType = CommandType.Text;
                        // Service amounts are reached the same way, through active
                        // CreditServicePost links to the original service posts.
                        databaseCommand2.CommandText = (string)String.Format("SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.VatPercent FROM CreditServicePost, ServicePost WHERE CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID", this.Name);
                        databaseCommand2.Parameters.AddWithValue("@creditBillID", verification_ID[i]);
                        databaseConnection2.Open();
                        SqlDataReader postReader2 = databaseCommand2.ExecuteReader();
                        if (postReader2.HasRows == true)
                        {
                            while (postReader2.Read())
                            {
                                /* Calculate prices */
                                amount = CalculateServicePrice(Convert.ToDouble(postReader2["Price"].ToString()), Convert.ToDouble(postReader2["Amount"].ToString()), Convert.ToDouble(postReader2["Discount"].ToString()));
                                verification_amount[i] += amount;
                                verification_price[i] += CalculatePriceInclVat(amount, Convert.ToDouble(postReader2["VatPercent"].ToString()));
                                verification_vat[i] += CalculateVat(amount, Convert.ToDouble(postReader2["VatPercent"].ToString()));
                            }
                        }
                    }
                    catch (SqlException error2)
                    {
                        SqlExceptionError(error2);
                        return false;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                    /*Check fee posts */
                    try
                    {
                        databaseCommand3 = new SqlCommand();
                        databaseCommand3.Connection = databaseConnection2;
                        databaseCommand3.CommandType = CommandType.Text;
                        // Fee amounts come through active CreditFeePost links. This reader reuses
                        // the outer postReader variable, which the collection phase no longer
                        // needs by this point.
                        databaseCommand3.CommandText = (string)String.Format("SELECT FeePost.Price,FeePost.VatPercent FROM CreditFeePost, FeePost WHERE CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID", this.Name);
                        databaseCommand3.Parameters.AddWithValue("@creditBillID", verification_ID[i]);
                        databaseConnection2.Open();
                        postReader = databaseCommand3.ExecuteReader();
                        if (postReader.HasRows == true)
                        {
                            while (postReader.Read())
                            {
                                // As with bills, a fee's price is added as its net amount without
                                // any further calculation.
                                price = Convert.ToDouble(postReader["Price"].ToString());
                                verification_amount[i] += price;
                                verification_price[i] += CalculatePriceInclVat(price, Convert.ToDouble(postReader["VatPercent"].ToString()));
                                verification_vat[i] += CalculateVat(price, Convert.ToDouble(postReader["VatPercent"].ToString()));
                            }
                        }
                    }
                    catch (SqlException error2)
                    {
                        SqlExceptionError(error2);
                        return false;
                    }
                    finally
                    {
                        databaseConnection2.Close();
                    }
                }

            }
            /* Payments */
            if (currentVerificationType == VerificationType.Payment)
            {
                /* Check date */
                if (checkBoxDate.Checked == true)
                {
                    where = " AND Payment.PaymentDate >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) +
                            "' AND Payment.PaymentDate <= '" + ConvertToSqlDate(dateTimePickerTo.Value) + "'";
                }
                else
                {
                    where = "";
                }
                /* Visa endast de inbetalningar som stämmer överens med vald valuta */

                j = 0;
                // With the include-nonbound box checked, only payments whose BillID is -1 are
                // listed. This query has no join to bills or customers, so no company name appears
                // in its text.
                if (checkBoxIncludeNonbound.Checked == true)
                {
                    where2 = " FROM Payment WHERE Payment.Active = 'True' AND Payment.Currency = @currency AND Payment.Accounted = 'False' AND Payment.DoNotAccount = 'False' AND Payment.BillID = '-1'";
                }
                else
                {
                    // Without the box checked, each payment must be bound to a bill whose customer
                    // belongs to the selected company. Payments flagged DoNotAccount are left out
                    // in both cases.
                    where2 = " FROM Payment, Bill, Customer, Company WHERE Payment.Active = 'True' AND Payment.Currency = @currency AND Payment.Accounted = 'False' AND Payment.DoNotAccount = 'False' " +
                    " AND Payment.BillID = Bill.BillID " +
                    " AND Bill.CustomerID = Customer.CustomerID " +
                    " AND Customer.CompanyID = Company.CompanyID " +
                    " AND Company.Name = @companyName";
                }
                try
                {
                    databaseCommand9 = new SqlCommand();
                    databaseCommand9.Connection = databaseConnection2;
                    databaseCommand9.CommandType = CommandType.Text;
                    ReturnString = "";
                    // The date range, if any, is appended after the FROM and WHERE text chosen
                    // above, so it always extends the WHERE clause.
                    ReturnString = "SELECT Payment.PaymentID,Payment.Reference,Payment.Amount,Payment.PaymentDate,Payment.PaymentID" +
                    where2 +
                    where;
                    databaseCommand9.CommandText = (string)String.Format(ReturnString, this.Name);
                    databaseCommand9.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
                    databaseCommand9.Parameters.AddWithValue("@companyName", comboBoxCompany.Text);
                    databaseConnection2.Open();
                    customerReader = databaseCommand9.ExecuteReader();
                    if (customerReader.HasRows == true)
                    {
                        while (customerReader.Read())
                        {
                            // For payments, the payment ID fills both the ID and number slots, the
                            // reference goes into the name slot, and the amount is taken straight
                            // from the row.
                            verification_ID[j] = customerReader["PaymentID"].ToString();
                            try
                            {
                                paymentDate = Convert.ToDateTime(customerReader["PaymentDate"].ToString()).ToShortDateString();
                                verification_date[j] = paymentDate;
                            }
                            catch (Exception)
                            {

                            }
                            verification_numbers[j] = customerReader["PaymentID"].ToString();
                            verification_name[j] = customerReader["Reference"].ToString();
                            // Only the net amount slot is set for payments. The VAT and inclusive
                            // slots stay zero, because payment rows show a single amount column.
                            verification_amount[j] = Convert.ToDouble(customerReader["Amount"].ToString());
                            j++;
                            // Stops reading once j reaches 9999, so one slot is always left free.
                            // For example, after the 9999th row j is 9999, and 9999 + 2 exceeds
                            // 10000.
                            if ((j + 2) > verification_ID.Length)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (SqlException error2)
                {
                    SqlExceptionError(error2);
                    return false;
                }
                finally
                {
                    databaseConnection2.Close();
                }

            }
            // OCR mode lists OCR files rather than single payments. Its date filter uses a strict
            // less-than against the day after the end date, so an OCRDate carrying a time, such as
            // late on the last day, is still included.
            if (currentVerificationType == VerificationType.OCR)
            {
                /* Check date */
                if (checkBoxDate.Checked == true)
                {
                    where = " AND OCRFile.OCRDate >= '" + ConvertToSqlDate(dateTimePickerFrom.Value) +
                            "' AND OCRFile.OCRDate < '" + ConvertToSqlDate(dateTimePickerTo.Value.AddDays(1)) + "'";
                }
                else
                {
                    where = "";
                }
                /* Visa endast de inbetalningar som stämmer överens med vald valuta */

                j = 0;
                // Nonbound mode keeps only payments with BillID -1 and joins each one to its OCR
                // file. Every payment row therefore carries its file's date and total.
                if (checkBoxIncludeNonbound.Checked == true)
                {
                    where2 = " FROM Payment, OCRFile WHERE Payment.Active = 'True' AND Payment.Currency = @currency AND Payment.Accounted = 'False' AND Payment.DoNotAccount = 'False' AND Payment.BillID = '-1' AND Payment.OCRFileID = OCRFile.OCRFileID";
                }
                else
                {
                    // Bound mode adds the bill, customer and company joins, just as the payment
                    // mode does, together with the OCR file join.
                    where2 = " FROM Payment, Customer, Bill, Company, OCRFile WHERE Payment.Active = 'True' AND Payment.Currency = @currency AND Payment.Accounted = 'False' AND Payment.DoNotAccount = 'False' " +
                    " AND Payment.BillID = Bill.BillID " +
                    " AND Bill.CustomerID = Customer.CustomerID " +
                    " AND Customer.CompanyID = Company.CompanyID " +
                    " AND Company.Name = @companyName" +
                    " AND Payment.OCRFileID = OCRFile.OCRFileID";

                }
                try
                {
                    databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection2;
                    databaseCommand.CommandType = CommandType.Text;
                    ReturnString2 = "";
                    // Each row is one payment with its file's ID, date and total. A file holding
                    // several matching payments comes back once per payment, and the loop below
                    // collapses those repeats.
                    ReturnString2 = "SELECT Payment.PaymentID,Payment.Reference,Payment.Amount,Payment.PaymentDate,Payment.Accounted,Payment.OCRFileID AS 'PaymentOCRFileID',OCRFile.OCRFileID,OCRFile.OCRDate,OCRFile.TotalAmount" +
                    where2 +
                    where;
                    databaseCommand.CommandText = (string)String.Format(ReturnString2, this.Name);
                    databaseCommand.Parameters.AddWithValue("@currency", comboBoxCurrency.Text);
                    databaseCommand.Parameters.AddWithValue("@companyName", comboBoxCompany.Text);
                    databaseConnection2.Open();
                    customerReader = databaseCommand.ExecuteReader();
                    if (customerReader.HasRows == true)
                    {
                        // Both flag and date are reset for every row inside the loop. Setting them
                        // here only gives them a value before the loop starts.
                        updatePostResult = true;
                        dateString2 = "";
                        totalAmountInsideFile = 0;
                        while (customerReader.Read())
                        {
                            /* Since we are working with a double payment in this case first check if the date and amount already exists as a payment in the list, if so remove it, since we are working with a double OCR */
                            updatePostResult = true;
                            try
                            {
                                // The date is kept as a full date-time string, not a short date.
                                // It is both the duplicate key compared below and the text shown
                                // in the first OCR column. If parsing fails, the previous row's
                                // date stays in place.
                                dateString2 = Convert.ToDateTime(customerReader["OCRDate"].ToString()).ToString();
                            }
                            catch (Exception)
                            {

                            }
                            totalAmountInsideFile = Convert.ToDouble(customerReader["TotalAmount"].ToString());
                            // Scans the filled slots for an entry with the same date string and
                            // the same total, stopping at the first empty ID. For example, three
                            // payments from one file dated the same with total 1200 produce one
                            // entry, because the second and third rows match the first.
                            for (k = 0; k < verification_ID.Length; k++)
                            {
                                if (verification_ID[k] == "")
                                {
                                    break;
                                }
                                if (verification_date[k] == dateString2 && verification_amount[k] == totalAmountInsideFile)
                                {
                                    updatePostResult = false;
                                    break;
                                }
                            }
                            /* Update for weird cases when a OCR file exists a second time with other information (thus giving it a new ID) but containing the same payment as a previous OCR. In this case the payment will be linked to the original OCR (for some odd reason), thus not appearing here and not being possible to accept by the user under "Accept payment". */
                            if (Convert.ToBoolean(customerReader["Accounted"].ToString()) == true)
                            {
                                // When this payment is already accounted, the entry whose ID
                                // equals the payment's OCR file ID gets its amount set to zero.
                                // The display loop skips zero amounts, so that file disappears
                                // from the list. Only entries added by earlier rows can match,
                                // because the current row's own entry is added after this step.
                                for (k = 0; k < verification_ID.Length; k++)
                                {
                                    if (verification_ID.Length == 0)
                                    {
                                        break;
                                    }
                                    if (verification_ID[k] == customerReader["PaymentOCRFileID"].ToString())
                                    {
                                        verification_amount[k] = 0;
                                        break;
                                    }
                                }
                            }
                            // A row that matched no earlier entry opens a new slot holding the
                            // file ID, date string and file total. The payment's own amount is not
                            // used.
                            if (updatePostResult == true)
                            {
                                verification_ID[j] = customerReader["OCRFileID"].ToString();
                                verification_date[j] = dateString2;
                                verification_amount[j] = totalAmountInsideFile;
                                j++;
                            }
                            // Uses the same cap as payments: collection stops when j reaches 9999.
                            if ((j + 2) > verification_ID.Length)
                            {
                                break;
                            }
                        }
                    }
                }
                catch (SqlException error2)
                {
                    SqlExceptionError(error2);
                    return false;
                }
                finally
                {
                    databaseConnection2.Close();
                }

            }
            // From this point the method only uses the arrays and the count j, so the list is
            // rebuilt with no further database access.
            WaitFormUpdate(400, waitText);
            /* Update the listview */
            listViewVerification.Items.Clear();
            // Rounding is computed only for the bill-like types, because payment and OCR rows have
            // no inclusive or VAT totals to round.
            if (currentVerificationType == VerificationType.Bill || currentVerificationType == VerificationType.CreditBill || currentVerificationType == VerificationType.CreditBillSuspectedLoss || currentVerificationType == VerificationType.CreditBillActualLoss || currentVerificationType == VerificationType.BillRemind)
            {
                for (i = 0; i < j; i++)
                {
                    if (verification_ID[i] == "")
                    {
                        break;
                    }
                    // GetRoundOffValue receives the currency and the slot's inclusive, net and VAT
                    // totals. Its result becomes the value in the seventh column for that row.
                    intern_round[i] = GetRoundOffValue(comboBoxCurrency.Text, verification_price[i], verification_amount[i], verification_vat[i]);
                }
            }
            // Bill rows get seven columns: number, date, name, amount excluding VAT, VAT, amount
            // including VAT and rounding.
            if (currentVerificationType == VerificationType.Bill)
            {
                columnHeader1.Text = strCommon_Number;
                columnHeader2.Text = strCommon_Date;
                columnHeader3.Text = strCommon_Name;
                columnHeader4.Text = strCommon_Amount + " (" + strCommon_ExclVat + ")";
                columnHeader5.Text = strCommon_Vat;
                columnHeader6.Text = strCommon_Amount + " (" + strCommon_InclVat + ")";
                columnHeader7.Text = strCommon_RoundAmount;
                for (i = 0; i < j; i++)
                {
                    totalAmount = verification_amount[i];
                    // A bill is listed only if its net total or its VAT is positive. A bill with
                    // no active posts, and so zero in both, is left out.
                    if (totalAmount > 0 || verification_vat[i] > 0)
                    {
                        rounding = intern_round[i];
                        vat = verification_vat[i];
                        price = verification_price[i];
                        amounts = totalAmount;
                        // Each number is converted to text and formatted through ConvertToPrice
                        // for the selected currency. Only the inclusive-VAT column passes true as
                        // the third argument.
                        VerificationAddItem(verification_numbers[i], verification_date[i], verification_name[i],
                            ConvertToPrice(comboBoxCurrency.Text, amounts.ToString(), false, false),
                            ConvertToPrice(comboBoxCurrency.Text, vat.ToString(), false, false),
                            ConvertToPrice(comboBoxCurrency.Text, price.ToString(), true, false),
                            ConvertToPrice(comboBoxCurrency.Text, rounding.ToString(), false, false)); ;
                    }
                }
            }
            else if (currentVerificationType == VerificationType.CreditBill || currentVerificationType == VerificationType.CreditBillSuspectedLoss || currentVerificationType == VerificationType.CreditBillActualLoss)
            {
                // Credit bills of all three kinds use the same columns and the same
                // positive-amount filter as bills.
                columnHeader1.Text = strCommon_Number;
                columnHeader2.Text = strCommon_Date;
                columnHeader3.Text = strCommon_Name;
                columnHeader4.Text = strCommon_Amount + " (" + strCommon_ExclVat + ")";
                columnHeader5.Text = strCommon_Vat;
                columnHeader6.Text = strCommon_Amount + " (" + strCommon_InclVat + ")";
                columnHeader7.Text = strCommon_RoundAmount;
                for (i = 0; i < j; i++)
                {
                    totalAmount = verification_amount[i];
                    if (totalAmount > 0 || verification_vat[i] > 0)
                    {
                        rounding = intern_round[i];
                        vat = verification_vat[i];
                        price = verification_price[i];
                        amounts = totalAmount;
                        VerificationAddItem(verification_numbers[i], verification_date[i], verification_name[i],
                            ConvertToPrice(comboBoxCurrency.Text, amounts.ToString(), false, false),
                            ConvertToPrice(comboBoxCurrency.Text, vat.ToString(), false, false),
                            ConvertToPrice(comboBoxCurrency.Text, price.ToString(), true, false),
                            ConvertToPrice(comboBoxCurrency.Text, rounding.ToString(), false, false));
                    }
                }
            }
            else if (currentVerificationType == VerificationType.BillRemind)
            {
                // Reminders also use the bill layout, so their rows carry fee totals, VAT and
                // rounding.
                columnHeader1.Text = strCommon_Number;
                columnHeader2.Text = strCommon_Date;
                columnHeader3.Text = strCommon_Name;
                columnHeader4.Text = strCommon_Amount + " (" + strCommon_ExclVat + ")";
                columnHeader5.Text = strCommon_Vat;
                columnHeader6.Text = strCommon_Amount + " (" + strCommon_InclVat + ")";
                columnHeader7.Text = strCommon_RoundAmount;
                for (i = 0; i < j; i++)
                {
                    totalAmount = verification_amount[i];
                    if (totalAmount > 0 || verification_vat[i] > 0)
                    {
                        rounding = intern_round[i];
                        vat = verification_vat[i];
                        price = verification_price[i];
                        amounts = totalAmount;
                        VerificationAddItem(verification_numbers[i], verification_date[i], verification_name[i],
                            ConvertToPrice(comboBoxCurrency.Text, amounts.ToString(), false, false),
                            ConvertToPrice(comboBoxCurrency.Text, vat.ToString(), false, false),
                            ConvertToPrice(comboBoxCurrency.Text, price.ToString(), true, false),
                            ConvertToPrice(comboBoxCurrency.Text, rounding.ToString(), false, false));
                    }
                }
            }
            else if (currentVerificationType == VerificationType.Payment)
            {
                // Payment rows use four columns: ID, date, reference and amount. The remaining
                // three headers are blanked, and the row passes empty strings for them.
                columnHeader1.Text = "ID";
                columnHeader2.Text = strCommon_Date;
                columnHeader3.Text = strCommon_Reference;
                columnHeader4.Text = strCommon_Amount;
                columnHeader5.Text = "";
                columnHeader6.Text = "";
                columnHeader7.Text = "";
                for (i = 0; i < j; i++)
                {
                    totalAmount = verification_amount[i];
                    // Payments are filtered on a non-zero amount rather than a positive one, so
                    // negative payments are listed while zero-amount payments are not.
                    if (totalAmount != 0)
                    {
                        paymentsAmount = totalAmount;
                        where3 = "";
                        VerificationAddItem(verification_numbers[i], verification_date[i], verification_name[i],
                            ConvertToPrice(comboBoxCurrency.Text, paymentsAmount.ToString(), false, false),
                            where3, where3, where3);
                    }
                }
            }
            else if (currentVerificationType == VerificationType.OCR)
            {
                // OCR rows show only the date and the amount, and the other five headers are
                // blanked.
                columnHeader1.Text = strCommon_Date;
                columnHeader2.Text = strCommon_Amount;
                columnHeader3.Text = "";
                columnHeader4.Text = "";
                columnHeader5.Text = "";
                columnHeader6.Text = "";
                columnHeader7.Text = "";
                for (i = 0; i < j; i++)
                {
                    totalAmount = verification_amount[i];
                    if (totalAmount != 0)
                    {
                        paymentsAmount = totalAmount;
                        where3 = "";
                        // The date string goes in the first column, and the file total goes in the
                        // second. A file whose amount was set to zero by the accounted check has
                        // already been skipped by the filter above.
                        VerificationAddItem(verification_date[i],
                            ConvertToPrice(comboBoxCurrency.Text, paymentsAmount.ToString(), false, false),
                            where3, where3, where3, where3, where3);
                    }
                }
            }

            // The wait form is hidden before the method returns. The SqlException paths above
            // return earlier and never reach this step.
            WaitFormHide();
            // The result depends only on whether any row passed the display filters. A query that
            // returned rows can still give false when every amount was zero.
            if (listViewVerification.Items.Count > 0)
            {
                buttonClear.Enabled = true;
                return true;
            }
            else
            {
                buttonClear.Enabled = false;
                return false;
            }
        }
    }
}
