/*
 * Works out credit-bill totals, refreshes the cached currency list, loads numbering and reminder
 * settings, counts table rows and copies single agreement or service posts onto a new bill, all
 * for the CurrencyList form. Every method gets its connection from
 * ConnectToDatabase(databaseConnection2) and opens and closes it around each query, so one
 * connection object serves several queries in a row. SQL errors go to SqlExceptionError and the
 * method then returns a neutral value. Results end up in shared form fields such as the currency
 * array, the priceGroup array, the numbering fields and the bill reminder fields, which other
 * parts of the form read.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Ekonomi
{
    public partial class CurrencyList : Form
    {
        /// <summary>
        /// Adds up every active agreement, service and fee post linked to one credit bill, found
        /// either by its CreditBillID or by its bill number. Three queries run in turn on the same
        /// connection and feed one set of running totals. The type code picks which total comes
        /// back: 1 is the VAT part only, 2 is the net sum, 3 is the sum including VAT, 4 is the
        /// number of post lines. Any other code returns 0.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a number there is nothing to look up, so the result is 0 for
            // every type. Both arguments must be non-null because Trim is called on them.
            if (creditBillID.Trim() == "" && number.Trim() == "") { return 0; }

            double tempDouble = 0;
            double sum = 0;
            double sumVat = 0;
            double sumAmount = 0;
            double sumQuantity = 0;

            SqlDataReader SQLreader;
            SqlConnection myConnection = new SqlConnection();

            // The single connection is opened and closed three times below, once per post table,
            // so each section has to close it before the next one opens it again.
            myConnection = ConnectToDatabase(databaseConnection2);

            // The currency parameter hides the class field of the same name. currencyValue keeps
            // the currency code for the @Currency parameter, while the parameter is reused as a
            // SQL fragment.
            string currencyValue = currency;
            if (currency != "")
            {
                // An empty currency adds no filter, so posts in every currency are counted. The
                // fragment is only appended in the bill-number branch, so a lookup by CreditBillID
                // ignores the currency.
                currency = " AND CreditBill.Currency = @Currency";
            }
            #region AgreementPost

            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;

                string sSql = "";

                sSql = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                // A non-empty CreditBillID wins over the number. The link table alone then ties
                // the posts to the credit bill, with no join to CreditBill.
                if (creditBillID != "")
                {
                    sSql += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    // A lookup by number has to join CreditBill to turn the BillNumber into
                    // CreditBillIDs, and it also requires the credit bill to be active.
                    sSql += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                SQLcommand.CommandText = String.Format(sSql, this.Name);
                // All three parameters are added in both branches. SQL Server accepts parameters
                // that the command text does not use, so one block of parameter code serves both
                // query shapes.
                SQLcommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                SQLcommand.Parameters.AddWithValue("@Number", number);
                SQLcommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                myConnection.Open();

                SQLreader = SQLcommand.ExecuteReader();

                // With no matching rows the totals stay as they are and control goes on to the
                // service posts.
                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        short numberOfDays;

                        numberOfDays = System.Convert.ToInt16(SQLreader["BillIntervallDays"].ToString());

                        // CalculateAgreementPrice gets price, amount, discount, billing interval
                        // and interval days in that order. Its result is the net value of one
                        // agreement line and goes into every total below.
                        tempDouble = CalculateAgreementPrice(System.Convert.ToDouble(SQLreader["Price"].ToString()), System.Convert.ToDouble(SQLreader["Amount"].ToString()), System.Convert.ToDouble(SQLreader["Discount"].ToString()), System.Convert.ToDouble(SQLreader["BillIntervall"].ToString()), System.Convert.ToDouble(SQLreader["BillIntervallDays"].ToString()));
                        sum += tempDouble;

                        // For a net line of 180 at 25 % VAT, this adds (25 + 100) / 100 * 180 =
                        // 225 to the total including VAT.
                        sumVat = ((System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) + 100) / 100 * tempDouble) + sumVat;
                        // The same line adds 25 * 180 / 100 = 45 to the VAT-only total, so sumVat
                        // always equals sum plus sumAmount.
                        sumAmount = (System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * tempDouble / 100) + sumAmount;
                        // Each row read counts as one line, whatever its amount.
                        sumQuantity++;
                    }
                }
            }
            catch (SqlException ex)
            {
                // An error in any section returns 0 at once, and totals already gathered from
                // earlier sections are dropped.
                SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                // Closing here, even after an error, lets the next section call Open on the same
                // connection without finding it already open.
                myConnection.Close();
            }
            #endregion

            #region ServicePost
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;

                string sSql = "";

                // Service posts have no billing interval, so only amount, price, discount and VAT
                // are read.
                sSql = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";

                if (creditBillID != "")
                {
                    sSql += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    sSql += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                SQLcommand.CommandText = String.Format(sSql, this.Name);
                SQLcommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                SQLcommand.Parameters.AddWithValue("@Number", number);
                SQLcommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                myConnection.Open();

                SQLreader = SQLcommand.ExecuteReader();

                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        // The line value before discount is price times amount. For example, a
                        // price of 100 and an amount of 2 give 200.
                        double posSum = System.Convert.ToDouble(SQLreader["Price"].ToString()) * System.Convert.ToDouble(SQLreader["Amount"].ToString());
                        // The discount is a percentage taken off that value: a discount of 10 on
                        // 200 leaves 0.9 * 200 = 180.
                        tempDouble = ((100 - System.Convert.ToDouble(SQLreader["Discount"].ToString())) / 100) * posSum;
                        sum += tempDouble;
                        sumVat = ((System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) + 100) / 100 * tempDouble) + sumVat;
                        sumAmount = (System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * tempDouble / 100) + sumAmount;
                        sumQuantity++;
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
                myConnection.Close();
            }
            #endregion

            #region FeePost

            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;

                string sSql = "";

                // Fee posts carry only a price and a VAT rate, so each fee counts as one line at
                // its full price, with no amount or discount.
                sSql = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                {
                    sSql += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    sSql += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                }
                SQLcommand.CommandText = String.Format(sSql, this.Name);
                SQLcommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                SQLcommand.Parameters.AddWithValue("@Number", number);
                SQLcommand.Parameters.AddWithValue("@Currency", currencyValue ?? "");
                myConnection.Open();

                SQLreader = SQLcommand.ExecuteReader();

                if (SQLreader.HasRows)
                {
                    while (SQLreader.Read())
                    {
                        // The fee price is used as the net value without any change and then goes
                        // through the same VAT sums as the other post types.
                        tempDouble = System.Convert.ToDouble(SQLreader["Price"].ToString());
                        sum += tempDouble;
                        sumVat = ((System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) + 100) / 100 * tempDouble) + sumVat;
                        sumAmount = (System.Convert.ToDouble(SQLreader["VatPercent"].ToString()) * tempDouble / 100) + sumAmount;
                        sumQuantity++;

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
                myConnection.Close();
            }
            #endregion
            // The type code is read only after all three tables have been summed, so each call
            // runs all three queries whichever figure it returns.
            if (type == 1)
            {
                return sumAmount;
            }
            else if (type == 2)
            {
                return sum;
            }
            else if (type == 3)
            {
                return sumVat;
            }
            else if (type == 4)
            {
                // The line count is returned as a double to fit the shared return type.
                return sumQuantity;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Same lookup with no currency filter, because an empty currency string adds no condition.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        /// <summary>
        /// Rebuilds the currency array field from all active Currency rows. A non-empty array is
        /// kept unless at least one currency row was changed recently. The rebuild takes two
        /// queries: a count that sets the array size, then a select that fills the entries in
        /// reader order.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // A null or empty array is always reloaded. The change check below applies only when
            // an array is already cached.
            if (currency != null && currency.Length > 0)
            {
                // CHECK IF THE DATA HAS CHANGED
                #region Get currency settings
                try
                {
                    SqlCommand SQLcommand = new SqlCommand();
                    SQLcommand.Connection = myConnection;
                    // set the command type, normal SQL statement (could be a stored procedure etc...)
                    SQLcommand.CommandType = CommandType.Text;
                    string sSql = "";

                    DateTime dtTemp = DateTime.Now;
                    // Changes in the last eight hours before now count as recent. The time goes
                    // into the SQL text as the string that ConvertToSqlDateTime returns.
                    dtTemp = dtTemp.AddHours(-8);
                    sSql = "SELECT TOP 1  CurrencyID FROM Currency WHERE " +
                        " DateModified > '" + ConvertToSqlDateTime(dtTemp) + "' ";

                    SQLcommand.CommandText = String.Format(sSql, this.Name);
                    myConnection.Open();

                    SqlDataReader SQLreader = SQLcommand.ExecuteReader();

                    // One recent row is enough to go on and reload. Its CurrencyID is not used.
                    if (SQLreader.HasRows)
                    {
                        SQLreader.Read();
                    }
                    else
                    {
                        // Nothing has changed recently, so the method returns and the cached array
                        // stays as it is.
                        myConnection.Close();
                        return;
                    }
                }
                catch (SqlException ex)
                {
                    // If the change check fails, the cached array is kept and no reload is tried.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
                #endregion
            }

            #region Get number of currencies
            // The count sets the array length, so it must run before the array is allocated.
            int currencies = 0;
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;
                string sSql = "";
                sSql = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                SQLcommand.CommandText = String.Format(sSql, this.Name);
                myConnection.Open();

                SqlDataReader SQLreader = SQLcommand.ExecuteReader();

                if (SQLreader.HasRows)
                {
                    SQLreader.Read();
                    // COUNT always returns one row, so HasRows is true whenever the query
                    // succeeds, and zero active currencies gives 0 here.
                    currencies = System.Convert.ToInt32(SQLreader["COUNT"].ToString());
                }
                else
                {
                    currencies = 0;
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // A failed count returns before the array is touched, so the previous currencies
                // stay in use.
                return;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
            #region Get currency settings
            try
            {
                currency = null;
            }
            catch { }
            // From here on the old array is gone: every entry starts as a fresh Currencies object,
            // and any entry the select does not fill stays that way.
            currency = new Currencies[currencies];
            for (int i = 0; i < currency.Length; i++)
            {
                currency[i] = new Currencies();
            }
            // With zero active currencies the field stays an empty array and no select is run.
            if (currency.Length > 0)
            {
                try
                {
                    SqlCommand SQLcommand = new SqlCommand();
                    SQLcommand.Connection = myConnection;
                    // set the command type, normal SQL statement (could be a stored procedure etc...)
                    SQLcommand.CommandType = CommandType.Text;
                    string sSql = "";
                    sSql = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE " +
                        " Active = 'True'";

                    SQLcommand.CommandText = String.Format(sSql, this.Name);
                    myConnection.Open();

                    SqlDataReader SQLreader = SQLcommand.ExecuteReader();

                    int i = 0;
                    if (SQLreader.HasRows)
                    {
                        // The index check stops filling when the select returns more rows than the
                        // earlier count, for example after a currency was activated in between.
                        // Surplus rows are ignored.
                        while (SQLreader.Read() && i < currency.Length)
                        {
                            currency[i].International = SQLreader["International"].ToString();
                            currency[i].Name = SQLreader["Name"].ToString();
                            currency[i].Abbreviation = SQLreader["Abbreviation"].ToString();
                            // Bit columns read through ToString give "True" or "False", which
                            // Convert.ToBoolean parses. A NULL column gives an empty string, and
                            // the FormatException that follows is not caught here.
                            currency[i].Suffix = System.Convert.ToBoolean(SQLreader["Suffix"].ToString());
                            currency[i].Decimals = System.Convert.ToInt16(SQLreader["Decimals"].ToString());
                            currency[i].Round = System.Convert.ToDouble(SQLreader["Round"].ToString());
                            currency[i].Divider = System.Convert.ToBoolean(SQLreader["Divider"].ToString());
                            currency[i].StringDivider = SQLreader["StringDivider"].ToString();
                            currency[i].UseInternational = System.Convert.ToBoolean(SQLreader["UseInternational"].ToString());
                            currency[i].UseAbbreviation = System.Convert.ToBoolean(SQLreader["UseAbbreviation"].ToString());
                            currency[i].Ignore = System.Convert.ToDouble(SQLreader["Ignore"].ToString());
                            currency[i].Redebit = System.Convert.ToDouble(SQLreader["Redebit"].ToString());
                            currency[i].RoundUp = System.Convert.ToBoolean(SQLreader["RoundUp"].ToString());
                            currency[i].RoundDown = System.Convert.ToBoolean(SQLreader["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the Default property.
                            currency[i].Default = System.Convert.ToBoolean(SQLreader["DefaultCurrency"].ToString());

                            i++;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // An error at this point leaves the newly allocated array with default
                    // entries, because the old one has already been replaced.
                    SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }
            #endregion
        }
        /// <summary>
        /// Loads the numbering minimums and increments, the price group names, the reminder options
        /// and the file options from the first active Settings row into form fields. With no such
        /// row every field gets a fixed default instead, so the fields are set after any successful
        /// query.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;
                string sSql = "";

                sSql = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                SQLcommand.CommandText = String.Format(sSql, this.Name);
                myConnection.Open();

                SqlDataReader SQLreader = SQLcommand.ExecuteReader();

                // Only the first active row is read, because the query uses TOP 1.
                if (SQLreader.HasRows)
                {
                    SQLreader.Read();
                    // Each numbering pair is a starting number and a step, read as a 64-bit
                    // minimum and a 32-bit increment.
                    minimumCustomerNumber = System.Convert.ToInt64(SQLreader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = System.Convert.ToInt32(SQLreader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = System.Convert.ToBoolean(SQLreader["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = System.Convert.ToInt64(SQLreader["TicketNumberMin"].ToString());
                    increamentTicketNumber = System.Convert.ToInt32(SQLreader["TicketNumberIncrement"].ToString());

                    #region PriceGroup
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch { }
                    }
                    // There are always exactly five price groups, matching the five name columns,
                    // and each is created before its name is assigned.
                    priceGroup = new PriceGroup[5];

                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

                    priceGroup[0].Name = SQLreader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = SQLreader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = SQLreader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = SQLreader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = SQLreader["PriceGroupName5"].ToString();
                    // The first price group always has a name: a blank one becomes "1", the same
                    // name the default branch uses. Groups two to five may stay blank.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }
                    #endregion

                    minimumOrderNumber = System.Convert.ToInt64(SQLreader["OrderNumberMin"].ToString());

                    increamentOrderNumber = System.Convert.ToInt32(SQLreader["OrderNumberIncrement"].ToString());

                    separateOrderNumber = System.Convert.ToBoolean(SQLreader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = System.Convert.ToInt64(SQLreader["OrderAgreementNumberMin"].ToString());

                    increamentAgreementNumber = System.Convert.ToInt32(SQLreader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = System.Convert.ToInt64(SQLreader["OrderFeeNumberMin"].ToString());

                    increamentFeeNumber = System.Convert.ToInt32(SQLreader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = System.Convert.ToInt64(SQLreader["BillNumberMin"].ToString());

                    increamentBillNumber = System.Convert.ToInt32(SQLreader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = System.Convert.ToInt64(SQLreader["CreditBillNumberMin"].ToString());

                    increamentCreditBillNumber = System.Convert.ToInt32(SQLreader["CreditBillNumberIncrement"].ToString());

                    // The reminder count and reminder fee are read as 32-bit values and cast down
                    // to short.
                    maxBillRemind = (short)System.Convert.ToInt32(SQLreader["BillRemindMax"].ToString());
                    feeBillRemind = (short)System.Convert.ToInt32(SQLreader["BillRemindFee"].ToString());

                    maxOneBillRemind = System.Convert.ToBoolean(SQLreader["BillRemindMaxOneFee"].ToString());

                    boolRebillRees = System.Convert.ToBoolean(SQLreader["BillRemindRebill"].ToString());

                    boolUpdateFeeDescription = System.Convert.ToBoolean(SQLreader["BillRemindUpdate"].ToString());

                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The description is always overwritten here with the column value, so the
                    // null check just above has no effect on the result.
                    strUpdateFeeDescription = SQLreader["BillRemindUpdateDescription"].ToString();

                    // The note and customer file options are numeric codes stored as short, and
                    // each has a folder path next to it.
                    noteFileOption = System.Convert.ToInt16(SQLreader["NoteFileOption"].ToString());
                    noteFileFolder = SQLreader["NoteFileFolder"].ToString();

                    customerFileOption = System.Convert.ToInt16(SQLreader["CustomerFileOption"].ToString());
                    customerFileFolder = SQLreader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Without an active Settings row, every number series starts at 1 and steps by
                    // 1, and the boolean options are off.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    #region PriceGroup
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch { }
                    }
                    priceGroup = new PriceGroup[5];

                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }

                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";
                    #endregion

                    minimumOrderNumber = 1;

                    increamentOrderNumber = 1;

                    // In the default branch separate order numbering is on, while the other
                    // switches default to off.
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
            catch (SqlException ex)
            {
                // A failed query returns before either branch runs, so the fields keep the values
                // they had before.
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Counts the rows of a table that meet a WHERE condition. The key column is assumed to be
        /// named after the table with "ID" appended. Both arguments are put into the SQL text as
        /// given, so conditions must be a complete, non-empty SQL condition.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // -1 marks a failed count and is what the method returns on a SqlException.
            long numberOfRows = -1;

            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;
                string sSql = "";

                // For example, table "Bill" with conditions "Active = 'True'" gives SELECT COUNT
                // (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
                sSql = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;

                SQLcommand.CommandText = String.Format(sSql, this.Name);
                myConnection.Open();

                SqlDataReader SQLreader = SQLcommand.ExecuteReader();

                if (SQLreader.HasRows)
                {
                    SQLreader.Read();
                    // COUNT always returns one row, so a successful query always sets the count, 0
                    // included. The 32-bit result is widened to long.
                    numberOfRows = System.Convert.ToInt32(SQLreader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }

            return numberOfRows;
        }
        /// <summary>
        /// Copies one active agreement post onto a bill. The values are read from the first row
        /// that matches searchString, then inserted as a new active AgreementPost row under
        /// newBillID with a fresh post number. The source row is left unchanged, and nothing is
        /// inserted when no row matches.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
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
            // The new post number is requested before the lookup, so it is taken even when no
            // source post is found and the method returns without inserting.
            string number = GetNewPostNumber();
            #region Get Old Post
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;
                string sSql = "";

                // searchString is appended straight after the Active test, so it has to start with
                // its own " AND ..." condition, or be empty.
                sSql = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                SQLcommand.CommandText = String.Format(sSql, this.Name);
                myConnection.Open();

                SqlDataReader SQLreader = SQLcommand.ExecuteReader();

                if (SQLreader.HasRows)
                {
                    // Only the first matching row is copied. Any further matches are ignored.
                    SQLreader.Read();
                    // Every column is kept as its ToString text and passed back as a string
                    // parameter, so SQL Server converts the values back to column types on insert.
                    orderAgreementID = SQLreader["OrderAgreementID"].ToString();
                    templateAgreementID = SQLreader["TemplateAgreementID"].ToString();
                    amount = SQLreader["Amount"].ToString();
                    price = SQLreader["Price"].ToString();
                    discount = SQLreader["Discount"].ToString();
                    vatText = SQLreader["VatText"].ToString();
                    vatPercent = SQLreader["VatPercent"].ToString();
                    length = SQLreader["Length"].ToString();
                    billIntervall = SQLreader["BillIntervall"].ToString();
                    billIntervallDays = SQLreader["BillIntervallDays"].ToString();
                    description = SQLreader["Description"].ToString();
                    startDate = SQLreader["StartDate"].ToString();
                    billDate = SQLreader["BillDate"].ToString();
                }
                else
                {
                    // A missing source post ends the method without an insert and without any
                    // message.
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
                myConnection.Close();
            }
            #endregion
            DateTime dtDateTime;
            // One timestamp is used for both DateCreated and DateModified, so the two are
            // identical on the copy.
            dtDateTime = DateTime.Now;
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;
                string sSql = "";

                // The creation and modification dates go into the SQL text as ConvertToSqlDateTime
                // strings. All other values, the creating user included, go in as parameters.
                sSql = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                     "'True', " +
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
                     "@BillDate, '" +
                     ConvertToSqlDateTime(dtDateTime) + "', '" +
                     ConvertToSqlDateTime(dtDateTime) + "', " +
                     "@UserCreated, " +
                     "@UserModified)";

                SQLcommand.CommandText = String.Format(sSql, this.Name);
                // The new row is tied to the target bill only through BillID. A null ID is stored
                // as an empty string.
                SQLcommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                SQLcommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                SQLcommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                SQLcommand.Parameters.AddWithValue("@Number", number ?? "");
                // Numbers read under a culture that writes a comma as decimal separator are
                // changed to use a dot, for example "12,5" becomes "12.5", so the server can
                // convert the string.
                SQLcommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@VatText", vatText);
                SQLcommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@Description", description);
                // Dates are passed back in the text form that ToString gave on reading. An empty
                // string is passed when the source column was NULL.
                SQLcommand.Parameters.AddWithValue("@StartDate", startDate);
                SQLcommand.Parameters.AddWithValue("@BillDate", billDate);
                // Both the creating and the modifying user are the logged-in user's name, or an
                // empty string when that is null.
                SQLcommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                SQLcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();

                // ExecuteReader runs the INSERT. The reader it returns carries no rows, and
                // closing the connection in finally ends it.
                SqlDataReader SQLreader = SQLcommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }
        /// <summary>
        /// Copies one active service post onto a bill in the same two steps as the agreement copy:
        /// read the first row that matches searchString, then insert an active ServicePost row
        /// under newBillID with a new post number. There are no length, interval or start-date
        /// columns to carry over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // As with agreement posts, the number is taken before it is known whether a source
            // post exists.
            string number = GetNewPostNumber();
            #region Get Old Post
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;
                string sSql = "";

                // searchString must supply its own leading " AND" because it directly follows the
                // Active condition.
                sSql = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;

                SQLcommand.CommandText = String.Format(sSql, this.Name);
                myConnection.Open();

                SqlDataReader SQLreader = SQLcommand.ExecuteReader();

                if (SQLreader.HasRows)
                {
                    SQLreader.Read();
                    orderServiceID = SQLreader["OrderServiceID"].ToString();
                    templateServiceID = SQLreader["TemplateServiceID"].ToString();
                    amount = SQLreader["Amount"].ToString();
                    price = SQLreader["Price"].ToString();
                    discount = SQLreader["Discount"].ToString();
                    vatText = SQLreader["VatText"].ToString();
                    vatPercent = SQLreader["VatPercent"].ToString();
                    description = SQLreader["Description"].ToString();
                    billDate = SQLreader["BillDate"].ToString();
                }
                else
                {
                    // No matching service post means no insert and no message.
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
                myConnection.Close();
            }
            #endregion
            DateTime dtDateTime;
            dtDateTime = DateTime.Now;
            try
            {
                SqlCommand SQLcommand = new SqlCommand();
                SQLcommand.Connection = myConnection;
                // set the command type, normal SQL statement (could be a stored procedure etc...)
                SQLcommand.CommandType = CommandType.Text;
                string sSql = "";

                // The date columns are written into the SQL text, while the copied values, the
                // bill ID and the users go in as parameters.
                sSql = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                     "'True', " +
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
                     "@BillDate, '" +
                     ConvertToSqlDateTime(dtDateTime) + "', '" +
                     ConvertToSqlDateTime(dtDateTime) + "', " +
                     "@UserCreated, " +
                     "@UserModified)";

                SQLcommand.CommandText = String.Format(sSql, this.Name);
                SQLcommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                SQLcommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                SQLcommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                SQLcommand.Parameters.AddWithValue("@Number", number ?? "");
                // Commas in the numeric strings become dots, so for example "99,5" is sent as
                // "99.5".
                SQLcommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@VatText", vatText);
                SQLcommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                SQLcommand.Parameters.AddWithValue("@Description", description);
                SQLcommand.Parameters.AddWithValue("@BillDate", billDate);
                SQLcommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                SQLcommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                myConnection.Open();

                // Running the reader performs the insert. The finally block then closes the
                // connection.
                SqlDataReader SQLreader = SQLcommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                return;
            }
            finally
            {
                myConnection.Close();
            }
        }
    }
}
