/*
 * Computes credit bill totals, reloads the cached currency and settings fields of the form, counts
 * table rows, and copies one agreement or service post onto another bill, all through SQL Server
 * queries. Every method gets its connection from ConnectToDatabase with databaseConnection2. It
 * opens that connection only around a single command and closes it in a finally block, so one
 * connection object serves several queries in turn. SQL errors go to SqlExceptionError and end the
 * method with a neutral result such as 0, -1 or no change. UpdateCurrenciesFromDatabase and
 * LoadDatabaseSettings return nothing and replace shared fields instead, so callers read their
 * results from currency, priceGroup and the numbering fields afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO.Compression;
using System.Data.SqlClient;
using System.Drawing.Printing;

namespace Ekonomi
{
    /// <summary>
    /// The DatabaseEdit class handles the manipulation of the data in the database.
    /// </summary>
    public partial class DatabaseEdit : System.Windows.Forms.Form
    {
        #region Calculate Credit Bill
        /// <summary>
        /// This returns the amount of the credit bill for a specified credit bill number
        /// </summary>
        /// <param name="creditBillID">The ID of the credit bill to check</param>
        /// <param name="number">The number of the credit bill to check</param>
        /// <param name="type">The type of amount to return</param>
        /// <param name="currency">The currency to use</param>
        /// <returns>The amount of the bill</returns>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Check so some kind of ID was supplied
            if ((creditBillID.Trim() == "") && (number.Trim() == ""))
            {
                // With neither key there is nothing to select on, so every type gets 0 and the
                // database is not touched.
                return 0;
            }

            // These are running totals over all three post kinds: returnValue is the net sum,
            // sumWithVat the gross sum, vat the tax part and count the number of rows. Each
            // section adds to them, so the choice at the end sees every post.
            double returnValue = 0;
            SqlDataReader sqlReaderAgreementPost, sqlReaderServicePost, sqlReaderFeePost;
            SqlConnection sqlConnection1 = new SqlConnection();
            // One connection serves all three queries. Each section opens it and its finally
            // closes it, because Open on a connection that is already open throws; the Close has
            // to happen before the next section's Open.
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);

            double sum, sumWithVat, vat;
            double count;
            sumWithVat = 0;
            vat = 0;
            count = 0;

            // The currency parameter is reused below to hold an SQL fragment, so the code itself
            // is saved here for the @Currency parameter. Example: "EUR" gives currencyValue "EUR"
            // and currency " AND CreditBill.Currency = @Currency".
            string currencyValue = currency ?? "";
            // An empty code leaves currency as "", so appending it later adds no filter and posts
            // in every currency are counted.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            // The agreement posts
            #region "Agreement posts"
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                tempString = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // With an ID, the link table is filtered directly. Without one, the join goes
                // through CreditBill by BillNumber and only active credit bills, and only this
                // form takes the currency clause. Both forms require the post and its link row to
                // be Active.
                if (creditBillID != "")
                {
                    tempString += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    tempString += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency; 
                }
                sqlCommand.CommandText = string.Format(tempString, this.Name);
                // All three parameters are always added, although each query text uses only some
                // of them; the ones the text does not name do not affect the result.
                sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand.Parameters.AddWithValue("@Number", number);
                sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);

                sqlConnection2.Open();
                sqlReaderAgreementPost = sqlCommand.ExecuteReader();

                if (sqlReaderAgreementPost.HasRows == true)
                {
                    while (sqlReaderAgreementPost.Read())
                    {
                        // Every column goes through ToString and then Convert, so a NULL column
                        // becomes "" and Convert throws FormatException. Only SqlException is
                        // caught here, so that error leaves the method.
                        short billIntervallDays = Convert.ToInt16(sqlReaderAgreementPost["BillIntervallDays"].ToString());
                        // The net amount of one agreement row comes from CalculateAgreementPrice,
                        // given the price, amount, discount, billing interval and interval days.
                        sum = CalculateAgreementPrice(Convert.ToDouble(sqlReaderAgreementPost["Price"].ToString()), Convert.ToDouble(sqlReaderAgreementPost["Amount"].ToString()), Convert.ToDouble(sqlReaderAgreementPost["Discount"].ToString()), Convert.ToDouble(sqlReaderAgreementPost["BillIntervall"].ToString()), Convert.ToDouble(sqlReaderAgreementPost["BillIntervallDays"].ToString()));

                        returnValue = returnValue + sum;
                        // Gross is net times (100 + VAT percent) / 100. Example: a net of 100 at
                        // 25 % adds 125 here and 25 to vat on the next line.
                        sumWithVat = ((Convert.ToDouble(sqlReaderAgreementPost["VatPercent"].ToString()) + 100) / 100 * sum) + sumWithVat;
                        vat = Convert.ToDouble(sqlReaderAgreementPost["VatPercent"].ToString()) * sum / 100 + vat;
                        // count is a double so it can be returned through the same double result
                        // as the amounts.
                        count = count + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // A database error in any section returns 0 at once and discards the totals
                // already gathered, so 0 means either no posts or a failed query.
                this.SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                // Closing the connection also ends the reader, which is not closed on its own; the
                // next section's Open relies on this.
                sqlConnection2.Close();
            }
            #endregion

            // The service posts
            #region "Service posts"
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                tempString = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                // Same two filter shapes as for agreement posts: by ID directly, or by bill number
                // through an active CreditBill with the optional currency clause.
                if (creditBillID != "")
                {
                    tempString += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    tempString += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                sqlCommand.CommandText = string.Format(tempString, this.Name);
                sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand.Parameters.AddWithValue("@Number", number);
                sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);

                sqlConnection2.Open();
                sqlReaderServicePost = sqlCommand.ExecuteReader();

                if (sqlReaderServicePost.HasRows == true)
                {
                    while (sqlReaderServicePost.Read())
                    {
                        // The service net is price times amount, reduced by the discount percent.
                        // Example: price 50, amount 3 and discount 10 give a cost of 150, then 90
                        // / 100 * 150 = 135.
                        double serviceCost = Convert.ToDouble(sqlReaderServicePost["Price"].ToString()) * Convert.ToDouble(sqlReaderServicePost["Amount"].ToString());
                        sum = (100 - Convert.ToDouble(sqlReaderServicePost["Discount"].ToString())) / 100 * serviceCost;

                        returnValue = returnValue + sum;
                        sumWithVat = ((Convert.ToDouble(sqlReaderServicePost["VatPercent"].ToString()) + 100) / 100 * sum) + sumWithVat;
                        vat = Convert.ToDouble(sqlReaderServicePost["VatPercent"].ToString()) * sum / 100 + vat;
                        count = count + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                // As with agreement posts, a failure here returns 0 and drops what the agreement
                // section already summed.
                this.SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                sqlConnection2.Close();
            }
            #endregion

            // The fee posts
            #region "Fee posts"
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // Fee rows supply only price and VAT, so each fee counts as a single unit with no
                // discount.
                tempString = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    tempString += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    tempString += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                sqlCommand.CommandText = string.Format(tempString, this.Name);
                sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                sqlCommand.Parameters.AddWithValue("@Number", number);
                sqlCommand.Parameters.AddWithValue("@Currency", currencyValue);

                sqlConnection2.Open();
                sqlReaderFeePost = sqlCommand.ExecuteReader();

                if (sqlReaderFeePost.HasRows == true)
                {
                    while (sqlReaderFeePost.Read())
                    {
                        // The fee price is added to the net unchanged, and VAT is applied to it
                        // exactly as for the other kinds.
                        sum = Convert.ToDouble(sqlReaderFeePost["Price"].ToString());

                        returnValue = returnValue + sum;
                        sumWithVat = ((Convert.ToDouble(sqlReaderFeePost["VatPercent"].ToString()) + 100) / 100 * sum) + sumWithVat;
                        vat = Convert.ToDouble(sqlReaderFeePost["VatPercent"].ToString()) * sum / 100 + vat;
                        count = count + 1;
                    }
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                sqlConnection2.Close();
            }
            #endregion

            // Example: one fee of 100 at 25 % plus one service row worth 135 at 0 % give vat 25,
            // net 235, gross 260 and count 2.
            if (type == 1) // Return the vat
            {
                return vat;
            }
            else if (type == 2) // Return the price
            {
                return returnValue;
            }
            else if (type == 3) // Return the price with the vat
            {
                return sumWithVat;
            }
            else if (type == 4) // Return the number of posts
            {
                return count;
            }
            else // By default return 0
            {
                // A type outside 1 to 4 still runs all three queries before it gets 0.
                return 0;
            }
        }

        /// <summary>
        /// This returns the amount of the credit bill for a specified credit bill number, but without currency
        /// </summary>
        /// <param name="creditBillID">The ID of the credit bill to check</param>
        /// <param name="number">The number of the credit bill to check</param>
        /// <param name="type">The type of amount to return</param>
        /// <returns>The amount of the bill</returns>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // Passing "" means the number-based query carries no currency clause, so posts in
            // every currency are summed; the ID-based query never has one.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        #endregion

        #region Update Currencies From Database
        /// <summary>
        /// This updates the global variabels on current currencies. Needs to be run each time and does not return anything. Just update the global variabel currency
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader sqlReader;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            #region "Check if there is any new currencies since last time"
            // A cached, non-empty array triggers a freshness check first: if no Currency row was
            // modified in the last eight hours, the cached array is kept and the method returns. A
            // null or empty array skips the check and always reloads.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection2;
                    sqlCommand.CommandType = CommandType.Text;
                    string tempString = "";
                    // Example: at 14:00 the cutoff is 06:00 the same day. TOP 1 is enough because
                    // the check only needs to know whether one such row exists. The cutoff text
                    // comes from ConvertToSqlDateTime and is put inside quotes in the query.
                    DateTime minutes = System.DateTime.Now;
                    minutes = minutes.AddHours(-8);
                    tempString = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(minutes) + "' ";
                    sqlCommand.CommandText = string.Format(tempString, this.Name);

                    sqlConnection2.Open();
                    sqlReader = sqlCommand.ExecuteReader();

                    if (sqlReader.HasRows == false)
                    {
                        // The finally block still runs after this return and calls Close a second
                        // time, which SqlConnection allows.
                        sqlConnection2.Close();
                        return;
                    }
                    else
                    {
                        // The row's content is not used; finding a row only lets execution fall
                        // through to the full reload below.
                        sqlReader.Read();
                    }
                }
                catch (SqlException ex)
                {
                    // An error in the check leaves the cached array as it was.
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection2.Close();
                }
            }
            #endregion

            // First check how many currencies that are active
            int noActiveCurrencies;

            #region "Check how many currencies"
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // Active currencies are counted first so the array can be given its exact size
                // before any rows are read.
                tempString = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(tempString, this.Name);

                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // COUNT returns one row even when nothing matches, so this yields 0 when no
                    // currency is active.
                    noActiveCurrencies = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
                else
                {
                    noActiveCurrencies = 0;
                }
            }
            catch (SqlException ex)
            {
                // A failure here returns before currency is replaced, so the old array stays in
                // use.
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection2.Close();
            }
            #endregion

            try
            {
                currency = null;
            }
            catch
            {
            }

            // The new array has exactly one slot per active currency, and each slot gets a default
            // Currencies object so the loop below can assign properties straight away. Example:
            // three active currencies give currency[0] to currency[2].
            currency = new Currencies[noActiveCurrencies];
            int i = 0;

            while (i < currency.Length)
            {
                currency[i] = new Currencies();
                i = i + 1;
            }

            // With no active currencies, the field stays an empty array and no rows are read.
            // Because of the Length > 0 test at the top, the next call then reloads without the
            // freshness check.
            if (currency.Length > 0)
            {
                // Retrieve all the active currencies
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = sqlConnection2;
                    sqlCommand.CommandType = CommandType.Text;
                    string tempString = "";
                    tempString = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    sqlCommand.CommandText = string.Format(tempString, this.Name);

                    sqlConnection2.Open();
                    sqlReader = sqlCommand.ExecuteReader();

                    int counter = 0;

                    if (sqlReader.HasRows == true)
                    {
                        // The counter test caps writes at the counted size in case more active
                        // rows appear between the two queries; fewer rows leave the trailing
                        // default objects in place. Read is evaluated before the cap.
                        while (sqlReader.Read() && counter < currency.Length)
                        {
                            currency[counter].International = sqlReader["International"].ToString();
                            currency[counter].Name = sqlReader["Name"].ToString();
                            currency[counter].Abbreviation = sqlReader["Abbreviation"].ToString();
                            // Flags are converted from their text form ("True" or "False"). A NULL
                            // column gives "", and Convert then throws FormatException, which is
                            // not caught.
                            currency[counter].Suffix = Convert.ToBoolean(sqlReader["Suffix"].ToString());
                            currency[counter].Decimals = Convert.ToInt16(sqlReader["Decimals"].ToString());
                            currency[counter].Round = Convert.ToDouble(sqlReader["Round"].ToString());
                            currency[counter].Divider = Convert.ToBoolean(sqlReader["Divider"].ToString());
                            currency[counter].StringDivider = sqlReader["StringDivider"].ToString();
                            currency[counter].UseInternational = Convert.ToBoolean(sqlReader["UseInternational"].ToString());
                            currency[counter].UseAbbreviation = Convert.ToBoolean(sqlReader["UseAbbreviation"].ToString());
                            currency[counter].Ignore = Convert.ToDouble(sqlReader["Ignore"].ToString());
                            currency[counter].Redebit = Convert.ToDouble(sqlReader["Redebit"].ToString());
                            currency[counter].RoundUp = Convert.ToBoolean(sqlReader["RoundUp"].ToString());
                            currency[counter].RoundDown = Convert.ToBoolean(sqlReader["RoundDown"].ToString());
                            currency[counter].Default = Convert.ToBoolean(sqlReader["DefaultCurrency"].ToString());
                            counter = counter + 1;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // A failure here leaves the new array holding default objects; the earlier
                    // array is not restored.
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    sqlConnection2.Close();
                }
            }
        }
        #endregion

        #region Load Database Settings
        /// <summary>
        /// This loads all the databasesettings and store them in the global variables for use throughout the whole database. This needs to be updated
        /// every time the settings are changed. This does not return any value. Just update the global variables.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader sqlReader;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // Only one active Settings row is read. With no ORDER BY, which row is taken is
                // not fixed when several are active.
                tempString = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(tempString, this.Name);

                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // Each numbering series has a starting minimum and a step; the same pattern
                    // repeats below for tickets, orders, agreements, fees, bills and credit bills.
                    minimumCustomerNumber = Convert.ToInt64(sqlReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(sqlReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(sqlReader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(sqlReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(sqlReader["TicketNumberIncrement"].ToString());

                    // The price group array is rebuilt each time: five fresh default PriceGroup
                    // objects are created and then given their names from the row.
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch
                        {
                        }
                    }
                    priceGroup = new PriceGroup[5];
                    int i = 0;

                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
                    }

                    priceGroup[0].Name = sqlReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = sqlReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = sqlReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = sqlReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = sqlReader["PriceGroupName5"].ToString();

                    // The first price group must have a name, so a blank or whitespace-only value
                    // becomes "1"; the other four may stay empty.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    minimumOrderNumber = Convert.ToInt64(sqlReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(sqlReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(sqlReader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(sqlReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(sqlReader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(sqlReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(sqlReader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(sqlReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(sqlReader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(sqlReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(sqlReader["CreditBillNumberIncrement"].ToString());

                    // The value is read as Int32 and then cast to short, so anything outside the
                    // short range wraps; for example, 40000 becomes -25536.
                    maxBillRemind = (short)Convert.ToInt32(sqlReader["BillRemindMax"].ToString());

                    feeBillRemind = (short)Convert.ToInt32(sqlReader["BillRemindFee"].ToString());

                    maxOneBillRemind = Convert.ToBoolean(sqlReader["BillRemindMaxOneFee"].ToString());

                    boolRebillRees = Convert.ToBoolean(sqlReader["BillRemindRebill"].ToString());

                    boolUpdateFeeDescription = Convert.ToBoolean(sqlReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // This overwrites the description with the column text; a NULL column gives
                    // "".
                    strUpdateFeeDescription = sqlReader["BillRemindUpdateDescription"].ToString();

                    // Both file options are read as Int16 and stored with their folder text.
                    noteFileOption = Convert.ToInt16(sqlReader["NoteFileOption"].ToString());
                    noteFileFolder = sqlReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(sqlReader["CustomerFileOption"].ToString());
                    customerFileFolder = sqlReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // These are the defaults when no active Settings row exists: every series
                    // starts at 1 with step 1, customer numbers are not generated, separate order
                    // numbers are on, the reminder maximum and fee are 1, the other flags are
                    // false and only the first price group is named "1".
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
                        catch
                        {
                        }
                    }
                    priceGroup = new PriceGroup[5];
                    int i = 0;

                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
                    }

                    // This matches the rule in the row branch that the first price group always
                    // has a name.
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

                    maxBillRemind = 1;

                    feeBillRemind = 1;

                    maxOneBillRemind = false;

                    boolRebillRees = false;

                    boolUpdateFeeDescription = false;
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // noteFileOption, noteFileFolder, customerFileOption and customerFileFolder
                    // are not set in this branch and keep the values they had before.
                    strUpdateFeeDescription = "";
                }
                // The finally block still runs after this return and closes the connection.
                return;
            }
            catch (SqlException ex)
            {
                // An error raised by the query before any row is read leaves every settings field
                // at its previous value.
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection2.Close();
            }
        }
        #endregion

        #region Counting the rows in a table
        /// <summary>
        /// This counts all the rows in a table with certain conditions
        /// </summary>
        /// <param name="conditions">The conditions, ie WHERE = 'True', should not include the actual first WHERE</param>
        /// <param name="table">The table to count the rows in</param>
        /// <returns>The number or rows in the table</returns>
        private long CountRowsInTable(string table, string conditions)
        {
            // First check how many rows that match the conditions
            long returnValue = 0 - 1;
            SqlDataReader sqlReader;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // The table name is used twice: once as the table and once to form the key column
                // table + "ID". The conditions are placed after WHERE exactly as given, so they
                // must be a non-empty predicate; an empty string produces invalid SQL and the
                // method returns -1. Example: "Customer" with "Active = 'True'" gives SELECT COUNT
                // (Customer.CustomerID) AS 'COUNT' FROM Customer WHERE Active = 'True'.
                tempString = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                sqlCommand.CommandText = string.Format(tempString, this.Name);

                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();

                // COUNT always returns one row, so a query with no matches gives 0, not -1; -1
                // comes only from a failed query.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // The count is converted to Int32 and widened to long, so a count above
                    // Int32.MaxValue makes Convert throw OverflowException.
                    returnValue = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
                return returnValue;
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                // -1 separates a failed count from a count of zero.
                return 0 - 1;
            }
            finally
            {
                sqlConnection2.Close();
            }
        }
        #endregion

        #region Copy Agreement Posts To A New Bill
        /// <summary>
        /// This copies an agreement post to a new bill
        /// </summary>
        /// <param name="searchString">The search string to find the agreement posts</param>
        /// <param name="newBillID">The bill the agreement posts should be connected to</param>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader sqlReader;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string temp;
            // All the values are held as strings because they are only passed from the read to the
            // insert and are never computed with.
            temp = "";

            string ordering, template;
            string price, amount, discount, length, billIntervall, billIntervallDays, description, startDate, billDate, vatText, vatPercent;
            ordering = temp;
            template = temp;
            vatPercent = temp;
            vatText = temp;
            price = temp;
            amount = temp;
            discount = temp;
            length = temp;
            billIntervall = temp;
            billIntervallDays = temp;
            description = temp;
            startDate = temp;
            billDate = temp;
            // The new post number is fetched before the source is read, so GetNewPostNumber is
            // called even when no row matches and nothing is inserted.
            string postNumber = GetNewPostNumber();

            // Read the content of the data we try to copy
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // searchString is appended straight after Active = 'True', so it must begin with a
                // space and AND, for example " AND AgreementPost.AgreementPostID = 12". Only the
                // first matching row is copied.
                tempString = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                sqlCommand.CommandText = string.Format(tempString, this.Name);

                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();

                // No match ends the method without an insert; the finally block still closes the
                // connection.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // The copy keeps the source's OrderAgreementID and TemplateAgreementID, while
                    // BillID, Number, the dates and the users are new.
                    ordering = sqlReader["OrderAgreementID"].ToString();
                    template = sqlReader["TemplateAgreementID"].ToString();

                    amount = sqlReader["Amount"].ToString();
                    price = sqlReader["Price"].ToString();
                    discount = sqlReader["Discount"].ToString();
                    vatText = sqlReader["VatText"].ToString();
                    vatPercent = sqlReader["VatPercent"].ToString();
                    length = sqlReader["Length"].ToString();
                    billIntervall = sqlReader["BillIntervall"].ToString();
                    billIntervallDays = sqlReader["BillIntervallDays"].ToString();
                    description = sqlReader["Description"].ToString();
                    startDate = sqlReader["StartDate"].ToString();
                    billDate = sqlReader["BillDate"].ToString();
                }
                else
                { return; }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // A single timestamp feeds both DateCreated and DateModified, so the two are identical
            // on the new row.
            DateTime now = System.DateTime.Now;

            // Write the content into the new import location
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // Active is written as the literal True; all other values go in as parameters.
                tempString = "INSERT INTO [AgreementPost] (" + "[Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " + "VALUES(" + "'" + "True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(tempString, this.Name);
                // A null bill ID is sent as "" rather than left out.
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderAgreementID", ordering);
                sqlCommand.Parameters.AddWithValue("@TemplateAgreementID", template);
                sqlCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Numbers arrive as text in the current culture's format, and replacing commas
                // with dots turns "12,5" into "12.5" for SQL Server to convert.
                sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", description);
                // The dates are passed on as the text that ToString produced, and SQL Server
                // converts that text when it inserts the row.
                sqlCommand.Parameters.AddWithValue("@StartDate", startDate);
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                // Both user columns take the logged-in user's name; null becomes "".
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection2.Open();
                // ExecuteReader runs the INSERT. The reader it returns holds no rows and ends when
                // the finally block closes the connection.
                sqlReader = sqlCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // If the insert fails, the error is reported and the post number fetched earlier
                // is not used.
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection2.Close();
            }
        }
        #endregion

        #region Copy Service Posts To A New Bill
        /// <summary>
        /// This copies a service post to a new bill
        /// </summary>
        /// <param name="searchString">The search string to find the service posts</param>
        /// <param name="newBillID">The bill the service posts should be connected to</param>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader sqlReader;
            SqlConnection sqlConnection1 = new SqlConnection();
            SqlConnection sqlConnection2 = ConnectToDatabase(databaseConnection2);
            string temp;
            temp = "";

            string ordering, template;
            // Service posts have no length, interval or start date, so fewer values are carried
            // over than for agreement posts.
            string price, amount, discount, description, billDate, vatText, vatPercent;
            ordering = temp;
            template = temp;
            vatPercent = temp;
            vatText = temp;
            price = temp;
            amount = temp;
            discount = temp;
            description = temp;
            billDate = temp;
            // As with agreement posts, the number is fetched before the source is read, so it is
            // requested even when nothing is copied.
            string postNumber = GetNewPostNumber();

            // Read the content of the data we try to copy
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // searchString follows Active = 'True' directly and must start with " AND ...".
                // Only the first matching service row is copied.
                tempString = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                sqlCommand.CommandText = string.Format(tempString, this.Name);

                sqlConnection2.Open();
                sqlReader = sqlCommand.ExecuteReader();

                // With no match, the method returns without inserting anything.
                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // The OrderServiceID and TemplateServiceID links are kept from the source row;
                    // the bill, number, dates and users are set anew.
                    ordering = sqlReader["OrderServiceID"].ToString();
                    template = sqlReader["TemplateServiceID"].ToString();

                    amount = sqlReader["Amount"].ToString();
                    price = sqlReader["Price"].ToString();
                    discount = sqlReader["Discount"].ToString();
                    vatText = sqlReader["VatText"].ToString();
                    vatPercent = sqlReader["VatPercent"].ToString();
                    description = sqlReader["Description"].ToString();
                    billDate = sqlReader["BillDate"].ToString();
                }
                else
                { return; }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // One timestamp is used for both the created and modified columns.
            DateTime now = System.DateTime.Now;

            // Write the content into the new import location
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection2;
                sqlCommand.CommandType = CommandType.Text;
                string tempString = "";
                // Active is written as the literal True; the rest of the row comes from
                // parameters.
                tempString = "INSERT INTO [ServicePost] (" + "[Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " + "VALUES(" + "'" + "True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(tempString, this.Name);
                sqlCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderServiceID", ordering);
                sqlCommand.Parameters.AddWithValue("@TemplateServiceID", template);
                sqlCommand.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Culture-formatted numbers such as "7,25" become "7.25" before they reach SQL
                // Server.
                sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", description);
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(now));
                sqlCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(now));
                // Both user columns take the logged-in user's name, with null sent as "".
                sqlCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                sqlConnection2.Open();
                // ExecuteReader carries out the INSERT; the reader ends when the connection is
                // closed in the finally block.
                sqlReader = sqlCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // If the insert fails, the error is reported and nothing is written to the new
                // bill.
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection2.Close();
            }
        }
        #endregion
    }
}
