/*
 * Computes credit bill totals, refreshes the cached currency list and the numbering settings,
 * counts table rows, and copies agreement and service posts onto a bill. Every method works
 * against the database that ConnectToDatabase(databaseConnection2) returns. Each method builds its
 * own connection and opens it just before each query. A finally block closes it again, so several
 * queries can run one after another on the same connection object. On a SqlException a method
 * passes it to SqlExceptionError and returns 0, -1 or nothing instead of throwing. The currency
 * array, the priceGroup array and the number-series fields are form fields that these methods
 * overwrite in place.
 */
namespace Ekonomi
{
    public partial class VerificationYear : System.Windows.Forms.Form
    {
        // -----------------------------------------------------------------------------------------------------
        // Functions for currencies
        // -----------------------------------------------------------------------------------------------------

        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // This function will return the bill amount with vat from this credit bill-number and the orderID

            // if credit bill and number is empty return 0, nothing cn be done
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                // Returns 0 only when both identifiers are blank after trimming. When just one is
                // blank, the queries below choose their branch by an exact comparison of
                // creditBillID with "", so an ID made only of spaces still takes the ID branch.
                return 0;
            }

            // Runs three queries in turn, for the agreement, service and fee posts linked to the
            // credit bill, and adds each row into the four running totals below. The type argument
            // then picks the total to return: 1 gives VAT, 2 the net price, 3 the price including
            // VAT, 4 the number of rows, and any other value gives 0. Rows are found directly by
            // creditBillID, or through CreditBill.BillNumber and an optional currency filter when
            // creditBillID is empty.
            double tempAmountPrice;

            System.Data.SqlClient.SqlDataReader loadAmountPriceDataReader;
            System.Data.SqlClient.SqlDataReader loadServicePriceDataReader;
            System.Data.SqlClient.SqlDataReader loadFeePriceDataReader;
            System.Data.SqlClient.SqlConnection loadAmountPriceConnection = new System.Data.SqlClient.SqlConnection();
            // All three queries share this connection. Each finally block closes it, which lets
            // the next Open call succeed.
            loadAmountPriceConnection = ConnectToDatabase(databaseConnection2);

            double tempCreditBillAmountPrice = 0;
            // Despite its name, this total adds each row's price multiplied by (100 + VatPercent)
            // / 100, which is the gross amount returned for type 3.
            double tempCreditBillAmountDiscount = 0;
            double tempCreditBillAmountVat = 0;
            // The row count is kept as a double so that type 4 can return it through the same
            // double result as the money totals.
            double tempRowCounter = 0;

            // Keeps the caller's currency value, because the currency parameter itself is reused
            // just below to hold the SQL filter text.
            string currencyValue = currency;

            // If currency empty no convert
            if (currency != "")
            {
                // Only the bill-number branch appends this clause; when creditBillID is given, the
                // credit bill is identified directly and its currency is not checked. A null
                // currency also reaches this point, which gives a filter on an empty @Currency
                // value.
                currency = " AND CreditBill.Currency = @Currency";
            }

