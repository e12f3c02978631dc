/*
 * Works out credit bill totals, loads currency and settings rows into form state, counts table
 * rows, and copies agreement and service posts onto a bill, all against the database reached
 * through databaseConnection2. Each method builds its own connection with ConnectToDatabase and
 * opens and closes it once per query, always closing it in a finally block so the next Open on the
 * same object can succeed. SQL errors go to SqlExceptionError and end the method early with a
 * neutral result, while conversion errors are not caught here. UpdateCurrenciesFromDatabase and
 * LoadDatabaseSettings replace shared fields (currency, priceGroup and the number ranges) that the
 * rest of the form reads.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.DirectoryServices;
using System.Security.Principal;

namespace Ekonomi
{
    public partial class TemplateSearch : Form
    {
        #region FUNCTIONS
        #region SHORT FUNCTIONS

        /// <summary>
        /// Sums the credited agreement, service and fee posts of one credit bill and returns one
        /// figure picked by type: 1 the VAT, 2 the total without VAT, 3 the total with VAT, 4 the
        /// number of posts. The bill is found by creditBillID when that is non-empty, else by bill
        /// number with an optional currency filter. The three post kinds are read in three separate
        /// queries on one reused connection, and all four running totals add up across them.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Both strings are trimmed here, so neither may be null; with both blank there is no
            // bill to look up and the result is 0 for every type.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            double perDayPrice;
            double subTotal = 0;
            double subTotalVat = 0;
            double subTotalWithVat = 0;
            double numberOfArticles = 0;

            SqlDataReader dataReader = null;
            SqlConnection connection = new SqlConnection();

            // The fresh SqlConnection made above is replaced at once by the one ConnectToDatabase
            // returns, and only that one is opened and closed below.
            connection = ConnectToDatabase(databaseConnection2);

            // The raw currency value is kept for the @currency parameter, because the currency
            // variable itself is overwritten next with the SQL filter text.
            string currencyValue = currency ?? "";
            // A null currency is not equal to the empty string, so it also gets the filter, and
            // @currency is then bound to an empty string; only an explicit empty string leaves the
            // filter out.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @currency";
            }

            string operation = "";

            #region AgreementPosts

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                // All three parameters are bound on every command even when the chosen query names
                // only some of them.
                command.Parameters.AddWithValue("@creditBillID", creditBillID);
                command.Parameters.AddWithValue("@number", number ?? "");
                command.Parameters.AddWithValue("@currency", currencyValue);

                operation = "";
                operation = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // This compares without trimming, so a whitespace-only creditBillID that passed
                // the blank check above still picks the ID branch.
                if (creditBillID != "")
                {
                    operation = operation + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                }
                else
                {
                    // The number branch joins through CreditBill so that only active credit bills
                    // with that BillNumber, and with the given currency when the filter was added,
                    // contribute posts.
                    operation = operation + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                // The query text has no {0} placeholder, so Format returns it unchanged.
                command.CommandText = String.Format(operation, this.Name);
                // The connection must be closed before this Open; the finally blocks of the
                // earlier sections make sure of that.
                connection.Open();
                dataReader = command.ExecuteReader();

                // With no matching rows the totals keep their current values and the method goes
                // on to the next post kind.
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        short pricingDays = Convert.ToInt16(dataReader["BillIntervallDays"].ToString());

                        perDayPrice = CalculateAgreementPrice(Convert.ToDouble(dataReader["Price"].ToString()), Convert.ToDouble(dataReader["Amount"].ToString()), Convert.ToDouble(dataReader["Discount"].ToString()), Convert.ToDouble(dataReader["BillIntervall"].ToString()), Convert.ToDouble(dataReader["BillIntervallDays"].ToString()));

                        subTotal = subTotal + perDayPrice;

                        // The total with VAT grows by the post price times (VatPercent + 100) /
                        // 100, so with 25 percent VAT a price of 200 adds 250.
                        subTotalWithVat = ((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100) * perDayPrice + subTotalWithVat;

                        // The VAT part grows by VatPercent * price / 100, so the same 200 at 25
                        // percent adds 50, which equals the 250 above minus the 200 in subTotal.
                        subTotalVat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * perDayPrice / 100 + subTotalVat;

                        // The count is kept as a double so type 4 can come back through the same
                        // double return value.
                        numberOfArticles += 1;
                    }
                }
            }
            catch (SqlException exSQL)
            {
                // Any SQL error in any of the three sections throws away the partial totals and
                // returns 0, whichever type was asked for.
                SqlExceptionError(exSQL);
                return 0;
            }
            finally
            {
                // Closing here also ends the open reader, so the next section can reopen the same
                // connection.
                connection.Close();
            }

            #endregion AgreementPosts
            #region ServicePosts

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                command.Parameters.AddWithValue("@creditBillID", creditBillID);
                command.Parameters.AddWithValue("@number", number ?? "");
                command.Parameters.AddWithValue("@currency", currencyValue);

                operation = "";
                operation = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                // Service posts use the same two lookup paths as the agreement posts: the direct
                // CreditServicePost link by ID, or a join through CreditBill by number and
                // currency.
                if (creditBillID != "")
                {
                    operation = operation + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                }
                else
                {
                    operation = operation + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                command.CommandText = String.Format(operation, this.Name);
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // A service post's base is unit price times amount, for example 100 * 3 =
                        // 300.
                        double priceExclVat = Convert.ToDouble(dataReader["Price"].ToString()) * Convert.ToDouble(dataReader["Amount"].ToString());

                        // The discount is a percentage taken off the base: with a 10 percent
                        // discount the 300 becomes (100 - 10) / 100 * 300 = 270, and that value is
                        // added to the totals.
                        perDayPrice = ((100 - (Convert.ToDouble(dataReader["Discount"].ToString()))) / 100) * priceExclVat;

                        subTotal = subTotal + perDayPrice;

                        subTotalWithVat = ((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100) * perDayPrice + subTotalWithVat;

                        subTotalVat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * perDayPrice / 100 + subTotalVat;

                        numberOfArticles += 1;
                    }
                }
            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return 0;
            }
            finally
            {
                connection.Close();
            }

            #endregion ServicePosts
            #region FeePosts

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = CommandType.Text;
                command.Parameters.AddWithValue("@creditBillID", creditBillID);
                command.Parameters.AddWithValue("@number", number ?? "");
                command.Parameters.AddWithValue("@currency", currencyValue);

                operation = "";
                // Fee posts have no amount or discount column, so each fee's Price is counted as
                // it stands.
                operation = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    operation = operation + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                }
                else
                {
                    operation = operation + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                command.CommandText = String.Format(operation, this.Name);
                connection.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    while (dataReader.Read())
                    {
                        // A fee of 50 with 25 percent VAT adds 50 to subTotal, 62.5 to
                        // subTotalWithVat and 12.5 to subTotalVat.
                        perDayPrice = Convert.ToDouble(dataReader["Price"].ToString());

                        subTotal = subTotal + perDayPrice;

                        subTotalWithVat = ((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100) * perDayPrice + subTotalWithVat;

                        subTotalVat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * perDayPrice / 100 + subTotalVat;

                        numberOfArticles += 1;
                    }
                }
            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return 0;
            }
            finally
            {
                connection.Close();
            }

            #endregion FeePosts

            // The type is only read here, after all three queries have run, so every call pays for
            // all three round trips whichever figure it wants.
            if (type == 1)
            {
                return subTotalVat;
            }
            else if (type == 2)
            {
                return subTotal;
            }
            else if (type == 3)
            {
                return subTotalWithVat;
            }
            else if (type == 4)
            {
                return numberOfArticles;
            }

            // Any type other than 1 to 4 gets 0, the same value an SQL error or a missing bill
            // gives.
            return 0;
        }

        /// <summary>
        /// Shorthand with no currency filter: the empty string skips the CreditBill.Currency
        /// condition in both number-based queries.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }


        /// <summary>
        /// Rebuilds the shared currency array from the active rows of the Currency table. When the
        /// array already holds entries, it first checks whether any Currency row was modified in
        /// the last eight hours and returns without reloading if none was. An empty or null array
        /// is always reloaded.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader = null;

            int i = 0;

            // The SqlConnection created above is never opened; every query in this method goes
            // through connection2.
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);
            #region TEST

            // The freshness check only runs when currencies are already loaded; on the first call
            // it is skipped so the array always gets filled.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand command2 = new SqlCommand();
                    command2.Connection = connection2;
                    command2.CommandType = CommandType.Text;
                    string operation2 = "";
                    DateTime dateTime = DateTime.Now;

                    // The window is eight hours back from the local clock, for example a call at
                    // 16:00 looks for rows modified after 08:00 the same day.
                    dateTime = dateTime.AddHours(-8);
                    // This check has no Active condition, so a recent change to an inactive
                    // currency row also triggers a reload.
                    operation2 = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dateTime) + "' ";

                    command2.CommandText = String.Format(operation2, this.Name);
                    connection2.Open();
                    dataReader = command2.ExecuteReader();

                    // Finding any recently modified row is enough, so only TOP 1 is fetched and
                    // the read value is not used.
                    if (dataReader.HasRows)
                    {
                        //Need to update
                        dataReader.Read();
                    }
                    else
                    {
                        //No update is needed
                        connection2.Close();
                        // The finally block still runs after this return and closes the connection
                        // a second time, which SqlConnection allows on an already closed
                        // connection.
                        return;
                    }
                }
                catch (SqlException exSQL)
                {
                    SqlExceptionError(exSQL);
                    // A failed freshness check leaves the existing currencies untouched.
                    return;
                }
                finally
                {
                    connection2.Close();
                }
            }
            #endregion TEST

            // The count query comes first because the array size must be known before the rows are
            // read.
            int length = 0;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                string operation = "";

                operation = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                command.CommandText = String.Format(operation, this.Name);
                connection2.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // COUNT always returns one row, so HasRows is normally true here and the else
                    // branch is only a fallback to zero.
                    length = Convert.ToInt32(dataReader["COUNT"].ToString());
                }
                else
                {
                    length = 0;
                }
            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                // If the count fails the method returns before the old array is replaced, so
                // callers keep the previous currencies.
                return;
            }
            finally
            {
                connection2.Close();
            }

            try
            {
                currency = null;
            }
            catch (Exception exp)
            {

            }

            // From here on the old array is gone: if the loading query below fails, callers see an
            // array of freshly constructed, unfilled Currencies objects.
            currency = new Currencies[length];

            i = 0;

            // Every slot gets an object before any row is read, so even slots that no row fills
            // are never null.
            while (i < currency.Length)
            {
                currency[i] = new Currencies();

                i = i + 1;
            }
            // With zero active currencies the array stays empty and no second query is sent.
            if (currency.Length > 0)
            {

                try
                {
                    SqlCommand command = new SqlCommand();
                    command.Connection = connection2;
                    command.CommandType = CommandType.Text;
                    string operation = "";

                    operation = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    command.CommandText = String.Format(operation, this.Name);
                    connection2.Open();
                    dataReader = command.ExecuteReader();
                    i = 0;
                    // Rows are written in the order the reader returns them; the SELECT has no
                    // ORDER BY, so an index in the array does not point at a fixed currency.
                    if (dataReader.HasRows)
                    {
                        while (dataReader.Read())
                        {
                            // This guard keeps the index inside the array if more active rows
                            // exist now than were counted a moment ago; any extra rows are
                            // skipped.
                            if (i < currency.Length)
                            {
                                currency[i].International = dataReader["International"].ToString();
                                currency[i].Name = dataReader["Name"].ToString();
                                currency[i].Abbreviation = dataReader["Abbreviation"].ToString();
                                // Boolean columns go through ToString, so Convert.ToBoolean
                                // receives "True" or "False"; a NULL column becomes an empty
                                // string and throws a FormatException that is not caught here.
                                currency[i].Suffix = Convert.ToBoolean(dataReader["Suffix"].ToString());
                                currency[i].Decimals = Convert.ToInt16(dataReader["Decimals"].ToString());
                                currency[i].Round = Convert.ToDouble(dataReader["Round"].ToString());
                                currency[i].Divider = Convert.ToBoolean(dataReader["Divider"].ToString());
                                currency[i].StringDivider = dataReader["StringDivider"].ToString();
                                currency[i].UseInternational = Convert.ToBoolean(dataReader["UseInternational"].ToString());
                                currency[i].UseAbbreviation = Convert.ToBoolean(dataReader["UseAbbreviation"].ToString());
                                currency[i].Ignore = Convert.ToDouble(dataReader["Ignore"].ToString());
                                currency[i].Redebit = Convert.ToDouble(dataReader["Redebit"].ToString());
                                currency[i].RoundUp = Convert.ToBoolean(dataReader["RoundUp"].ToString());
                                currency[i].RoundDown = Convert.ToBoolean(dataReader["RoundDown"].ToString());
                                currency[i].Default = Convert.ToBoolean(dataReader["DefaultCurrency"].ToString());
                                i = i + 1;
                            }
                        }
                    }
                }
                catch (SqlException exSQL)
                {
                    // Unlike the earlier steps this error does not return early, but nothing
                    // follows, so the array stays partly filled up to the failing row.
                    SqlExceptionError(exSQL);
                }
                finally
                {
                    connection2.Close();
                }
            }
        }

        /// <summary>
        /// Loads the one active Settings row into the form's number ranges, price group names,
        /// reminder options and note and customer file options. When no active row exists it sets
        /// fixed defaults instead. Callers read these fields afterwards, so this must run before
        /// any code that hands out new numbers or shows price groups.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader = null;
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            int i;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                string operation = "";

                // Only the first active row is used; if several rows are active, which one comes
                // back depends on the server because the query has no ORDER BY.
                operation = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                command.CommandText = String.Format(operation, this.Name);
                connection2.Open();
                dataReader = command.ExecuteReader();
                // Both branches below rebuild priceGroup as exactly five entries, so code reading
                // priceGroup[0] to priceGroup[4] can rely on that length once this has run.
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    minimumCustomerNumber = Convert.ToInt64(dataReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(dataReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(dataReader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(dataReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(dataReader["TicketNumberIncrement"].ToString());

                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception exp)
                        {

                        }
                    }
                    // Each entry is created before its Name is set, because the array starts with
                    // null slots.
                    priceGroup = new PriceGroup[5];
                    i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
                    }

                    priceGroup[0].Name = dataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = dataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = dataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = dataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = dataReader["PriceGroupName5"].ToString();

                    // A blank first price group name becomes "1", matching the default used when
                    // no settings row exists, so the first group always has a name.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    minimumOrderNumber = Convert.ToInt64(dataReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(dataReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(dataReader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(dataReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(dataReader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(dataReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(dataReader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(dataReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(dataReader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(dataReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(dataReader["CreditBillNumberIncrement"].ToString());

                    // Both reminder values are read as Int32 and then narrowed to Int16 by the
                    // cast.
                    maxBillRemind = (Int16)Convert.ToInt32(dataReader["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(dataReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(dataReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(dataReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(dataReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The stored description replaces whatever was there, and a NULL column
                    // becomes an empty string through ToString.
                    strUpdateFeeDescription = dataReader["BillRemindUpdateDescription"].ToString();

                    // The note and customer file options are only set when a settings row exists;
                    // the default branch below leaves them with their previous values.
                    noteFileOption = Convert.ToInt16(dataReader["NoteFileOption"].ToString());
                    noteFileFolder = dataReader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(dataReader["CustomerFileOption"].ToString());
                    customerFileFolder = dataReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Default branch for a missing settings row: every number range starts at 1
                    // and steps by 1, and all reminder flags are off.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception exp)
                        {

                        }
                    }
                    priceGroup = new PriceGroup[5];
                    i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
                    }

                    // Only the first group gets a name, "1"; the other four stay blank.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // Separate order numbering is on by default, while the found-row branch takes
                    // it from OrderNumberUseSeparate.
                    separateOrderNumber = true;

                    minimumAgreementNumber = 1;
                    increamentAgreementNumber = 1;

                    minimumFeeNumber = 1;
                    increamentFeeNumber = 1;

                    minimumBillNumber = 1;
                    increamentBillNumber = 1;

                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;

                    maxBillRemind = 1;
                    feeBillRemind = 1;
                    maxOneBillRemind = false;
                    boolRebillRees = false;
                    boolUpdateFeeDescription = false;
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = "";
                }
            }
            catch (SqlException exSQL)
            {
                // An SQL error leaves every field that was assigned before the failure with its
                // new value and the rest unchanged.
                SqlExceptionError(exSQL);
            }
            finally
            {
                connection2.Close();
            }
        }

        /// <summary>
        /// Counts the rows of one table that match a condition, counting the column named after the
        /// table plus ID. For example table "Bill" with conditions "Active = 'True'" runs SELECT
        /// COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. Both strings are pasted
        /// into the SQL as they stand, so they must be valid SQL text and conditions must not be
        /// empty. It returns -1 on an SQL error.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader = null;

            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            // -1 stays the result only if the query gives no row, which COUNT does not normally
            // do.
            long length = -1;
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                string operation = "";

                operation = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                command.CommandText = String.Format(operation, this.Name);
                connection2.Open();
                dataReader = command.ExecuteReader();
                if (dataReader.HasRows)
                {
                    dataReader.Read();
                    // The count is read as Int32 and widened to long for the return value.
                    length = Convert.ToInt32(dataReader["COUNT"].ToString());
                }
            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                // -1 sets an error apart from a real count of zero, so callers must check for it
                // before using the result as a size.
                return -1;
            }
            finally
            {
                connection2.Close();
            }

            return length;
        }


        #endregion SHORT FUNCTIONS
        #region Connecting to database

        /// <summary>
        /// Copies the first active AgreementPost matching searchString into a new active
        /// AgreementPost tied to newBillID, with a fresh post number and the current user and time.
        /// searchString is appended right after the Active condition, so it has to begin with its
        /// own AND, for example " AND AgreementPost.AgreementPostID = 12". Nothing is inserted when
        /// no row matches or the read fails.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            #region VARIABLES

            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader = null;

            // The first SqlConnection is never used; both the read and the insert run on
            // connection2, one after the other.
            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            //OrderAgreementID
            string orderAgreementPostID = "";
            //TemplateAgreementID
            string templateAgreementPostID = "";
            //Number
            string postNumber = GetNewPostNumber();
            //Amount
            string amountArticles = "";
            //Price
            string amountPrice = "";
            //Discount
            string amountDiscount = "";
            //VatText
            string vatName = "";
            //VatPercent
            string vatPercent = "";
            //Length
            string daysNumber = "";
            //BillIntervall
            string daysInterval = "";
            //BillIntervallDays
            string dayssInInterval = "";
            //Description
            string description = "";
            //StartDate
            string startDate = "";
            //BillDate
            string billDate = "";

            #endregion VARIABLES


            //TAKING THE DATA
            try
            {
                SqlCommand oldCommand = new SqlCommand();
                oldCommand.Connection = connection2;
                oldCommand.CommandType = CommandType.Text;
                string oldOperation = "";

                // Besides the search condition, only Active = 'True' limits the rows, so an
                // inactive post is never copied.
                oldOperation = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                oldCommand.CommandText = String.Format(oldOperation, this.Name);
                connection2.Open();
                dataReader = oldCommand.ExecuteReader();

                // When several rows match, only the first one read is copied.
                if (dataReader.HasRows)
                {
                    // Each column is kept as its ToString text, so NULL columns become empty
                    // strings and dates become text in the current culture.
                    dataReader.Read();
                    //OrderAgreementID
                    orderAgreementPostID = dataReader["OrderAgreementID"].ToString();
                    //TemplateAgreementID
                    templateAgreementPostID = dataReader["TemplateAgreementID"].ToString();
                    //Amount
                    amountArticles = dataReader["Amount"].ToString();
                    //Price
                    amountPrice = dataReader["Price"].ToString();
                    //Discount
                    amountDiscount = dataReader["Discount"].ToString();
                    //VatText
                    vatName = dataReader["VatText"].ToString();
                    //VatPercent
                    vatPercent = dataReader["VatPercent"].ToString();
                    //Length
                    daysNumber = dataReader["Length"].ToString();
                    //BillIntervall
                    daysInterval = dataReader["BillIntervall"].ToString();
                    //BillIntervallDays
                    dayssInInterval = dataReader["BillIntervallDays"].ToString();
                    //Description
                    description = dataReader["Description"].ToString();
                    //StartDate
                    startDate = dataReader["StartDate"].ToString();
                    //BillDate
                    billDate = dataReader["BillDate"].ToString();
                }
                else
                {
                    // No matching post means no insert; GetNewPostNumber has still been called,
                    // because it runs where postNumber is declared.
                    return;
                }
            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return;
            }
            finally
            {
                connection2.Close();
            }

            // The same timestamp is used for both DateCreated and DateModified, so a new row shows
            // them equal.
            DateTime now = DateTime.Now;
            //ENTERING THE DATA
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                string operation = "";

                // The new row takes every value of the source post except BillID, Number and the
                // audit columns, which are set here for the copy.
                operation = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                // A null bill ID is bound as an empty string rather than left out.
                command.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command.Parameters.AddWithValue("@OrderAgreementID", orderAgreementPostID);
                command.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementPostID);
                command.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Numbers read through ToString may carry a decimal comma under the current
                // culture; swapping it for a point gives text like 12.50 for the string parameter.
                command.Parameters.AddWithValue("@Amount", amountArticles.Replace(",", "."));
                command.Parameters.AddWithValue("@Price", amountPrice.Replace(",", "."));
                command.Parameters.AddWithValue("@Discount", amountDiscount.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatName);
                command.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@Length", daysNumber.Replace(",", "."));
                command.Parameters.AddWithValue("@BillIntervall", daysInterval.Replace(",", "."));
                command.Parameters.AddWithValue("@BillIntervallDays", dayssInInterval.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                // The dates go back as the text they were read as, with no comma swap, so the
                // server has to parse that text as a date.
                command.Parameters.AddWithValue("@StartDate", startDate);
                command.Parameters.AddWithValue("@BillDate", billDate);
                // The timestamp goes through ConvertToSqlDateTime and is bound as text.
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                command.CommandText = String.Format(operation, this.Name);
                connection2.Open();
                // ExecuteReader runs the INSERT; the returned reader is not read and is closed
                // along with the connection in the finally block.
                dataReader = command.ExecuteReader();
            }
            catch (SqlException exSQL)
            {
                // A failed insert is only reported; the method returns normally, so callers cannot
                // tell from here whether the copy happened.
                SqlExceptionError(exSQL);
            }
            finally
            {
                connection2.Close();
            }
        }

        /// <summary>
        /// Copies the first active ServicePost matching searchString into a new active ServicePost
        /// on newBillID, in the same two steps as the agreement copy: read the source row on
        /// connection2, close it, then insert on the same connection. Service posts have no length,
        /// interval or start date, so only amount, price, discount, VAT and description are carried
        /// over with the bill date.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            #region VARIABLES

            SqlConnection connection = new SqlConnection();
            SqlDataReader dataReader = null;

            SqlConnection connection2 = ConnectToDatabase(databaseConnection2);

            //OrderServiceID
            string orderServicePostID = "";
            //TemplateServiceID
            string templateServicePostID = "";
            //Number
            string postNumber = GetNewPostNumber();
            //Amount
            string amountArticles = "";
            //Price
            string amountPrice = "";
            //Discount
            string amountDiscount = "";
            //VatText
            string vatName = "";
            //VatPercent
            string vatPercent = "";
            //Description
            string description = "";
            //BillDate
            string billDate = "";

            #endregion VARIABLES


            //TAKING THE DATA

            try
            {
                SqlCommand oldCommand = new SqlCommand();
                oldCommand.Connection = connection2;
                oldCommand.CommandType = CommandType.Text;
                string oldOperation = "";

                // searchString is appended after the Active condition and must start with AND, as
                // in " AND ServicePost.ServicePostID = 7".
                oldOperation = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                oldCommand.CommandText = String.Format(oldOperation, this.Name);
                connection2.Open();
                dataReader = oldCommand.ExecuteReader();

                if (dataReader.HasRows)
                {
                    // Only the first matching row is read, and its values are kept as text in the
                    // current culture.
                    dataReader.Read();
                    //OrderServiceID
                    orderServicePostID = dataReader["OrderServiceID"].ToString();
                    //TemplateServiceID
                    templateServicePostID = dataReader["TemplateServiceID"].ToString();
                    //Amount
                    amountArticles = dataReader["Amount"].ToString();
                    //Price
                    amountPrice = dataReader["Price"].ToString();
                    //Discount
                    amountDiscount = dataReader["Discount"].ToString();
                    //VatText
                    vatName = dataReader["VatText"].ToString();
                    //VatPercent
                    vatPercent = dataReader["VatPercent"].ToString();
                    //Description
                    description = dataReader["Description"].ToString();
                    billDate = dataReader["BillDate"].ToString();
                }
                else
                {
                    // With no matching row nothing is inserted, and the post number already
                    // fetched goes unused.
                    return;
                }
            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
                return;
            }
            finally
            {
                connection2.Close();
            }

            DateTime now = DateTime.Now;
            //ENTERING THE DATA

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = connection2;
                command.CommandType = CommandType.Text;
                string operation = "";

                // Apart from BillID, Number and the audit columns, every value comes from the
                // source post read above.
                operation = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                command.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command.Parameters.AddWithValue("@OrderServiceID", orderServicePostID);
                command.Parameters.AddWithValue("@TemplateServiceID", templateServicePostID);
                // The new number comes from GetNewPostNumber rather than from the source row, so
                // the copy has its own number.
                command.Parameters.AddWithValue("@Number", postNumber ?? "");
                command.Parameters.AddWithValue("@Amount", amountArticles.Replace(",", "."));
                command.Parameters.AddWithValue("@Price", amountPrice.Replace(",", "."));
                command.Parameters.AddWithValue("@Discount", amountDiscount.Replace(",", "."));
                command.Parameters.AddWithValue("@VatText", vatName);
                command.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                command.Parameters.AddWithValue("@Description", description);
                command.Parameters.AddWithValue("@BillDate", billDate);
                command.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                command.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                command.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                command.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                command.CommandText = String.Format(operation, this.Name);
                connection2.Open();
                // The insert runs through ExecuteReader, and the finally block closes the
                // connection whether it succeeds or fails.
                dataReader = command.ExecuteReader();
            }
            catch (SqlException exSQL)
            {
                SqlExceptionError(exSQL);
            }
            finally
            {
                connection2.Close();
            }

        }



        #endregion Connecting to database
        #endregion FUNCTIONS
    }
}
