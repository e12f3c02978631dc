/*
 * Reads and writes the billing database for the form: it totals the posts on a credit bill,
 * reloads the currency table into the currency array, loads numbering, price-group, reminder and
 * file settings into form fields, counts rows in a table, and copies one agreement or service post
 * onto a new bill. Every method gets its connection from ConnectToDatabase(databaseConnection2)
 * and opens and closes that one connection around each query. A method with several queries
 * therefore reopens the same connection each time, and the finally blocks close it even on early
 * returns. SQL errors go to SqlExceptionError and end the method with 0, -1 or no further change.
 */
namespace Ekonomi
{
    using System;
    using System.Net.Sockets;
    using System.Windows.Forms;
    using System.Data;
    using System.Data.SqlClient;
    using System.Drawing.Drawing2D;
    using System.DirectoryServices;
    using System.IO.Compression;

    using System.Management;
    using System.Management.Instrumentation;

    public partial class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Totals the active agreement, service and fee posts linked to one credit bill. The bill
        /// is found by its ID, or, when the ID is empty, by its bill number with an optional
        /// currency filter. Three queries run in turn on one connection and feed the same running
        /// sums: net (amountTemp), gross with VAT (amount), VAT only (amountVat) and the post
        /// count. type picks the result: 1 gives VAT, 2 net, 3 gross, 4 count and any other value
        /// 0. A SqlException in any query returns 0 for every type.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a number there is nothing to select, so 0 is returned for
            // every type before any connection is made.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            SqlConnection dbConnection = new SqlConnection();
            dbConnection = ConnectToDatabase(databaseConnection2);

            // currencyValue keeps the caller's currency text for the @Currency parameter. The next
            // lines reuse the currency parameter to hold the SQL clause that is appended to the
            // number-based queries.
            string currencyValue = currency ?? "";
            // Any value other than the empty string swaps the parameter for an extra AND condition
            // on CreditBill.Currency; that includes null, in which case @Currency is sent as "".
            // An empty string appends nothing, so credit bills in every currency match.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            SqlCommand commandPost = new SqlCommand();
            commandPost.Connection = dbConnection;
            commandPost.CommandType = System.Data.CommandType.Text;

            string strPost = "";
            strPost = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
            // A non-empty creditBillID wins: posts are matched through CreditAgreementPost
            // directly by bill ID, and number and currency are ignored. Otherwise the join goes
            // through CreditBill, so only posts on an active credit bill with that BillNumber
            // count. Example: creditBillID "", number "1005" and currency "SEK" select the posts
            // of active credit bill 1005 in SEK.
            if (creditBillID != "")
            {
                strPost = strPost + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
            }
            else
            {
                strPost = strPost + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency + "";
            }