            // Load prices from agreement posts;
            try
            {
                System.Data.SqlClient.SqlCommand loadAmountPriceSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadAmountPriceSqlCommand1.Connection = loadAmountPriceConnection;
                loadAmountPriceSqlCommand1.CommandType = System.Data.CommandType.Text;
                string sqlCommandString = "";
                sqlCommandString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // The branch test is an exact comparison with "", so this query and the two that
                // follow always take the same branch for a given call.
                if (creditBillID != "")
                {
                    // A row qualifies only when both the post and its credit link are active.
                    // CreditAgreementPost is the table that ties agreement posts to the credit
                    // bill.
                    sqlCommandString = sqlCommandString + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    loadAmountPriceSqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    // Here the credit bill is found by its bill number, and only active credit
                    // bills count. The currency clause narrows the match when a currency was
                    // passed.
                    sqlCommandString = sqlCommandString + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    loadAmountPriceSqlCommand1.Parameters.AddWithValue("@Number", number);
                    // @Currency is added even when the clause above is absent; SQL Server accepts
                    // a parameter that the text never references.
                    loadAmountPriceSqlCommand1.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }

                // The text contains no {0} placeholder, so String.Format leaves it exactly as it
                // was built.
                loadAmountPriceSqlCommand1.CommandText = System.String.Format(sqlCommandString, Name);

                // The connection is opened only once the command is fully built, and the matching
                // Close sits in the finally block.
                loadAmountPriceConnection.Open();

                loadAmountPriceDataReader = loadAmountPriceSqlCommand1.ExecuteReader();
                // With no matching rows the totals stay at 0, and the service and fee queries
                // still run.
                if (loadAmountPriceDataReader.HasRows)
                {
                    while (loadAmountPriceDataReader.Read())
                    {
                        short billIntervallDays;
                        System.DateTime billIntervallCounterDate = new System.DateTime();

                        billIntervallDays = System.Convert.ToInt16(loadAmountPriceDataReader["BillIntervallDays"].ToString());

                        // CalculateAgreementPrice combines price, amount, discount and billing
                        // interval, and its result is used as the row's net price below. Only
                        // SqlException is caught here, so a column that cannot be converted throws
                        // out of this method; an example is a NULL, which reads as an empty
                        // string.
                        tempAmountPrice = CalculateAgreementPrice(System.Convert.ToDouble(loadAmountPriceDataReader["Price"].ToString()), System.Convert.ToDouble(loadAmountPriceDataReader["Amount"].ToString()), System.Convert.ToDouble(loadAmountPriceDataReader["Discount"].ToString()), System.Convert.ToDouble(loadAmountPriceDataReader["BillIntervall"].ToString()), System.Convert.ToDouble(loadAmountPriceDataReader["BillIntervallDays"].ToString()));

                        tempCreditBillAmountPrice = tempCreditBillAmountPrice + tempAmountPrice;
                        // Gross total: a net row of 100 at VatPercent 25 adds (25 + 100) / 100 *
                        // 100 = 125.
                        tempCreditBillAmountDiscount = ((System.Convert.ToDouble(loadAmountPriceDataReader["VatPercent"].ToString()) + 100) / 100) * tempAmountPrice + tempCreditBillAmountDiscount;
                        // VAT total: the same row adds 25 * 100 / 100 = 25, so for every row the
                        // gross part equals net plus VAT.
                        tempCreditBillAmountVat = ((System.Convert.ToDouble(loadAmountPriceDataReader["VatPercent"].ToString())) * tempAmountPrice / 100) + tempCreditBillAmountVat;
                        // Every row read is counted, including rows whose price comes out as zero.
                        tempRowCounter = tempRowCounter + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // A failure in any of the three queries returns 0 whatever type was requested, and
                // the totals already gathered are discarded.
                return 0;
            }
            finally
            {
                // Closing the connection also closes the reader still attached to it, which lets
                // the service query open the connection again.
                loadAmountPriceConnection.Close();
            }

            // Load prices from service posts;
            try
            {
                // The service query reuses the connection object that the previous finally block
                // has just closed.
                System.Data.SqlClient.SqlCommand loadServicePriceSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadServicePriceSqlCommand1.Connection = loadAmountPriceConnection;
                loadServicePriceSqlCommand1.CommandType = System.Data.CommandType.Text;
                string sqlCommandString = "";
                sqlCommandString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                // Same branch rule as the agreement query, with CreditServicePost linking service
                // posts to the credit bill.
                if (creditBillID != "")
                {
                    sqlCommandString = sqlCommandString + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    loadServicePriceSqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    sqlCommandString = sqlCommandString + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    loadServicePriceSqlCommand1.Parameters.AddWithValue("@Number", number);
                    loadServicePriceSqlCommand1.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }

                loadServicePriceSqlCommand1.CommandText = System.String.Format(sqlCommandString, Name);

                loadAmountPriceConnection.Open();

                loadServicePriceDataReader = loadServicePriceSqlCommand1.ExecuteReader();
                if (loadServicePriceDataReader.HasRows)
                {
                    while (loadServicePriceDataReader.Read())
                    {
                        // Service rows have no billing interval: the net line is price times
                        // amount, then reduced by the percent discount.
                        double tempBeforeDiscount = System.Convert.ToDouble(loadServicePriceDataReader["Price"].ToString()) * System.Convert.ToDouble(loadServicePriceDataReader["Amount"].ToString());
                        // Example: price 200, amount 3 and discount 10 give 600 * (100 - 10) / 100
                        // = 540. At VatPercent 25 the row adds 540 to net, 675 to the gross total
                        // and 135 to VAT.
                        tempAmountPrice = ((100 - System.Convert.ToDouble(loadServicePriceDataReader["Discount"].ToString())) / 100) * tempBeforeDiscount;
                        tempCreditBillAmountPrice = tempCreditBillAmountPrice + tempAmountPrice;
                        tempCreditBillAmountDiscount = ((System.Convert.ToDouble(loadServicePriceDataReader["VatPercent"].ToString()) + 100) / 100) * tempAmountPrice + tempCreditBillAmountDiscount;
                        tempCreditBillAmountVat = ((System.Convert.ToDouble(loadServicePriceDataReader["VatPercent"].ToString())) * tempAmountPrice / 100) + tempCreditBillAmountVat;
                        tempRowCounter = tempRowCounter + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return 0;
            }
            finally
            {
                loadAmountPriceConnection.Close();
            }

            // Load prices from fee posts;
            try
            {
                System.Data.SqlClient.SqlCommand loadFeePriceSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadFeePriceSqlCommand1.Connection = loadAmountPriceConnection;
                loadFeePriceSqlCommand1.CommandType = System.Data.CommandType.Text;
                string sqlCommandString = "";
                // Fee posts carry only a price and a VAT percent, so each fee row counts once at
                // its full price, with no amount or discount applied.
                sqlCommandString = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    sqlCommandString = sqlCommandString + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    loadFeePriceSqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    // Fee rows are matched through CreditFeePost, using the same bill-number and
                    // currency filter as the two earlier queries.
                    sqlCommandString = sqlCommandString + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    loadFeePriceSqlCommand1.Parameters.AddWithValue("@Number", number);
                    loadFeePriceSqlCommand1.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                }

                loadFeePriceSqlCommand1.CommandText = System.String.Format(sqlCommandString, Name);

                loadAmountPriceConnection.Open();

                loadFeePriceDataReader = loadFeePriceSqlCommand1.ExecuteReader();
                if (loadFeePriceDataReader.HasRows)
                {
                    while (loadFeePriceDataReader.Read())
                    {
                        // Example: a fee of 50 at VatPercent 25 adds 50 to net, 62.5 to gross,
                        // 12.5 to VAT and one to the row count.
                        tempAmountPrice = System.Convert.ToDouble(loadFeePriceDataReader["Price"].ToString());
                        tempCreditBillAmountPrice = tempCreditBillAmountPrice + tempAmountPrice;
                        tempCreditBillAmountDiscount = ((System.Convert.ToDouble(loadFeePriceDataReader["VatPercent"].ToString()) + 100) / 100) * tempAmountPrice + tempCreditBillAmountDiscount;
                        tempCreditBillAmountVat = ((System.Convert.ToDouble(loadFeePriceDataReader["VatPercent"].ToString())) * tempAmountPrice / 100) + tempCreditBillAmountVat;
                        tempRowCounter = tempRowCounter + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // The fee query runs last, so an error here still discards the agreement and
                // service totals and yields 0.
                return 0;
            }
            finally
            {
                loadAmountPriceConnection.Close();
            }

            // Example: one agreement row with a net of 100 and one fee of 50, both at 25 percent
            // VAT, give type 1 = 37.5, type 2 = 150, type 3 = 187.5 and type 4 = 2.
            if (type == 1)
            {
                return tempCreditBillAmountVat;
            }
            else
            {
                if (type == 2)
                {
                    return tempCreditBillAmountPrice;
                }
                else
                {
                    if (type == 3)
                    {
                        return tempCreditBillAmountDiscount;
                    }
                    else
                    {
                        if (type == 4)
                        {
                            return tempRowCounter;
                        }
                        else
                        {
                            // An unknown type still runs all three queries before it returns 0.
                            return 0;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overload that passes an empty currency, so the bill-number queries get no currency
        /// clause.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Rebuilds the currency field, an array of Currencies, from the active rows of the
        /// Currency table. A non-empty array already in memory is kept unless at least one Currency
        /// row changed within the last eight hours. A null or empty array always triggers a full
        /// reload. The reload counts the active rows, allocates that many entries and fills them
        /// from a second query.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            // Get how many rows in table
            System.Data.SqlClient.SqlConnection loadCountSqlConnection1 = new System.Data.SqlClient.SqlConnection();
            loadCountSqlConnection1 = ConnectToDatabase(databaseConnection2);

            // Check if currencies have changed the last 8 hours, else no update necessary
            if (currency != null)
            {
                // Only an existing, non-empty cache runs the change check. Otherwise control falls
                // straight through to the reload.
                if (currency.Length > 0)
                {
                    try
                    {
                        System.Data.SqlClient.SqlCommand updateCurrenciesSqlCommand = new System.Data.SqlClient.SqlCommand();
                        updateCurrenciesSqlCommand.Connection = loadCountSqlConnection1;
                        updateCurrenciesSqlCommand.CommandType = System.Data.CommandType.Text;
                        string updateCurrenciesString = "";

                        // The cutoff uses local time. Example: at 16:00 the cutoff is 08:00 the
                        // same day, so a row modified at 09:00 forces a reload and one modified at
                        // 07:00 does not.
                        System.DateTime currentDateMinus = System.DateTime.Now.AddHours(-8);
                        // The cutoff goes into the text as a quoted literal produced by
                        // ConvertToSqlDateTime rather than as a parameter, so that text must be a
                        // form SQL Server accepts in a datetime comparison.
                        updateCurrenciesString = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(currentDateMinus) + "' ";

                        updateCurrenciesSqlCommand.CommandText = System.String.Format(updateCurrenciesString, Name);

                        loadCountSqlConnection1.Open();

                        System.Data.SqlClient.SqlDataReader updateCurrenciesSqlDataReader = updateCurrenciesSqlCommand.ExecuteReader();

                        int rowCounter = 0;
                        // One row is enough to show that something changed; the value it holds is
                        // never used.
                        if (updateCurrenciesSqlDataReader.HasRows)
                        {
                            updateCurrenciesSqlDataReader.Read();
                        }
                        else
                        {
                            // No recent change: the cached array stays as it is and nothing else
                            // in the method runs.
                            loadCountSqlConnection1.Close();
                            return;
                        }
                    }
                    catch (System.Data.SqlClient.SqlException sqlException)
                    {
                        // An error during the check also keeps the cache, and no reload is
                        // attempted.
                        SqlExceptionError(sqlException);
                        return;
                    }
                    finally
                    {
                        loadCountSqlConnection1.Close();
                    }
                }
            }

            // Reached when the cache is missing, empty, or has recent changes.
            int numberOfCurrencies = 0;
            try
            {
                System.Data.SqlClient.SqlCommand loadCountSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadCountSqlCommand1.Connection = loadCountSqlConnection1;
                loadCountSqlCommand1.CommandType = System.Data.CommandType.Text;
                string loadCountString = "";
                // The count sizes the array before any currency data is read, which is why two
                // queries are needed.
                loadCountString = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                loadCountSqlCommand1.CommandText = System.String.Format(loadCountString, Name);

                loadCountSqlConnection1.Open();

                System.Data.SqlClient.SqlDataReader loadCountDataReader = loadCountSqlCommand1.ExecuteReader();
                // COUNT always returns one row, so the else branch only guards against an empty
                // result.
                if (loadCountDataReader.HasRows)
                {
                    loadCountDataReader.Read();
                    numberOfCurrencies = System.Convert.ToInt32(loadCountDataReader["COUNT"].ToString());
                }
                else
                {
                    numberOfCurrencies = 0;
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                // Counting fails before the field is touched, so the previous array survives this
                // return.
                return;
            }
            finally
            {
                loadCountSqlConnection1.Close();
            }

            // delete array first
            try
            {
                currency = null;
            }
            catch (System.Exception)
            {
            }

            // Set array number;
            currency = new Currencies[numberOfCurrencies];

            // Every slot gets a freshly constructed Currencies before loading, so entries that the
            // data query does not reach keep those constructed values.
            int counter = 0;
            while (counter < currency.Length)
            {
                currency[counter] = new Currencies();
                counter = counter + 1;
            }

            // Load currencies
            if (currency.Length != 0)
            {
                // A zero count leaves an empty array and skips this query. The next call then
                // always reloads, because the cache check needs a non-empty array.
                try
                {
                    System.Data.SqlClient.SqlCommand loadCountSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                    loadCountSqlCommand1.Connection = loadCountSqlConnection1;
                    loadCountSqlCommand1.CommandType = System.Data.CommandType.Text;
                    string loadCurrencyString = "";
                    // There is no ORDER BY, so a currency's position in the array follows the
                    // order in which the server returns the rows.
                    loadCurrencyString = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    loadCountSqlCommand1.CommandText = System.String.Format(loadCurrencyString, Name);

                    loadCountSqlConnection1.Open();

                    System.Data.SqlClient.SqlDataReader loadCountDataReader = loadCountSqlCommand1.ExecuteReader();

                    int rowCounter = 0;
                    if (loadCountDataReader.HasRows)
                    {
                        // The length check stops reading if more active rows exist now than were
                        // counted a moment earlier. If fewer exist, the trailing entries keep
                        // their constructed values.
                        while (loadCountDataReader.Read() && rowCounter < currency.Length)
                        {
                            currency[rowCounter].International = loadCountDataReader["International"].ToString();
                            currency[rowCounter].Name = loadCountDataReader["Name"].ToString();
                            currency[rowCounter].Abbreviation = loadCountDataReader["Abbreviation"].ToString();
                            // Flag columns are parsed from their text with Convert.ToBoolean,
                            // which accepts "True" and "False". Numeric columns are parsed from
                            // text with the current culture.
                            currency[rowCounter].Suffix = System.Convert.ToBoolean(loadCountDataReader["Suffix"].ToString());
                            currency[rowCounter].Decimals = System.Convert.ToInt16(loadCountDataReader["Decimals"].ToString());
                            currency[rowCounter].Round = System.Convert.ToDouble(loadCountDataReader["Round"].ToString());
                            currency[rowCounter].Divider = System.Convert.ToBoolean(loadCountDataReader["Divider"].ToString());
                            currency[rowCounter].StringDivider = loadCountDataReader["StringDivider"].ToString();
                            currency[rowCounter].UseInternational = System.Convert.ToBoolean(loadCountDataReader["UseInternational"].ToString());
                            currency[rowCounter].UseAbbreviation = System.Convert.ToBoolean(loadCountDataReader["UseAbbreviation"].ToString());
                            currency[rowCounter].Ignore = System.Convert.ToDouble(loadCountDataReader["Ignore"].ToString());
                            currency[rowCounter].Redebit = System.Convert.ToDouble(loadCountDataReader["Redebit"].ToString());
                            currency[rowCounter].RoundUp = System.Convert.ToBoolean(loadCountDataReader["RoundUp"].ToString());
                            currency[rowCounter].RoundDown = System.Convert.ToBoolean(loadCountDataReader["RoundDown"].ToString());
                            // The DefaultCurrency column feeds the Default property.
                            currency[rowCounter].Default = System.Convert.ToBoolean(loadCountDataReader["DefaultCurrency"].ToString());
                            rowCounter = rowCounter + 1;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException sqlException)
                {
                    // An error here leaves the new array holding its constructed entries, because
                    // the old array was already replaced.
                    SqlExceptionError(sqlException);
                    return;
                }
                finally
                {
                    loadCountSqlConnection1.Close();
                }
            }
        }

        // -----------------------------------------------------------------------------------------------------
        // Functions to load some database settings
        // -----------------------------------------------------------------------------------------------------

        private void LoadDatabaseSettings()
        {
            // Loads the numbering, price-group, bill-reminder and file settings from the Settings
            // table into form fields. When no active row exists it falls back to built-in
            // defaults. When the query fails it reports the error, and the fields keep their
            // earlier values because the error arises before any assignment.
            System.Data.SqlClient.SqlConnection loadSettingConnection1 = new System.Data.SqlClient.SqlConnection();
            loadSettingConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                System.Data.SqlClient.SqlCommand loadSettingSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadSettingSqlCommand1.Connection = loadSettingConnection1;
                loadSettingSqlCommand1.CommandType = System.Data.CommandType.Text;
                string loadSettingString = "";
                // TOP 1 has no ORDER BY, so if several Settings rows are active, which one is used
                // is not fixed.
                loadSettingString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                loadSettingSqlCommand1.CommandText = System.String.Format(loadSettingString, Name);

                loadSettingConnection1.Open();

                System.Data.SqlClient.SqlDataReader loadSettingDataReader = loadSettingSqlCommand1.ExecuteReader();

                // With a row, every setting comes from the database; without one, the else branch
                // assigns fixed defaults.
                if (loadSettingDataReader.HasRows)
                {
                    loadSettingDataReader.Read();

                    // Customer Settings
                    minimumCustomerNumber = System.Convert.ToInt64(loadSettingDataReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = System.Convert.ToInt32(loadSettingDataReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = System.Convert.ToBoolean(loadSettingDataReader["CustomerNumberGenerate"].ToString());

                    // Ticket Settings
                    minimumTicketNumber = System.Convert.ToInt64(loadSettingDataReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = System.Convert.ToInt32(loadSettingDataReader["TicketNumberIncrement"].ToString());

                    // Settings price groups
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    // The price-group array is always replaced by a fresh array of five slots, one
                    // for each PriceGroupName column.
                    priceGroup = new PriceGroup[5];

                    int priceGroupCounter = 0;
                    while (priceGroupCounter < priceGroup.Length)
                    {
                        priceGroup[priceGroupCounter] = new PriceGroup();
                        priceGroupCounter = priceGroupCounter + 1;
                    }

                    priceGroup[0].Name = loadSettingDataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = loadSettingDataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = loadSettingDataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = loadSettingDataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = loadSettingDataReader["PriceGroupName5"].ToString();

                    // Set pricegroup button 1 to default from database
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        // A blank first name becomes "1", so the first price group always has a
                        // label; groups 2 to 5 may stay blank.
                        priceGroup[0].Name = "1";
                    }

                    // Order Settings
                    minimumOrderNumber = System.Convert.ToInt64(loadSettingDataReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = System.Convert.ToInt32(loadSettingDataReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = System.Convert.ToBoolean(loadSettingDataReader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = System.Convert.ToInt64(loadSettingDataReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = System.Convert.ToInt32(loadSettingDataReader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = System.Convert.ToInt64(loadSettingDataReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = System.Convert.ToInt32(loadSettingDataReader["OrderFeeNumberIncrement"].ToString());

                    // Bill settings
                    minimumBillNumber = System.Convert.ToInt64(loadSettingDataReader["BillNumberMin"].ToString());
                    increamentBillNumber = System.Convert.ToInt32(loadSettingDataReader["BillNumberIncrement"].ToString());

                    // CreditBill settings
                    minimumCreditBillNumber = System.Convert.ToInt64(loadSettingDataReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = System.Convert.ToInt32(loadSettingDataReader["CreditBillNumberIncrement"].ToString());

                    // Bill remind settings
                    maxBillRemind = (short)System.Convert.ToInt32(loadSettingDataReader["BillRemindMax"].ToString());
                    // The cast keeps only the low 16 bits, so a stored value above 32767 wraps;
                    // for example, 40000 becomes -25536.
                    feeBillRemind = (short)System.Convert.ToInt32(loadSettingDataReader["BillRemindFee"].ToString());
                    maxOneBillRemind = System.Convert.ToBoolean(loadSettingDataReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = System.Convert.ToBoolean(loadSettingDataReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = System.Convert.ToBoolean(loadSettingDataReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    strUpdateFeeDescription = loadSettingDataReader["BillRemindUpdateDescription"].ToString();
                    // The file options and folders are set only in this branch. The defaults
                    // branch below leaves them holding whatever values they already had.
                    noteFileOption = System.Convert.ToInt16(loadSettingDataReader["NoteFileOption"].ToString());
                    noteFileFolder = loadSettingDataReader["NoteFileFolder"].ToString();
                    customerFileOption = System.Convert.ToInt16(loadSettingDataReader["CustomerFileOption"].ToString());
                    customerFileFolder = loadSettingDataReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Customer Settings
                    minimumCustomerNumber = 1;
                    // Defaults for when no active Settings row exists: every number series starts
                    // at 1 and steps by 1.
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    // Ticket Settings
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    // Settings price groups
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (System.Exception)
                        {
                        }
                    }

                    priceGroup = new PriceGroup[5];

                    int priceGroupCounter = 0;
                    while (priceGroupCounter < priceGroup.Length)
                    {
                        priceGroup[priceGroupCounter] = new PriceGroup();
                        priceGroupCounter = priceGroupCounter + 1;
                    }

                    // Same rule as in the loaded case: group 1 is labelled "1" and the other
                    // groups are blank.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    // Order Settings
                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // Separate order numbering defaults to on, while the other flags in this
                    // branch default to false.
                    separateOrderNumber = true;
                    minimumAgreementNumber = 1;
                    increamentAgreementNumber = 1;
                    minimumFeeNumber = 1;
                    increamentFeeNumber = 1;

                    // Bill settings
                    minimumBillNumber = 1;
                    increamentBillNumber = 1;

                    // CreditBill settings
                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;

                    // Bill remind settings
                    maxBillRemind = 1;
                    feeBillRemind = 1;
                    maxOneBillRemind = false;
                    boolRebillRees = false;
                    boolUpdateFeeDescription = false;
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    strUpdateFeeDescription = "";
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                // Only SqlException is caught. A column that fails to convert, such as a NULL read
                // as an empty string, throws out of this method.
                SqlExceptionError(sqlException);
            }
            finally
            {
                loadSettingConnection1.Close();
            }
        }

        // -----------------------------------------------------------------------------------------------------
        // Functions to count rows in database table
        // -----------------------------------------------------------------------------------------------------

        private long CountRowsInTable(string table, string conditions)
        {
            // -1 tells the caller the count failed, which keeps it apart from a valid count of
            // zero.
            long result = -1;
            System.Data.SqlClient.SqlConnection loadCountSqlConnection1 = new System.Data.SqlClient.SqlConnection();
            loadCountSqlConnection1 = ConnectToDatabase(databaseConnection2);

            try
            {
                System.Data.SqlClient.SqlCommand loadCountSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadCountSqlCommand1.Connection = loadCountSqlConnection1;
                loadCountSqlCommand1.CommandType = System.Data.CommandType.Text;
                string loadCountString = "";
                // The counted column is formed as table + "ID", so the table's key column must
                // follow that pattern; for example, table "Currency" counts Currency.CurrencyID.
                // conditions is inserted verbatim after WHERE and must be a non-empty SQL
                // predicate.
                loadCountString = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                // conditions must not contain braces, because the finished text passes through
                // String.Format.
                loadCountSqlCommand1.CommandText = System.String.Format(loadCountString, Name);
                loadCountSqlConnection1.Open();
                System.Data.SqlClient.SqlDataReader loadCountDataReader = loadCountSqlCommand1.ExecuteReader();
                if (loadCountDataReader.HasRows)
                {
                    loadCountDataReader.Read();
                    // COUNT always returns one row. Its value is parsed as a 32-bit int and then
                    // widened to long.
                    result = System.Convert.ToInt32(loadCountDataReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return -1;
            }
            finally
            {
                loadCountSqlConnection1.Close();
            }
            return result;
        }

        // -----------------------------------------------------------------------------------------------------
        // Functions to copy orders to credit bill
        // -----------------------------------------------------------------------------------------------------

        // copy agreement post to bill
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            // Copies the first active AgreementPost row that matches searchString onto the bill
            // newBillID. The copy is a new active row with a fresh post number, new creation
            // stamps and the logged-in user. If nothing matches, or the lookup fails, nothing is
            // inserted.
            System.Data.SqlClient.SqlConnection loadOrderSqlConnection1 = new System.Data.SqlClient.SqlConnection(); // The SqlConnection object to use for the connection to MSSQL server
            loadOrderSqlConnection1 = ConnectToDatabase(databaseConnection2);

            string orderAgreementID = ""; // The variable to use in sql to create order
            string templateAgreementID = ""; // The variable to use in sql to create order
            string sqlAmount = "";
            string sqlPrice = "";
            string sqlDiscount = "";
            string sqlLength = "";
            string sqlBillIntervall = "";
            string sqlBillIntervallDays = "";
            string sqlDescription = "";
            string sqlStartDate = "";
            string sqlBillDate = "";
            string sqlVatText = "";
            string sqlVatPercent = "";
            // The new post number is fetched before the source row is looked up, so it is
            // requested even when no row is found and nothing is copied.
            string orderNumberString = GetNewPostNumber();

            // My update SQL command
            try
            {
                System.Data.SqlClient.SqlCommand loadOrderSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadOrderSqlCommand1.Connection = loadOrderSqlConnection1;
                loadOrderSqlCommand1.CommandType = System.Data.CommandType.Text;
                string loadOrderString = "";
                // searchString is appended directly after the Active test, so it must begin with
                // its own connector, such as " AND ...". An empty string selects any active
                // agreement post.
                loadOrderString = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                loadOrderSqlCommand1.CommandText = System.String.Format(loadOrderString, Name);

                loadOrderSqlConnection1.Open();

                System.Data.SqlClient.SqlDataReader loadOrderDataReader = loadOrderSqlCommand1.ExecuteReader();
                if (loadOrderDataReader.HasRows)
                {
                    // Only the first row read is copied, and any further matches are ignored.
                    // Every value is kept in its string form for the insert.
                    loadOrderDataReader.Read();
                    orderAgreementID = loadOrderDataReader["OrderAgreementID"].ToString();
                    templateAgreementID = loadOrderDataReader["TemplateAgreementID"].ToString();
                    sqlAmount = loadOrderDataReader["Amount"].ToString();
                    sqlPrice = loadOrderDataReader["Price"].ToString();
                    sqlDiscount = loadOrderDataReader["Discount"].ToString();
                    sqlVatText = loadOrderDataReader["VatText"].ToString();
                    sqlVatPercent = loadOrderDataReader["VatPercent"].ToString();
                    sqlLength = loadOrderDataReader["Length"].ToString();
                    sqlBillIntervall = loadOrderDataReader["BillIntervall"].ToString();
                    sqlBillIntervallDays = loadOrderDataReader["BillIntervallDays"].ToString();
                    sqlDescription = loadOrderDataReader["Description"].ToString();
                    sqlStartDate = loadOrderDataReader["StartDate"].ToString();
                    sqlBillDate = loadOrderDataReader["BillDate"].ToString();
                }
                else
                {
                    // No match: the method returns without inserting, and the finally block still
                    // closes the connection.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                loadOrderSqlConnection1.Close();
            }

            // Get date time
            System.DateTime currentDateTime = System.DateTime.Now;

            // Update order
            try
            {
                System.Data.SqlClient.SqlCommand loadOrderSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadOrderSqlCommand1.Connection = loadOrderSqlConnection1;
                loadOrderSqlCommand1.CommandType = System.Data.CommandType.Text;
                string loadOrderString = "";
                // The copy keeps the source's order and template links, pricing, VAT, length,
                // billing interval, description and dates. Active, BillID, Number and the created
                // and modified stamps are set anew.
                loadOrderString = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                loadOrderString = loadOrderString + "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @CurrentDateTime, @CurrentDateTime, @UserName, @UserName)";
                loadOrderSqlCommand1.CommandText = System.String.Format(loadOrderString, Name);
                loadOrderSqlCommand1.Parameters.AddWithValue("@BillID", newBillID ?? "");
                loadOrderSqlCommand1.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                loadOrderSqlCommand1.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                loadOrderSqlCommand1.Parameters.AddWithValue("@Number", orderNumberString ?? "");
                // Decimal commas are turned into periods, so numeric text written in a comma
                // culture reaches SQL Server in period form. The values are sent as strings, and
                // the server converts them to the column types.
                loadOrderSqlCommand1.Parameters.AddWithValue("@Amount", sqlAmount.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@Price", sqlPrice.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@Discount", sqlDiscount.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@VatText", sqlVatText);
                loadOrderSqlCommand1.Parameters.AddWithValue("@VatPercent", sqlVatPercent.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@Length", sqlLength.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@BillIntervall", sqlBillIntervall.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@BillIntervallDays", sqlBillIntervallDays.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@Description", sqlDescription);
                // StartDate and BillDate are passed as the text the reader value produced, without
                // the comma replacement used for the numbers.
                loadOrderSqlCommand1.Parameters.AddWithValue("@StartDate", sqlStartDate);
                loadOrderSqlCommand1.Parameters.AddWithValue("@BillDate", sqlBillDate);
                // DateCreated and DateModified receive the same moment. UserCreated and
                // UserModified both receive the logged-in user's name, or an empty string when it
                // is null.
                loadOrderSqlCommand1.Parameters.AddWithValue("@CurrentDateTime", ConvertToSqlDateTime(currentDateTime));
                loadOrderSqlCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                loadOrderSqlConnection1.Open();

                // ExecuteReader carries out the INSERT. The reader it returns holds no rows and is
                // closed along with the connection in the finally block.
                System.Data.SqlClient.SqlDataReader loadOrderDataReader = loadOrderSqlCommand1.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                loadOrderSqlConnection1.Close();
            }
        }

        // copy service post to bill
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            // Copies the first active ServicePost row that matches searchString onto bill
            // newBillID, in the same two steps as the agreement copy but without the length and
            // interval columns.
            System.Data.SqlClient.SqlConnection loadOrderSqlConnection1 = new System.Data.SqlClient.SqlConnection(); // The SqlConnection object to use for the connection to MSSQL server
            loadOrderSqlConnection1 = ConnectToDatabase(databaseConnection2);

            string orderServiceID = ""; // The variable to use in sql to create order
            string templateServiceID = ""; // The variable to use in sql to create order
            string sqlAmount = "";
            string sqlPrice = "";
            string sqlDiscount = "";
            string sqlDescription = "";
            string sqlVatText = "";
            string sqlVatPercent = "";
            // As in the agreement copy, the post number is obtained before the lookup, even when
            // no row ends up copied.
            string orderNumberString = GetNewPostNumber();
            string sqlNote = "";

            // My update SQL command
            try
            {
                System.Data.SqlClient.SqlCommand loadOrderSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadOrderSqlCommand1.Connection = loadOrderSqlConnection1;
                loadOrderSqlCommand1.CommandType = System.Data.CommandType.Text;
                string loadOrderString = "";
                // searchString follows the Active test directly and must supply its own AND
                // connector. Only the first matching row is used.
                loadOrderString = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                loadOrderSqlCommand1.CommandText = System.String.Format(loadOrderString, Name);

                loadOrderSqlConnection1.Open();

                System.Data.SqlClient.SqlDataReader loadOrderDataReader = loadOrderSqlCommand1.ExecuteReader();
                if (loadOrderDataReader.HasRows)
                {
                    loadOrderDataReader.Read();
                    orderServiceID = loadOrderDataReader["OrderServiceID"].ToString();
                    templateServiceID = loadOrderDataReader["TemplateServiceID"].ToString();
                    sqlAmount = loadOrderDataReader["Amount"].ToString();
                    sqlPrice = loadOrderDataReader["Price"].ToString();
                    sqlDiscount = loadOrderDataReader["Discount"].ToString();
                    sqlVatText = loadOrderDataReader["VatText"].ToString();
                    sqlVatPercent = loadOrderDataReader["VatPercent"].ToString();
                    sqlDescription = loadOrderDataReader["Description"].ToString();
                    // sqlNote carries the source row's BillDate, which the insert below writes
                    // back into BillDate.
                    sqlNote = loadOrderDataReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                loadOrderSqlConnection1.Close();
            }

            // Get date time
            System.DateTime currentDateTime = System.DateTime.Now;

            // Update order
            try
            {
                System.Data.SqlClient.SqlCommand loadOrderSqlCommand1 = new System.Data.SqlClient.SqlCommand();
                loadOrderSqlCommand1.Connection = loadOrderSqlConnection1;
                loadOrderSqlCommand1.CommandType = System.Data.CommandType.Text;
                string loadOrderString = "";
                // The inserted service row copies the order and template links, pricing, VAT,
                // description and bill date. Active, BillID, Number and the stamps are new.
                loadOrderString = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                loadOrderString = loadOrderString + "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @CurrentDateTime, @CurrentDateTime, @UserName, @UserName)";
                loadOrderSqlCommand1.CommandText = System.String.Format(loadOrderString, Name);
                loadOrderSqlCommand1.Parameters.AddWithValue("@BillID", newBillID ?? "");
                loadOrderSqlCommand1.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                loadOrderSqlCommand1.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                loadOrderSqlCommand1.Parameters.AddWithValue("@Number", orderNumberString ?? "");
                // Numeric text gets the same comma-to-period replacement as in the agreement copy
                // before being sent as a string.
                loadOrderSqlCommand1.Parameters.AddWithValue("@Amount", sqlAmount.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@Price", sqlPrice.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@Discount", sqlDiscount.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@VatText", sqlVatText);
                loadOrderSqlCommand1.Parameters.AddWithValue("@VatPercent", sqlVatPercent.Replace(",", "."));
                loadOrderSqlCommand1.Parameters.AddWithValue("@Description", sqlDescription);
                loadOrderSqlCommand1.Parameters.AddWithValue("@BillDate", sqlNote);
                loadOrderSqlCommand1.Parameters.AddWithValue("@CurrentDateTime", ConvertToSqlDateTime(currentDateTime));
                loadOrderSqlCommand1.Parameters.AddWithValue("@UserName", loggedInUser.UserName ?? "");

                loadOrderSqlConnection1.Open();

                // As in the agreement copy, ExecuteReader runs the INSERT, and the unused reader
                // is closed when the connection closes.
                System.Data.SqlClient.SqlDataReader loadOrderDataReader = loadOrderSqlCommand1.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException sqlException)
            {
                SqlExceptionError(sqlException);
                return;
            }
            finally
            {
                loadOrderSqlConnection1.Close();
            }
        }
    }
}
