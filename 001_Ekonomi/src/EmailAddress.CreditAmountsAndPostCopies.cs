/*
 * Sums credit-bill lines, refreshes the form's cached currencies and settings-derived fields,
 * counts table rows, and copies one agreement or service post onto a new bill, all against the SQL
 * Server database reached through ConnectToDatabase(databaseConnection2). Every method opens its
 * connection for a single command and closes it in a finally block, so a method that runs several
 * queries reopens the same connection object once per step. A SqlException goes to
 * SqlExceptionError, and the method then returns a neutral result (0, -1 or nothing) instead of
 * throwing. The loaded values land in form fields such as currency, priceGroup and the minimum and
 * increment numbers.
 */
using System;
using System.Data;
using System.Windows.Forms;
using BarcodeLib;
using System.Net.Mail;
using System.Security;
using System.Data.SqlClient;


namespace Ekonomi
{
    public partial class EmailAddress : Form
    {
        #region Methods

        #region Private

        #region Doubles

        /// <summary>
        /// Totals the lines of one credit bill. Three queries run in order, over agreement posts,
        /// then service posts, then fee posts, and each adds to four shared accumulators. type
        /// selects the result: 1 gives the sum of VatPercent × row / 100, 2 the net sum of rows, 3
        /// the sum of rows grossed up by their VatPercent, and 4 the number of rows read. Any other
        /// type gives 0. An SQL error in any of the three queries returns 0 at once, dropping the
        /// totals already gathered.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
        {
            // With neither an ID nor a bill number there is nothing to select by, so the method
            // returns 0 without opening a connection.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            double rowAmount;
            SqlDataReader sqlReader = null;
            SqlConnection mySqlConnection = new SqlConnection();
            mySqlConnection = ConnectToDatabase(databaseConnection2);

            double price;
            double vat;
            double amount;
            double count;

            price = 0.0d;
            vat = 0.0d;
            amount = 0.0d;
            count = 0.0d;

            // The original currency text is saved for the @Currency parameter before the currency
            // variable is reused to hold a SQL fragment. An empty string leaves the variable
            // empty, so no currency filter is appended.
            string currencyValue = currency ?? "";
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @Currency";
            }

