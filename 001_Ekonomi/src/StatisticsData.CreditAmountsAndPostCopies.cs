/*
 * Reads credit-bill totals, the active currency list and the active settings row from the
 * database, counts table rows, and copies agreement and service posts onto a bill, all as private
 * helpers of the statistics form. Every method gets its connection from
 * ConnectToDatabase(databaseConnection2) and uses that one connection object for several queries
 * in turn. It opens the connection before each command and closes it in a finally block so the
 * next step can open it again. SQL errors go to SqlExceptionError, and the method then returns its
 * fallback value (0, -1 or nothing). Results are kept in the form's shared fields: currency,
 * priceGroup and the numbering, reminder and file settings.
 */
using System;

namespace Ekonomi
{
    /// <summary>
    /// Summary description for StatisticsData.
    /// </summary>
    public partial class StatisticsData : System.Windows.Forms.Form
    {
        /// <summary>
        /// Sums every active agreement, service and fee post linked to one credit bill and returns
        /// one figure chosen by type: 1 is total VAT, 2 is the total excluding VAT, 3 is the total
        /// including VAT and 4 is the number of posts; any other type gives 0. The bill is found by
        /// creditBillID when that is non-empty, otherwise by its BillNumber, and the optional
        /// currency text then narrows the match on CreditBill.Currency. The three post kinds are
        /// read by three queries in a row that add into the same running totals.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a number there is nothing to match, so 0 comes back before
            // any connection is made; both arguments must be non-null because Trim is called on
            // them.
            if (creditBillID.Trim() == "" && number.Trim() == "") { return 0; }

            // priceA holds the ex-VAT value of the current row, while the three totals and count
            // accumulate across all three queries.
            double priceA = 0;
            double amount = 0;
            double count = 0;
            double totalPriceExVat = 0;
            double totalPriceWithVat = 0;
            double totalVat = 0;

            System.Data.SqlClient.SqlDataReader _SqlDataReader;
            System.Data.SqlClient.SqlConnection mySQLConnection = new System.Data.SqlClient.SqlConnection();
            //Conection to database
            mySQLConnection = ConnectToDatabase(databaseConnection2);

            // The raw currency value is kept for the @Currency parameter because the parameter
            // name currency is reused below to hold the SQL filter text; for example "SEK" stays
            // in currencyValue while currency becomes " AND CreditBill.Currency = @Currency".
            string currencyValue = currency ?? "";
            // An empty currency leaves the filter text empty, so the number-based queries then
            // match the bill in any currency.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }


