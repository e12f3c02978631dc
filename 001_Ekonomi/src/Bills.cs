/*
 * Turns open contract agreements, service orders and fee orders into bill posts for one customer
 * or for all customers, using the bill date and options picked on the form. Each of the three
 * kinds runs the same pipeline: read the matching rows into a fixed-size array, get a bill ID from
 * CreateIndividualBill for each kept row, insert a post row carrying that ID, then update the
 * source row so it is not picked up again. The contract phase runs only for certain licenseType
 * values, and the customers it marks as ignored are also skipped by the service and fee phases.
 * One SqlConnection is shared by every step and is opened before and closed after each single
 * command. The result tells the caller whether anything was collected or billed; any SqlException
 * is reported through SqlExceptionError and ends the run with false.
 */
namespace Ekonomi
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;

    public partial class Bill : Form
    {
        private bool CreateBills(string customerID, bool finalBill)
        {
            // Set once any agreement or service row is kept, or once any fee is billed, and
            // returned at the end; it stays false when nothing qualifies.
            bool billsCreated = false;
            // Both stamps are taken once, so every post row this call inserts carries the same
            // creation and modification time.
            DateTime dateCreated = DateTime.Now;
            DateTime dateModified = DateTime.Now;
            // The three work arrays are filled from index 0 with no gaps. Every later loop stops
            // at the first slot whose ID is null or empty, so the number of rows kept is never
            // passed around separately.
            AgreementPosts[] agreementPosts = new AgreementPosts[10000];
            for (int index = 0; index < agreementPosts.Length; index++)
            {
                agreementPosts[index] = new AgreementPosts();
            }
            ServicePosts[] servicePosts = new ServicePosts[10000];
            for (int index = 0; index < servicePosts.Length; index++)
            {
                servicePosts[index] = new ServicePosts();
            }
            FeePosts[] feePosts = new FeePosts[10000];
            for (int index = 0; index < feePosts.Length; index++)
            {
                feePosts[index] = new FeePosts();
            }
            // Customer IDs that a matched bill exception marks for ignoring. The list starts with
            // ten blank slots and is replaced by the result of AddStringToArray whenever an ID is
            // added. The agreement loop, the service loop and the fee loop all check it.
            string[] ignoredCustomers = new string[10];
            for (int index = 0; index < ignoredCustomers.Length; index++)
            {
                ignoredCustomers[index] = "";
            }
            // This single connection is reused by every command below. Each try block opens it and
            // its finally closes it, so no two commands ever share an open session.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            string daysBeforeBillFilter = "";
            // Contracts can be billed ahead of their BillDate. With DaysBeforeBill 14 and a
            // BillDate 10 days after the picked date, BillDate minus 14 days falls 4 days before
            // the picked date, so the row passes. The filter is dropped for a final bill or when
            // the ignore box is checked.
            if (!finalBill && !checkBoxIgnoreDaysBeforeBill.Checked)
            {
                DateTime selectedBillDate = dateTimePickerBillDate.Value;
                daysBeforeBillFilter = " AND DATEADD(day, - ( OrderAgreement.DaysBeforeBill ), OrderAgreement.BillDate) <= '" + ConvertToSqlDate(selectedBillDate) + "' ";
            }
            bool billJanuary = false;
            bool billFebruary = false;
            bool billMarch = false;
            bool billApril = false;
            bool billMay = false;
            bool billJune = false;
            bool billJuly = false;
            bool billAugust = false;
            bool billSeptember = false;
            bool billOctober = false;
            bool billNovember = false;
            bool billDecember = false;
            // Decides which calendar months count as billing months. Without the months option
            // only the picked date's month is used; with it, the checkboxes on MonthsForm choose
            // any set of months, including none.
            if (!checkBoxMonths.Checked)
            {
                // Month is always 1 to 12, so this path sets exactly one of the twelve flags.
                switch (dateTimePickerBillDate.Value.Month)
                {
                    case 1:
                        billJanuary = true;
                        break;

                    case 2:
                        billFebruary = true;
                        break;

                    case 3:
                        billMarch = true;
                        break;

                    case 4:
                        billApril = true;
                        break;

                    case 5:
                        billMay = true;
                        break;

                    case 6:
                        billJune = true;
                        break;

                    case 7:
                        billJuly = true;
                        break;

                    case 8:
                        billAugust = true;
                        break;

                    case 9:
                        billSeptember = true;
                        break;

                    case 10:
                        billOctober = true;
                        break;

                    case 11:
                        billNovember = true;
                        break;

                    case 12:
                        billDecember = true;
                        break;
                }
            }
            else
            {
                // Each checkbox is read on its own, so several months can be selected. If none is
                // checked, every contract that goes through the month test below fails it.
                if (MonthsForm.checkBoxJan.Checked)
                {
                    billJanuary = true;
                }
                if (MonthsForm.checkBoxFeb.Checked)
                {
                    billFebruary = true;
                }
                if (MonthsForm.checkBoxMar.Checked)
                {
                    billMarch = true;
                }
                if (MonthsForm.checkBoxApr.Checked)
                {
                    billApril = true;
                }
                if (MonthsForm.checkBoxMay.Checked)
                {
                    billMay = true;
                }
                if (MonthsForm.checkBoxJun.Checked)
                {
                    billJune = true;
                }
                if (MonthsForm.checkBoxJul.Checked)
                {
                    billJuly = true;
                }
                if (MonthsForm.checkBoxAug.Checked)
                {
                    billAugust = true;
                }
                if (MonthsForm.checkBoxSep.Checked)
                {
                    billSeptember = true;
                }
                if (MonthsForm.checkBoxOct.Checked)
                {
                    billOctober = true;
                }
                if (MonthsForm.checkBoxNov.Checked)
                {
                    billNovember = true;
                }
                if (MonthsForm.checkBoxDec.Checked)
                {
                    billDecember = true;
                }
            }
            // Appended to the agreement query only when a customer was given. The same variable is
            // rewritten later with the OrderService and OrderFee column prefixes.
            string customerFilter = "";
            if (!string.IsNullOrEmpty(customerID))
            {
                customerFilter = " AND OrderAgreement.CustomerID = @CustomerID";
            }
            // A final bill also reaches customers flagged Ignore; a normal run leaves them out of
            // all three queries.
            string customerIgnoreFilter = "";
            if (!finalBill)
            {
                customerIgnoreFilter = " AND Customer.Ignore = 'False'";
            }
            // The contract phase runs only for licenseType 33 or 55. For any other value control
            // goes straight to the service phase, and agreements are neither read nor billed.
            switch (licenseType)
            {
                case 33:
                case 55:
                    try
                    {
                        SqlCommand agreementCommand = new SqlCommand {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        // Joins each agreement to its customer, payment term, template and VAT
                        // row, and keeps only active, non-offer, non-terminated agreements. The
                        // optional filters are appended in a fixed order: days before bill,
                        // customer ignore flag, customer ID.
                        string[] agreementQuery = new string[] { "SELECT OrderAgreement.OrderAgreementID,OrderAgreement.CustomerID,OrderAgreement.TemplateAgreementID,OrderAgreement.OrderNumber,OrderAgreement.Amount,OrderAgreement.Price,OrderAgreement.Discount,OrderAgreement.Length,OrderAgreement.BillIntervall,OrderAgreement.CancelTime,OrderAgreement.Renew,OrderAgreement.UpdatePrice,OrderAgreement.Description,OrderAgreement.FirstStartDate,OrderAgreement.StartDate,OrderAgreement.BillDate,OrderAgreement.Billed,OrderAgreement.BillJan,OrderAgreement.BillFeb,OrderAgreement.BillMar,OrderAgreement.BillApr,OrderAgreement.BillMay,OrderAgreement.BillJun,OrderAgreement.BillJul,OrderAgreement.BillAug,OrderAgreement.BillSep,OrderAgreement.BillOct,OrderAgreement.BillNov,OrderAgreement.BillDec,OrderAgreement.Canceled,OrderAgreement.CanceledDate,OrderAgreement.KeepBilling,OrderAgreement.Terminated,OrderAgreement.OfferID,TemplateAgreement.Number,TemplateAgreement.Currency,Vat.Text AS VatText,Vat.Vat AS VatPercent,Customer.CustomerID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.NoVat,Customer.BillScheme AS 'CustomerBillScheme',Customer.BillIntervall AS 'CustomerBillIntervall',Customer.BillDate AS 'CustomerBillDate',Term.Days AS TermDays FROM OrderAgreement, Customer, TemplateAgreement, Vat, Term WHERE Customer.CustomerID = OrderAgreement.CustomerID AND Customer.TermID = Term.TermID AND TemplateAgreement.TemplateAgreementID = OrderAgreement.TemplateAgreementID AND TemplateAgreement.VatID = Vat.VatID AND OrderAgreement.Active = 'True' AND OrderAgreement.Offer = 'False'", " AND OrderAgreement.Terminated = 'False' AND OrderAgreement.CustomerID = Customer.CustomerID", daysBeforeBillFilter, customerIgnoreFilter, customerFilter };
                        string agreementCommandText = string.Concat(agreementQuery);
                        agreementCommand.CommandText = string.Format(agreementCommandText, Name);
                        if (!string.IsNullOrEmpty(customerID))
                        {
                            // Only added when the filter text that refers to @CustomerID was
                            // appended, so the parameter list always matches the SQL.
                            agreementCommand.Parameters.AddWithValue("@CustomerID", customerID);
                        }
                        // The reader stays open on this connection until the finally block below
                        // closes the connection after the last row.
                        connection.Open();
                        SqlDataReader agreementReader = agreementCommand.ExecuteReader();
                        int agreementCount = 0;
                        bool customerSchedule = false;
                        DateTime customerBillDate = DateTime.Now;
                        // With no rows agreementCount stays 0, slot 0 keeps its empty ID, and both
                        // loops after this block end at once.
                        if (agreementReader.HasRows)
                        {
                            while (agreementReader.Read())
                            {
                                // Progress text is chosen by selectedLanguage for the codes en,
                                // no, de and fi; any other value falls back to the last branch.
                                // The same pattern repeats in the later loops.
                                string statusText = "";
                                if (selectedLanguage == "en")
                                {
                                    statusText = "Checking contracts";
                                }
                                else if (selectedLanguage == "no")
                                {
                                    statusText = "Kontrollerer avtaler";
                                }
                                else if (selectedLanguage == "de")
                                {
                                    statusText = "Kontrollerer aftaler";
                                }
                                else if (selectedLanguage == "fi")
                                {
                                    statusText = "Sopimusten tarkistaminen";
                                }
                                else
                                {
                                    statusText = "Kontrollerar avtal";
                                }
                                WaitFormUpdateText(statusText + ": " + agreementReader["OrderNumber"].ToString());
                                // Refreshed on every row because consecutive rows can belong to
                                // different customers. Customers on their own schedule are tested
                                // against CustomerBillDate instead of the month flags.
                                customerSchedule = Convert.ToBoolean(agreementReader["CustomerBillScheme"].ToString());
                                customerBillDate = Convert.ToDateTime(agreementReader["CustomerBillDate"].ToString());
                                bool skipAgreement = false;
                                bool exceptionMatched = false;
                                // Bill exceptions apply only when the exception checkbox is
                                // checked, the exceptions have been loaded, and the run is not a
                                // final bill.
                                if (checkBoxBillException.Checked && exceptionsLoaded && !finalBill)
                                {
                                    short exceptionIndex = 0;
                                    // Every exception is tested, with no early exit. A row can
                                    // therefore match several of them, and the LastBill, StartBill
                                    // and FirstBill tests for one exception are independent of
                                    // each other.
                                    while (exceptionIndex < billException.Length)
                                    {
                                        // An exception applies to agreements whose template Number
                                        // passes CheckStringForSubstrings against the exception's
                                        // Number.
                                        if (CheckStringForSubstrings(agreementReader["Number"].ToString(), billException[exceptionIndex].Number))
                                        {
                                            // LastBill matches the bill that closes the current
                                            // contract period. With Length 12 and BillIntervall 3,
                                            // a BillDate 9 months after StartDate gives 9 + 3 =
                                            // 12, which reaches the period end, and 9 is still
                                            // before 12, so it matches.
                                            if (billException[exceptionIndex].LastBill)
                                            {
                                                DateTime lastStartDate = Convert.ToDateTime(agreementReader["StartDate"].ToString());
                                                DateTime lastEndDate = lastStartDate.AddMonths(Convert.ToInt16(agreementReader["Length"].ToString()));
                                                DateTime lastBillDate = Convert.ToDateTime(agreementReader["BillDate"].ToString());
                                                // Compares in whole months through AddMonths. The
                                                // next bill would fall on or after the end of the
                                                // period.
                                                if (lastBillDate.AddMonths(Convert.ToInt16(agreementReader["BillIntervall"].ToString())) >= lastEndDate)
                                                {
                                                    DateTime endStartDate = Convert.ToDateTime(agreementReader["StartDate"].ToString());
                                                    DateTime endDate = endStartDate.AddMonths(Convert.ToInt16(agreementReader["Length"].ToString()));
                                                    // Recomputes the same period end and excludes a
                                                    // BillDate already at or past it. That case is left
                                                    // to the renewal and termination handling further
                                                    // down.
                                                    if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) < endDate)
                                                    {
                                                        exceptionMatched = true;
                                                        BillExceptions lastBillException = billException[exceptionIndex];
                                                        // A match alone only marks exceptionMatched, which
                                                        // later lifts the month filter. The agreement is
                                                        // skipped only when BoolIncreaseBillDate is set.
                                                        if (lastBillException.BoolIncreaseBillDate)
                                                        {
                                                            skipAgreement = true;
                                                            if (lastBillException.IgnoreCustomer)
                                                            {
                                                                // Once added, the customer is skipped for later
                                                                // agreement rows and in the service and fee phases.
                                                                // Agreement rows of that customer kept before this
                                                                // point stay in agreementPosts.
                                                                ignoredCustomers = AddStringToArray(agreementReader["CustomerID"].ToString(), ignoredCustomers);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // StartBill matches the first bill of the agreement's
                                            // life. BillDate must lie in [FirstStartDate,
                                            // FirstStartDate + BillIntervall months). With
                                            // interval 3, a BillDate 2 months after FirstStartDate
                                            // matches, and one 3 months after does not.
                                            if (billException[exceptionIndex].StartBill)
                                            {
                                                DateTime firstStartDate = Convert.ToDateTime(agreementReader["FirstStartDate"].ToString());
                                                DateTime firstPeriodEnd = firstStartDate.AddMonths(Convert.ToInt16(agreementReader["BillIntervall"].ToString()));
                                                // The upper bound is checked first, then the lower
                                                // bound below, so a BillDate before FirstStartDate
                                                // is not counted.
                                                if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) < firstPeriodEnd)
                                                {
                                                    DateTime firstPeriodStart = Convert.ToDateTime(agreementReader["FirstStartDate"].ToString());
                                                    if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) >= firstPeriodStart)
                                                    {
                                                        exceptionMatched = true;
                                                        BillExceptions startBillException = billException[exceptionIndex];
                                                        if (startBillException.BoolIncreaseBillDate)
                                                        {
                                                            skipAgreement = true;
                                                            if (startBillException.IgnoreCustomer)
                                                            {
                                                                ignoredCustomers = AddStringToArray(agreementReader["CustomerID"].ToString(), ignoredCustomers);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            // FirstBill matches the first bill after a renewal.
                                            // BillDate must lie in [StartDate + Length, StartDate
                                            // + Length + BillIntervall) months. With Length 12 and
                                            // interval 3, a BillDate 13 months after StartDate
                                            // matches.
                                            if (billException[exceptionIndex].FirstBill)
                                            {
                                                DateTime renewStartDate = Convert.ToDateTime(agreementReader["StartDate"].ToString());
                                                int renewIntervall = Convert.ToInt16(agreementReader["BillIntervall"].ToString());
                                                // Length and interval are added before AddMonths is
                                                // called, so the bound is one month offset.
                                                DateTime renewPeriodEnd = renewStartDate.AddMonths(Convert.ToInt16(agreementReader["Length"].ToString()) + renewIntervall);
                                                if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) < renewPeriodEnd)
                                                {
                                                    DateTime renewPeriodStartDate = Convert.ToDateTime(agreementReader["StartDate"].ToString());
                                                    DateTime renewPeriodStart = renewPeriodStartDate.AddMonths(Convert.ToInt16(agreementReader["Length"].ToString()));
                                                    if (Convert.ToDateTime(agreementReader["BillDate"].ToString()) >= renewPeriodStart)
                                                    {
                                                        exceptionMatched = true;
                                                        BillExceptions firstBillException = billException[exceptionIndex];
                                                        if (firstBillException.BoolIncreaseBillDate)
                                                        {
                                                            skipAgreement = true;
                                                            if (firstBillException.IgnoreCustomer)
                                                            {
                                                                ignoredCustomers = AddStringToArray(agreementReader["CustomerID"].ToString(), ignoredCustomers);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        exceptionIndex++;
                                    }
                                }
                                // Defaults to billable. The month test runs only when no exception
                                // matched, the customer has no schedule of its own, the run is not
                                // final, and the ignore-months box is unchecked.
                                bool billThisMonth = true;
                                if (!exceptionMatched && (!customerSchedule && (!finalBill && !checkBoxIgnoreBillMonths.Checked)))
                                {
                                    billThisMonth = false;
                                    // The else-if chain makes the agreement billable as soon as
                                    // one selected month is also flagged on the agreement. With
                                    // July picked and BillJul false, all other flags are never
                                    // true, so the agreement waits.
                                    if (billJanuary && Convert.ToBoolean(agreementReader["BillJan"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billFebruary && Convert.ToBoolean(agreementReader["BillFeb"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billMarch && Convert.ToBoolean(agreementReader["BillMar"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billApril && Convert.ToBoolean(agreementReader["BillApr"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billMay && Convert.ToBoolean(agreementReader["BillMay"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billJune && Convert.ToBoolean(agreementReader["BillJun"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billJuly && Convert.ToBoolean(agreementReader["BillJul"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billAugust && Convert.ToBoolean(agreementReader["BillAug"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billSeptember && Convert.ToBoolean(agreementReader["BillSep"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billOctober && Convert.ToBoolean(agreementReader["BillOct"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billNovember && Convert.ToBoolean(agreementReader["BillNov"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                    else if (billDecember && Convert.ToBoolean(agreementReader["BillDec"].ToString()))
                                    {
                                        billThisMonth = true;
                                    }
                                }
                                // Also catches a customer added by this very row's exceptions a
                                // few lines above, so skipAgreement can be set twice with the same
                                // effect.
                                for (int ignoredIndex = 0; ignoredIndex < ignoredCustomers.Length; ignoredIndex++)
                                {
                                    if (ignoredCustomers[ignoredIndex] == agreementReader["CustomerID"].ToString())
                                    {
                                        skipAgreement = true;
                                        break;
                                    }
                                }
                                // A final bill keeps every agreement that was not explicitly
                                // skipped. Here billThisMonth is always true, and the customer
                                // schedule is not checked.
                                if (finalBill)
                                {
                                    if (skipAgreement)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // A normal run drops skipped rows and rows outside the
                                    // selected months before anything is stored, so agreementCount
                                    // advances only for kept rows.
                                    if (skipAgreement || !billThisMonth)
                                    {
                                        continue;
                                    }
                                    if (customerSchedule)
                                    {
                                        DateTime scheduleBillDate = dateTimePickerBillDate.Value;
                                        // A customer on its own schedule is billed only once its
                                        // CustomerBillDate is on or before the picked date. A
                                        // CustomerBillDate one day after the picked date skips
                                        // every agreement of that customer.
                                        if (!(customerBillDate <= scheduleBillDate))
                                        {
                                            continue;
                                        }
                                    }
                                }
                                // Marks success as soon as a row is kept, before any bill or post
                                // exists for it.
                                billsCreated = true;
                                agreementPosts[agreementCount].OrderAgreementID = agreementReader["OrderAgreementID"].ToString();
                                agreementPosts[agreementCount].CustomerID = agreementReader["CustomerID"].ToString();
                                agreementPosts[agreementCount].CustomerNumber = agreementReader["CustomerNumber"].ToString();
                                agreementPosts[agreementCount].OrganisationNumber = agreementReader["OrganisationNumber"].ToString();
                                // Every numeric and date column goes through ToString and a
                                // Convert call. These calls run under the current culture and
                                // throw on text they cannot parse.
                                agreementPosts[agreementCount].TermDays = Convert.ToInt16(agreementReader["TermDays"].ToString());
                                agreementPosts[agreementCount].TemplateAgreementID = agreementReader["TemplateAgreementID"].ToString();
                                // The contract quantity is read as a double, the same type it is
                                // stored as.
                                double amount = Convert.ToDouble(agreementReader["Amount"].ToString());
                                agreementPosts[agreementCount].Amount = amount;
                                agreementPosts[agreementCount].Price = Convert.ToDouble(agreementReader["Price"].ToString());
                                agreementPosts[agreementCount].Discount = Convert.ToDouble(agreementReader["Discount"].ToString());
                                agreementPosts[agreementCount].Length = Convert.ToInt16(agreementReader["Length"].ToString());
                                agreementPosts[agreementCount].BillIntervall = Convert.ToInt16(agreementReader["BillIntervall"].ToString());
                                agreementPosts[agreementCount].CancelTime = Convert.ToInt16(agreementReader["CancelTime"].ToString());
                                agreementPosts[agreementCount].Renew = Convert.ToBoolean(agreementReader["Renew"].ToString());
                                agreementPosts[agreementCount].UpdatePrice = Convert.ToBoolean(agreementReader["UpdatePrice"].ToString());
                                agreementPosts[agreementCount].Description = agreementReader["Description"].ToString();
                                DateTime agreementStartDate = Convert.ToDateTime(agreementReader["StartDate"].ToString());
                                agreementPosts[agreementCount].StartDate = agreementStartDate;
                                DateTime agreementBillDate = Convert.ToDateTime(agreementReader["BillDate"].ToString());
                                agreementPosts[agreementCount].BillDate = agreementBillDate;
                                agreementPosts[agreementCount].Canceled = Convert.ToBoolean(agreementReader["Canceled"].ToString());
                                DateTime agreementCanceledDate = Convert.ToDateTime(agreementReader["CanceledDate"].ToString());
                                agreementPosts[agreementCount].CanceledDate = agreementCanceledDate;
                                agreementPosts[agreementCount].KeepBilling = Convert.ToBoolean(agreementReader["KeepBilling"].ToString());
                                agreementPosts[agreementCount].Currency = agreementReader["Currency"].ToString();
                                // The offer link is carried only while the agreement has never
                                // been billed, so only its first bill refers to the offer.
                                if (!Convert.ToBoolean(agreementReader["Billed"].ToString()))
                                {
                                    agreementPosts[agreementCount].OfferID = agreementReader["OfferID"].ToString();
                                }
                                else
                                {
                                    agreementPosts[agreementCount].OfferID = "";
                                }
                                // A customer marked NoVat gets an empty VAT text and 0 percent on
                                // every post, whatever the template's VAT row says.
                                if (!Convert.ToBoolean(agreementReader["NoVat"].ToString()))
                                {
                                    agreementPosts[agreementCount].VatText = agreementReader["VatText"].ToString();
                                    agreementPosts[agreementCount].VatPercent = Convert.ToSingle(agreementReader["VatPercent"].ToString());
                                }
                                else
                                {
                                    agreementPosts[agreementCount].VatText = "";
                                    agreementPosts[agreementCount].VatPercent = 0f;
                                }
                                // The customer schedule values travel with the post so that
                                // CreateIndividualBill receives them along with the customer data.
                                agreementPosts[agreementCount].CustomerSchedule = customerSchedule;
                                agreementPosts[agreementCount].CustomerIntervall = Convert.ToInt16(agreementReader["CustomerBillIntervall"].ToString());
                                agreementPosts[agreementCount].CustomerBillDate = customerBillDate;
                                // From here on the code works through post, the element just
                                // filled.
                                AgreementPosts post = agreementPosts[agreementCount];
                                // Shortened last period. If the next bill would reach past
                                // StartDate + Length months and the agreement will end,
                                // BillIntervallDays becomes the days left. With Length 12,
                                // interval 3 and BillDate at month 10, the sum 13 passes 12, and
                                // the figure is the days from month 10 to month 12, for example 61
                                // for a 31-day and a 30-day month.
                                DateTime agreementEnd = post.StartDate.AddMonths(post.Length);
                                // Strictly greater: a bill whose interval ends exactly on the
                                // period end, such as BillDate at month 9 with interval 3, keeps
                                // its full month interval.
                                if (post.BillDate.AddMonths(post.BillIntervall) > agreementEnd)
                                {
                                    bool canceledInTime = false;
                                    if (post.Canceled)
                                    {
                                        // A cancellation counts only if it was made by StartDate +
                                        // (Length - CancelTime) months. With Length 12 and
                                        // CancelTime 3 it must be dated no later than month 9, or
                                        // the agreement runs on as if not canceled.
                                        DateTime cancelLimit = post.StartDate.AddMonths(post.Length - post.CancelTime);
                                        canceledInTime = post.CanceledDate <= cancelLimit;
                                    }
                                    // A renewing agreement that was not canceled in time keeps its
                                    // full month interval, because it continues into the next
                                    // period.
                                    if (canceledInTime || !post.Renew)
                                    {
                                        DateTime periodEnd = post.StartDate.AddMonths(post.Length);
                                        TimeSpan remaining = periodEnd - post.BillDate;
                                        // TimeSpan.Days is the whole-day part of the difference
                                        // and is stored as a short.
                                        post.BillIntervallDays = (short) remaining.Days;
                                    }
                                }
                                // Once BillDate has reached the contract end, the agreement is
                                // either terminated or renewed. A cancellation in time or Renew
                                // false terminates it; otherwise it is renewed.
                                DateTime contractEnd = post.StartDate.AddMonths(post.Length);
                                if (post.BillDate >= contractEnd)
                                {
                                    if (post.Canceled)
                                    {
                                        DateTime terminateLimit = post.StartDate.AddMonths(post.Length - post.CancelTime);
                                        if (post.CanceledDate <= terminateLimit)
                                        {
                                            post.ShouldBeTerminated = true;
                                        }
                                    }
                                    // A non-renewing agreement ends at its contract end whether or
                                    // not it was canceled.
                                    if (!post.Renew)
                                    {
                                        post.ShouldBeTerminated = true;
                                    }
                                    // Renewal happens only when termination was not decided by
                                    // either rule above.
                                    if (post.Renew && !post.ShouldBeTerminated)
                                    {
                                        post.ShouldBeRenewed = true;
                                    }
                                }
                                // KeepBilling overrides termination, so the agreement is billed
                                // again. ShouldBeRenewed is not set by this row's checks in this
                                // case, so its start date is not moved forward.
                                if (post.ShouldBeTerminated && post.KeepBilling)
                                {
                                    post.ShouldBeTerminated = false;
                                }
                                // Advanced only after a row is kept, which keeps the array
                                // gap-free for the loops that stop at the first empty ID.
                                agreementCount++;
                            }
                        }
                    }
                    catch (SqlException exception)
                    {
                        // Any SQL failure while reading agreements ends the whole run. Later in
                        // the method the same pattern applies after posts may already be written,
                        // and this method does not undo earlier inserts or updates.
                        SqlExceptionError(exception);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // First pass over the kept agreements: get a bill ID for each one that is not
                    // being terminated. The 0 < Length test guards the read of slot 0.
                    int postIndex = 0;
                    if (0 < agreementPosts.Length)
                    {
                        while (!string.IsNullOrEmpty(agreementPosts[postIndex].OrderAgreementID))
                        {
                            string statusText = "";
                            if (selectedLanguage == "en")
                            {
                                statusText = "Billing contracts";
                            }
                            else if (selectedLanguage == "no")
                            {
                                statusText = "Fakturerer avtaler";
                            }
                            else if (selectedLanguage == "de")
                            {
                                statusText = "Fakturerer aftaler";
                            }
                            else if (selectedLanguage == "fi")
                            {
                                statusText = "Laskutus";
                            }
                            else
                            {
                                statusText = "Fakturerar avtal";
                            }
                            // Shown one-based: the first post is reported as 1.
                            int postNumberShown = postIndex + 1;
                            WaitFormUpdateText(statusText + ": " + postNumberShown);
                            AgreementPosts post = agreementPosts[postIndex];
                            // An agreement due for termination gets no bill, so its BillID stays
                            // unset and no post row is inserted for it in the next loop.
                            if (!post.ShouldBeTerminated)
                            {
                                // CreateIndividualBill receives the customer, the offer ID, the
                                // currency and the schedule data, and its return value becomes the
                                // BillID written on the post row.
                                string billID = CreateIndividualBill(finalBill, post.CustomerID, post.OfferID, post.Currency, post.CustomerNumber, post.OrganisationNumber, post.TermDays, post.CustomerSchedule, post.CustomerBillDate, post.CustomerIntervall);
                                agreementPosts[postIndex].BillID = billID;
                            }
                            postIndex++;
                            // Stops at the array's end when all slots are filled, since then no
                            // empty ID is left to end the while condition.
                            if (postIndex >= agreementPosts.Length)
                            {
                                break;
                            }
                        }
                    }
                    // Second pass: insert a post row for each billed agreement, then update the
                    // agreement itself. The condition checks the bounds before reading the slot.
                    for (int agreementIndex = 0; (agreementIndex < agreementPosts.Length) && !string.IsNullOrEmpty(agreementPosts[agreementIndex].OrderAgreementID); agreementIndex++)
                    {
                        AgreementPosts billedPost = agreementPosts[agreementIndex];
                        if (!billedPost.ShouldBeTerminated)
                        {
                            // When a day count was set for a shortened period, the post is stored
                            // with a month interval of 0 alongside BillIntervallDays; otherwise it
                            // carries the agreement's month interval.
                            short billIntervall;
                            if (billedPost.BillIntervallDays < 1)
                            {
                                billIntervall = billedPost.BillIntervall;
                            }
                            else
                            {
                                billIntervall = 0;
                            }
                            DateTime postStartDate;
                            // A renewed agreement's post starts one contract length later. With
                            // Length 12 the post starts 12 months after the old StartDate.
                            if (billedPost.ShouldBeRenewed)
                            {
                                postStartDate = billedPost.StartDate.AddMonths(billedPost.Length);
                            }
                            else
                            {
                                postStartDate = billedPost.StartDate;
                            }
                            try
                            {
                                SqlCommand postCommand = new SqlCommand {
                                    Connection = connection,
                                    CommandType = CommandType.Text
                                };
                                // Each post row gets its own number from GetNewPostNumber, and it
                                // is fetched before the connection is opened.
                                string postNumber = GetNewPostNumber();
                                postCommand.CommandText = string.Format("INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)", Name);
                                postCommand.Parameters.AddWithValue("@BillID", billedPost.BillID ?? "");
                                postCommand.Parameters.AddWithValue("@OrderAgreementID", billedPost.OrderAgreementID);
                                postCommand.Parameters.AddWithValue("@TemplateAgreementID", billedPost.TemplateAgreementID ?? "");
                                postCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                                // Numbers are sent as text with any comma replaced by a dot. Under
                                // a culture with a decimal comma, 12.5 renders as "12,5" and is
                                // sent as "12.5".
                                postCommand.Parameters.AddWithValue("@Amount", billedPost.Amount.ToString().Replace(",", "."));
                                postCommand.Parameters.AddWithValue("@Price", billedPost.Price.ToString().Replace(",", "."));
                                postCommand.Parameters.AddWithValue("@Discount", billedPost.Discount.ToString().Replace(",", "."));
                                postCommand.Parameters.AddWithValue("@VatText", billedPost.VatText ?? "");
                                postCommand.Parameters.AddWithValue("@VatPercent", billedPost.VatPercent.ToString().Replace(",", "."));
                                postCommand.Parameters.AddWithValue("@Length", billedPost.Length.ToString().Replace(",", "."));
                                postCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.ToString().Replace(",", "."));
                                postCommand.Parameters.AddWithValue("@BillIntervallDays", billedPost.BillIntervallDays.ToString().Replace(",", "."));
                                postCommand.Parameters.AddWithValue("@Description", billedPost.Description ?? "");
                                // Dates are passed as text: ConvertToSqlDate for StartDate and
                                // BillDate, ConvertToSqlDateTime for the two stamps.
                                postCommand.Parameters.AddWithValue("@StartDate", ConvertToSqlDate(postStartDate));
                                postCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billedPost.BillDate));
                                postCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                                postCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                                postCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                                postCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                                connection.Open();
                                postCommand.ExecuteReader();
                                // Counts every post row inserted, across agreements, services and
                                // fees. This method only adds to it and never resets it.
                                countBillsModified++;
                            }
                            catch (SqlException exception2)
                            {
                                SqlExceptionError(exception2);
                                return false;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                        // A terminated agreement only gets Terminated = 'True'; its BillDate and
                        // StartDate stay as they were.
                        string updateValues = "";
                        if (billedPost.ShouldBeTerminated)
                        {
                            updateValues = "Terminated = 'True'";
                        }
                        else
                        {
                            // BillDate always moves forward by the full month interval, even when
                            // the post was shortened to a day count. With interval 3, the next
                            // BillDate is three months later.
                            DateTime nextBillDate = billedPost.BillDate.AddMonths(billedPost.BillIntervall);
                            updateValues = "BillDate = '" + ConvertToSqlDate(nextBillDate) + "'";
                            updateValues = updateValues + ", Billed = 'True'";
                            // Renewal moves StartDate forward by Length months, matching the start
                            // date used on the post just inserted.
                            if (billedPost.ShouldBeRenewed)
                            {
                                DateTime renewedStartDate = billedPost.StartDate.AddMonths(billedPost.Length);
                                updateValues = updateValues + ", StartDate = '" + ConvertToSqlDate(renewedStartDate) + "' ";
                            }
                        }
                        try
                        {
                            SqlCommand updateCommand = new SqlCommand {
                                Connection = connection,
                                CommandType = CommandType.Text
                            };
                            string updateCommandText = "";
                            // The SET clause is assembled from fixed text and formatted dates; the
                            // row is chosen through the @OrderAgreementID parameter.
                            updateCommandText = "UPDATE OrderAgreement SET " + updateValues + " WHERE OrderAgreementID = @OrderAgreementID";
                            updateCommand.CommandText = string.Format(updateCommandText, Name);
                            updateCommand.Parameters.AddWithValue("@OrderAgreementID", billedPost.OrderAgreementID);
                            connection.Open();
                            updateCommand.ExecuteNonQuery();
                        }
                        catch (SqlException exception3)
                        {
                            SqlExceptionError(exception3);
                            return false;
                        }
                        finally
                        {
                            connection.Close();
                        }
                    }
                    // Ends the contract case; the service phase below runs for every license type.
                    break;
            }
            // Same customer filter, pointed at OrderService, reusing the customerID parameter
            // value.
            if (!string.IsNullOrEmpty(customerID))
            {
                customerFilter = " AND OrderService.CustomerID = @CustomerID";
            }
            try
            {
                SqlCommand serviceCommand = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string serviceCommandText = "";
                DateTime serviceBillDate = dateTimePickerBillDate.Value;
                // Picks active, non-offer, non-terminated, not yet billed service orders whose
                // BillDate is on or before the picked date. The month, days-before and exception
                // rules do not apply to services.
                string[] serviceQuery = new string[] { "SELECT OrderService.OrderServiceID,OrderService.CustomerID,OrderService.OrderNumber,OrderService.TemplateServiceID,OrderService.Amount,OrderService.Price,OrderService.Discount,OrderService.OrderDate,OrderService.BillDate,OrderService.Billed,OrderService.Description,OrderService.Other,OrderService.OfferID,TemplateService.Currency,Vat.Text AS VatText,Vat.Vat AS VatPercent,Customer.CustomerID,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.NoVat,Customer.BillScheme AS 'CustomerBillScheme',Customer.BillIntervall AS 'CustomerBillIntervall',Customer.BillDate AS 'CustomerBillDate',Term.Days AS TermDays FROM OrderService, Customer, TemplateService, Vat, Term WHERE Customer.CustomerID = OrderService.CustomerID AND Customer.TermID = Term.TermID AND TemplateService.TemplateServiceID = OrderService.TemplateServiceID AND TemplateService.VatID = Vat.VatID AND OrderService.Active = 'True' AND OrderService.Offer = 'False' AND OrderService.Terminated = 'False' AND OrderService.Billed = 'False' AND OrderService.BillDate <= '", ConvertToSqlDate(serviceBillDate), "'", customerIgnoreFilter, customerFilter };
                serviceCommandText = string.Concat(serviceQuery);
                serviceCommand.CommandText = string.Format(serviceCommandText, Name);
                if (!string.IsNullOrEmpty(customerID))
                {
                    serviceCommand.Parameters.AddWithValue("@CustomerID", customerID);
                }
                connection.Open();
                SqlDataReader serviceReader = serviceCommand.ExecuteReader();
                int serviceCount = 0;
                bool serviceCustomerSchedule = false;
                DateTime serviceCustomerBillDate = DateTime.Now;
                if (serviceReader.HasRows)
                {
                    while (serviceReader.Read())
                    {
                        string statusText = "";
                        if (selectedLanguage == "en")
                        {
                            statusText = "Checking orders";
                        }
                        else if (selectedLanguage == "no")
                        {
                            statusText = "Kontrollerer ordrer";
                        }
                        else if (selectedLanguage == "de")
                        {
                            statusText = "Kontrollerer ordrer";
                        }
                        else if (selectedLanguage == "fi")
                        {
                            statusText = "Tilausten tarkistaminen";
                        }
                        else
                        {
                            statusText = "Kontrollerar ordrar";
                        }
                        WaitFormUpdateText(statusText + ": " + serviceReader["OrderNumber"].ToString());
                        serviceCustomerSchedule = Convert.ToBoolean(serviceReader["CustomerBillScheme"].ToString());
                        serviceCustomerBillDate = Convert.ToDateTime(serviceReader["CustomerBillDate"].ToString());
                        // The ignored-customer list is consulted only for customers without their
                        // own schedule.
                        bool ignoredCustomer = false;
                        if (!serviceCustomerSchedule)
                        {
                            for (int ignoredIndex = 0; ignoredIndex < ignoredCustomers.Length; ignoredIndex++)
                            {
                                if (ignoredCustomers[ignoredIndex] == serviceReader["CustomerID"].ToString())
                                {
                                    ignoredCustomer = true;
                                    break;
                                }
                            }
                        }
                        // A scheduled customer's services need CustomerBillDate strictly before
                        // the picked date, whereas agreements accept equal dates. With
                        // CustomerBillDate equal to the picked value, the agreements are billed
                        // and the services wait.
                        if (serviceCustomerSchedule)
                        {
                            DateTime scheduleBillDate = dateTimePickerBillDate.Value;
                            if (!(serviceCustomerBillDate < scheduleBillDate))
                            {
                                continue;
                            }
                        }
                        else if (ignoredCustomer)
                        {
                            continue;
                        }
                        // Any kept service row marks the run as having billed something.
                        billsCreated = true;
                        servicePosts[serviceCount].OrderServiceID = serviceReader["OrderServiceID"].ToString();
                        servicePosts[serviceCount].CustomerID = serviceReader["CustomerID"].ToString();
                        servicePosts[serviceCount].CustomerNumber = serviceReader["CustomerNumber"].ToString();
                        servicePosts[serviceCount].OrganisationNumber = serviceReader["OrganisationNumber"].ToString();
                        servicePosts[serviceCount].TermDays = Convert.ToInt16(serviceReader["TermDays"].ToString());
                        servicePosts[serviceCount].TemplateServiceID = serviceReader["TemplateServiceID"].ToString();
                        servicePosts[serviceCount].Amount = Convert.ToDouble(serviceReader["Amount"].ToString());
                        servicePosts[serviceCount].Price = Convert.ToDouble(serviceReader["Price"].ToString());
                        servicePosts[serviceCount].Discount = Convert.ToDouble(serviceReader["Discount"].ToString());
                        servicePosts[serviceCount].Currency = serviceReader["Currency"].ToString();
                        // Copied without the Billed check used for agreements, since the query
                        // already limits services to rows with Billed = 'False'.
                        servicePosts[serviceCount].OfferID = serviceReader["OfferID"].ToString();
                        if (!Convert.ToBoolean(serviceReader["NoVat"].ToString()))
                        {
                            servicePosts[serviceCount].VatText = serviceReader["VatText"].ToString();
                            servicePosts[serviceCount].VatPercent = Convert.ToSingle(serviceReader["VatPercent"].ToString());
                        }
                        else
                        {
                            servicePosts[serviceCount].VatText = "";
                            servicePosts[serviceCount].VatPercent = 0f;
                        }
                        servicePosts[serviceCount].Description = serviceReader["Description"].ToString();
                        DateTime serviceOrderBillDate = Convert.ToDateTime(serviceReader["BillDate"].ToString());
                        servicePosts[serviceCount].BillDate = serviceOrderBillDate;
                        servicePosts[serviceCount].CustomerSchedule = serviceCustomerSchedule;
                        servicePosts[serviceCount].CustomerIntervall = Convert.ToInt16(serviceReader["CustomerBillIntervall"].ToString());
                        servicePosts[serviceCount].CustomerBillDate = serviceCustomerBillDate;
                        serviceCount++;
                    }
                }
            }
            catch (SqlException exception4)
            {
                SqlExceptionError(exception4);
                return false;
            }
            finally
            {
                connection.Close();
            }
            int serviceBillIndex = 0;
            if (0 < servicePosts.Length)
            {
                // One CreateIndividualBill call per service, in query order; the returned ID is
                // kept for the post insert below.
                while (!string.IsNullOrEmpty(servicePosts[serviceBillIndex].OrderServiceID))
                {
                    string statusText = "";
                    if (selectedLanguage == "en")
                    {
                        statusText = "Billing orders";
                    }
                    else if (selectedLanguage == "no")
                    {
                        statusText = "Fakturerer ordrer";
                    }
                    else if (selectedLanguage == "de")
                    {
                        statusText = "Fakturerer ordrer";
                    }
                    else if (selectedLanguage == "fi")
                    {
                        statusText = "Laskutus";
                    }
                    else
                    {
                        statusText = "Fakturerar ordrar";
                    }
                    int postNumberShown = serviceBillIndex + 1;
                    WaitFormUpdateText(statusText + ": " + postNumberShown);
                    ServicePosts servicePost = servicePosts[serviceBillIndex];
                    // Services pass their own offer ID; fees below pass an empty one.
                    string billID = CreateIndividualBill(finalBill, servicePost.CustomerID, servicePost.OfferID, servicePost.Currency, servicePost.CustomerNumber, servicePost.OrganisationNumber, servicePost.TermDays, servicePost.CustomerSchedule, servicePost.CustomerBillDate, servicePost.CustomerIntervall);
                    servicePosts[serviceBillIndex].BillID = billID;
                    serviceBillIndex++;
                    if (serviceBillIndex >= servicePosts.Length)
                    {
                        break;
                    }
                }
            }
            // Second pass over the services: insert the ServicePost and mark the order billed, one
            // service at a time, each with its own open and close of the connection.
            for (int serviceIndex = 0; (serviceIndex < servicePosts.Length) && !string.IsNullOrEmpty(servicePosts[serviceIndex].OrderServiceID); serviceIndex++)
            {
                string statusText = "";
                if (selectedLanguage == "en")
                {
                    statusText = "Billing orders";
                }
                else if (selectedLanguage == "no")
                {
                    statusText = "Fakturerer ordrer";
                }
                else if (selectedLanguage == "de")
                {
                    statusText = "Fakturerer ordrer";
                }
                else if (selectedLanguage == "fi")
                {
                    statusText = "Laskutus";
                }
                else
                {
                    statusText = "Fakturerar ordrar";
                }
                int postNumberShown = serviceIndex + 1;
                WaitFormUpdateText(statusText + ": " + postNumberShown);
                ServicePosts billedService = servicePosts[serviceIndex];
                try
                {
                    SqlCommand postCommand = new SqlCommand {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    // The post number is fetched per row, exactly as for agreement posts.
                    string postNumber = GetNewPostNumber();
                    postCommand.CommandText = string.Format("INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)", Name);
                    postCommand.Parameters.AddWithValue("@BillID", billedService.BillID ?? "");
                    postCommand.Parameters.AddWithValue("@OrderServiceID", billedService.OrderServiceID);
                    postCommand.Parameters.AddWithValue("@TemplateServiceID", billedService.TemplateServiceID ?? "");
                    postCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                    postCommand.Parameters.AddWithValue("@Amount", billedService.Amount.ToString().Replace(",", "."));
                    postCommand.Parameters.AddWithValue("@Price", billedService.Price.ToString().Replace(",", "."));
                    postCommand.Parameters.AddWithValue("@Discount", billedService.Discount.ToString().Replace(",", "."));
                    postCommand.Parameters.AddWithValue("@VatText", billedService.VatText ?? "");
                    postCommand.Parameters.AddWithValue("@VatPercent", billedService.VatPercent.ToString().Replace(",", "."));
                    postCommand.Parameters.AddWithValue("@Description", billedService.Description ?? "");
                    postCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(billedService.BillDate));
                    postCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                    postCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                    postCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                    postCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                    connection.Open();
                    postCommand.ExecuteReader();
                    countBillsModified++;
                }
                catch (SqlException exception5)
                {
                    SqlExceptionError(exception5);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
                try
                {
                    SqlCommand updateCommand = new SqlCommand {
                        Connection = connection,
                        CommandType = CommandType.Text
                    };
                    string updateCommandText = "";
                    // Marking the order billed keeps the next run's query, which requires Billed =
                    // 'False', from billing it again.
                    updateCommandText = "UPDATE OrderService SET Billed = 'True' WHERE OrderServiceID = @OrderServiceID";
                    updateCommand.CommandText = string.Format(updateCommandText, Name);
                    updateCommand.Parameters.AddWithValue("@OrderServiceID", billedService.OrderServiceID);
                    connection.Open();
                    updateCommand.ExecuteNonQuery();
                }
                catch (SqlException exception6)
                {
                    SqlExceptionError(exception6);
                    return false;
                }
                finally
                {
                    connection.Close();
                }
            }
            // Retargets the customer filter at OrderFee for the fee query.
            if (!string.IsNullOrEmpty(customerID))
            {
                customerFilter = " AND OrderFee.CustomerID = @CustomerID";
            }
            try
            {
                SqlCommand feeCommand = new SqlCommand {
                    Connection = connection,
                    CommandType = CommandType.Text
                };
                string feeCommandText = "";
                DateTime feeBillDate = dateTimePickerBillDate.Value;
                // Fee orders have no Amount, Discount or Offer columns here: only active,
                // non-terminated, unbilled fees with a BillDate on or before the picked date are
                // read.
                string[] feeQuery = new string[] { "SELECT OrderFee.OrderFeeID,OrderFee.CustomerID,OrderFee.OrderNumber,OrderFee.TemplateFeeID,OrderFee.Price,OrderFee.OrderDate,OrderFee.BillDate,OrderFee.Billed,OrderFee.Description,OrderFee.BillFee,OrderFee.Other,TemplateFee.Currency,Vat.Text AS VatText,Vat.Vat AS VatPercent,Customer.CustomerNumber,Customer.OrganisationNumber,Customer.NoVat,Customer.BillScheme AS 'CustomerBillScheme',Customer.BillIntervall AS 'CustomerBillIntervall',Customer.BillDate AS 'CustomerBillDate',Term.Days AS TermDays FROM OrderFee, Customer, TemplateFee, Vat, Term WHERE Customer.CustomerID = OrderFee.CustomerID AND Customer.TermID = Term.TermID AND TemplateFee.TemplateFeeID = OrderFee.TemplateFeeID AND TemplateFee.VatID = Vat.VatID AND OrderFee.Active = 'True' AND OrderFee.Terminated = 'False' AND OrderFee.Billed = 'False' AND OrderFee.BillDate <= '", ConvertToSqlDate(feeBillDate), "'", customerIgnoreFilter, customerFilter };
                feeCommandText = string.Concat(feeQuery);
                feeCommand.CommandText = string.Format(feeCommandText, Name);
                if (!string.IsNullOrEmpty(customerID))
                {
                    feeCommand.Parameters.AddWithValue("@CustomerID", customerID);
                }
                connection.Open();
                SqlDataReader feeReader = feeCommand.ExecuteReader();
                int feeCount = 0;
                bool feeCustomerSchedule = false;
                DateTime feeCustomerBillDate = DateTime.Now;
                if (feeReader.HasRows)
                {
                    while (feeReader.Read())
                    {
                        // Same schedule and ignore logic as the service loop, including the strict
                        // comparison of CustomerBillDate with the picked date.
                        feeCustomerSchedule = Convert.ToBoolean(feeReader["CustomerBillScheme"].ToString());
                        feeCustomerBillDate = Convert.ToDateTime(feeReader["CustomerBillDate"].ToString());
                        bool ignoredCustomer = false;
                        if (!feeCustomerSchedule)
                        {
                            for (int ignoredIndex = 0; ignoredIndex < ignoredCustomers.Length; ignoredIndex++)
                            {
                                if (ignoredCustomers[ignoredIndex] == feeReader["CustomerID"].ToString())
                                {
                                    ignoredCustomer = true;
                                    break;
                                }
                            }
                        }
                        if (feeCustomerSchedule)
                        {
                            DateTime scheduleBillDate = dateTimePickerBillDate.Value;
                            if (!(feeCustomerBillDate < scheduleBillDate))
                            {
                                continue;
                            }
                        }
                        else if (ignoredCustomer)
                        {
                            continue;
                        }
                        // Collecting a fee does not mark billsCreated; that happens only once the
                        // fee is actually billed below.
                        feePosts[feeCount].OrderFeeID = feeReader["OrderFeeID"].ToString();
                        feePosts[feeCount].CustomerID = feeReader["CustomerID"].ToString();
                        feePosts[feeCount].CustomerNumber = feeReader["CustomerNumber"].ToString();
                        feePosts[feeCount].OrganisationNumber = feeReader["OrganisationNumber"].ToString();
                        feePosts[feeCount].TermDays = Convert.ToInt16(feeReader["TermDays"].ToString());
                        feePosts[feeCount].TemplateFeeID = feeReader["TemplateFeeID"].ToString();
                        feePosts[feeCount].Price = Convert.ToDouble(feeReader["Price"].ToString());
                        feePosts[feeCount].Currency = feeReader["Currency"].ToString();
                        if (!Convert.ToBoolean(feeReader["NoVat"].ToString()))
                        {
                            feePosts[feeCount].VatText = feeReader["VatText"].ToString();
                            feePosts[feeCount].VatPercent = Convert.ToSingle(feeReader["VatPercent"].ToString());
                        }
                        else
                        {
                            feePosts[feeCount].VatText = "";
                            feePosts[feeCount].VatPercent = 0f;
                        }
                        feePosts[feeCount].Description = feeReader["Description"].ToString();
                        feePosts[feeCount].BillFee = Convert.ToBoolean(feeReader["BillFee"].ToString());
                        DateTime feeOrderBillDate = Convert.ToDateTime(feeReader["BillDate"].ToString());
                        feePosts[feeCount].BillDate = feeOrderBillDate;
                        feePosts[feeCount].CustomerSchedule = feeCustomerSchedule;
                        feePosts[feeCount].CustomerIntervall = Convert.ToInt16(feeReader["CustomerBillIntervall"].ToString());
                        feePosts[feeCount].CustomerBillDate = feeCustomerBillDate;
                        feeCount++;
                    }
                }
            }
            catch (SqlException exception7)
            {
                SqlExceptionError(exception7);
                return false;
            }
            finally
            {
                connection.Close();
            }
            // In a normal run a fee is billed only if its customer already has an active bill that
            // is neither billed nor terminated. DoThis records that. This loop stops at the first
            // empty CustomerID.
            if (!finalBill)
            {
                for (int feeIndex = 0; (feeIndex < feePosts.Length) && !string.IsNullOrEmpty(feePosts[feeIndex].CustomerID); feeIndex++)
                {
                    try
                    {
                        SqlCommand billCommand = new SqlCommand {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        string billCommandText = "";
                        // Run once per fee, so several fees of one customer repeat the same
                        // lookup.
                        billCommandText = "SELECT BillID FROM Bill WHERE Active = 'True' AND Billed = 'False' AND Terminated = 'False' AND CustomerID = @CustomerID";
                        billCommand.CommandText = string.Format(billCommandText, Name);
                        billCommand.Parameters.AddWithValue("@CustomerID", feePosts[feeIndex].CustomerID);
                        connection.Open();
                        SqlDataReader billReader = billCommand.ExecuteReader();
                        if (billReader.HasRows)
                        {
                            billReader.Read();
                            // Only whether such a row exists is used; the BillID that was read is
                            // not stored.
                            feePosts[feeIndex].DoThis = true;
                        }
                    }
                    catch (SqlException exception9)
                    {
                        SqlExceptionError(exception9);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            // Final pass over the fees: stops at the end of the array or at the first empty
            // OrderFeeID.
            int feeBillIndex = 0;
            while ((feeBillIndex < feePosts.Length) && !string.IsNullOrEmpty(feePosts[feeBillIndex].OrderFeeID))
            {
                FeePosts feePost = feePosts[feeBillIndex];
                // Fees without an open bill are left with Billed = 'False', so a later run picks
                // them up again.
                if (feePost.DoThis || finalBill)
                {
                    // No offer ID is passed for fees, and the result becomes the fee post's
                    // BillID.
                    string billID = CreateIndividualBill(finalBill, feePost.CustomerID, "", feePost.Currency, feePost.CustomerNumber, feePost.OrganisationNumber, feePost.TermDays, feePost.CustomerSchedule, feePost.CustomerBillDate, feePost.CustomerIntervall);
                    feePosts[feeBillIndex].BillID = billID;
                    try
                    {
                        SqlCommand postCommand = new SqlCommand {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        string postNumber = GetNewPostNumber();
                        // Same parameter pattern as the other post inserts, plus the fee's BillFee
                        // flag; BillRemindID is written as the literal '-1'.
                        postCommand.CommandText = string.Format("INSERT INTO [FeePost] ([Active],[BillID],[BillRemindID],[OrderFeeID],[TemplateFeeID],[Number],[Price],[VatText],[VatPercent],[Description],[BillFee],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, '-1', @OrderFeeID, @TemplateFeeID, @Number, @Price, @VatText, @VatPercent, @Description, @BillFee, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)", Name);
                        postCommand.Parameters.AddWithValue("@BillID", feePosts[feeBillIndex].BillID ?? "");
                        postCommand.Parameters.AddWithValue("@OrderFeeID", feePosts[feeBillIndex].OrderFeeID);
                        postCommand.Parameters.AddWithValue("@TemplateFeeID", feePosts[feeBillIndex].TemplateFeeID ?? "");
                        postCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                        postCommand.Parameters.AddWithValue("@Price", feePosts[feeBillIndex].Price.ToString().Replace(",", "."));
                        postCommand.Parameters.AddWithValue("@VatText", feePosts[feeBillIndex].VatText ?? "");
                        postCommand.Parameters.AddWithValue("@VatPercent", feePosts[feeBillIndex].VatPercent.ToString().Replace(",", "."));
                        postCommand.Parameters.AddWithValue("@Description", feePosts[feeBillIndex].Description ?? "");
                        // bool.ToString yields "True" or "False", the same text the queries
                        // compare flag columns against.
                        postCommand.Parameters.AddWithValue("@BillFee", feePosts[feeBillIndex].BillFee.ToString());
                        postCommand.Parameters.AddWithValue("@BillDate", ConvertToSqlDate(feePosts[feeBillIndex].BillDate));
                        postCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreated));
                        postCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateModified));
                        postCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                        postCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                        connection.Open();
                        postCommand.ExecuteReader();
                        countBillsModified++;
                    }
                    catch (SqlException exception10)
                    {
                        SqlExceptionError(exception10);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    try
                    {
                        SqlCommand updateCommand = new SqlCommand {
                            Connection = connection,
                            CommandType = CommandType.Text
                        };
                        string updateCommandText = "";
                        // Marking the fee billed removes it from the next run's query, which
                        // requires Billed = 'False'.
                        updateCommandText = "UPDATE OrderFee SET Billed = 'True' WHERE OrderFeeID = @OrderFeeID";
                        updateCommand.CommandText = string.Format(updateCommandText, Name);
                        updateCommand.Parameters.AddWithValue("@OrderFeeID", feePosts[feeBillIndex].OrderFeeID);
                        connection.Open();
                        updateCommand.ExecuteNonQuery();
                    }
                    catch (SqlException exception11)
                    {
                        SqlExceptionError(exception11);
                        return false;
                    }
                    finally
                    {
                        connection.Close();
                    }
                    // Set only after the fee's post and update have both succeeded.
                    billsCreated = true;
                }
                feeBillIndex++;
            }
            // True when at least one agreement or service row was kept or one fee was billed.
            // False when nothing qualified or when an SqlException ended the run early.
            return billsCreated;
        }
    }
}