            try
            {
                SqlCommand myCommand = new SqlCommand();

                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;
                string commandText;
                commandText = "";
                commandText = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // A non-empty creditBillID links the posts straight to that credit bill. Otherwise
                // the query joins CreditBill by BillNumber, also requires the bill to be active,
                // and is the only branch that appends the currency filter. The same branching is
                // repeated for service and fee posts.
                if (creditBillID != "")
                    commandText += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                else
                    commandText += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;

                myCommand.CommandText = String.Format(commandText, Name);
                // All three parameters are added in every case; the command text refers only to
                // the ones its branch uses.
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@Number", number);
                myCommand.Parameters.AddWithValue("@Currency", currencyValue);

                mySqlConnection.Open();

                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    Int16 daysInPeriod;

                    while (sqlReader.Read())
                    {
                        daysInPeriod = Convert.ToInt16(sqlReader["BillIntervallDays"].ToString());
                        // CalculateAgreementPrice receives price, amount, discount, interval and
                        // interval days and returns the row's net amount. Each column is read
                        // through ToString and parsed with Convert, so the current culture governs
                        // the parsing.
                        rowAmount = CalculateAgreementPrice(Convert.ToDouble(sqlReader["Price"].ToString()), Convert.ToDouble(sqlReader["Amount"].ToString()), Convert.ToDouble(sqlReader["Discount"].ToString()), Convert.ToDouble(sqlReader["BillIntervall"].ToString()), Convert.ToDouble(sqlReader["BillIntervallDays"].ToString()));

                        // Example: a row of 100 with VatPercent 25 adds 100 to amount, 1.25 × 100
                        // = 125 to vat and 25 × 100 / 100 = 25 to price. The service and fee loops
                        // below use the same three formulas.
                        amount = amount + rowAmount;
                        vat = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100) * rowAmount + vat;
                        price = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) * rowAmount / 100) + price;
                        count = count + 1;
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return 0;
            }
            finally
            {
                // Closing here lets the next block call Open on the same connection object again.
                mySqlConnection.Close();
            }

            // Service posts have no period fields. The row amount is the price times the quantity,
            // reduced by the discount percentage.
            try
            {
                SqlCommand myCommand = new SqlCommand();

                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;
                string commandText;
                commandText = "";
                commandText = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                    commandText += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                else
                    commandText += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;

                myCommand.CommandText = String.Format(commandText, Name);
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@Number", number);
                myCommand.Parameters.AddWithValue("@Currency", currencyValue);

                mySqlConnection.Open();

                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read())
                    {
                        double tempPrice = Convert.ToDouble(sqlReader["Price"].ToString()) * Convert.ToDouble(sqlReader["Amount"].ToString());
                        // Example: Price 50, Amount 4 and Discount 10 give tempPrice 200, and 200
                        // × (100 − 10) / 100 = 180 is added.
                        rowAmount = ((100 - Convert.ToDouble(sqlReader["Discount"].ToString())) / 100) * tempPrice;

                        amount = amount + rowAmount;
                        vat = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100) * rowAmount + vat;
                        price = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) * rowAmount / 100) + price;
                        count = count + 1;
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return 0;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // Fee posts carry only a price and a VAT percent; there is no quantity or discount.
            try
            {
                SqlCommand myCommand = new SqlCommand();

                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;
                string commandText;
                commandText = "";
                commandText = @"SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                    commandText += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                else
                    commandText += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;

                myCommand.CommandText = String.Format(commandText, Name);
                myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommand.Parameters.AddWithValue("@Number", number);
                myCommand.Parameters.AddWithValue("@Currency", currencyValue);

                mySqlConnection.Open();

                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    while (sqlReader.Read())
                    {
                        // A fee row counts at its full Price.
                        rowAmount = Convert.ToDouble(sqlReader["Price"].ToString());

                        amount = amount + rowAmount;
                        vat = ((Convert.ToDouble(sqlReader["VatPercent"].ToString()) + 100) / 100) * rowAmount + vat;
                        price = (Convert.ToDouble(sqlReader["VatPercent"].ToString()) * rowAmount / 100) + price;
                        count = count + 1;
                    }
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return 0;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // Example: one agreement row of 100 at 25% and one fee of 20 at 0% give price 25,
            // amount 120, vat 145 and count 2, so types 1 to 4 return those values in that order.
            if (type == 1)
            {
                return price; ;
            }
            else if (type == 2)
            {
                return amount;
            }
            else if (type == 3)
            {
                return vat;
            }
            else if (type == 4)
            {
                return count;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Same totals with no currency filter; passing "" keeps the currency fragment empty.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, Int16 type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        #endregion

        #region Void

        /// <summary>
        /// Rebuilds the form's currency array from the active Currency rows. If the array is
        /// already loaded and non-empty, a first query checks whether any Currency row was modified
        /// in the last eight hours. When none was, the cached array is kept and the method returns.
        /// Otherwise, and also on first load, the active currencies are counted, an array of that
        /// size is allocated, and a second query fills it.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection mySqlConnection = new SqlConnection();
            SqlDataReader sqlReader = null;
            mySqlConnection = ConnectToDatabase(databaseConnection2);
            int i;
            // A null or empty array skips the recency check, so the first call always loads from
            // the database.
            if (currency != null)
            {
                if (currency.Length > 0)
                {
                    try
                    {
                        SqlCommand myCommand2 = new SqlCommand();
                        myCommand2.Connection = mySqlConnection;
                        myCommand2.CommandType = CommandType.Text;

                        string commandText;
                        commandText = "";
                        // The cutoff is the current time minus eight hours, formatted by
                        // ConvertToSqlDateTime and written into the text as a quoted literal. TOP
                        // 1 is enough because the query only needs to know whether a row exists.
                        commandText = @"SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";

                        myCommand2.CommandText = String.Format(commandText, Name);

                        mySqlConnection.Open();
                        sqlReader = myCommand2.ExecuteReader();

                        // A returned row means something changed recently, so the code goes on to
                        // the reload; an empty result ends the method with the cache unchanged.
                        if (sqlReader.HasRows == true)
                        {
                            sqlReader.Read();
                        }
                        else
                        {
                            return;
                        }
                    }
                    catch (SqlException sqlError)
                    {
                        SqlExceptionError(sqlError);
                        return;
                    }
                    finally
                    {
                        mySqlConnection.Close();
                    }
                }
            }

            Int32 currencyCount;
            // The count fixes the array length before any currency data is read.
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;

                string commandText;
                commandText = "";
                commandText = @"SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                myCommand.CommandText = String.Format(commandText, Name);

                mySqlConnection.Open();
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    currencyCount = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
                else
                {
                    // With no count row, the array ends up empty and the fill query below is
                    // skipped.
                    currencyCount = 0;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }

            try
            {
                currency = null;
            }
            catch
            {
            }

            // The old array is replaced here, before the data query runs. If that query fails, the
            // array keeps its freshly constructed Currencies elements with no values copied in.
            currency = new Currencies[currencyCount];


            // Each slot gets an object now, so the field assignments in the read loop always have
            // a target.
            for (i = 0; i < currency.Length; i++)
            {
                currency[i] = new Currencies();
            }

            // A zero count leaves an empty array and skips the data query.
            if (currency.Length > 0)
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = mySqlConnection;
                    myCommand.CommandType = CommandType.Text;

                    string commandText;
                    commandText = "";
                    commandText = @"SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    myCommand.CommandText = String.Format(commandText, Name);

                    mySqlConnection.Open();
                    sqlReader = myCommand.ExecuteReader();

                    i = 0;
                    if (sqlReader.HasRows == true)
                    {
                        while (sqlReader.Read())
                        {
                            // The index guard stops rows beyond the counted length from being
                            // written. Example: a count of 3 followed by 4 returned rows fills
                            // three slots and skips the fourth. Fewer rows than the count leave
                            // the trailing slots unfilled.
                            if (i < currency.Length)
                            {
                                currency[i].International = sqlReader["International"].ToString();
                                currency[i].Name = sqlReader["Name"].ToString();
                                currency[i].Abbreviation = sqlReader["Abbreviation"].ToString();
                                // Bit columns come back from ToString as "True" or "False", which
                                // Convert.ToBoolean parses. Numeric columns are parsed with the
                                // current culture.
                                currency[i].Suffix = Convert.ToBoolean(sqlReader["Suffix"].ToString());
                                currency[i].Decimals = Convert.ToInt16(sqlReader["Decimals"].ToString());
                                currency[i].Round = Convert.ToDouble(sqlReader["Round"].ToString());
                                currency[i].Divider = Convert.ToBoolean(sqlReader["Divider"].ToString());
                                currency[i].StringDivider = sqlReader["StringDivider"].ToString();
                                currency[i].UseInternational = Convert.ToBoolean(sqlReader["UseInternational"].ToString());
                                currency[i].UseAbbreviation = Convert.ToBoolean(sqlReader["UseAbbreviation"].ToString());
                                currency[i].Ignore = Convert.ToDouble(sqlReader["Ignore"].ToString());
                                currency[i].Redebit = Convert.ToDouble(sqlReader["Redebit"].ToString());
                                currency[i].RoundUp = Convert.ToBoolean(sqlReader["RoundUp"].ToString());
                                currency[i].RoundDown = Convert.ToBoolean(sqlReader["RoundDown"].ToString());
                                // The DefaultCurrency column is stored in the Default property.
                                currency[i].Default = Convert.ToBoolean(sqlReader["DefaultCurrency"].ToString());
                                i++;
                            }
                        }
                    }
                    return;
                }
                catch (SqlException sqlError)
                {
                    SqlExceptionError(sqlError);
                    return;
                }
                finally
                {
                    mySqlConnection.Close();
                }
            }
        }

        /// <summary>
        /// Loads the first active Settings row into the form's numbering minimums and increments,
        /// the five price-group names, the reminder settings and the note and customer file
        /// options. If no row exists, fixed defaults are set instead. Both paths rebuild priceGroup
        /// as a new five-element array.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection mySqlConnection = new SqlConnection();
            SqlDataReader sqlReader = null;
            mySqlConnection = ConnectToDatabase(databaseConnection2);

            int i;

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;

                string commandText = "";
                commandText = @"SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                myCommand.CommandText = String.Format(commandText, Name);

                mySqlConnection.Open();

                sqlReader = myCommand.ExecuteReader();


                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();

                    minimumCustomerNumber = Convert.ToInt64(sqlReader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(sqlReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(sqlReader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(sqlReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(sqlReader["TicketNumberIncrement"].ToString());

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
                    // The array has five slots, one for each column PriceGroupName1 to
                    // PriceGroupName5.
                    priceGroup = new PriceGroup[5];

                    for (i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

                    priceGroup[0].Name = sqlReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = sqlReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = sqlReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = sqlReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = sqlReader["PriceGroupName5"].ToString();

                    //Fix for No priceGroupName1 in Settings
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        // Matches the no-settings branch, which also sets group one to "1", so the
                        // first price group never has a blank name on either path.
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

                    // The values are parsed as Int32 and then cast to Int16 to fit the reminder
                    // fields.
                    maxBillRemind = (Int16)Convert.ToInt32(sqlReader["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(sqlReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(sqlReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(sqlReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(sqlReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The column text overwrites whatever the null check above left, so the field
                    // always holds the stored description on this path.
                    strUpdateFeeDescription = sqlReader["BillRemindUpdateDescription"].ToString();

                    noteFileOption = Convert.ToInt16(sqlReader["NoteFileOption"].ToString());
                    noteFileFolder = sqlReader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(sqlReader["CustomerFileOption"].ToString());
                    customerFileFolder = sqlReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // With no settings row, each numbering series starts at 1 with a step of 1,
                    // customer numbers are not generated, separate order numbering is on,
                    // reminders allow one reminder with fee value 1, and the reminder flags are
                    // off. The note and customer file fields are not assigned here, so they keep
                    // their earlier values.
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


                    for (i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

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
                    strUpdateFeeDescription = "";

                }
                return;
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }
        }

        #endregion

        #region Longs
        /// <summary>
        /// Counts rows of a table by running COUNT over the column named table + "ID", for example
        /// table "Bill" gives COUNT (Bill.BillID). The table must have such a column. conditions is
        /// placed after WHERE exactly as passed, so it has to be a complete non-empty condition
        /// such as "Active = 'True'"; otherwise the statement fails and the method returns -1.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlCommand myCommand;
            SqlDataReader sqlReader = null;
            SqlConnection mySqlConnection = new SqlConnection();
            string commandText;

            // -1 stays the result if no count row is read; an SQL error also returns -1. A caller
            // can therefore tell a failure from a real count of 0.
            long numberOfRecords = -1;
            mySqlConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;

                commandText = "";
                commandText = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                myCommand.CommandText = String.Format(commandText, Name);

                mySqlConnection.Open();
                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // The count is parsed as Int32 and widened to the long return value.
                    numberOfRecords = Convert.ToInt32(sqlReader["COUNT"].ToString());
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return -1;
            }
            finally
            {
                mySqlConnection.Close();
            }
            return numberOfRecords;
        }

        #endregion

        #region Strings


        #endregion

        #region Others

        /// <summary>
        /// Copies one active AgreementPost onto a bill. searchString is appended directly after the
        /// Active clause, so it must begin with its own " AND ..." condition. Only the first
        /// matching row is read. Its values are then inserted as a new active AgreementPost with
        /// newBillID, a fresh post number, the current time for both timestamps and the logged-in
        /// user name for both user columns. If nothing matches, no row is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection mySqlConnection = new SqlConnection();
            SqlDataReader sqlReader = null;
            mySqlConnection = ConnectToDatabase(databaseConnection2);

            string oldAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string length = "";
            string intervall = "";
            string intervallDays = "";
            string description = "";
            string dateStart = "";
            string dateBill = "";

            // A new post number is taken before the source row is read, so one is requested even
            // when no copy is made.
            string newPostNumber = GetNewPostNumber();

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;

                string commandText;
                commandText = "";
                commandText = @"SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                myCommand.CommandText = String.Format(commandText, Name);

                mySqlConnection.Open();

                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    // Only the first row is read; any further matches are ignored.
                    sqlReader.Read();

                    // Every value is kept as the reader's string form and sent back unchanged,
                    // apart from the decimal-separator swap below.
                    oldAgreementID = sqlReader["OrderAgreementID"].ToString();
                    templateAgreementID = sqlReader["TemplateAgreementID"].ToString();
                    amount = sqlReader["Amount"].ToString();
                    price = sqlReader["Price"].ToString();
                    discount = sqlReader["Discount"].ToString();
                    vatText = sqlReader["VatText"].ToString();
                    vatPercent = sqlReader["VatPercent"].ToString();
                    length = sqlReader["Length"].ToString();
                    intervall = sqlReader["BillIntervall"].ToString();
                    intervallDays = sqlReader["BillIntervallDays"].ToString();
                    description = sqlReader["Description"].ToString();
                    dateStart = sqlReader["StartDate"].ToString();
                    dateBill = sqlReader["BillDate"].ToString();

                }
                else
                {
                    // No matching source row means there is nothing to copy, so the insert step is
                    // skipped.
                    return;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // One timestamp is captured, so DateCreated and DateModified of the copy are
            // identical.
            DateTime myDateTime = DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;
                string commandText;
                commandText = "";
                commandText = @"INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                commandText += "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                myCommand.CommandText = String.Format(commandText, Name);
                // A null bill ID or post number is sent as an empty string.
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderAgreementID", oldAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Numeric values converted to text may use a comma as the decimal separator. Each
                // one is rewritten with a dot, so "12,50" is sent as "12.50".
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", intervall.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", intervallDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                // Dates are passed as the reader's ToString text of the source columns.
                myCommand.Parameters.AddWithValue("@StartDate", dateStart);
                myCommand.Parameters.AddWithValue("@BillDate", dateBill);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateTime) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateTime) ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                mySqlConnection.Open();

                // ExecuteReader runs the INSERT, and the finally block closes the connection
                // afterwards.
                SqlDataReader sqlReaderTemp = myCommand.ExecuteReader();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }
        }

        /// <summary>
        /// Copies one active ServicePost onto a bill in the same two steps as the agreement copy:
        /// read the first row matching the appended searchString, then insert it with newBillID, a
        /// new post number, the current time and the logged-in user. Service posts carry no length,
        /// interval or start date, so fewer columns are copied.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection mySqlConnection = new SqlConnection();
            SqlDataReader sqlReader = null;
            mySqlConnection = ConnectToDatabase(databaseConnection2);

            string oldServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string dateBill = "";

            // As in the agreement copy, the post number is requested before the source row is
            // known to exist.
            string newPostNumber = GetNewPostNumber();

            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;

                string commandText;
                commandText = "";
                commandText = @"SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                myCommand.CommandText = String.Format(commandText, Name);

                mySqlConnection.Open();

                sqlReader = myCommand.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    // Only the first matching service post is copied.
                    sqlReader.Read();

                    oldServiceID = sqlReader["OrderServiceID"].ToString();
                    templateServiceID = sqlReader["TemplateServiceID"].ToString();
                    amount = sqlReader["Amount"].ToString();
                    price = sqlReader["Price"].ToString();
                    discount = sqlReader["Discount"].ToString();
                    vatText = sqlReader["VatText"].ToString();
                    vatPercent = sqlReader["VatPercent"].ToString();
                    description = sqlReader["Description"].ToString();
                    dateBill = sqlReader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }

            // A single timestamp serves both DateCreated and DateModified.
            DateTime myDateTime = DateTime.Now;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = mySqlConnection;
                myCommand.CommandType = CommandType.Text;
                string commandText;
                commandText = "";
                commandText = @"INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(";
                commandText += "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";

                myCommand.CommandText = String.Format(commandText, Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderServiceID", oldServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Commas in the numeric text are replaced by dots before sending, for example
                // "3,5" becomes "3.5".
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                myCommand.Parameters.AddWithValue("@BillDate", dateBill);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(myDateTime) ?? "");
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(myDateTime) ?? "");
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                mySqlConnection.Open();

                // ExecuteReader performs the INSERT, and the connection is closed in finally.
                SqlDataReader sqlReaderTemp = myCommand.ExecuteReader();
            }
            catch (SqlException sqlError)
            {
                SqlExceptionError(sqlError);
                return;
            }
            finally
            {
                mySqlConnection.Close();
            }
        }

        #endregion

        #endregion

        #endregion
    }
}