            // The text holds no format placeholder, so String.Format returns it unchanged. All
            // three parameters are always added, even though each query variant refers to only
            // some of them.
            commandPost.CommandText = String.Format(strPost, this.Name);
            commandPost.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
            commandPost.Parameters.AddWithValue("@Number", number ?? "");
            commandPost.Parameters.AddWithValue("@Currency", currencyValue);
            // Running totals shared by all three post queries. They start at 0, so a bill with no
            // posts returns 0 for every type.
            double amount;
            double amountTemp = amount = 0;
            double amountVat = 0;
            double count = 0;
            //Agreements
            SqlDataReader postReader;
            try
            {
                dbConnection.Open();
                postReader = commandPost.ExecuteReader();
                if (postReader.HasRows)
                {
                    //add all posts
                    while (postReader.Read())
                    {
                        short intervallDays = Convert.ToInt16(postReader["BillIntervallDays"].ToString());
                        // The net price of an agreement post comes from CalculateAgreementPrice,
                        // fed with the post's price, amount, discount and billing-interval
                        // columns. Each column is read as text and then converted to double.
                        double pPrice = CalculateAgreementPrice(Convert.ToDouble(postReader["Price"].ToString()), Convert.ToDouble(postReader["Amount"].ToString()), Convert.ToDouble(postReader["Discount"].ToString()), Convert.ToDouble(postReader["BillIntervall"].ToString()), Convert.ToDouble(postReader["BillIntervallDays"].ToString()));

                        amountTemp = amountTemp + pPrice;
                        // VAT is added on top of the net price. Gross grows by (VatPercent + 100)
                        // / 100 × net and VAT by VatPercent × net / 100. Example: net 200 at 25
                        // percent adds 200 to amountTemp, 250 to amount and 50 to amountVat. So
                        // amount equals amountTemp + amountVat up to floating-point rounding.
                        amount = (Convert.ToDouble(postReader["VatPercent"].ToString()) + 100) / 100 * pPrice + amount;
                        amountVat = Convert.ToDouble(postReader["VatPercent"].ToString()) * pPrice / 100 + amountVat;
                        count = count + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                // The finally block still closes the connection before this 0 is returned, and the
                // service and fee queries do not run.
                SqlExceptionError(exSql);
                return 0;
            }
            finally
            {
                // Closing here lets the next query reopen the same connection object. Open on an
                // already open SqlConnection throws, so each Open in this method must be matched
                // by a Close.
                dbConnection.Close();
            }

            //ServicePost
            try
            {
                // Service posts add to the same running totals as the agreement posts. They have
                // no billing interval, so their net value is computed inline instead of through
                // CalculateAgreementPrice.
                SqlCommand commandService = new SqlCommand();
                commandService.Connection = dbConnection;
                commandService.CommandType = System.Data.CommandType.Text;

                string strService = "";
                strService = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    strService = strService + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    strService = strService + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency + "";
                }

                commandService.CommandText = String.Format(strService, this.Name);
                commandService.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                commandService.Parameters.AddWithValue("@Number", number ?? "");
                commandService.Parameters.AddWithValue("@Currency", currencyValue);
                dbConnection.Open();
                SqlDataReader serviceReader = commandService.ExecuteReader();
                if (serviceReader.HasRows)
                {
                    while (serviceReader.Read())
                    {
                        // Net is price × amount less the discount percentage. Example: Price 50,
                        // Amount 4 and Discount 10 give pAmount 200 and pPrice (100 − 10) / 100 ×
                        // 200 = 180. With VatPercent 25 this adds 225 to amount and 45 to
                        // amountVat.
                        double pAmount = Convert.ToDouble(serviceReader["Price"].ToString()) * Convert.ToDouble(serviceReader["Amount"].ToString());
                        double pPrice = (100 - Convert.ToDouble(serviceReader["Discount"].ToString())) / 100 * pAmount;

                        amountTemp = amountTemp + pPrice;
                        amount = (Convert.ToDouble(serviceReader["VatPercent"].ToString()) + 100) / 100 * pPrice + amount;
                        amountVat = Convert.ToDouble(serviceReader["VatPercent"].ToString()) * pPrice / 100 + amountVat;
                        count = count + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                // An error here discards the agreement totals already gathered, so the caller gets
                // 0 rather than a partial sum.
                return 0;
            }
            finally
            {
                dbConnection.Close();
            }
            //FeePost
            try
            {
                // Fee posts carry only a price and a VAT rate. The stored price is used as the net
                // value with no amount or discount applied, and each fee adds one to count.
                SqlCommand commandFee = new SqlCommand();
                commandFee.Connection = dbConnection;
                commandFee.CommandType = System.Data.CommandType.Text;

                string strFee = "";
                strFee = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    strFee = strFee + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    strFee = strFee + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency + "";
                }

                commandFee.CommandText = String.Format(strFee, this.Name);
                commandFee.Parameters.AddWithValue("@CreditBillID", creditBillID ?? "");
                commandFee.Parameters.AddWithValue("@Number", number ?? "");
                commandFee.Parameters.AddWithValue("@Currency", currencyValue);
                dbConnection.Open();
                SqlDataReader feeReader = commandFee.ExecuteReader();
                if (feeReader.HasRows)
                {
                    while (feeReader.Read())
                    {
                        // Example: a fee with Price 30 and VatPercent 0 adds 30 to both amountTemp
                        // and amount and nothing to amountVat.
                        double pPrice = Convert.ToDouble(feeReader["Price"].ToString());

                        amountTemp = amountTemp + pPrice;
                        amount = (Convert.ToDouble(feeReader["VatPercent"].ToString()) + 100) / 100 * pPrice + amount;
                        amountVat = Convert.ToDouble(feeReader["VatPercent"].ToString()) * pPrice / 100 + amountVat;
                        count = count + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                // As with the other queries, a failure here returns 0 even though agreement and
                // service totals were already summed.
                return 0;
            }
            finally
            {
                dbConnection.Close();
            }

            // Only the requested total is returned. The three queries always run in full when no
            // error occurs, even for type 4 where only the count is used.
            if (type == 1)
            {
                return amountVat;
            }
            if (type == 2)
            {
                return amountTemp;
            }
            if (type == 3)
            {
                return amount;
            }
            if (type == 4)
            {
                return count;
            }

            // Types outside 1 to 4 fall through to 0. That is the same value returned for an empty
            // bill or a SQL error, so the result alone does not tell these cases apart.
            return 0;
        }

        /// <summary>
        /// Overload without a currency filter. The empty currency adds no clause, so the
        /// number-based queries match credit bills in any currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        
        /// <summary>
        /// Rebuilds the currency array from the active rows of the Currency table. When the array
        /// already holds entries, it first checks whether any Currency row was modified within the
        /// last eight hours, and returns with the array untouched if none was. A null or empty
        /// array is always reloaded. The reload counts the active rows, allocates that many
        /// Currencies objects and fills them in the order the query returns them.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = ConnectToDatabase(databaseConnection2);

            // Example: at 16:00 the cutoff is 08:00, so a currency changed at 09:30 the same day
            // forces a reload, while one changed the day before lets the method return early. One
            // row is enough, hence TOP 1; only the row's existence matters, not its content.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand commandUpdated = new SqlCommand();
                    commandUpdated.Connection = dbConnection;
                    commandUpdated.CommandType = System.Data.CommandType.Text;

                    String strCurrenciesUpdated = "";
                    strCurrenciesUpdated = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";
                    commandUpdated.CommandText = String.Format(strCurrenciesUpdated, this.Name);

                    dbConnection.Open();
                    SqlDataReader currenciesUpdateReader = commandUpdated.ExecuteReader();
                    int counterUpdate = 0;
                    if (currenciesUpdateReader.HasRows)
                    {
                        // A recent change falls through to the count and reload below.
                        currenciesUpdateReader.Read();                                             
                    }
                    else
                    {                        
                        // The finally block closes the connection again. Close on an already
                        // closed SqlConnection does nothing, so the double close is harmless.
                        dbConnection.Close();
                        return;
                    }
                }
                catch (System.Data.SqlClient.SqlException exSql)
                {
                    // A failed freshness check returns without touching the array, so the
                    // previously loaded currencies stay in use.
                    SqlExceptionError(exSql);
                    return;
                }
                finally
                {
                    dbConnection.Close();
                }
            }

            // counter sizes the new array and must be known before allocation, because the array
            // has a fixed length.
            int counter = 0;
            try
            {
                SqlCommand commandCount = new SqlCommand();
                commandCount.Connection = dbConnection;
                commandCount.CommandType = System.Data.CommandType.Text;

                String strCurrenciesCount = "";
                strCurrenciesCount = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                commandCount.CommandText = String.Format(strCurrenciesCount, this.Name);

                dbConnection.Open();
                SqlDataReader currenciesCountReader = commandCount.ExecuteReader();
                if (currenciesCountReader.HasRows)
                {
                    currenciesCountReader.Read();
                    // COUNT without GROUP BY always returns one row, so counter comes from here.
                    // When it is 0, the array is empty and the read below is skipped.
                    counter = Convert.ToInt32(currenciesCountReader["COUNT"].ToString());
                }
                else
                {
                    counter = 0;
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                // If counting fails, the method returns before the old array is replaced, so the
                // existing currencies are kept.
                return;
            }
            finally
            {
                dbConnection.Close();
            }

            try
            {
                currency = null;
            }
            catch (Exception)
            {
            }

            // From this point the old currency data is gone, even if the read below fails.
            currency = new Currencies[counter];
            int i = 0;
            // The guard is needed because do-while runs its body once before testing, which would
            // write slot 0 of an empty array. Each slot gets its own Currencies object, so a slot
            // that receives no row holds default values rather than null.
            if (0 < currency.Length)
            {
                do
                {
                    currency[i] = new Currencies();
                    i += 1;
                }
                while (i < currency.Length);
            }

            if (currency.Length != 0)
            {
                //Read all Currencies
                try
                {
                    SqlCommand commandCurrency = new SqlCommand();
                    commandCurrency.Connection = dbConnection;
                    commandCurrency.CommandType = System.Data.CommandType.Text;

                    String strCurrency = "";
                    strCurrency = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    commandCurrency.CommandText = String.Format(strCurrency, this.Name);

                    dbConnection.Open();
                    SqlDataReader currencyReader = commandCurrency.ExecuteReader();
                    int count = 0;
                    if (currencyReader.HasRows)
                    {
                        // The count < currency.Length test stops the copy if more active rows come
                        // back than were counted a moment earlier, so the fixed array is never
                        // overrun. The query's row order decides which currency lands in which
                        // slot.
                        while (currencyReader.Read() && count < currency.Length)
                        {
                            // Every column is read as text and converted to the field's type. SQL
                            // bit values come back as "True" or "False", which Convert.ToBoolean
                            // accepts.
                            currency[count].International = currencyReader["International"].ToString();
                            currency[count].Name = currencyReader["Name"].ToString();
                            currency[count].Abbreviation = currencyReader["Abbreviation"].ToString();
                            currency[count].Suffix = Convert.ToBoolean(currencyReader["Suffix"].ToString());
                            currency[count].Decimals = Convert.ToInt16(currencyReader["Decimals"].ToString());
                            currency[count].Round = Convert.ToDouble(currencyReader["Round"].ToString());
                            currency[count].Divider = Convert.ToBoolean(currencyReader["Divider"].ToString());
                            currency[count].StringDivider = currencyReader["StringDivider"].ToString();
                            currency[count].UseInternational = Convert.ToBoolean(currencyReader["UseInternational"].ToString());
                            currency[count].UseAbbreviation = Convert.ToBoolean(currencyReader["UseAbbreviation"].ToString());
                            currency[count].Ignore = Convert.ToDouble(currencyReader["Ignore"].ToString());
                            currency[count].Redebit = Convert.ToDouble(currencyReader["Redebit"].ToString());
                            currency[count].RoundUp = Convert.ToBoolean(currencyReader["RoundUp"].ToString());
                            currency[count].RoundDown = Convert.ToBoolean(currencyReader["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the Default field.
                            currency[count].Default = Convert.ToBoolean(currencyReader["DefaultCurrency"].ToString());
                            count = count + 1;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException exSql)
                {
                    // A failure here leaves the new array unfilled or only partly filled in place
                    // of the previous data.
                    SqlExceptionError(exSql);
                    return;
                }
                finally
                {
                    dbConnection.Close();
                }
            }
        }
        /// <summary>
        /// Loads numbering, price-group, reminder and file-storage settings from the first active
        /// Settings row into form fields. When no active row exists, every field gets a built-in
        /// default instead, mostly 1 for number minimums and increments. When the query itself
        /// fails, the defaults branch is not reached, so the fields keep whatever they held before
        /// the call.
        /// </summary>
        private void LoadDatabaseSettings()
        {            
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand commandSettings = new SqlCommand();
                commandSettings.Connection = dbConnection;
                commandSettings.CommandType = System.Data.CommandType.Text;

                String strSettings = "";
                // TOP 1 without ORDER BY takes whichever active row the server returns first. With
                // several active rows, the choice among them is not fixed.
                strSettings = "SELECT TOP 1 " +
                                  "CustomerNumberMin," +
                                  "CustomerNumberIncrement," +
                                  "CustomerNumberGenerate," +
                                  "TicketNumberMin," +
                                  "TicketNumberIncrement," +
                                  "PriceGroupName1," +
                                  "PriceGroupName2," +
                                  "PriceGroupName3," +
                                  "PriceGroupName4," +
                                  "PriceGroupName5," +
                                  "OrderNumberMin," +
                                  "OrderNumberIncrement," +
                                  "OrderNumberUseSeparate," +
                                  "OrderAgreementNumberMin," +
                                  "OrderAgreementNumberIncrement," +
                                  "OrderFeeNumberMin," +
                                  "OrderFeeNumberIncrement," +
                                  "BillNumberMin," +
                                  "BillNumberIncrement," +
                                  "CreditBillNumberMin," +
                                  "CreditBillNumberIncrement," +
                                  "BillRemindMax," +
                                  "BillRemindFee," +
                                  "BillRemindMaxOneFee," +
                                  "BillRemindRebill," +
                                  "BillRemindUpdate," +
                                  "BillRemindUpdateDescription," +
                                  "NoteFileOption," +
                                  "NoteFileFolder," +
                                  "CustomerFileOption," +
                                  "CustomerFileFolder" +
                                  " FROM Settings WHERE Active = 'True'";

                commandSettings.CommandText = String.Format(strSettings, this.Name);
                dbConnection.Open();
                SqlDataReader settingsReader = commandSettings.ExecuteReader();
                if (settingsReader.HasRows)
                {
                    settingsReader.Read();
                    // Numbering settings come in pairs: a minimum converted to Int64 and an
                    // increment converted to Int32, both parsed from the column text.
                    minimumCustomerNumber = Convert.ToInt64(settingsReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(settingsReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(settingsReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(settingsReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(settingsReader["TicketNumberIncrement"].ToString());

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
                    
                    // Exactly five price groups are created, one per PriceGroupName column, and
                    // they replace any earlier array. A NULL name is stored as an empty string,
                    // because DBNull converts to empty text.
                    priceGroup = new PriceGroup[5];
                    int count = 0;
                    while (count < priceGroup.Length)
                    {
                        priceGroup[count] = new PriceGroup();
                        count = count + 1;
                    }
                    priceGroup[0].Name = settingsReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = settingsReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = settingsReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = settingsReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = settingsReader["PriceGroupName5"].ToString();

                    //Check namne, if first name is empty, add "1"
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        // A name of only spaces also counts as empty because of Trim, so group 1
                        // is never nameless; the other four may stay blank.
                        priceGroup[0].Name = "1";
                    }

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

                    // The reminder maximum and fee are converted as Int32 and then cast to short.
                    // In the default unchecked context, a value outside −32768 to 32767 keeps only
                    // its low 16 bits; for example, 40000 becomes −25536.
                    maxBillRemind = (short)Convert.ToInt32(settingsReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(settingsReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(settingsReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(settingsReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(settingsReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The description text is taken as stored, and a NULL column becomes an empty
                    // string.
                    strUpdateFeeDescription = settingsReader["BillRemindUpdateDescription"].ToString();

                    // The file options are small integer codes held as Int16; the folder paths are
                    // kept as plain text.
                    noteFileOption = Convert.ToInt16(settingsReader["NoteFileOption"].ToString());
                    noteFileFolder = settingsReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(settingsReader["CustomerFileOption"].ToString());
                    customerFileFolder = settingsReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Defaults used when no active settings row exists: every number series starts
                    // at 1 and steps by 1, customer numbers are not generated, and order numbers
                    // use a separate series.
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
                    int count = 0;
                    while (count < priceGroup.Length)
                    {
                        priceGroup[count] = new PriceGroup();
                        count = count + 1;
                    }
                    // Only the first price group gets a name, "1", the same value used when a
                    // stored first name is blank.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    separateOrderNumber = true;

                    minimumAgreementNumber = 1;
                    increamentAgreementNumber = 1;

                    minimumFeeNumber = 1;
                    increamentFeeNumber = 1;

                    minimumBillNumber = 1;
                    increamentBillNumber = 1;

                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;

                    // Reminder defaults: a maximum of one reminder, fee value 1, and no one-fee
                    // limit, rebilling or fee description update.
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
            catch (System.Data.SqlClient.SqlException exSql)
            {
                // Returning here skips both the stored values and the defaults branch.
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                dbConnection.Close();
            }
        }
        /// <summary>
        /// Counts the rows of the named table that meet conditions, using a key column named after
        /// the table plus "ID". Example: table "Bill" and conditions "Active = 'True'" build SELECT
        /// COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. conditions must be a
        /// complete expression without the WHERE keyword and must not be empty, since WHERE is
        /// always written. COUNT over a column skips rows where that column is NULL.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = ConnectToDatabase(databaseConnection2);
            // -1 marks "not counted". It is returned on a SQL error, or if the reader yields no
            // row, which a plain COUNT query does not do.
            long count = -1;

            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = dbConnection;
                command.CommandType = System.Data.CommandType.Text;

                string str = "";
                str = "SELECT COUNT (" + table + "."+table+"ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                command.CommandText = String.Format(str, this.Name);

                dbConnection.Open();
                SqlDataReader postReader = command.ExecuteReader();
                if (postReader.HasRows)
                {
                    postReader.Read();
                    // The count is converted as Int32 and widened into the long result.
                    count = Convert.ToInt32(postReader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                    return -1;
            }
            finally
            {
                dbConnection.Close();
            }

            return count;
        }
        /// <summary>
        /// Duplicates the first active AgreementPost matching searchString as a new active post on
        /// bill newBillID. The source row's values are read as text, then written through an INSERT
        /// with a fresh post number, the current time as both created and modified time, and the
        /// logged-in user's name as both creator and modifier. If no row matches, or the read
        /// fails, nothing is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = ConnectToDatabase(databaseConnection2);

            string temp = "";
            string orderAgreementID = temp;
            string templateAgreementID = temp;
            string amount = temp;
            string price = temp;
            string discount = temp;
            string vatTextAgreement = temp;
            string vatPercentAgreement = temp;
            string length = temp;
            string billIntervall = temp;
            string billIntervallDays = temp;
            string description = temp;
            string startBillDate = temp;
            string nextBillDate = temp;
            // The post number is requested before the source lookup, so GetNewPostNumber runs even
            // when the method later returns without inserting.
            String number = GetNewPostNumber();

            try
            {
                SqlCommand commandAgreement = new SqlCommand();
                commandAgreement.Connection = dbConnection;
                commandAgreement.CommandType = System.Data.CommandType.Text;

                string strAgreement = "";
                // searchString is appended right after the Active test, so it must begin with its
                // own connector, such as " AND AgreementPost.AgreementPostID = ...". An empty
                // string matches every active agreement post.
                strAgreement = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                commandAgreement.CommandText = String.Format(strAgreement, this.Name);
                dbConnection.Open();
                SqlDataReader agreementReader = commandAgreement.ExecuteReader();
                if (agreementReader.HasRows)
                {
                    // Only the first returned row is read, and further matches are not copied.
                    agreementReader.Read();
                    orderAgreementID = agreementReader["OrderAgreementID"].ToString();
                    templateAgreementID = agreementReader["TemplateAgreementID"].ToString();
                    amount = agreementReader["Amount"].ToString();
                    price = agreementReader["Price"].ToString();
                    discount = agreementReader["Discount"].ToString();
                    vatTextAgreement = agreementReader["VatText"].ToString();
                    vatPercentAgreement = agreementReader["VatPercent"].ToString();
                    length = agreementReader["Length"].ToString();
                    billIntervall = agreementReader["BillIntervall"].ToString();
                    billIntervallDays = agreementReader["BillIntervallDays"].ToString();
                    description = agreementReader["Description"].ToString();
                    startBillDate = agreementReader["StartDate"].ToString();
                    nextBillDate = agreementReader["BillDate"].ToString();
                }
                else
                {
                    // With no matching post, the method returns here without inserting, after
                    // finally closes the connection.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                dbConnection.Close();
            }

            // One timestamp is taken so DateCreated and DateModified get the same value.
            DateTime now = DateTime.Now;

            try
            {
                SqlCommand commandPost = new SqlCommand();
                commandPost.Connection = dbConnection;
                commandPost.CommandType = System.Data.CommandType.Text;

                string strPost = "";
                // Active is written as the literal 'True' and every other column comes from a
                // parameter. The copy keeps the source's order, template, pricing, VAT, length,
                // interval and date values, and changes only BillID, Number, the timestamps and
                // the users.
                strPost = "INSERT INTO " +
                    "[AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified" +
                    ")";

                commandPost.CommandText = String.Format(strPost, this.Name);
                commandPost.Parameters.AddWithValue("@BillID", newBillID ?? "");
                commandPost.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                commandPost.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                commandPost.Parameters.AddWithValue("@Number", number ?? "");
                // Numbers were read back as text in the current culture. Replacing commas with
                // periods turns a decimal comma such as "12,5" into "12.5", the form SQL Server
                // accepts when it converts the string parameter to a numeric column. Text and date
                // values are passed through as read.
                commandPost.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@VatText", vatTextAgreement);
                commandPost.Parameters.AddWithValue("@VatPercent", vatPercentAgreement.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@Description", description);
                commandPost.Parameters.AddWithValue("@StartDate", startBillDate);
                commandPost.Parameters.AddWithValue("@BillDate", nextBillDate);
                commandPost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                commandPost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                commandPost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                commandPost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                dbConnection.Open();
                // ExecuteReader runs the INSERT; the statement returns no rows to read.
                SqlDataReader postReader = commandPost.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                // When the insert fails, the error is reported and no new post is created.
                return;
            }
            finally
            {
                dbConnection.Close();
            }
        }
        /// <summary>
        /// The same copy as CopyAgreementPostToBill, for a ServicePost: the first active service
        /// post matching searchString is read and inserted again on bill newBillID. The new post
        /// gets a fresh number, the current time and the logged-in user. Service posts have no
        /// length or interval columns, and the source's BillDate is carried over unchanged.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection dbConnection = new SqlConnection();
            dbConnection = ConnectToDatabase(databaseConnection2);

            string temp = "";
            string orderServiceID = temp;
            string templateServiceID = temp;
            string amount = temp;
            string price = temp;
            string discount = temp;
            string vatTextAgreement = temp;
            string vatPercentAgreement = temp;
            string description = temp;
            string dateToday = temp;
            
            // As in the agreement copy, the post number is taken before the lookup and is obtained
            // even when no source post is found.
            String number = GetNewPostNumber();

            try
            {
                SqlCommand commandService = new SqlCommand();
                commandService.Connection = dbConnection;
                commandService.CommandType = System.Data.CommandType.Text;

                string strService = "";
                // searchString follows the Active test directly, so it needs its own leading " AND
                // ..." condition.
                strService = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                commandService.CommandText = String.Format(strService, this.Name);
                dbConnection.Open();
                SqlDataReader serviceReader = commandService.ExecuteReader();
                if (serviceReader.HasRows)
                {
                    serviceReader.Read();
                    orderServiceID = serviceReader["OrderServiceID"].ToString();
                    templateServiceID = serviceReader["TemplateServiceID"].ToString();
                    amount = serviceReader["Amount"].ToString();
                    price = serviceReader["Price"].ToString();
                    discount = serviceReader["Discount"].ToString();
                    vatTextAgreement = serviceReader["VatText"].ToString();
                    vatPercentAgreement = serviceReader["VatPercent"].ToString();
                    description = serviceReader["Description"].ToString();
                    // dateToday holds the source post's BillDate text, not the current date, and
                    // is written back as the new post's BillDate.
                    dateToday = serviceReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                dbConnection.Close();
            }

            // A single timestamp gives the new row identical created and modified times.
            DateTime now = DateTime.Now;

            try
            {
                SqlCommand commandPost = new SqlCommand();
                commandPost.Connection = dbConnection;
                commandPost.CommandType = System.Data.CommandType.Text;

                string strPost = "";
                strPost = "INSERT INTO " +
                    "[ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified" +
                    ")";

                commandPost.CommandText = String.Format(strPost, this.Name);
                commandPost.Parameters.AddWithValue("@BillID", newBillID ?? "");
                commandPost.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                commandPost.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                commandPost.Parameters.AddWithValue("@Number", number ?? "");
                // Decimal commas become periods for the numeric columns, as in the agreement copy;
                // VatText, Description and BillDate are passed through as read.
                commandPost.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@VatText", vatTextAgreement);
                commandPost.Parameters.AddWithValue("@VatPercent", vatPercentAgreement.Replace(",", "."));
                commandPost.Parameters.AddWithValue("@Description", description);
                commandPost.Parameters.AddWithValue("@BillDate", dateToday);
                commandPost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now) ?? "");
                commandPost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now) ?? "");
                commandPost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                commandPost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                dbConnection.Open();
                // ExecuteReader runs the INSERT; no rows come back, and a failure is reported
                // through SqlExceptionError.
                SqlDataReader postReader = commandPost.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException exSql)
            {
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                dbConnection.Close();
            }
        }

    }
}
