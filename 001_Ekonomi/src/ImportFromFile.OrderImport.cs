/*
 * Turns one row of an imported ListView into a new agreement, service or fee order in the SQL
 * database, and writes a log line for the skip, no-match and success outcomes. OrderSaveNew reads
 * cells by column positions held in form fields, where a negative position means the column is not
 * mapped. It finds the customer and then the template through a chain of lookups, and each lookup
 * is tried only while no match has been found. Template values act as defaults that mapped cells
 * override; then an order number is chosen and the row is inserted, and service orders also get a
 * linked Stock row. All queries share one connection that is opened just before each command and
 * closed in that command's finally block.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class ImportFromFile : System.Windows.Forms.Form
    {
        /// <summary>
        /// Imports the row at listIndex as one order of the kind named by localImportType. Returns
        /// 1 when the order was written and 0 when the row was skipped, no customer or template
        /// matched, or a database error occurred. The skip and no-match exits write their reason to
        /// logFile first, while SQL errors are handed to SqlExceptionError. Values stay strings
        /// until the insert, where the Get...FromString helpers convert them.
        /// </summary>
        private int OrderSaveNew(ListView listView, int listIndex, string logFile, string localImportType)
        {
            ListViewItem item = listView.Items[listIndex];
            // One connection serves every lookup and insert below. Each block opens it right
            // before executing and closes it in its finally, so the next block can open it again;
            // opening an already open SqlConnection would throw.
            SqlConnection connection = ConnectToDatabase(databaseConnection2);
            // Collects each cell text used in a lookup, followed by three spaces, so the not-found
            // log lines can show what was searched. The Trim on those log lines removes the
            // trailing spaces.
            string searchedFor = "";

            // Customer fields stay empty until a lookup matches. An empty customerId tells later
            // lookups to run and tells the import to stop when all lookups are done.
            string customerId = "";
            string customerName = "";
            string customerNumber = "";
            string organisationNumber = "";
            // Taken from the customer's Price column and later passed to SelectTemplatePrice to
            // choose which template price tier applies.
            string priceLevel = "";

            string templateId = "";
            string templateNumber = "";
            string templateName = "";
            string supplier = "";
            string description = "";
            string price = "";
            string billFee = "";
            string interest = "";
            // Agreement terms start at 1 and are replaced only by an agreement template or by
            // mapped cells. Only the agreement insert writes them, so for services and fees these
            // values go unused.
            string length = "1";
            string billIntervall = "1";
            string cancelTime = "1";
            string renew = "";
            string updatePrice = "";

            // When the Import column is mapped, it must read as true for the row to go on, and a
            // true Do not import column stops the row. Either check logs the cell text and returns
            // 0 before any database work.
            if (indexImport >= 0 && !GetBooleanFromString(item.SubItems[indexImport].Text))
            {
                AddRowToLogFile(logFile, "Import = " + item.SubItems[indexImport].Text + " - Import canceled");
                return 0;
            }
            if (indexDontImport >= 0 && GetBooleanFromString(item.SubItems[indexDontImport].Text))
            {
                AddRowToLogFile(logFile, "Do not import = " + item.SubItems[indexDontImport].Text + " - Import canceled");
                return 0;
            }

            // Shared prefix for all three customer lookups. It ends in AND so each lookup appends
            // just its own condition, and it limits matches to customers that are active and not
            // inactivated.
            string customerSelect = "SELECT CustomerID,Name,CustomerNumber,OrganisationNumber,Price FROM Customer WHERE Active = 'True' AND Inactivated = 'False' AND ";

            // First attempt: match by customer number. The cell text is added to searchedFor even
            // when it strips to nothing, but no query runs in that case.
            if (indexOrder_CUSTOMERID_FROM_NUMBER >= 0)
            {
                string cellText = item.SubItems[indexOrder_CUSTOMERID_FROM_NUMBER].Text;
                // Removing separators lets formatted input match a digits-only value, e.g. '10
                // 023-4' becomes '100234'.
                string number = StripNumberSeparators(cellText);
                searchedFor += cellText + "   ";
                if (number != "")
                {
                    try
                    {
                        // A fresh command per lookup keeps parameters added in earlier blocks out
                        // of this query.
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = CommandType.Text;
                        // Comparing against both the stripped number and the trimmed original text
                        // finds the customer whether the column stores bare digits or the
                        // formatted form.
                        string query = customerSelect + "( CustomerNumber = @number OR CustomerNumber = @text )";
                        command.Parameters.AddWithValue("@number", number);
                        command.Parameters.AddWithValue("@text", LimitLength(cellText.Trim(), 9999));
                        connection.Open();
                        command.CommandText = string.Format(query, (object)this.Name);
                        SqlDataReader reader = command.ExecuteReader();
                        // Only the first returned row is read, so if several customers match, the
                        // one the server returns first is used.
                        if (reader.HasRows)
                        {
                            reader.Read();
                            customerName = reader["Name"].ToString();
                            customerNumber = reader["CustomerNumber"].ToString();
                            organisationNumber = reader["OrganisationNumber"].ToString();
                            customerId = reader["CustomerID"].ToString();
                            priceLevel = reader["Price"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        // A database error during a lookup ends this row with 0; unlike the
                        // not-found cases, this method writes nothing to logFile here.
                        SqlExceptionError(ex, false);
                        return 0;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            // Second attempt, run only when the number lookup was not mapped or found nothing. It
            // matches by organisation number using the same stripped-or-original comparison.
            if (indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER >= 0 && customerId == "")
            {
                string cellText = item.SubItems[indexOrder_CUSTOMERID_FROM_ORGANISATIONNUMBER].Text;
                string number = StripNumberSeparators(cellText);
                searchedFor += cellText + "   ";
                if (number != "")
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = CommandType.Text;
                        string query = customerSelect + "( OrganisationNumber = @number OR OrganisationNumber = @text )";
                        command.Parameters.AddWithValue("@number", number);
                        command.Parameters.AddWithValue("@text", LimitLength(cellText.Trim(), 9999));
                        connection.Open();
                        command.CommandText = string.Format(query, (object)this.Name);
                        SqlDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            customerName = reader["Name"].ToString();
                            customerNumber = reader["CustomerNumber"].ToString();
                            organisationNumber = reader["OrganisationNumber"].ToString();
                            customerId = reader["CustomerID"].ToString();
                            priceLevel = reader["Price"].ToString();
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex, false);
                        return 0;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            // Last attempt: an exact match on the trimmed name. There is no empty-text check here,
            // so the query runs whatever the cell holds.
            if (indexOrder_CUSTOMERID_FROM_NAME >= 0 && customerId == "")
            {
                string cellText = item.SubItems[indexOrder_CUSTOMERID_FROM_NAME].Text;
                searchedFor += cellText + "   ";
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    string query = customerSelect + "Name = @text";
                    command.Parameters.AddWithValue("@text", LimitLength(cellText.Trim(), 9999));
                    connection.Open();
                    command.CommandText = string.Format(query, (object)this.Name);
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        customerName = reader["Name"].ToString();
                        customerNumber = reader["CustomerNumber"].ToString();
                        organisationNumber = reader["OrganisationNumber"].ToString();
                        customerId = reader["CustomerID"].ToString();
                        priceLevel = reader["Price"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex, false);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }

            // If no mapped lookup found a match, including when none is mapped, the row is logged
            // with every searched text and skipped.
            if (customerId == "")
            {
                AddRowToLogFile(logFile, ("No customer found - Import canceled: " + searchedFor).Trim());
                return 0;
            }

            // The template table and its columns depend on the import type. Agreements and
            // services have five price tiers and a Supplier, agreements add the term columns, and
            // fees have one Price plus BillFee and Interest. Any other type leaves templateSelect
            // null, which skips both template lookups and ends in the No template found exit.
            string templateSelect = null;
            if (localImportType == "CustomerOrderServiceAgreement")
            {
                templateSelect = "SELECT TemplateAgreement.TemplateAgreementID,TemplateAgreement.Name,TemplateAgreement.Number,TemplateAgreement.Price1,TemplateAgreement.Price2,TemplateAgreement.Price3,TemplateAgreement.Price4,TemplateAgreement.Price5,TemplateAgreement.Length,TemplateAgreement.BillIntervall,TemplateAgreement.CancelTime,TemplateAgreement.Renew,TemplateAgreement.UpdatePrice,TemplateAgreement.Description,TemplateAgreement.Supplier FROM TemplateAgreement WHERE Active = 'True' AND ";
            }
            else if (localImportType == "CustomerOrderService")
            {
                templateSelect = "SELECT TemplateService.TemplateServiceID,TemplateService.Name,TemplateService.Number,TemplateService.Price1,TemplateService.Price2,TemplateService.Price3,TemplateService.Price4,TemplateService.Price5,TemplateService.Description,TemplateService.Supplier FROM TemplateService WHERE Active = 'True' AND ";
            }
            else if (localImportType == "CustomerOrderFee")
            {
                templateSelect = "SELECT TemplateFee.TemplateFeeID,TemplateFee.Name,TemplateFee.Number,TemplateFee.Price,TemplateFee.Description,TemplateFee.Supplier,TemplateFee.BillFee,TemplateFee.Interest FROM TemplateFee WHERE Active = 'True' AND ";
            }

            // The template lookup by number mirrors the customer number lookup. searchedFor keeps
            // growing, so a failed template search also logs the customer texts.
            if (indexOrder_TEMPLATEID_FROM_NUMBER >= 0)
            {
                string cellText = item.SubItems[indexOrder_TEMPLATEID_FROM_NUMBER].Text;
                string number = StripNumberSeparators(cellText);
                searchedFor += cellText + "   ";
                if (templateSelect != null && number != "")
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = CommandType.Text;
                        string query = templateSelect + "( Number = @number OR Number = @text )";
                        command.Parameters.AddWithValue("@number", number);
                        command.Parameters.AddWithValue("@text", LimitLength(cellText.Trim(), 9999));
                        connection.Open();
                        command.CommandText = string.Format(query, (object)this.Name);
                        SqlDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            templateNumber = reader["Number"].ToString();
                            templateName = reader["Name"].ToString();
                            description = reader["Description"].ToString();
                            // Fields are read for each template kind, and templateId is set from
                            // that kind's own ID column. A non-empty templateId later marks the
                            // lookup as successful.
                            if (localImportType == "CustomerOrderFee")
                            {
                                templateId = reader["TemplateFeeID"].ToString();
                                price = reader["Price"].ToString();
                                billFee = reader["BillFee"].ToString();
                                interest = reader["Interest"].ToString();
                            }
                            else
                            {
                                supplier = reader["Supplier"].ToString();
                                // Service and agreement prices follow the customer's price level,
                                // while fees always use their single Price column.
                                price = SelectTemplatePrice(reader, priceLevel);
                                if (localImportType == "CustomerOrderServiceAgreement")
                                {
                                    templateId = reader["TemplateAgreementID"].ToString();
                                    length = reader["Length"].ToString();
                                    billIntervall = reader["BillIntervall"].ToString();
                                    cancelTime = reader["CancelTime"].ToString();
                                    renew = reader["Renew"].ToString();
                                    updatePrice = reader["UpdatePrice"].ToString();
                                }
                                else
                                {
                                    templateId = reader["TemplateServiceID"].ToString();
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex, false);
                        return 0;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            // Fallback exact-name lookup, tried only when the number lookup did not set
            // templateId. It reads the same fields in the same way.
            if (indexOrder_TEMPLATEID_FROM_NAME >= 0 && templateId == "")
            {
                string cellText = item.SubItems[indexOrder_TEMPLATEID_FROM_NAME].Text;
                searchedFor += cellText + "   ";
                if (templateSelect != null)
                {
                    try
                    {
                        SqlCommand command = new SqlCommand();
                        command.Connection = connection;
                        command.CommandType = CommandType.Text;
                        string query = templateSelect + "Name = @text";
                        command.Parameters.AddWithValue("@text", LimitLength(cellText.Trim(), 9999));
                        connection.Open();
                        command.CommandText = string.Format(query, (object)this.Name);
                        SqlDataReader reader = command.ExecuteReader();
                        if (reader.HasRows)
                        {
                            reader.Read();
                            templateNumber = reader["Number"].ToString();
                            templateName = reader["Name"].ToString();
                            description = reader["Description"].ToString();
                            if (localImportType == "CustomerOrderFee")
                            {
                                templateId = reader["TemplateFeeID"].ToString();
                                price = reader["Price"].ToString();
                                billFee = reader["BillFee"].ToString();
                                interest = reader["Interest"].ToString();
                            }
                            else
                            {
                                supplier = reader["Supplier"].ToString();
                                price = SelectTemplatePrice(reader, priceLevel);
                                if (localImportType == "CustomerOrderServiceAgreement")
                                {
                                    templateId = reader["TemplateAgreementID"].ToString();
                                    length = reader["Length"].ToString();
                                    billIntervall = reader["BillIntervall"].ToString();
                                    cancelTime = reader["CancelTime"].ToString();
                                    renew = reader["Renew"].ToString();
                                    updatePrice = reader["UpdatePrice"].ToString();
                                }
                                else
                                {
                                    templateId = reader["TemplateServiceID"].ToString();
                                }
                            }
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex, false);
                        return 0;
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }

            if (templateId == "")
            {
                AddRowToLogFile(logFile, ("No template found - Import canceled: " + searchedFor).Trim());
                return 0;
            }

            // From here on, a mapped column always wins over the template or literal default, even
            // when its cell is empty, because CellOrDefault checks only whether the column index
            // is mapped. Example: with indexOrderPrice mapped and the cell holding '0', price
            // becomes '0' whatever the template price was.
            string orderDate = CellOrDefault(item, indexOrderDate, "");
            string other = CellOrDefault(item, indexOrderOther, "");
            description = CellOrDefault(item, indexOrderDescription, description);
            price = CellOrDefault(item, indexOrderPrice, price);
            // Overrides reach the database only for the kinds whose insert lists the field:
            // interest and billFee only for fees, and supplier, amount and discount only for
            // agreements and services.
            interest = CellOrDefault(item, indexOrderFeeInterest, interest);
            billFee = CellOrDefault(item, indexOrderFeeBillFee, billFee);
            string discount = CellOrDefault(item, indexOrderServiceAgreementDiscount, "");
            string amount = CellOrDefault(item, indexOrderServiceAgreementAmount, "1");
            string yourReference = CellOrDefault(item, indexOrderServiceAgreementYourReference, "");
            string ourReference = CellOrDefault(item, indexOrderServiceAgreementOurReference, "");
            string billDate = CellOrDefault(item, indexOrderServiceAgreementBillDate, "");
            string campaign = CellOrDefault(item, indexOrderServiceAgreementCampaign, "");
            supplier = CellOrDefault(item, indexOrderServiceAgreementSupplier, supplier);
            string agreementReference = CellOrDefault(item, indexOrderServiceAgreementAgreementReference, "");
            length = CellOrDefault(item, indexOrderAgreementLength, length);
            billIntervall = CellOrDefault(item, indexOrderAgreementBillIntervall, billIntervall);
            cancelTime = CellOrDefault(item, indexOrderAgreementCancelTime, cancelTime);
            renew = CellOrDefault(item, indexOrderAgreementRenew, renew);
            updatePrice = CellOrDefault(item, indexOrderAgreementUpdatePrice, updatePrice);
            string startDate = CellOrDefault(item, indexOrderAgreementStartDate, "");
            // Unmapped month columns default to 'True', so an agreement is billed in every month
            // unless a column says otherwise.
            string billJan = CellOrDefault(item, indexOrderAgreementBillJan, "True");
            string billFeb = CellOrDefault(item, indexOrderAgreementBillFeb, "True");
            string billMar = CellOrDefault(item, indexOrderAgreementBillMar, "True");
            string billApr = CellOrDefault(item, indexOrderAgreementBillApr, "True");
            string billMay = CellOrDefault(item, indexOrderAgreementBillMay, "True");
            string billJun = CellOrDefault(item, indexOrderAgreementBillJun, "True");
            string billJul = CellOrDefault(item, indexOrderAgreementBillJul, "True");
            string billAug = CellOrDefault(item, indexOrderAgreementBillAug, "True");
            string billSep = CellOrDefault(item, indexOrderAgreementBillSep, "True");
            string billOct = CellOrDefault(item, indexOrderAgreementBillOct, "True");
            string billNov = CellOrDefault(item, indexOrderAgreementBillNov, "True");
            string billDec = CellOrDefault(item, indexOrderAgreementBillDec, "True");
            string keepBilling = CellOrDefault(item, indexOrderAgreementKeepBilling, "");
            // Only the agreement insert writes daysBeforeBill, as do the month flags and
            // keepBilling.
            string daysBeforeBill = CellOrDefault(item, indexOrderAgreementDaysBeforeBill, "0");

            // Agreement insert. The order number comes from the shared sequence across all order
            // tables, or, when separateOrderNumber is set, from the latest OrderAgreement number
            // plus increamentAgreementNumber, raised to minimumAgreementNumber if lower. Example:
            // latest 499, increment 1 and minimum 1000 give 1000; latest 1200 gives 1201.
            if (localImportType == "CustomerOrderServiceAgreement")
            {
                long orderNumber;
                if (!separateOrderNumber)
                {
                    orderNumber = GetNextSharedOrderNumber();
                }
                else
                {
                    orderNumber = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false));
                    orderNumber = orderNumber + increamentAgreementNumber;
                    if (orderNumber < minimumAgreementNumber)
                    {
                        orderNumber = minimumAgreementNumber;
                    }
                }
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;
                    // Offer is written False with OfferID -1; Billed, Canceled and Terminated are
                    // False, and CanceledDate is the current date. FirstStartDate and StartDate
                    // both take the imported start date. Numeric strings have any comma turned
                    // into a dot so the server reads them as decimals, e.g. '12,5' becomes '12.5'.
                    string query = "INSERT INTO [OrderAgreement] ([Active],[CustomerID],[Offer],[OfferID],[YourReference],[OrderNumber],[TemplateAgreementID],[Amount],[OurReference],[Price],[Discount],[Length],[BillIntervall],[CancelTime],[Renew],[UpdatePrice],[Description],[Campaign],[Supplier],[AgreementReference],[Other],[OrderDate],[FirstStartDate],[StartDate],[BillDate],[Billed],[BillJan],[BillFeb],[BillMar],[BillApr],[BillMay],[BillJun],[BillJul],[BillAug],[BillSep],[BillOct],[BillNov],[BillDec],[Canceled],[CanceledDate],[KeepBilling],[Terminated],[DaysBeforeBill],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True', '"
                        + customerId + "', '"
                        + "False" + "', '"
                        + "-1" + "', "
                        + "@yourReference, '"
                        + orderNumber.ToString() + "', '"
                        + templateId + "', '"
                        + GetDoubleFromString(amount, false, 1.999999999e+09).Replace(",", ".") + "', "
                        + "@ourReference, '"
                        + GetDoubleFromString(price, true, 1.999999999e+09).Replace(",", ".") + "', '"
                        + GetDoubleFromString(discount, true, 1.999999999e+09).Replace(",", ".") + "', '"
                        + GetIntFromString(length, false, 999L, 1L) + "', '"
                        + GetIntFromString(billIntervall, false, 999L, 1L) + "', '"
                        + GetIntFromString(cancelTime, false, 999L, 1L) + "', '"
                        + GetBooleanFromString(renew).ToString() + "', '"
                        + GetBooleanFromString(updatePrice).ToString() + "', "
                        + "@description, "
                        + "@campaign, "
                        + "@supplier, "
                        + "@agreementReference, "
                        + "@other, '"
                        + ConvertToSqlDate(GetDateFromString(orderDate)) + "', '"
                        + ConvertToSqlDate(GetDateFromString(startDate)) + "', '"
                        + ConvertToSqlDate(GetDateFromString(startDate)) + "', '"
                        + ConvertToSqlDate(GetDateFromString(billDate)) + "', '"
                        + "False" + "', '"
                        + GetBooleanFromString(billJan).ToString() + "', '"
                        + GetBooleanFromString(billFeb).ToString() + "', '"
                        + GetBooleanFromString(billMar).ToString() + "', '"
                        + GetBooleanFromString(billApr).ToString() + "', '"
                        + GetBooleanFromString(billMay).ToString() + "', '"
                        + GetBooleanFromString(billJun).ToString() + "', '"
                        + GetBooleanFromString(billJul).ToString() + "', '"
                        + GetBooleanFromString(billAug).ToString() + "', '"
                        + GetBooleanFromString(billSep).ToString() + "', '"
                        + GetBooleanFromString(billOct).ToString() + "', '"
                        + GetBooleanFromString(billNov).ToString() + "', '"
                        + GetBooleanFromString(billDec).ToString() + "', '"
                        + "False" + "', '"
                        + ConvertToSqlDate(DateTime.Now) + "', '"
                        + GetBooleanFromString(keepBilling).ToString() + "', '"
                        + "False" + "', '"
                        + GetIntFromString(daysBeforeBill, false, 999L, 1L) + "', '"
                        + ConvertToSqlDateTime(dateCreated) + "', '"
                        + ConvertToSqlDateTime(dateModified) + "', '"
                        + loggedInUser.UserName + "', '"
                        + loggedInUser.UserName
                        + "'); select @@identity as IdentityNo3";
                    // Free-text values are sent as parameters, each trimmed and passed through
                    // LimitLength with its own limit. The numeric, date and boolean values are
                    // built into the statement text.
                    command.Parameters.AddWithValue("@yourReference", LimitLength(yourReference.Trim(), 100));
                    command.Parameters.AddWithValue("@ourReference", LimitLength(ourReference.Trim(), 100));
                    command.Parameters.AddWithValue("@description", LimitLength(description.Trim(), 995));
                    command.Parameters.AddWithValue("@campaign", LimitLength(campaign.Trim(), 100));
                    command.Parameters.AddWithValue("@supplier", LimitLength(supplier.Trim(), 100));
                    command.Parameters.AddWithValue("@agreementReference", LimitLength(agreementReference.Trim(), 49));
                    command.Parameters.AddWithValue("@other", LimitLength(other.Trim(), 1995));
                    command.CommandText = string.Format(query, (object)this.Name);
                    connection.Open();
                    // The identity selected after the insert is not read for agreements.
                    command.ExecuteReader();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }
            else if (localImportType == "CustomerOrderService")
            {
                // In separate mode, service orders use the latest OrderService number with
                // increamentOrderNumber and minimumOrderNumber, the same increment and minimum the
                // shared sequence applies.
                long orderNumber;
                if (!separateOrderNumber)
                {
                    orderNumber = GetNextSharedOrderNumber();
                }
                else
                {
                    orderNumber = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false));
                    orderNumber = orderNumber + increamentOrderNumber;
                    if (orderNumber < minimumOrderNumber)
                    {
                        orderNumber = minimumOrderNumber;
                    }
                }
                string orderServiceId = "";
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;
                    // All twelve month flags are fixed to True for services; only agreements take
                    // them from the row.
                    string query = "INSERT INTO [OrderService] ([Active],[CustomerID],[Offer],[OfferID],[YourReference],[OrderNumber],[TemplateServiceID],[Amount],[OurReference],[Price],[Discount],[Description],[Campaign],[Supplier],[AgreementReference],[Other],[OrderDate],[BillDate],[Billed],[BillJan],[BillFeb],[BillMar],[BillApr],[BillMay],[BillJun],[BillJul],[BillAug],[BillSep],[BillOct],[BillNov],[BillDec],[Terminated],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True', '"
                        + customerId + "', '"
                        + "False" + "', '"
                        + "-1" + "', "
                        + "@yourReference, '"
                        + orderNumber.ToString() + "', '"
                        + templateId + "', '"
                        + GetDoubleFromString(amount, false, 1.999999999e+09).Replace(",", ".") + "', "
                        + "@ourReference, '"
                        + GetDoubleFromString(price, true, 1.999999999e+09).Replace(",", ".") + "', '"
                        + GetDoubleFromString(discount, true, 1.999999999e+09).Replace(",", ".") + "', "
                        + "@description, "
                        + "@campaign, "
                        + "@supplier, "
                        + "@agreementReference, "
                        + "@other, '"
                        + ConvertToSqlDate(GetDateFromString(orderDate)) + "', '"
                        + ConvertToSqlDate(GetDateFromString(billDate)) + "', '"
                        + "False" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "True" + "', '"
                        + "False" + "', '"
                        + ConvertToSqlDateTime(dateCreated) + "', '"
                        + ConvertToSqlDateTime(dateModified) + "', '"
                        + loggedInUser.UserName + "', '"
                        + loggedInUser.UserName
                        + "'); select @@identity as IdentityNo4";
                    command.Parameters.AddWithValue("@yourReference", LimitLength(yourReference.Trim(), 100));
                    command.Parameters.AddWithValue("@ourReference", LimitLength(ourReference.Trim(), 100));
                    command.Parameters.AddWithValue("@description", LimitLength(description.Trim(), 995));
                    command.Parameters.AddWithValue("@campaign", LimitLength(campaign.Trim(), 100));
                    command.Parameters.AddWithValue("@supplier", LimitLength(supplier.Trim(), 100));
                    command.Parameters.AddWithValue("@agreementReference", LimitLength(agreementReference.Trim(), 49));
                    command.Parameters.AddWithValue("@other", LimitLength(other.Trim(), 1995));
                    command.CommandText = string.Format(query, (object)this.Name);
                    connection.Open();
                    // The trailing select returns the new row's identity as IdentityNo4. It is
                    // kept in orderServiceId so the Stock row below can point at this order.
                    SqlDataReader reader = command.ExecuteReader();
                    if (reader.HasRows)
                    {
                        reader.Read();
                        orderServiceId = reader["IdentityNo4"].ToString();
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }

                try
                {
                    // Records a stock movement for the service order. The quantity is the negated
                    // amount, so an amount of 3 gives -3, and a negative amount, which would give
                    // a positive quantity, is written as 0.
                    double quantity = -ConvertPriceFromStringToDouble(amount);
                    if (quantity > 0d)
                    {
                        quantity = 0d;
                    }
                    else if (quantity < -1.999999999e+09)
                    {
                        quantity = 1.999999999e+09;
                    }
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;
                    // The stock row repeats the template, supplier, description and order date of
                    // the service order and leaves Comment empty.
                    string query = "INSERT INTO [Stock] ([Active],[TemplateServiceID],[OrderServiceID],[Date],[Quantity],[Supplier],[Description],[Terminated],[Comment],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True', '"
                        + templateId + "', '"
                        + orderServiceId + "', '"
                        + ConvertToSqlDate(GetDateFromString(orderDate)) + "', '"
                        + quantity.ToString().Replace(",", ".") + "', "
                        + "@supplier, "
                        + "@description, '"
                        + "False" + "', '"
                        + "" + "', '"
                        + ConvertToSqlDateTime(dateCreated) + "', '"
                        + ConvertToSqlDateTime(dateModified) + "', '"
                        + loggedInUser.UserName + "', '"
                        + loggedInUser.UserName
                        + "'); select @@identity as IdentityNo5";
                    command.Parameters.AddWithValue("@supplier", LimitLength(supplier.Trim(), 100));
                    command.Parameters.AddWithValue("@description", LimitLength(description.Trim(), 995));
                    command.CommandText = string.Format(query, (object)this.Name);
                    connection.Open();
                    command.ExecuteReader();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }
            else if (localImportType == "CustomerOrderFee")
            {
                // In separate mode, fee orders follow the same rule using the OrderFee table,
                // increamentFeeNumber and minimumFeeNumber.
                long orderNumber;
                if (!separateOrderNumber)
                {
                    orderNumber = GetNextSharedOrderNumber();
                }
                else
                {
                    orderNumber = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));
                    orderNumber = orderNumber + increamentFeeNumber;
                    if (orderNumber < minimumFeeNumber)
                    {
                        orderNumber = minimumFeeNumber;
                    }
                }
                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = CommandType.Text;
                    DateTime dateCreated = DateTime.Now;
                    DateTime dateModified = DateTime.Now;
                    // Fee rows carry no references, amount, discount or supplier. BillFee and
                    // Interest come from the template unless mapped columns override them.
                    string query = "INSERT INTO [OrderFee] ([Active],[CustomerID],[OrderNumber],[TemplateFeeID],[Price],[Description],[Other],[OrderDate],[BillDate],[Billed],[Terminated],[BillFee],[Interest],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('"
                        + "True', '"
                        + customerId + "', '"
                        + orderNumber.ToString() + "', '"
                        + templateId + "', '"
                        + GetDoubleFromString(price, true, 1.999999999e+09).Replace(",", ".") + "', "
                        + "@description, "
                        + "@other, '"
                        + ConvertToSqlDate(GetDateFromString(orderDate)) + "', '"
                        + ConvertToSqlDate(GetDateFromString(billDate)) + "', '"
                        + "False" + "', '"
                        + "False" + "', '"
                        + GetBooleanFromString(billFee).ToString() + "', '"
                        + GetBooleanFromString(interest).ToString() + "', '"
                        + ConvertToSqlDateTime(dateCreated) + "', '"
                        + ConvertToSqlDateTime(dateModified) + "', '"
                        + loggedInUser.UserName + "', '"
                        + loggedInUser.UserName
                        + "'); select @@identity as IdentityNo6";
                    command.Parameters.AddWithValue("@description", LimitLength(description.Trim(), 995));
                    command.Parameters.AddWithValue("@other", LimitLength(other.Trim(), 1995));
                    command.CommandText = string.Format(query, (object)this.Name);
                    connection.Open();
                    command.ExecuteReader();
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    connection.Close();
                }
            }

            // Reached only after one of the three inserts completed, because an unknown import
            // type already returned at the template check.
            AddRowToLogFile(logFile, "Import OK: Customer: \"" + customerNumber + ", " + organisationNumber + ", " + customerName + "\" Product: \"" + templateNumber + ", " + templateName + "\"");
            return 1;
        }

        /// <summary>
        /// Removes commas, dots, hyphens and spaces; other characters stay, so '12/34' is
        /// unchanged. A text made only of separators becomes empty, which the callers treat as
        /// nothing to look up.
        /// </summary>
        private static string StripNumberSeparators(string text)
        {
            return text.Replace(",", "").Replace(".", "").Replace("-", "").Replace(" ", "");
        }


        /// <summary>
        /// Returns the row's cell text when the column index is mapped (zero or more) and the
        /// default otherwise. A mapped empty cell returns empty, not the default.
        /// </summary>
        private static string CellOrDefault(ListViewItem item, int index, string defaultValue)
        {
            return index >= 0 ? item.SubItems[index].Text : defaultValue;
        }

        /// <summary>
        /// Maps the customer price level to a template price column one step up: '1' reads Price2,
        /// '2' Price3, '3' Price4 and '4' Price5. Any other text, including empty or '0', falls
        /// back to Price1. The reader must be on a row with all five columns, which only the
        /// agreement and service selects provide.
        /// </summary>
        private static string SelectTemplatePrice(SqlDataReader reader, string priceLevel)
        {
            if (priceLevel == "1")
            {
                return reader["Price2"].ToString();
            }
            if (priceLevel == "2")
            {
                return reader["Price3"].ToString();
            }
            if (priceLevel == "3")
            {
                return reader["Price4"].ToString();
            }
            if (priceLevel == "4")
            {
                return reader["Price5"].ToString();
            }
            return reader["Price1"].ToString();
        }

        /// <summary>
        /// Gives one number sequence across agreements, services and fees. It takes the largest of
        /// the latest OrderNumber values from the three tables, adds increamentOrderNumber and
        /// raises the result to minimumOrderNumber if lower. Example: latest values 1005, 1012 and
        /// 998 with increment 1 and minimum 1000 give 1013.
        /// </summary>
        private long GetNextSharedOrderNumber()
        {
            long agreementNumber = Convert.ToInt64(GetLatestValue("OrderAgreement", "OrderNumber", "OrderAgreementID", false));
            long serviceNumber = Convert.ToInt64(GetLatestValue("OrderService", "OrderNumber", "OrderServiceID", false));
            long feeNumber = Convert.ToInt64(GetLatestValue("OrderFee", "OrderNumber", "OrderFeeID", false));
            long orderNumber = agreementNumber;
            if (agreementNumber < serviceNumber)
            {
                orderNumber = serviceNumber;
            }
            if (orderNumber < feeNumber)
            {
                orderNumber = feeNumber;
            }
            orderNumber = orderNumber + increamentOrderNumber;
            if (orderNumber < minimumOrderNumber)
            {
                orderNumber = minimumOrderNumber;
            }
            return orderNumber;
        }
    }
}
