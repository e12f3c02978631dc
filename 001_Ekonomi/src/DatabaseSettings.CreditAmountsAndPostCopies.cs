/*
 * Computes credit-bill amounts, refreshes the cached currency list, loads numbering and reminder
 * settings, counts rows and copies one agreement or service post onto another bill, all against
 * the database that ConnectToDatabase(databaseConnection2) returns. Every method follows one
 * pattern: each step opens the connection, runs one command inside its own try block and closes
 * the connection in finally, so the same connection object can be reopened for the next step. A
 * SqlException goes to SqlExceptionError, and the method then returns a neutral value (0, -1 or
 * nothing). Results either come back as return values or are written into form fields such as
 * currency, priceGroup and the numbering fields, which other members of the form share.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;


namespace Ekonomi
{
	public partial class DatabaseSettings : Form
	{
        /// <summary>
        /// Sums the agreement, service and fee posts that belong to one credit bill and returns a
        /// single figure chosen by type: 1 is VAT, 2 is net total, 3 is gross total and 4 is the
        /// number of post rows. The bill is found by creditBillID when that is non-empty; otherwise
        /// it is found by its BillNumber and, optionally, by currency. Both creditBillID and number
        /// must be non-null, because Trim is called on them before any other check.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an id nor a number there is no way to find the bill, so no query runs
            // and the result is 0 for every type.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            else
            {
                // All four accumulators run across the three queries below, so each type result
                // includes agreement, service and fee posts together. The result variable holds
                // only the net amount of the current row.
                double result = 0;
                double cnt = 0;
                double total = 0;
                double VAT = 0, actualPrice = 0;
                SqlDataReader mySqlDataReader;
                SqlConnection mySqlConnection = new SqlConnection();
                mySqlConnection = ConnectToDatabase(databaseConnection2);
                // Keeps the caller's currency code for the @currency parameter before the currency
                // variable is reused below to hold an SQL fragment.
                string currencyValue = currency ?? "";
                // An empty currency adds no filter. Any other value turns currency into an extra
                // AND clause, which only the BillNumber branches of the three queries append.
                if (currency != "")
                {//Adding the option to use currencies in the program
                    currency = " AND CreditBill.Currency = @currency";
                }
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = mySqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string query3 = "";
                    query3 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                    // With an id, the posts are joined straight to CreditAgreementPost by
                    // CreditBillID. Without one, CreditBill is joined in as well so the bill can
                    // be matched by number, active state and currency.
                    if (creditBillID != "")
                    {
                        query3 = query3 + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                    }
                    else
                    {
                        query3 = query3 + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    }
                    // The query has no {0} placeholder, so string.Format returns the text
                    // unchanged.
                    sqlCommand.CommandText = string.Format(query3, Name);
                    // All three parameters are added to every command, even when the chosen query
                    // text refers to only some of them; the values themselves are never spliced
                    // into the SQL text.
                    sqlCommand.Parameters.AddWithValue("@creditBillID", creditBillID);
                    sqlCommand.Parameters.AddWithValue("@number", number ?? "");
                    sqlCommand.Parameters.AddWithValue("@currency", currencyValue);
                    mySqlConnection.Open();
                    mySqlDataReader = sqlCommand.ExecuteReader();
                    if (mySqlDataReader.HasRows)
                    {
                        while (mySqlDataReader.Read())
                        {
                            short days = Convert.ToInt16(mySqlDataReader["BillIntervallDays"].ToString());
                            // The net amount of an agreement row comes from
                            // CalculateAgreementPrice, given the row's price, amount, discount,
                            // billing interval and interval days.
                            result = CalculateAgreementPrice(Convert.ToDouble(mySqlDataReader["Price"].ToString()), Convert.ToDouble(mySqlDataReader["Amount"].ToString()), Convert.ToDouble(mySqlDataReader["Discount"].ToString()), Convert.ToDouble(mySqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(mySqlDataReader["BillIntervallDays"].ToString()));
                            total = total + result;
                            // Gross is net scaled by (100 + VAT%) / 100. For example, a net of 80
                            // at 25 % adds 125 / 100 * 80 = 100 to actualPrice.
                            actualPrice = (Convert.ToDouble(mySqlDataReader["VatPercent"].ToString()) + 100) / 100 * result + actualPrice;
                            // VAT is the difference between gross and net, worked out directly: 25
                            // * 80 / 100 = 20 for the same row.
                            VAT = Convert.ToDouble(mySqlDataReader["VatPercent"].ToString()) * result / 100 + VAT;
                            cnt = cnt + 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // An SQL error in any of the three steps returns 0 for every type and discards
                    // whatever the earlier steps had summed, so callers see the same value for an
                    // error as for an empty bill.
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    // Closing here lets the next step call Open on the same connection object
                    // again.
                    mySqlConnection.Close();
                }
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = mySqlConnection;
                    sqlCommand2.CommandType = CommandType.Text;
                    string query4 = "";
                    // Service posts have no billing interval, so their net amount is worked out in
                    // place rather than by CalculateAgreementPrice.
                    query4 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                    if (creditBillID != "")
                    {
                        query4 = query4 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                    }
                    else
                    {
                        query4 = query4 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    }
                    sqlCommand2.CommandText = string.Format(query4, Name);
                    sqlCommand2.Parameters.AddWithValue("@creditBillID", creditBillID);
                    sqlCommand2.Parameters.AddWithValue("@number", number ?? "");
                    sqlCommand2.Parameters.AddWithValue("@currency", currencyValue);
                    mySqlConnection.Open();
                    mySqlDataReader = sqlCommand2.ExecuteReader();
                    if (mySqlDataReader.HasRows)
                    {
                        while (mySqlDataReader.Read())
                        {
                            // Gross line sum before discount. For example, Price 100 and Amount 2
                            // give 200.
                            double priceSum = (Convert.ToDouble(mySqlDataReader["Price"].ToString()) * Convert.ToDouble(mySqlDataReader["Amount"].ToString()));
                            // Discount is a percentage. With Discount 10, (100 - 10) / 100 * 200 =
                            // 180 is the net that goes into total, VAT and gross.
                            result = (100 - Convert.ToDouble(mySqlDataReader["Discount"].ToString())) / 100 * priceSum;
                            total = total + result;
                            actualPrice = (Convert.ToDouble(mySqlDataReader["VatPercent"].ToString()) + 100) / 100 * result + actualPrice;
                            VAT = Convert.ToDouble(mySqlDataReader["VatPercent"].ToString()) * result / 100 + VAT;
                            cnt = cnt + 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    mySqlConnection.Close();
                }
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = mySqlConnection;
                    sqlCommand1.CommandType = CommandType.Text;
                    string query1 = "";
                    // Fee posts carry only a price and a VAT rate. The price is taken as the net
                    // amount, with no amount or discount applied.
                    query1 = "SELECT FeePost.Price,FeePost.VatPercent";
                    if (creditBillID != "")
                    {
                        query1 = query1 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                    }
                    else
                    {
                        query1 = query1 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    }
                    sqlCommand1.CommandText = string.Format(query1, Name);
                    sqlCommand1.Parameters.AddWithValue("@creditBillID", creditBillID);
                    sqlCommand1.Parameters.AddWithValue("@number", number ?? "");
                    sqlCommand1.Parameters.AddWithValue("@currency", currencyValue);
                    mySqlConnection.Open();
                    mySqlDataReader = sqlCommand1.ExecuteReader();
                    if (mySqlDataReader.HasRows)
                    {
                        while (mySqlDataReader.Read())
                        {
                            // Each fee row's Price is its net amount, so a fee of 50 at 25 % adds
                            // 50 to total, 62.5 to actualPrice and 12.5 to VAT.
                            result = Convert.ToDouble(mySqlDataReader["Price"].ToString());
                            total = total + result;
                            actualPrice = (Convert.ToDouble(mySqlDataReader["VatPercent"].ToString()) + 100) / 100 * result + actualPrice;
                            VAT = Convert.ToDouble(mySqlDataReader["VatPercent"].ToString()) * result / 100 + VAT;
                            cnt = cnt + 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return 0;
                }
                finally
                {
                    mySqlConnection.Close();
                }
                // Only the figure selected by type is returned, although all queries ran. For
                // example, one service row of net 180 at 25 % returns 45 for type 1, 180 for type
                // 2, 225 for type 3 and 1 for type 4.
                if (type == 1)
                {
                    return VAT;
                }
                if (type == 2)
                {
                    return total;
                }
                if (type == 3)
                {
                    return actualPrice;
                }
                if (type == 4)
                {
                    // cnt counts rows across all three post kinds, not the quantity held in their
                    // Amount columns.
                    return cnt;// Added amount of articles to be retreived
                }
                // Any type outside 1 to 4 yields 0.
                return 0;
            }
        }
        /// <summary>
        /// Same lookup with no currency filter. The empty string leaves the queries without the
        /// CreditBill.Currency clause.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
		{
			return GetCreditBillAmount(creditBillID, number, type, "");
		}

        /// <summary>
        /// Rebuilds the currency array from the active rows of the Currency table. When a non-empty
        /// array is already cached, it first checks whether any currency row changed in the last
        /// eight hours, and returns early, keeping the cache, when none did.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader mySqlDataReader;
            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);
            // The freshness check runs only when there is something cached to keep. A null or
            // empty array always goes straight to a full reload.
            if (this.currency != null && this.currency.Length > 0)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = mySqlConnection;
                    sqlCommand.CommandType = CommandType.Text;
                    string query = "";
                    // The cutoff is eight hours before now; at 14:00, only rows with DateModified
                    // after 06:00 the same day count as a change.
                    DateTime lastSettingsUpdate = DateTime.Now.AddHours(-8.0);
                    // Only the existence of a recent row matters, so TOP 1 with the id column is
                    // enough and the value read is not used.
                    query = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(lastSettingsUpdate) + "' ";
                    sqlCommand.CommandText = string.Format(query, Name);
                    mySqlConnection.Open();
                    mySqlDataReader = sqlCommand.ExecuteReader();
                    if (mySqlDataReader.HasRows)
                    {
                        mySqlDataReader.Read();
                    }
                    else
                    {
                        // No recent change means the cached array stays as it is. The finally
                        // block still runs its Close after this return.
                        mySqlConnection.Close();
                        return;
                    }
                }
                catch (SqlException ex)
                {
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    mySqlConnection.Close();
                }
            }
            // The count decides the array size before any row is read, so the second query fixes
            // how many entries the array will hold.
            int amountOfItems = 0;
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = mySqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string query2 = "";
                query2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                sqlCommand2.CommandText = string.Format(query2, Name);
                mySqlConnection.Open();
                mySqlDataReader = sqlCommand2.ExecuteReader();
                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    amountOfItems = Convert.ToInt32(mySqlDataReader["COUNT"].ToString());
                }
                else
                {
                    // A result with no rows is treated as zero currencies, which leaves the array
                    // empty and skips the final query.
                    amountOfItems = 0;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }
            try
            {
                // The old array is dropped before the new one is built. Any reference other code
                // took to it still points at the old entries.
                this.currency = null;
            }
            catch (Exception)
            {
            }

            // Every slot is filled with a fresh Currencies object, so entries are never null even
            // if the row query below returns fewer rows than counted.
            this.currency = new DatabaseSettings.Currencies[amountOfItems];
            for (int i = 0; i < this.currency.Length; i++)
            {
                this.currency[i] = new DatabaseSettings.Currencies();
            }
            // With zero active currencies the field ends up as an empty array, not null, which
            // later makes the freshness check above be skipped.
            if (this.currency.Length != 0)
            {
                try
                {
                    SqlCommand sqlCommand3 = new SqlCommand();
                    sqlCommand3.Connection = mySqlConnection;
                    sqlCommand3.CommandType = CommandType.Text;
                    string query3 = "";
                    query3 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    sqlCommand3.CommandText = string.Format(query3, Name);
                    mySqlConnection.Open();
                    mySqlDataReader = sqlCommand3.ExecuteReader();
                    if (mySqlDataReader.HasRows)
                    {
                        int currencyNum = 0;
                        // The index guard stops writes past the end if more active rows appear
                        // between the count and this read. Extra rows are then ignored.
                        while (mySqlDataReader.Read() && currencyNum < this.currency.Length)
                        {
                            this.currency[currencyNum].International = mySqlDataReader["International"].ToString();
                            this.currency[currencyNum].Name = mySqlDataReader["Name"].ToString();
                            this.currency[currencyNum].Abbreviation = mySqlDataReader["Abbreviation"].ToString();
                            // Boolean columns are read through their string form, so
                            // Convert.ToBoolean must see "True" or "False"; other text throws a
                            // FormatException, which the SqlException handler does not catch.
                            this.currency[currencyNum].Suffix = Convert.ToBoolean(mySqlDataReader["Suffix"].ToString());
                            this.currency[currencyNum].Decimals = Convert.ToInt16(mySqlDataReader["Decimals"].ToString());
                            this.currency[currencyNum].Round = Convert.ToDouble(mySqlDataReader["Round"].ToString());
                            this.currency[currencyNum].Divider = Convert.ToBoolean(mySqlDataReader["Divider"].ToString());
                            this.currency[currencyNum].StringDivider = mySqlDataReader["StringDivider"].ToString();
                            this.currency[currencyNum].UseInternational = Convert.ToBoolean(mySqlDataReader["UseInternational"].ToString());
                            this.currency[currencyNum].UseAbbreviation = Convert.ToBoolean(mySqlDataReader["UseAbbreviation"].ToString());
                            this.currency[currencyNum].Ignore = Convert.ToDouble(mySqlDataReader["Ignore"].ToString());
                            this.currency[currencyNum].Redebit = Convert.ToDouble(mySqlDataReader["Redebit"].ToString());
                            this.currency[currencyNum].RoundUp = Convert.ToBoolean(mySqlDataReader["RoundUp"].ToString());
                            this.currency[currencyNum].RoundDown = Convert.ToBoolean(mySqlDataReader["RoundDown"].ToString());
                            this.currency[currencyNum].Default = Convert.ToBoolean(mySqlDataReader["DefaultCurrency"].ToString());
                            currencyNum++;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // On an SQL error here, the array keeps its already created default entries
                    // plus whatever rows were filled before the failure.
                    SqlExceptionError(ex);
                }
                finally
                {
                    mySqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Loads the numbering, price-group, reminder and file-storage settings from the first
        /// active Settings row into form fields. When no active row exists, every field gets a
        /// built-in default instead.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader mySqlDataReader;
            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = mySqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string query = "";
                // Only the first active row is used. All columns are read into fields in the
                // branch below, in one pass of the reader.
                query = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(query, Name);
                mySqlConnection.Open();
                mySqlDataReader = sqlCommand.ExecuteReader();
                // The two branches set the same fields, so the rest of the form can rely on them
                // being assigned after a successful query whether or not a settings row exists.
                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    minimumCustomerNumber = Convert.ToInt64(mySqlDataReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(mySqlDataReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(mySqlDataReader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(mySqlDataReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(mySqlDataReader["TicketNumberIncrement"].ToString());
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
                    // Exactly five price groups always exist, matching the five PriceGroupName
                    // columns. The array is rebuilt on each load, so earlier names never linger.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    priceGroup[0].Name = mySqlDataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = mySqlDataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = mySqlDataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = mySqlDataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = mySqlDataReader["PriceGroupName5"].ToString();
                    // The first price group must have a name, so a blank stored name becomes "1".
                    // The other four may stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }
                    minimumOrderNumber = Convert.ToInt64(mySqlDataReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(mySqlDataReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(mySqlDataReader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = Convert.ToInt64(mySqlDataReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(mySqlDataReader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(mySqlDataReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(mySqlDataReader["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = Convert.ToInt64(mySqlDataReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(mySqlDataReader["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(mySqlDataReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(mySqlDataReader["CreditBillNumberIncrement"].ToString());
                    // The value is parsed as Int32 and then cast to short, so stored values must
                    // stay within the short range to come out unchanged.
                    maxBillRemind = (short)Convert.ToInt32(mySqlDataReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(mySqlDataReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(mySqlDataReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(mySqlDataReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(mySqlDataReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = mySqlDataReader["BillRemindUpdateDescription"].ToString();
                    // The file options are parsed as Int16 and widened to int, so stored values
                    // must also fit in a short.
                    this.noteFileOption = (int)Convert.ToInt16(mySqlDataReader["NoteFileOption"].ToString());
                    this.noteFileFolder = mySqlDataReader["NoteFileFolder"].ToString();
                    this.customerFileOption = (int)Convert.ToInt16(mySqlDataReader["CustomerFileOption"].ToString());
                    this.customerFileFolder = mySqlDataReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Defaults when no active settings row exists: every number series starts at 1
                    // and steps by 1.
                    minimumCustomerNumber = 1L;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;
                    minimumTicketNumber = 1L;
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
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    // Matches the blank-name rule above, so the first group is "1" here too.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";
                    minimumOrderNumber = 1L;
                    increamentOrderNumber = 1;
                    // The default turns on separate order numbering, while customer number
                    // generation and all reminder options start off.
                    separateOrderNumber = true;
                    minimumAgreementNumber = 1L;
                    increamentAgreementNumber = 1;
                    minimumFeeNumber = 1L;
                    increamentFeeNumber = 1;
                    minimumBillNumber = 1L;
                    increamentBillNumber = 1;
                    minimumCreditBillNumber = 1L;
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
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                mySqlConnection.Close();
            }
        }

        /// <summary>
        /// Returns how many rows of table match conditions, or -1 on an SQL error, so callers can
        /// tell a failure from a real count of 0. The primary key column is assumed to be named
        /// after the table with an ID suffix.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            // Stays -1 if the COUNT query returns no row, so that case reads like an error to the
            // caller.
            long result = -1L;
            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);
            long result2;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = mySqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string query = "";
                // For example, table "Bill" and conditions "Active = 'True'" build SELECT COUNT
                // (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'. WHERE is always
                // written, so conditions must be a non-empty condition.
                query = string.Concat(new string[]
				{
					"SELECT COUNT (",
					table,
					".",
					table,
					"ID) AS 'COUNT' FROM ",
					table,
					" WHERE ",
					conditions
				});
                // Braces inside conditions would be read as format items by string.Format, so the
                // text has to be free of them.
                sqlCommand.CommandText = string.Format(query, Name);
                mySqlConnection.Open();
                SqlDataReader mySqlDataReader = sqlCommand.ExecuteReader();
                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    // The count is parsed as Int32 and then widened to long.
                    result = (long)Convert.ToInt32(mySqlDataReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                result2 = -1L;
                return result2;
            }
            finally
            {
                mySqlConnection.Close();
            }
            result2 = result;
            return result2;
        }

        /// <summary>
        /// Copies one active agreement post, selected by searchString, as a new active post on the
        /// bill newBillID, with a fresh post number and the current user and time. searchString is
        /// appended straight after the Active filter, so it must begin with its own AND, as in "
        /// AND AgreementPost.AgreementPostID = 5".
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader mySqlDataReader;
            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);
            string tempString3 = "";
            string tempString4 = "";
            string tempString5 = "";
            string tempString6 = "";
            string tempString7 = "";
            string tempString8 = "";
            string tempString9 = "";
            string tempString10 = "";
            string tempString11 = "";
            string tempString12 = "";
            string tempString13 = "";
            string tempString14 = "";
            string tempString15 = "";
            // The new post number is fetched before the source row is read, so it is drawn even
            // when no row matches and nothing is inserted.
            string newPostNumber = GetNewPostNumber();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = mySqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string query = "";
                query = string.Concat(new string[]
				{
					"SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'",
					searchString
				});
                sqlCommand.CommandText = string.Format(query, Name);
                mySqlConnection.Open();
                mySqlDataReader = sqlCommand.ExecuteReader();
                // Only the first matching row is copied. Other matches are ignored.
                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    tempString15 = mySqlDataReader["OrderAgreementID"].ToString();
                    tempString14 = mySqlDataReader["TemplateAgreementID"].ToString();
                    tempString13 = mySqlDataReader["Amount"].ToString();
                    tempString12 = mySqlDataReader["Price"].ToString();
                    tempString11 = mySqlDataReader["Discount"].ToString();
                    tempString10 = mySqlDataReader["VatText"].ToString();
                    tempString9 = mySqlDataReader["VatPercent"].ToString();
                    tempString8 = mySqlDataReader["Length"].ToString();
                    tempString7 = mySqlDataReader["BillIntervall"].ToString();
                    tempString6 = mySqlDataReader["BillIntervallDays"].ToString();
                    tempString5 = mySqlDataReader["Description"].ToString();
                    tempString4 = mySqlDataReader["StartDate"].ToString();
                    tempString3 = mySqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // No matching post means no insert; the finally block still closes the
                    // connection.
                    return;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }
            // One timestamp is used for both DateCreated and DateModified, so the new row starts
            // with the two equal.
            DateTime actualDate = DateTime.Now;
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = mySqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string query2 = "";
                // The copy keeps the source post's order and template links, amounts and dates.
                // Only BillID, Number and the created/modified audit columns change.
                query2 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand2.CommandText = string.Format(query2, Name);
                sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand2.Parameters.AddWithValue("@OrderAgreementID", tempString15);
                sqlCommand2.Parameters.AddWithValue("@TemplateAgreementID", tempString14);
                sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Values read through ToString may use a comma as the decimal separator. Replacing
                // it gives, for example, "12,50" -> "12.50" before the string is sent for SQL
                // Server to convert to the column type.
                sqlCommand2.Parameters.AddWithValue("@Amount", tempString13.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Price", tempString12.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Discount", tempString11.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@VatText", tempString10);
                sqlCommand2.Parameters.AddWithValue("@VatPercent", tempString9.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Length", tempString8.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@BillIntervall", tempString7.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@BillIntervallDays", tempString6.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Description", tempString5);
                // Dates are passed as the reader's ToString text, not as DateTime values, so the
                // server must be able to parse that text.
                sqlCommand2.Parameters.AddWithValue("@StartDate", tempString4);
                sqlCommand2.Parameters.AddWithValue("@BillDate", tempString3);
                sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(actualDate) ?? "");
                sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(actualDate) ?? "");
                // loggedInUser must be set before this runs. A missing user name is stored as an
                // empty string.
                sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                mySqlConnection.Open();
                // ExecuteReader still runs the INSERT. The returned reader is not read, and the
                // finally block closes the connection.
                SqlDataReader mySqlDataReaderImport = sqlCommand2.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                mySqlConnection.Close();
            }
        }

        /// <summary>
        /// Same copy as for agreement posts, but for service posts, which have no length, start
        /// date or billing interval. searchString again has to begin with its own AND clause and
        /// selects the one row to copy.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader mySqlDataReader;
            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);
            string tempString7 = "";
            string tempString8 = "";
            string tempString9 = "";
            string tempString10 = "";
            string tempString11 = "";
            string tempString12 = "";
            string tempString13 = "";
            string tempString14 = "";
            string tempString15 = "";
            // As in the agreement copy, the post number is drawn before it is known whether a
            // source row exists.
            string newPostNumber = GetNewPostNumber();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = mySqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string query = "";
                query = string.Concat(new string[]
				{
					"SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'",
					searchString
				});
                sqlCommand.CommandText = string.Format(query, Name);
                mySqlConnection.Open();
                mySqlDataReader = sqlCommand.ExecuteReader();
                if (mySqlDataReader.HasRows)
                {
                    mySqlDataReader.Read();
                    tempString15 = mySqlDataReader["OrderServiceID"].ToString();
                    tempString14 = mySqlDataReader["TemplateServiceID"].ToString();
                    tempString13 = mySqlDataReader["Amount"].ToString();
                    tempString12 = mySqlDataReader["Price"].ToString();
                    tempString11 = mySqlDataReader["Discount"].ToString();
                    tempString10 = mySqlDataReader["VatText"].ToString();
                    tempString9 = mySqlDataReader["VatPercent"].ToString();
                    tempString8 = mySqlDataReader["Description"].ToString();
                    tempString7 = mySqlDataReader["BillDate"].ToString();
                }
                else
                {
                    // Without a matching active service post, nothing is inserted.
                    return;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }
            DateTime actualDate = DateTime.Now;
            try
            {
                SqlCommand sqlCommand2 = new SqlCommand();
                sqlCommand2.Connection = mySqlConnection;
                sqlCommand2.CommandType = CommandType.Text;
                string query2 = "";
                query2 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                    "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand2.CommandText = string.Format(query2, Name);
                sqlCommand2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand2.Parameters.AddWithValue("@OrderServiceID", tempString15);
                sqlCommand2.Parameters.AddWithValue("@TemplateServiceID", tempString14);
                sqlCommand2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Commas in the numeric values become periods, so "2,5" is sent as "2.5".
                sqlCommand2.Parameters.AddWithValue("@Amount", tempString13.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Price", tempString12.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Discount", tempString11.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@VatText", tempString10);
                sqlCommand2.Parameters.AddWithValue("@VatPercent", tempString9.Replace(",", "."));
                sqlCommand2.Parameters.AddWithValue("@Description", tempString8);
                sqlCommand2.Parameters.AddWithValue("@BillDate", tempString7);
                sqlCommand2.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(actualDate) ?? "");
                sqlCommand2.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(actualDate) ?? "");
                sqlCommand2.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand2.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                mySqlConnection.Open();
                // The INSERT executes through ExecuteReader, and the finally block below closes
                // the connection after it.
                SqlDataReader mySqlDataReaderImport = sqlCommand2.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
            }
            finally
            {
                mySqlConnection.Close();
            }
        }


    }
}
