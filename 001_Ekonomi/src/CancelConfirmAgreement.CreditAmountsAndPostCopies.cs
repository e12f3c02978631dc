/*
 * Credits and copies bill rows, and loads cached reference data for the agreement-cancelling form.
 * It sums the credited agreement, service and fee posts of a credit bill into net, VAT, gross or
 * row-count figures. It refreshes the form's currency array and its numbering, price-group,
 * reminder and file settings from the database, counts rows in any table, and copies one agreement
 * or service post onto a new bill. Each method gets a connection from
 * ConnectToDatabase(databaseConnection2) and reuses that one object for queries in sequence. Each
 * query closes it in a finally block before the next one reopens it. SqlException is reported
 * through SqlExceptionError and turned into an early return.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CancelConfirmAgreement : Form
    {
        /// <summary>
        /// Builds one figure for a credit bill from three queries run in a fixed order: credited
        /// agreement posts, then service posts, then fee posts. Totals from all three accumulate in
        /// the same locals, and type picks which one is returned. A SqlException in any query
        /// returns 0 at once and drops what the earlier queries summed. Example: a single service
        /// row with price 100, amount 2, discount 10 and VAT 25 gives 180 for type 2, 45 for type
        /// 1, 225 for type 3 and 1 for type 4.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a bill number there is nothing to select, so the result is 0
            // for every type. Both arguments must be non-null, because Trim is called on each
            // before any other check.
            if (creditBillID.Trim() == "" && number.Trim() == "")
                return 0D;
            // Net sum of all rows after discount, returned for type 2.
            double discountPostPrice = 0D;
            // Gross sum, net plus VAT, returned for type 3.
            double vatPostPrice = 0D;
            // Sum of the VAT part only, returned for type 1; it always equals vatPostPrice minus
            // discountPostPrice.
            double vatAmount = 0;
            // Number of rows read across all three queries, kept as a double so it fits the shared
            // return type; returned for type 4.
            double seekAmount = 0;

            SqlConnection orderInformationConnection = new SqlConnection();
            // The connection is created here once and shared by all three queries below, so each
            // query must close it before the next one opens it.
            orderInformationConnection = ConnectToDatabase(databaseConnection2);

            // The currency filter applies only when the bill is looked up by number, because only
            // that branch joins CreditBill; an empty currency leaves every currency in.
            string currencyCondition = "";
            if (currency != "")
                currencyCondition = " AND CreditBill.Currency = @currency";

            try
            {
                SqlCommand orderInformationCommand = new SqlCommand();
                orderInformationCommand.Connection = orderInformationConnection;
                orderInformationCommand.CommandType = CommandType.Text;
                string orderInformationString;
                orderInformationString = "";
                // The agreement query needs the interval columns as well as price, amount and
                // discount, because the row price is worked out per billing interval.
                orderInformationString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A non-empty creditBillID selects rows straight from the link table. Otherwise
                // the link table is joined to active CreditBill rows with the given bill number.
                if (creditBillID != "")
                    orderInformationString = orderInformationString + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                else
                    orderInformationString = orderInformationString + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
                orderInformationCommand.CommandText = string.Format(orderInformationString, Name);
                // Both @creditBillID and @number are always added. Only the one named in the
                // chosen query text is used. A null number is replaced by an empty string.
                orderInformationCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
                orderInformationCommand.Parameters.AddWithValue("@number", number ?? "");
                // @currency is added only when the query text contains it, matching the condition
                // built above.
                if (currencyCondition != "")
                    orderInformationCommand.Parameters.AddWithValue("@currency", currency ?? "");

                orderInformationConnection.Open();
                SqlDataReader orderInformationReader = orderInformationCommand.ExecuteReader();
                // No matching rows leave every total unchanged and move on to the service query.
                if (orderInformationReader.HasRows == true)
                {
                    while (orderInformationReader.Read())
                    {
                        double tempPostPrice = 0D;
                        short billIntervallMonths = 0;
                        DateTime tempDate = new DateTime();
                        // The value must parse as a short. If it does not, a FormatException is
                        // thrown, which the SqlException handler does not catch, so it reaches the
                        // caller.
                        billIntervallMonths = Convert.ToInt16(orderInformationReader["BillIntervallDays"].ToString());
                        // The net price of an agreement row comes from CalculateAgreementPrice. It
                        // is given price, amount, discount, billing interval and interval days in
                        // that order. Length and VatPercent are not passed to it.
                        tempPostPrice = CalculateAgreementPrice(Convert.ToDouble(orderInformationReader["Price"].ToString()), Convert.ToDouble(orderInformationReader["Amount"].ToString()), Convert.ToDouble(orderInformationReader["Discount"].ToString()), Convert.ToDouble(orderInformationReader["BillIntervall"].ToString()), Convert.ToDouble(orderInformationReader["BillIntervallDays"].ToString()));
                        discountPostPrice = discountPostPrice + tempPostPrice;
                        // Gross is net scaled by (VAT + 100) / 100. With VAT 25 and a net of 200
                        // this adds 200 × 1.25 = 250.
                        vatPostPrice = vatPostPrice + ((Convert.ToDouble(orderInformationReader["VatPercent"].ToString()) + 100) / 100) * tempPostPrice;
                        // The VAT part is net × VAT / 100. With the same numbers this adds 50,
                        // which keeps vatPostPrice minus discountPostPrice equal to vatAmount.
                        vatAmount = vatAmount + (Convert.ToDouble(orderInformationReader["VatPercent"].ToString()) * tempPostPrice) / 100;
                        // Every row read counts once, whatever its price, so a row with price 0
                        // still counts.
                        seekAmount = seekAmount + 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                // On a database error the partial totals are discarded and 0 is returned for every
                // type.
                SqlExceptionError(sqlException);
                return 0D;
            }
            finally
            {
                // Closing here is required before the service query reopens the same connection
                // object, and it also runs after the early return above.
                orderInformationConnection.Close();
            }

            try
            {
                SqlCommand orderInformationCommand = new SqlCommand();
                orderInformationCommand.Connection = orderInformationConnection;
                orderInformationCommand.CommandType = CommandType.Text;
                string orderInformationString;
                orderInformationString = "";
                // Service rows have no billing interval, so only price, amount, discount and VAT
                // are read.
                orderInformationString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                // The same two ways of selecting the bill as in the agreement query apply, now
                // through the credited service link table.
                if (creditBillID != "")
                    orderInformationString = orderInformationString + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                else
                    orderInformationString = orderInformationString + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
                orderInformationCommand.CommandText = string.Format(orderInformationString, Name);
                orderInformationCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
                orderInformationCommand.Parameters.AddWithValue("@number", number ?? "");
                if (currencyCondition != "")
                    orderInformationCommand.Parameters.AddWithValue("@currency", currency ?? "");

                orderInformationConnection.Open();
                SqlDataReader orderInformationReader = orderInformationCommand.ExecuteReader();
                if (orderInformationReader.HasRows == true)
                {
                    while (orderInformationReader.Read())
                    {
                        double tempPostPrice = 0D;
                        // Gross line value before discount is price times amount: price 100 and
                        // amount 2 give 200.
                        double temp = Convert.ToDouble(orderInformationReader["Price"].ToString()) * Convert.ToDouble(orderInformationReader["Amount"].ToString());

                        // Discount is a percentage taken off the line value: 200 with discount 10
                        // gives (100 − 10) / 100 × 200 = 180.
                        tempPostPrice = ((100 - Convert.ToDouble(orderInformationReader["Discount"].ToString())) / 100) * temp;

                        discountPostPrice = discountPostPrice + tempPostPrice;
                        // Service rows are added to the same gross, VAT and count totals as the
                        // agreement rows, with the same formulas.
                        vatPostPrice = vatPostPrice + ((Convert.ToDouble(orderInformationReader["VatPercent"].ToString()) + 100) / 100) * tempPostPrice;
                        vatAmount = vatAmount + (Convert.ToDouble(orderInformationReader["VatPercent"].ToString()) * tempPostPrice) / 100;
                        seekAmount = seekAmount + 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return 0D;
            }
            finally
            {
                // Closed before the fee query reopens the same connection.
                orderInformationConnection.Close();
            }

            try
            {
                SqlCommand orderInformationCommand = new SqlCommand();
                orderInformationCommand.Connection = orderInformationConnection;
                orderInformationCommand.CommandType = CommandType.Text;
                string orderInformationString;
                orderInformationString = "";
                // Fee rows carry only a price and a VAT rate. There is no amount or discount, so
                // the price is used as the net value directly.
                orderInformationString = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                    orderInformationString = orderInformationString + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                else
                    orderInformationString = orderInformationString + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currencyCondition;
                orderInformationCommand.CommandText = string.Format(orderInformationString, Name);
                orderInformationCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
                orderInformationCommand.Parameters.AddWithValue("@number", number ?? "");
                if (currencyCondition != "")
                    orderInformationCommand.Parameters.AddWithValue("@currency", currency ?? "");

                orderInformationConnection.Open();
                SqlDataReader orderInformationReader = orderInformationCommand.ExecuteReader();
                if (orderInformationReader.HasRows == true)
                {
                    while (orderInformationReader.Read())
                    {
                        double tempPostPrice = 0D;
                        // A fee priced 50 with VAT 25 adds 50 net, 62.5 gross and 12.5 VAT.
                        tempPostPrice = Convert.ToDouble(orderInformationReader["Price"].ToString());
                        discountPostPrice = discountPostPrice + tempPostPrice;
                        vatPostPrice = vatPostPrice + ((Convert.ToDouble(orderInformationReader["VatPercent"].ToString()) + 100) / 100) * tempPostPrice;
                        vatAmount = vatAmount + (Convert.ToDouble(orderInformationReader["VatPercent"].ToString()) * tempPostPrice) / 100;
                        seekAmount = seekAmount + 1;
                    }
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return 0D;
            }
            finally
            {
                // After this close all three queries have run, and the totals hold the sums of
                // every matched agreement, service and fee row.
                orderInformationConnection.Close();
            }
            // Selects the figure to return; any type other than 1 to 4 gives 0, even when rows
            // were found.
            if (type == 1)
                return vatAmount;    // Vat
            else if (type == 2)
                return discountPostPrice; // No vat
            else if (type == 3)
                return vatPostPrice; // Vat + No vat
            else if (type == 4)
                return seekAmount; // Row count
            else
                return 0D;
        }

        /// <summary>
        /// Passes an empty currency, so a lookup by bill number is not limited to one currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Reloads the form's currency array from the active Currency rows. An array that already
        /// has entries is kept unless some Currency row was modified within the last eight hours. A
        /// null or empty array always reloads. The reload counts the active rows first, sizes the
        /// array to that count, then fills one entry per row in the order the rows arrive.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection currencyConnection = new SqlConnection();
            currencyConnection = ConnectToDatabase(databaseConnection2);
            // A null or empty array skips the freshness check, so the first call always loads.
            if (!(currency == null))
            {
                if (currency.Length > 0)
                {
                    try
                    {
                        SqlCommand currencyCommand = new SqlCommand();
                        currencyCommand.Connection = currencyConnection;
                        currencyCommand.CommandType = CommandType.Text;
                        string currencyString;
                        currencyString = "";
                        // The cutoff is eight hours before now: a call at 16:00 looks for rows
                        // changed after 08:00 the same day.
                        DateTime maxCurrencyDateModified = DateTime.Now.AddHours(-8);
                        // The cutoff is written into the SQL text as a date literal produced by
                        // ConvertToSqlDateTime, not sent as a parameter.
                        currencyString = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(maxCurrencyDateModified) + "' ";
                        currencyCommand.CommandText = string.Format(currencyString, Name);
                        currencyConnection.Open();
                        SqlDataReader currencyReader = currencyCommand.ExecuteReader();
                        int count = 0;
                        // No recently modified row means the cached array is kept as it is. The
                        // connection is closed here and again in the finally block.
                        if (currencyReader.HasRows == false)
                        {
                            currencyConnection.Close();
                            return;
                        }
                        else
                        {
                            // A recent modification only needs to exist. Reading it lets control
                            // fall through to the full reload below.
                            currencyReader.Read();
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        // A failed freshness check leaves the existing array untouched.
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        currencyConnection.Close();
                    }
                }
            }
            int tempcount = 0;
            try
            {
                SqlCommand tempCurrencyCommand = new SqlCommand();
                tempCurrencyCommand.Connection = currencyConnection;
                tempCurrencyCommand.CommandType = CommandType.Text;
                string currencyString;
                currencyString = "";
                // The active rows are counted first so the array can be given its exact size
                // before the data query runs.
                currencyString = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                tempCurrencyCommand.CommandText = string.Format(currencyString, Name);
                currencyConnection.Open();
                SqlDataReader tempCurrencyReader = tempCurrencyCommand.ExecuteReader();
                if (tempCurrencyReader.HasRows == true)
                {
                    tempCurrencyReader.Read();
                    // COUNT always returns one row, so tempcount receives the number of active
                    // currencies; the else branch keeps 0 otherwise.
                    tempcount = Convert.ToInt32(tempCurrencyReader["COUNT"].ToString());
                }
                else
                    tempcount = 0;
            }
            catch (SqlException sqlException)
            {
                // When counting fails the method returns before the array is touched, so the old
                // entries stay in use.
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                currencyConnection.Close();
            }
            try
            {
                if (currency != null)
                {
                    currency = null;
                }
            }
            catch (Exception ex)
            {
            }
            // The array is replaced with one of tempcount entries. Each entry is created at once
            // so the loop below can assign fields without a null check.
            currency = new Currencies[tempcount];
            for (int i = 0; i < currency.Length; i++)
            {
                currency[i] = new Currencies();
            }
            // With no active currencies the array stays empty and the data query is skipped. The
            // next call then skips the freshness check and reloads.
            if (currency.Length > 0)
            {
                try
                {
                    SqlCommand currencyCommand = new SqlCommand();
                    currencyCommand.Connection = currencyConnection;
                    currencyCommand.CommandType = CommandType.Text;
                    string currencyString;
                    currencyString = "";
                    currencyString = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    currencyCommand.CommandText = string.Format(currencyString, Name);
                    currencyConnection.Open();
                    
                    SqlDataReader currencyReader = currencyCommand.ExecuteReader();

                    int i = 0;
                    if (currencyReader.HasRows == true)
                    {
                        // The length check stops the loop if more active rows exist now than were
                        // counted. If fewer exist, the trailing entries keep their default values.
                        while (currencyReader.Read() && i < currency.Length)
                        {
                            currency[i].International = currencyReader["International"].ToString();
                            currency[i].Name = currencyReader["Name"].ToString();
                            currency[i].Abbreviation = currencyReader["Abbreviation"].ToString();
                            // Bit columns are read through their text form and parsed with
                            // Convert.ToBoolean, so a database NULL, which reads as an empty
                            // string, throws a FormatException here.
                            currency[i].Suffix = Convert.ToBoolean(currencyReader["Suffix"].ToString());
                            currency[i].Decimals = Convert.ToInt16(currencyReader["Decimals"].ToString());
                            currency[i].Round = Convert.ToDouble(currencyReader["Round"].ToString());
                            currency[i].Divider = Convert.ToBoolean(currencyReader["Divider"].ToString());
                            currency[i].StringDivider = currencyReader["StringDivider"].ToString();
                            currency[i].UseInternational = Convert.ToBoolean(currencyReader["UseInternational"].ToString());
                            currency[i].UseAbbreviation = Convert.ToBoolean(currencyReader["UseAbbreviation"].ToString());
                            currency[i].Ignore = Convert.ToDouble(currencyReader["Ignore"].ToString());
                            currency[i].Redebit = Convert.ToDouble(currencyReader["Redebit"].ToString());
                            currency[i].RoundUp = Convert.ToBoolean(currencyReader["RoundUp"].ToString());
                            currency[i].RoundDown = Convert.ToBoolean(currencyReader["RoundDown"].ToString());
                            currency[i].Default = Convert.ToBoolean(currencyReader["DefaultCurrency"].ToString());
                            i++;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    // A failure during the fill leaves the entries read so far filled and the rest
                    // at their defaults.
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    currencyConnection.Close();
                }
            }
        }

        /// <summary>
        /// Loads one active Settings row into the form's fields for number ranges, price-group
        /// names, bill reminders and note and customer file storage. When no active row exists, the
        /// number ranges and reminder fields get fixed defaults. The file fields are left as they
        /// were in that case. A SqlException leaves every field as it was before the call.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection settingsConnection = new SqlConnection();
            settingsConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand settingsCommand = new SqlCommand();
                settingsCommand.Connection = settingsConnection;
                settingsCommand.CommandType = CommandType.Text;
                string settingsString = "";
                // TOP 1 means only a single Settings row is read, even if several are active.
                settingsString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                settingsCommand.CommandText = string.Format(settingsString, Name);
                settingsConnection.Open();
                SqlDataReader settingsReader = settingsCommand.ExecuteReader();
                if (settingsReader.HasRows == true)
                {
                    settingsReader.Read();
                    // Every minimum is read as a long and every increment as an int. A value that
                    // does not convert throws an exception that the SqlException handler does not
                    // catch.
                    minimumCustomerNumber = Convert.ToInt64(settingsReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(settingsReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(settingsReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(settingsReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(settingsReader["TicketNumberIncrement"].ToString());
                                                
                    // The price-group array is always rebuilt with exactly five entries, one per
                    // PriceGroupName column.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    priceGroup[0].Name = settingsReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = settingsReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = settingsReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = settingsReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = settingsReader["PriceGroupName5"].ToString();
                    // The first price group must have a name: a blank one becomes "1", while
                    // groups two to five may stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                        priceGroup[0].Name = "1";
                    
                    minimumOrderNumber = Convert.ToInt64(settingsReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(settingsReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(settingsReader["OrderNumberUseSeparate"].ToString());
                    
                    minimumAgreementNumber = Convert.ToInt64(settingsReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(settingsReader["OrderAgreementNumberIncrement"].ToString());
                    
                    minimumFeeNumber = Convert.ToInt64(settingsReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(settingsReader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(settingsReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(settingsReader["BillNumberIncrement"].ToString());
                                        
                    minimumCreditBillNumber = Convert.ToInt64(settingsReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(settingsReader["CreditBillNumberIncrement"].ToString());
                                        
                    // In the default unchecked context the int is cast to short without a range
                    // check, so a stored value above 32767 wraps to a negative number.
                    maxBillRemind = (short)Convert.ToInt32(settingsReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(settingsReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(settingsReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(settingsReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(settingsReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                        strUpdateFeeDescription = "";
                    strUpdateFeeDescription = settingsReader["BillRemindUpdateDescription"].ToString();

                    // The file options are parsed as short; the folders are kept as the raw column
                    // text.
                    noteFileOption = Convert.ToInt16(settingsReader["NoteFileOption"].ToString());
                    noteFileFolder = settingsReader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(settingsReader["CustomerFileOption"].ToString());
                    customerFileFolder = settingsReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Fallback when no active Settings row exists: every number range starts at 1
                    // with a step of 1.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    // As in the loaded case, only the first price group gets a name.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // Separate order numbering defaults to on, while every reminder flag below
                    // defaults to off.
                    separateOrderNumber = true;

                    minimumAgreementNumber = 1;
                    increamentAgreementNumber = 1;
                    minimumFeeNumber = 1;
                    increamentFeeNumber = 1;
                    minimumBillNumber = 1;
                    increamentBillNumber = 1;
                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;
                    // The reminder limit and reminder fee both default to 1, and the fee
                    // description is cleared.
                    maxBillRemind = 1;
                    feeBillRemind = 1;
                    maxOneBillRemind = false;
                    boolRebillRees = false;
                    boolUpdateFeeDescription = false;
                    if (strUpdateFeeDescription == null)
                        strUpdateFeeDescription = "";
                    strUpdateFeeDescription = "";
                }
            }
            catch (SqlException sqlException)
            {
                // A database error returns with the fields unchanged.
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                settingsConnection.Close();
            }
        }

        /// <summary>
        /// Returns how many rows of a table match a condition, counting the column named after the
        /// table with "ID" appended. Example: table "Bill" with conditions "Active = 'True'" counts
        /// Bill.BillID over the active bills. It returns -1 when the query fails.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlConnection settingsConnection = new SqlConnection();
            settingsConnection = ConnectToDatabase(databaseConnection2);
            // -1 marks "no count", separate from a real count of 0.
            long tempCount = -1;
            try
            {
                SqlCommand settingsCommand = new SqlCommand();
                settingsCommand.Connection = settingsConnection;
                settingsCommand.CommandType = CommandType.Text;
                string settingsString = "";
                // Both arguments are inserted verbatim into the SQL text. Conditions must be
                // non-empty, because WHERE is always written.
                settingsString = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                settingsCommand.CommandText = string.Format(settingsString, Name);
                settingsConnection.Open();
                SqlDataReader settingsReader = settingsCommand.ExecuteReader();
                if (settingsReader.HasRows == true)
                {
                    settingsReader.Read();
                    // COUNT returns one row even when nothing matches, so a valid query yields 0
                    // or more here.
                    tempCount = Convert.ToInt32(settingsReader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return -1;
            }
            finally
            {
                settingsConnection.Close();
            }
            return tempCount;
        }

        /// <summary>
        /// Copies the first active AgreementPost row that matches searchString into a new active
        /// row that belongs to newBillID. The copy gets a new post number, the current time as
        /// created and modified dates, and the logged-in user as creator and modifier. All other
        /// columns are carried over as read. If nothing matches, or the read fails, nothing is
        /// inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection orderInformationConnection = new SqlConnection();
            orderInformationConnection = ConnectToDatabase(databaseConnection2);
            string tempString;
            tempString = "";
            // Every copied value is held as text, starting empty, and is passed back unchanged or
            // with its decimal separator adjusted.
            string orderAgreementID = tempString;
            string templateAgreementID = tempString;
            string amount = tempString;
            string price = tempString;
            string discountFlat = tempString;
            string vatText = tempString;
            string vatPercent = tempString;
            string billAgreementLength = tempString;
            string billIntervall = tempString;
            string billIntervallDays = tempString;
            string description = tempString;
            string startDate = tempString;
            string billDate = tempString;
            string number = tempString;
            // The new post number is fetched before the source row is looked up, so it is
            // requested even when no row is copied.
            number = GetNewPostNumber();

            try
            {
                SqlCommand orderInformationCommand = new SqlCommand();
                orderInformationCommand.Connection = orderInformationConnection;
                orderInformationCommand.CommandType = CommandType.Text;
                string orderInformationString;
                orderInformationString = "";
                // searchString is appended straight after the Active condition, so it must start
                // with a connector such as " AND ..." or be empty.
                orderInformationString = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                orderInformationCommand.CommandText = string.Format(orderInformationString, Name);

                orderInformationConnection.Open();
                SqlDataReader orderInformationReader = orderInformationCommand.ExecuteReader();
                if (orderInformationReader.HasRows == true)
                {
                    // Only the first matching row is read; any further matches are ignored.
                    orderInformationReader.Read();
                    orderAgreementID = orderInformationReader["OrderAgreementID"].ToString();
                    templateAgreementID = orderInformationReader["TemplateAgreementID"].ToString();
                    amount = orderInformationReader["Amount"].ToString();
                    price = orderInformationReader["Price"].ToString();
                    discountFlat = orderInformationReader["Discount"].ToString();
                    vatText = orderInformationReader["VatText"].ToString();
                    vatPercent = orderInformationReader["VatPercent"].ToString();
                    billAgreementLength = orderInformationReader["Length"].ToString();
                    billIntervall = orderInformationReader["BillIntervall"].ToString();
                    billIntervallDays = orderInformationReader["BillIntervallDays"].ToString();
                    description = orderInformationReader["Description"].ToString();
                    startDate = orderInformationReader["StartDate"].ToString();
                    billDate = orderInformationReader["BillDate"].ToString();
                }
                else
                {
                    // Without a source row the method returns before the insert, and the finally
                    // block still closes the connection.
                    return;
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                orderInformationConnection.Close();
            }
            // One timestamp is used for both the created and the modified date, so they match
            // exactly.
            DateTime tempCurrentDate = DateTime.Now;
            try
            {
                SqlCommand orderInformationCommand = new SqlCommand();
                orderInformationCommand.Connection = orderInformationConnection;
                orderInformationCommand.CommandType = CommandType.Text;
                string orderInformationString;
                orderInformationString = "";
                // Active is written as a literal 'True'; every other column goes through a
                // parameter.
                orderInformationString = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'" + "True" + "', " +
                    "@BillID, " +
                    "@OrderAgreementID, " +
                    "@TemplateAgreementID, " +
                    "@Number, " +
                    "@Amount, " +
                    "@Price, " +
                    "@Discount, " +
                    "@VatText, " +
                    "@VatPercent, " +
                    "@Length, " +
                    "@BillIntervall, " +
                    "@BillIntervallDays, " +
                    "@Description, " +
                    "@StartDate, " +
                    "@BillDate, " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified)";
                orderInformationCommand.CommandText = string.Format(orderInformationString, Name);
                // A null bill ID is sent as an empty string.
                orderInformationCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                orderInformationCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                orderInformationCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                orderInformationCommand.Parameters.AddWithValue("@Number", number ?? "");
                // Numbers are sent as text with a dot as the decimal separator, so an amount read
                // as "12,50" is sent as "12.50".
                orderInformationCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@Discount", discountFlat.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@VatText", vatText);
                orderInformationCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@Length", billAgreementLength.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@Description", description);
                // Start and bill dates are passed back as the text the reader's ToString produced;
                // a database NULL becomes an empty string.
                orderInformationCommand.Parameters.AddWithValue("@StartDate", startDate);
                orderInformationCommand.Parameters.AddWithValue("@BillDate", billDate);
                orderInformationCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(tempCurrentDate) ?? "");
                orderInformationCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempCurrentDate) ?? "");
                // loggedInUser must be set, because its UserName is read for both user columns.
                orderInformationCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                orderInformationCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                orderInformationConnection.Open();
                // Running the command performs the insert; the row is added even though no result
                // rows are read back.
                SqlDataReader orderInformationReader = orderInformationCommand.ExecuteReader();

            }
            catch (SqlException sqlException)
            {
                // A failed insert is reported and the method returns; no row was added.
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                orderInformationConnection.Close();
            }
        }

        /// <summary>
        /// Copies the first active ServicePost row that matches searchString into a new active row
        /// on newBillID, in the same way as the agreement copy. Service posts have no length,
        /// billing interval or start date, so fewer columns are copied. If nothing matches, or a
        /// query fails, no row is inserted.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection orderInformationConnection = new SqlConnection();
            orderInformationConnection = ConnectToDatabase(databaseConnection2);

            string tempString;
            tempString = "";
            string orderServiceID = tempString;
            string templateServiceID = tempString;
            string amount = tempString;
            string price = tempString;
            string discountFlat = tempString;
            string vatText = tempString;
            string vatPercent = tempString;
            string description = tempString;
            string billDate = tempString;
            string number = tempString;
            // As with agreement posts, the new post number is requested before the source row is
            // known to exist.
            number = GetNewPostNumber();

            try
            {
                SqlCommand orderInformationCommand = new SqlCommand();
                orderInformationCommand.Connection = orderInformationConnection;
                orderInformationCommand.CommandType = CommandType.Text;
                string orderInformationString;
                orderInformationString = "";
                // searchString must begin with a connector such as " AND ..." or be empty, since
                // it follows the Active condition directly.
                orderInformationString = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                orderInformationCommand.CommandText = string.Format(orderInformationString, Name);

                orderInformationConnection.Open();
                SqlDataReader orderInformationReader = orderInformationCommand.ExecuteReader();
                if (orderInformationReader.HasRows == true)
                {
                    // Only the first matching service row is copied.
                    orderInformationReader.Read();
                    orderServiceID = orderInformationReader["OrderServiceID"].ToString();
                    billDate = orderInformationReader["BillDate"].ToString();
                    templateServiceID = orderInformationReader["TemplateServiceID"].ToString();
                    amount = orderInformationReader["Amount"].ToString();
                    price = orderInformationReader["Price"].ToString();
                    discountFlat = orderInformationReader["Discount"].ToString();
                    vatText = orderInformationReader["VatText"].ToString();
                    vatPercent = orderInformationReader["VatPercent"].ToString();
                    description = orderInformationReader["Description"].ToString();
                }
                else
                {
                    // No match means nothing to copy; the connection is still closed by the
                    // finally block.
                    return;
                }
            }
            catch (SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                orderInformationConnection.Close();
            }
            // Created and modified dates share this single timestamp.
            DateTime tempCurrentDate = DateTime.Now;
            try
            {
                SqlCommand orderInformationCommand = new SqlCommand();
                orderInformationCommand.Connection = orderInformationConnection;
                orderInformationCommand.CommandType = CommandType.Text;
                string orderInformationString;
                orderInformationString = "";
                orderInformationString = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'" + "True" + "', " +
                    "@BillID, " +
                    "@OrderServiceID, " +
                    "@TemplateServiceID, " +
                    "@Number, " +
                    "@Amount, " +
                    "@Price, " +
                    "@Discount, " +
                    "@VatText, " +
                    "@VatPercent, " +
                    "@Description, " +
                    "@BillDate, " +
                    "@DateCreated, " +
                    "@DateModified, " +
                    "@UserCreated, " +
                    "@UserModified)";
                orderInformationCommand.CommandText = string.Format(orderInformationString, Name);
                // The new row is tied to newBillID; null becomes an empty string.
                orderInformationCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                orderInformationCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                orderInformationCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                orderInformationCommand.Parameters.AddWithValue("@Number", number ?? "");
                // Decimal commas are turned into dots before the numeric fields are sent as text,
                // for example "99,90" becomes "99.90".
                orderInformationCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@Discount", discountFlat.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@VatText", vatText);
                orderInformationCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                orderInformationCommand.Parameters.AddWithValue("@Description", description);
                // The bill date is passed back as the text read from the source row.
                orderInformationCommand.Parameters.AddWithValue("@BillDate", billDate);
                orderInformationCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(tempCurrentDate) ?? "");
                orderInformationCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(tempCurrentDate) ?? "");
                // Both user columns take the logged-in user's name, so loggedInUser must not be
                // null.
                orderInformationCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                orderInformationCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                orderInformationConnection.Open();
                // Running the command performs the insert of the copied service row.
                SqlDataReader orderInformationReader = orderInformationCommand.ExecuteReader();

            }
            catch (SqlException sqlException)
            {
                // A failed insert is reported through SqlExceptionError and leaves no new row.
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                orderInformationConnection.Close();
            }
        }
    }
}