            try
            {
                // A fresh command is built for each query, so @CreditBillID, @Number and @Currency
                // are added again each time and never collide with the previous query's
                // parameters.
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";

                //Get Agreement amounts
                query = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // With a credit bill ID the posts are reached directly through CreditAgreementPost
                // and no currency filter applies. The bill-number branch has to join CreditBill to
                // reach BillNumber, Active and Currency.
                if (creditBillID != "")
                {
                    query += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    query += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    // @Currency is added in this branch even when the filter text is empty; a
                    // declared but unreferenced parameter does not change which rows match.
                    myCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }

                // The query has no format placeholders, so string.Format returns it unchanged; a
                // literal brace in the text would make it throw FormatException.
                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();
                _SqlDataReader = myCommand.ExecuteReader();

                if (_SqlDataReader.HasRows)
                {
                    while (_SqlDataReader.Read())
                    {
                        short billIntervallDays = System.Convert.ToInt16((_SqlDataReader["BillIntervallDays"]).ToString());
                        //Calculate value again
                        priceA = CalculateAgreementPrice(System.Convert.ToDouble((_SqlDataReader["Price"]).ToString()), System.Convert.ToDouble((_SqlDataReader["Amount"]).ToString()), System.Convert.ToDouble((_SqlDataReader["Discount"]).ToString()), System.Convert.ToDouble((_SqlDataReader["BillIntervall"]).ToString()), System.Convert.ToDouble((_SqlDataReader["BillIntervallDays"]).ToString()));
                        // The agreement row's ex-VAT value comes from CalculateAgreementPrice,
                        // which is given the price, amount, discount, bill interval and interval
                        // days. It then feeds the same VAT arithmetic as the service and fee rows.
                        totalPriceExVat += priceA;
                        // VAT is applied per row. With priceA 200 and VatPercent 25, the row adds
                        // (25 + 100) / 100 * 200 = 250 to the total with VAT and 25 * 200 / 100 =
                        // 50 to the VAT total, so the ex-VAT total plus the VAT total equals the
                        // with-VAT total, up to rounding.
                        totalPriceWithVat += (((System.Convert.ToDouble((_SqlDataReader["VatPercent"]).ToString()) + 100) / 100) * priceA);
                        totalVat += (System.Convert.ToDouble((_SqlDataReader["VatPercent"]).ToString()) * priceA / 100);
                        // Each row counts once whatever its price, so type 4 returns the number of
                        // posts across all three kinds.
                        count += 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                // An error here returns 0 before the service and fee queries run, so a failed
                // query looks the same to the caller as a bill with no posts.
                SqlExceptionError(SQLex);
                return 0;
            }
            finally
            {
                // Closing here lets the same connection object be opened again for the service
                // query below.
                mySQLConnection.Close();
            }

            // Service posts have no billing interval: their value is price times amount, reduced
            // by the discount percent.
            try
            {

                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";
                //Get Service amounts
                query = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {
                    query += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    query += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    myCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }

                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();
                _SqlDataReader = myCommand.ExecuteReader();


                if (_SqlDataReader.HasRows)
                {
                    while (_SqlDataReader.Read())
                    {
                        double totalPrice = System.Convert.ToDouble((_SqlDataReader["Price"]).ToString()) * System.Convert.ToDouble((_SqlDataReader["Amount"]).ToString());
                        // Worked example: Price 50, Amount 4 and Discount 10 give 50 * 4 = 200,
                        // then (100 - 10) / 100 * 200 = 180 ex VAT.
                        priceA = ((100 - System.Convert.ToDouble((_SqlDataReader["Discount"]).ToString())) / 100) * totalPrice;
                        totalPriceExVat += priceA;
                        totalPriceWithVat += (((System.Convert.ToDouble((_SqlDataReader["VatPercent"]).ToString()) + 100) / 100) * priceA);
                        totalVat += (System.Convert.ToDouble((_SqlDataReader["VatPercent"]).ToString()) * priceA / 100);

                        count += 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                // Failing here discards the agreement sums already gathered and returns 0.
                SqlExceptionError(SQLex);

                return 0;
            }
            finally
            {
                mySQLConnection.Close();
            }

            //Get Fee amounts
            try
            {

                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";
                // Fee posts carry only a price and a VAT rate, and the price counts in full with
                // no amount or discount applied.
                query = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    query += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    query += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    myCommand.Parameters.AddWithValue("@Number", number);
                    myCommand.Parameters.AddWithValue("@Currency", currencyValue);
                }

                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();
                _SqlDataReader = myCommand.ExecuteReader();

                if (_SqlDataReader.HasRows)
                {
                    while (_SqlDataReader.Read())
                    {
                        // Worked example: a fee of 20 at 25 % VAT adds 20 to the ex-VAT total, 25
                        // to the total with VAT and 5 to the VAT total.
                        priceA = System.Convert.ToDouble((_SqlDataReader["Price"]).ToString());
                        totalPriceExVat += priceA;
                        totalPriceWithVat += (((System.Convert.ToDouble((_SqlDataReader["VatPercent"]).ToString()) + 100) / 100) * priceA);
                        totalVat += (System.Convert.ToDouble((_SqlDataReader["VatPercent"]).ToString()) * priceA / 100);

                        count += 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                // Failing here discards the agreement and service sums as well.
                return 0;
            }
            finally
            {
                mySQLConnection.Close();
            }

            // The requested figure is chosen only after all three queries succeed. For example, an
            // agreement at 200, a service at 180 and a fee at 20, all at 25 % VAT, give type 1 =
            // 100, type 2 = 400, type 3 = 500 and type 4 = 3.
            if (type == 1) { return totalVat; }
            else if (type == 2) { return totalPriceExVat; }
            else if (type == 3) { return totalPriceWithVat; }
            else if (type == 4) { return count; }

            return 0;
        }

        /// <summary>
        /// Gives the same totals with no currency filter, because the empty string leaves the
        /// bill-number queries matching a bill in any currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }


        /// <summary>
        /// Rebuilds the form's currency array from the active Currency rows. The reload is skipped
        /// when an array with entries is already loaded and no Currency row has a DateModified
        /// within the last eight hours. When the array is null or empty, that check is skipped and
        /// the table is always read. A count query sizes the array first, then a second query fills
        /// it in reader order.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            //Connection to database

            System.Data.SqlClient.SqlConnection mySQLConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlDataReader _SqlDataReader;
            mySQLConnection = ConnectToDatabase(databaseConnection2);

            // currency here is the form's Currencies array field, not a parameter.
            if (currency != null)
            {
                if (currency.Length > 0)
                {
                    try
                    {

                        System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                        myCommand.Connection = mySQLConnection;
                        myCommand.CommandType = System.Data.CommandType.Text;

                        string query = "";
                        // The cut-off is now minus eight hours, formatted by ConvertToSqlDateTime
                        // and placed in the text as a quoted literal; any single row modified
                        // after it is enough to force the reload.
                        query = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";

                        myCommand.CommandText = string.Format(query, this.Name);
                        mySQLConnection.Open();
                        _SqlDataReader = myCommand.ExecuteReader();
                        // A returned row means some currency changed recently, so control falls
                        // through to the reload; the row's value itself is not used.
                        if (_SqlDataReader.HasRows)
                        {
                            _SqlDataReader.Read();
                        }
                        else { mySQLConnection.Close(); return; }
                    }
                    catch (System.Data.SqlClient.SqlException SQLex)
                    {
                        // On an error during the check, the method returns and the existing array
                        // stays as it was.
                        SqlExceptionError(SQLex);
                        return;
                    }
                    finally
                    {
                        // This also runs after the early return above; closing a SqlConnection
                        // that is already closed raises no error.
                        mySQLConnection.Close();
                    }
                }
            }


            int numberOfCurrencies = 0;

            //Find number of currencies
            try
            {
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";
                // Only active currencies are counted, so the array size matches the rows the fill
                // query selects.
                query = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();

                _SqlDataReader = myCommand.ExecuteReader();

                if (_SqlDataReader.HasRows)
                {
                    _SqlDataReader.Read();
                    // COUNT always yields one row, so zero active currencies comes through here as
                    // 0 and produces an empty array.
                    numberOfCurrencies = System.Convert.ToInt32((_SqlDataReader["COUNT"]).ToString());
                }
                else { numberOfCurrencies = 0; }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                // An error here also returns before the array is replaced, leaving the previous
                // currencies in place.
                return;
            }
            finally
            {
                mySQLConnection.Close();
            }

            try
            {
                currency = null;
            }
            catch (Exception)
            {
            }
            // The array is replaced rather than resized, so every slot starts as a new Currencies
            // object. If the fill query below fails, these freshly constructed objects are what
            // stays loaded.
            currency = new Currencies[numberOfCurrencies];

            int tempInt = 0;
            while (tempInt < currency.Length)
            {
                currency[tempInt] = new Currencies();
                tempInt++;
            }


            // An empty array skips the fill query. Since the freshness check requires Length > 0,
            // the next call will read the table again.
            if (currency.Length != 0)
            {
                try
                {

                    System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                    myCommand.Connection = mySQLConnection;
                    myCommand.CommandType = System.Data.CommandType.Text;

                    string query = "";
                    // Columns are read by name, so their order in the SELECT list does not matter.
                    query = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    myCommand.CommandText = string.Format(query, this.Name);
                    //Open Database connection
                    mySQLConnection.Open();

                    _SqlDataReader = myCommand.ExecuteReader();

                    // count is the index of the next array slot to fill.
                    int count = 0;

                    if (_SqlDataReader.HasRows)
                    {
                        // The count < currency.Length guard stops at the array size if rows were
                        // added between the two queries. If rows were removed instead, the
                        // trailing slots keep their constructor values.
                        while (_SqlDataReader.Read() && count < currency.Length)
                        {
                            currency[count].International = _SqlDataReader["International"].ToString();
                            currency[count].Name = _SqlDataReader["Name"].ToString();
                            currency[count].Abbreviation = _SqlDataReader["Abbreviation"].ToString();
                            // Boolean columns are read as text and parsed by Convert.ToBoolean,
                            // which accepts "True" or "False". A NULL column gives an empty
                            // string, and Convert then throws FormatException, which the
                            // SqlException handler does not catch.
                            currency[count].Suffix = System.Convert.ToBoolean(_SqlDataReader["Suffix"].ToString());

                            // Decimals is parsed as a short, and Round, Ignore and Redebit as
                            // doubles, all through the current culture's number format, the same
                            // format the reader's ToString produced.
                            currency[count].Decimals = System.Convert.ToInt16(_SqlDataReader["Decimals"].ToString());
                            currency[count].Round = System.Convert.ToDouble(_SqlDataReader["Round"].ToString());

                            currency[count].Divider = System.Convert.ToBoolean(_SqlDataReader["Divider"].ToString());
                            currency[count].StringDivider = _SqlDataReader["StringDivider"].ToString();
                            currency[count].UseInternational = System.Convert.ToBoolean(_SqlDataReader["UseInternational"].ToString());
                            currency[count].UseAbbreviation = System.Convert.ToBoolean(_SqlDataReader["UseAbbreviation"].ToString());
                            currency[count].Ignore = System.Convert.ToDouble(_SqlDataReader["Ignore"].ToString());
                            currency[count].Redebit = System.Convert.ToDouble(_SqlDataReader["Redebit"].ToString());
                            currency[count].RoundUp = System.Convert.ToBoolean(_SqlDataReader["RoundUp"].ToString());
                            currency[count].RoundDown = System.Convert.ToBoolean(_SqlDataReader["RoundDown"].ToString());
                            // The DefaultCurrency column feeds the Default property.
                            currency[count].Default = System.Convert.ToBoolean(_SqlDataReader["DefaultCurrency"].ToString());


                            count++;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                    return;
                }
                finally
                {
                    mySQLConnection.Close();
                }
            }
        }

        /// <summary>
        /// Loads all the settings for the database for numbers on orders and more
        /// </summary>
        private void LoadDatabaseSettings()
        {
            //Connection to database
            System.Data.SqlClient.SqlConnection mySQLConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlDataReader _SqlDataReader;
            mySQLConnection = ConnectToDatabase(databaseConnection2);
            // Only the first active Settings row is read. When none exists, every setting gets a
            // fallback value, mostly 1 for minimums and increments. On a SQL error neither branch
            // runs to the end, and the fields keep whatever they held before the call.
            try
            {
                //Create command to get settings
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";
                // TOP 1 has no ORDER BY, so when several Settings rows are active, the server
                // decides which one is used.
                query = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();

                _SqlDataReader = myCommand.ExecuteReader();

                if (_SqlDataReader.HasRows)
                {
                    _SqlDataReader.Read();
                    // Numeric settings are parsed from their text form. A NULL column becomes an
                    // empty string, and Convert then throws FormatException, which the
                    // SqlException handler does not catch.
                    minimumCustomerNumber = System.Convert.ToInt64((_SqlDataReader["CustomerNumberMin"]).ToString());
                    increamentCustomerNumber = System.Convert.ToInt32((_SqlDataReader["CustomerNumberIncrement"]).ToString());
                    generateCustomerNumber = System.Convert.ToBoolean((_SqlDataReader["CustomerNumberGenerate"]).ToString());
                    minimumTicketNumber = System.Convert.ToInt64((_SqlDataReader["TicketNumberMin"]).ToString());
                    increamentTicketNumber = System.Convert.ToInt32((_SqlDataReader["TicketNumberIncrement"]).ToString());

                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // The five price groups are always rebuilt as new objects, one per
                    // PriceGroupName column, so no name from an earlier load survives.
                    priceGroup = new PriceGroup[5];

                    int i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i++;
                    }

                    priceGroup[0].Name = _SqlDataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = _SqlDataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = _SqlDataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = _SqlDataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = _SqlDataReader["PriceGroupName5"].ToString();

                    // Group 1 must have a name, so a blank one becomes "1", the same value the
                    // fallback branch uses; groups 2 to 5 may stay empty.
                    if (priceGroup[0].Name.Trim() == "") { priceGroup[0].Name = "1"; }

                    minimumOrderNumber = System.Convert.ToInt64((_SqlDataReader["OrderNumberMin"]).ToString());
                    increamentOrderNumber = System.Convert.ToInt32((_SqlDataReader["OrderNumberIncrement"]).ToString());
                    separateOrderNumber = System.Convert.ToBoolean((_SqlDataReader["OrderNumberUseSeparate"]).ToString());
                    minimumAgreementNumber = System.Convert.ToInt64((_SqlDataReader["OrderAgreementNumberMin"]).ToString());
                    increamentAgreementNumber = System.Convert.ToInt32((_SqlDataReader["OrderAgreementNumberIncrement"]).ToString());
                    minimumFeeNumber = System.Convert.ToInt64((_SqlDataReader["OrderFeeNumberMin"]).ToString());
                    increamentFeeNumber = System.Convert.ToInt32((_SqlDataReader["OrderFeeNumberIncrement"]).ToString());
                    minimumBillNumber = System.Convert.ToInt64((_SqlDataReader["BillNumberMin"]).ToString());
                    increamentBillNumber = System.Convert.ToInt32((_SqlDataReader["BillNumberIncrement"]).ToString());
                    minimumCreditBillNumber = System.Convert.ToInt64((_SqlDataReader["CreditBillNumberMin"]).ToString());
                    increamentCreditBillNumber = System.Convert.ToInt32((_SqlDataReader["CreditBillNumberIncrement"]).ToString());
                    // The Int32 is narrowed with a cast, which in the default unchecked context
                    // wraps values outside the short range; for example 40000 becomes -25536.
                    maxBillRemind = (short)System.Convert.ToInt32((_SqlDataReader["BillRemindMax"]).ToString());
                    feeBillRemind = (short)System.Convert.ToInt32((_SqlDataReader["BillRemindFee"]).ToString());
                    maxOneBillRemind = System.Convert.ToBoolean((_SqlDataReader["BillRemindMaxOneFee"]).ToString());
                    boolRebillRees = System.Convert.ToBoolean((_SqlDataReader["BillRemindRebill"]).ToString());
                    boolUpdateFeeDescription = System.Convert.ToBoolean((_SqlDataReader["BillRemindUpdate"]).ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = _SqlDataReader["BillRemindUpdateDescription"].ToString();

                    // Note and customer file settings each pair a numeric option read as a short
                    // with a folder path kept as text.
                    noteFileOption = System.Convert.ToInt16(_SqlDataReader["NoteFileOption"].ToString());
                    noteFileFolder = _SqlDataReader["NoteFileFolder"].ToString();

                    customerFileOption = System.Convert.ToInt16(_SqlDataReader["CustomerFileOption"].ToString());
                    customerFileFolder = _SqlDataReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // These are the fallbacks when no active Settings row exists. Every number
                    // series starts at 1 and steps by 1, customer numbers are not generated, and
                    // the reminder options are off.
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
                        catch (Exception)
                        {
                        }
                    }
                    priceGroup = new PriceGroup[5];

                    int i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i++;
                    }

                    // Only the first group gets a name, the same "1" used above for a blank first
                    // group.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // separateOrderNumber falls back to true, unlike the other flags in this
                    // branch, which fall back to false.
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
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                // The error is reported, but the method still returns normally, leaving the
                // earlier settings in place.
                SqlExceptionError(SQLex);
            }
            finally
            {
                mySQLConnection.Close();
            }

            return;
        }


        /// <summary>
        /// Counts the number of rows in a table
        /// </summary>
        /// <param name="table">Table to count the rows in</param>
        private long CountRowsInTable(string table, string conditions)
        {
            //Connection to database
            System.Data.SqlClient.SqlConnection mySQLConnection = new System.Data.SqlClient.SqlConnection();
            mySQLConnection = ConnectToDatabase(databaseConnection2);
            // -1 marks failure; a successful count is never negative, so callers can tell the two
            // cases apart.
            long returnValue = -1;

            try
            {
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                // The key column is taken as the table name plus "ID", so table "Invoice" gives
                // COUNT (Invoice.InvoiceID) FROM Invoice WHERE followed by conditions. conditions
                // must be a complete, non-empty SQL condition: an empty one leaves a bare WHERE,
                // the server rejects it and -1 is returned. A brace in either argument makes
                // string.Format throw.
                string query = "";
                //Query to count rows in table
                query = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();

                System.Data.SqlClient.SqlDataReader _SqlDataReader = myCommand.ExecuteReader();

                if (_SqlDataReader.HasRows)
                {
                    _SqlDataReader.Read();
                    // COUNT returns exactly one row, so -1 in practice only comes back from the
                    // error path.
                    returnValue = System.Convert.ToInt32((_SqlDataReader["COUNT"]).ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return -1;
            }
            finally
            {
                mySQLConnection.Close();
            }


            return returnValue;

        }


        /// <summary>
        /// Copies the first active AgreementPost that matches searchString onto the bill newBillID
        /// as a new active row, with a new post number, the current time and the logged-in user;
        /// the source row is not changed. searchString is appended right after Active = 'True', so
        /// it must start with a space and AND, for example " AND AgreementPost.AgreementPostID =
        /// 5". If nothing matches, no row is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            //Connection to database
            System.Data.SqlClient.SqlConnection mySQLConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlDataReader _SqlDataReader;
            //Conection to database
            mySQLConnection = ConnectToDatabase(databaseConnection2);

            // Every column is carried as text between the read and the insert, so each value keeps
            // the form the reader's ToString gave it.
            string orderAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string length = "";
            string billIntervall = "";
            string billIntervallDays = "";
            string description = "";
            string startDate = "";
            string billDate = "";

            // GetNewPostNumber is called before the lookup, so it runs even when no source row is
            // found and nothing is inserted.
            string newPostNumber = GetNewPostNumber();

            try
            {
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";

                //Get Agreement information
                query = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;


                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();
                _SqlDataReader = myCommand.ExecuteReader();

                // Only the first row is read; with several matches and no ORDER BY, the server
                // decides which one is copied.
                if (_SqlDataReader.HasRows)
                {
                    _SqlDataReader.Read();
                    orderAgreementID = _SqlDataReader["OrderAgreementID"].ToString();
                    templateAgreementID = _SqlDataReader["TemplateAgreementID"].ToString();
                    amount = _SqlDataReader["Amount"].ToString();
                    price = _SqlDataReader["Price"].ToString();
                    discount = _SqlDataReader["Discount"].ToString();
                    vatText = _SqlDataReader["VatText"].ToString();
                    vatPercent = _SqlDataReader["VatPercent"].ToString();
                    length = _SqlDataReader["Length"].ToString();
                    billIntervall = _SqlDataReader["BillIntervall"].ToString();
                    billIntervallDays = _SqlDataReader["BillIntervallDays"].ToString();
                    description = _SqlDataReader["Description"].ToString();
                    startDate = _SqlDataReader["StartDate"].ToString();
                    billDate = _SqlDataReader["BillDate"].ToString();
                }
                else { return; }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return;
            }
            finally
            {
                // This also runs for the early return when nothing matches, so the connection is
                // closed before the method leaves.
                mySQLConnection.Close();
            }


            // One timestamp feeds both DateCreated and DateModified, so the new row starts with
            // identical values in both.
            DateTime timer = DateTime.Now;

            try
            {
                //Insert Agreement information
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";
                query = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                // A null bill ID or post number is sent as an empty string, since AddWithValue
                // with a null value leaves the parameter without a value and the command fails.
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Decimal commas from culture formatting are turned into points so the server can
                // convert the text; for example "12,50" becomes "12.50". VatText, Description and
                // the dates are passed unchanged.
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                myCommand.Parameters.AddWithValue("@StartDate", startDate);
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timer) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timer) ?? "");
                // loggedInUser must be set before this runs; only a null UserName is replaced with
                // an empty string.
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();

                // ExecuteReader carries out the INSERT when it is called, and closing the
                // connection in finally ends the reader as well.
                System.Data.SqlClient.SqlDataReader _SqlDataReader2 = myCommand.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return;
            }
            finally
            {
                mySQLConnection.Close();
            }

        }


        /// <summary>
        /// Does the same copy as CopyAgreementPostToBill, but for the first active ServicePost that
        /// matches searchString, without the length, interval and start-date columns. searchString
        /// must again begin with " AND ", and when nothing matches, the method returns before the
        /// insert.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            //Connection to database
            System.Data.SqlClient.SqlConnection mySQLConnection = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlDataReader _SqlDataReader;
            //Conection to database
            mySQLConnection = ConnectToDatabase(databaseConnection2);

            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";

            // As in the agreement copy, GetNewPostNumber is called before it is known whether a
            // source row exists.
            string newPostNumber = GetNewPostNumber();

            try
            {
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";
                //Get Service information
                query = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;


                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();

                _SqlDataReader = myCommand.ExecuteReader();

                // Only the first matching row is copied; without ORDER BY, the server decides
                // which one that is.
                if (_SqlDataReader.HasRows)
                {
                    _SqlDataReader.Read();
                    orderServiceID = _SqlDataReader["OrderServiceID"].ToString();
                    templateServiceID = _SqlDataReader["TemplateServiceID"].ToString();
                    amount = _SqlDataReader["Amount"].ToString();
                    price = _SqlDataReader["Price"].ToString();
                    discount = _SqlDataReader["Discount"].ToString();
                    vatText = _SqlDataReader["VatText"].ToString();
                    vatPercent = _SqlDataReader["VatPercent"].ToString();
                    description = _SqlDataReader["Description"].ToString();
                    billDate = _SqlDataReader["BillDate"].ToString();
                }
                else { return; }
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return;
            }
            finally
            {
                mySQLConnection.Close();
            }


            // A single timestamp fills both DateCreated and DateModified of the new row.
            DateTime timer = DateTime.Now;

            try
            {
                //Insert Service information
                System.Data.SqlClient.SqlCommand myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = mySQLConnection;
                myCommand.CommandType = System.Data.CommandType.Text;

                string query = "";
                query = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Numeric text has its decimal comma replaced by a point, as in the agreement
                // copy; for example "0,5" becomes "0.5".
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(timer) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(timer) ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myCommand.CommandText = string.Format(query, this.Name);
                //Open Database connection
                mySQLConnection.Open();

                // The INSERT runs on this call, and the finally below closes the connection
                // afterwards.
                System.Data.SqlClient.SqlDataReader _SqlDataReader2 = myCommand.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException SQLex)
            {
                SqlExceptionError(SQLex);
                return;
            }
            finally
            {
                mySQLConnection.Close();
            }
        }
    }
}
