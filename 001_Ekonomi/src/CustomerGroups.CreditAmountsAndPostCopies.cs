/*
 * Computes credit-bill totals, refreshes cached currency and settings data, counts table rows, and
 * copies agreement and service posts onto a new bill, all as private members of the CustomerGroups
 * form. Every method gets a connection from ConnectToDatabase(databaseConnection2), runs one or
 * more SQL commands on it in sequence, closes it in a finally block, and passes any SqlException
 * to SqlExceptionError. GetCreditBillAmount sums agreement, service and fee posts linked to a
 * credit bill in three separate queries that reopen the same connection.
 * UpdateCurrenciesFromDatabase and LoadDatabaseSettings fill form-level fields that other members
 * read: the currency array, the price groups, the number ranges and the reminder options. Each
 * copy method reads one source row into strings, closes the connection, then inserts a duplicate
 * tied to a new bill ID.
 */
using System;

using System.Windows.Forms;

using System.Data;

using System.Data.SqlClient;



namespace Ekonomi
    {
    public partial class CustomerGroups : Form
        {
        /// <summary>
        /// Returns one figure for a credit bill, chosen by type: 1 gives total VAT, 2 the net sum,
        /// 3 the gross sum including VAT, and 4 the number of post rows; any other type gives 0.
        /// The bill is found by creditBillID when that is non-empty, otherwise by its bill number,
        /// optionally narrowed to one currency. Agreement, service and fee posts all add to shared
        /// running totals across three queries. A SqlException in any of them makes the whole call
        /// return 0 and discards the partial totals.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
            {
            // With neither an ID nor a number there is nothing to look up, so 0 is returned before
            // any connection is opened. Only this test trims: a whitespace-only creditBillID still
            // counts as non-empty in the queries below.
            if (creditBillID.Trim() == "" && number.Trim() == "")
                {
                return 0;
                }

            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);

            // Inside this method, currency is the string parameter, which hides the class-level
            // currency array. Its original value is kept in currencyCode because the next step
            // overwrites the parameter with an SQL fragment.
            string currencyCode = currency;

            if (currency != "")
                {
                // The fragment is appended only on the bill-number path, so lookups by
                // creditBillID ignore currency entirely. When currency is empty the fragment is
                // empty, and @currency is still added as a parameter but never referenced.
                currency = " AND CreditBill.Currency = @currency";
                }

            string strQuery;

            SqlDataReader dataReader;

            SqlDataReader dataReaderSub;

            double amount;
            
            double tempPrice;
            
            // Running totals shared by all three queries. W adds each post's net price grossed up
            // by its VAT percent, vat adds the VAT alone, sumPost adds the net prices, and sum
            // counts rows. sum is a double so that type 4 can return it through the same double
            // result.
            double W = 0.00;
            
            double vat = 0;
            
            double sum = 0;
            
            double sumPost = 0;

            try
                {
                // A new command is built for each query, so parameters from one stage never carry
                // over to the next.
                SqlCommand databaseCommandSub = new SqlCommand();
                databaseCommandSub.Connection = databaseConnection;
                databaseCommandSub.CommandType = CommandType.Text;
                
                strQuery = "";

                    strQuery = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";

                    if (creditBillID != "")
                        {
                        // Looking up by creditBillID needs no join to CreditBill, so that bill's
                        // own Active flag and currency are not checked.
                        strQuery = strQuery + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                        databaseCommandSub.Parameters.AddWithValue("@creditBillID", creditBillID);
                        }
                    else
                        {
                        // By number, the join also runs through CreditBill, which must be active.
                        // If several active credit bills share the number, posts from all of them
                        // are summed together.
                        strQuery = strQuery + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                        databaseCommandSub.Parameters.AddWithValue("@number", number);
                        databaseCommandSub.Parameters.AddWithValue("@currency", currencyCode ?? "");
                        }
                
                // The query has no format items, so String.Format returns it unchanged; a literal
                // brace in the text would be parsed as one.
                databaseCommandSub.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                dataReaderSub = databaseCommandSub.ExecuteReader();
                
                if (dataReaderSub.HasRows)
                    {
                    while (dataReaderSub.Read())
                        {
                        Int16 billIntervallDays = 0;
                        DateTime tempDate = new DateTime();

                        billIntervallDays = Convert.ToInt16(dataReaderSub["BillIntervallDays"].ToString());
                        
                        // The agreement price comes from CalculateAgreementPrice, called with
                        // price, amount, discount, billing interval and interval days in that
                        // order. Each column is converted from its string form to a double.
                        tempPrice = CalculateAgreementPrice(Convert.ToDouble(dataReaderSub["Price"].ToString()), Convert.ToDouble(dataReaderSub["Amount"].ToString()), Convert.ToDouble(dataReaderSub["Discount"].ToString()), Convert.ToDouble(dataReaderSub["BillIntervall"].ToString()), Convert.ToDouble(dataReaderSub["BillIntervallDays"].ToString()));

                        sumPost = sumPost + tempPrice;
                        
                        // Worked example: a post with net price 200 and VatPercent 25 adds (125 /
                        // 100) * 200 = 250 to W and 25 * 200 / 100 = 50 to vat. W therefore equals
                        // sumPost plus vat, up to floating-point rounding.
                        W = ((Convert.ToDouble(dataReaderSub["VatPercent"].ToString()) + 100) / 100) * tempPrice + W;
                        
                        vat = Convert.ToDouble(dataReaderSub["VatPercent"].ToString()) * tempPrice / 100 + vat;

                        sum = sum + 1;
                        }
                    }
                }
            catch (SqlException r)
                {
                // On a database error the partial totals are dropped and 0 is returned. The
                // finally block still closes the connection before the return takes effect.
                SqlExceptionError(r);
                {
                double result = 0;
                return result;
                }
                }
            finally
                {
                // Closing here is what lets the next query call Open on the same connection
                // object; opening an already-open SqlConnection throws InvalidOperationException.
                databaseConnection.Close();
                }

            try
                {
                SqlCommand databaseCommandSub = new SqlCommand();
                databaseCommandSub.Connection = databaseConnection;
                databaseCommandSub.CommandType = CommandType.Text;
                
                strQuery = "";
                // Service posts have no interval fields, so their net price is computed inline
                // rather than through CalculateAgreementPrice.
                strQuery = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                
                if (creditBillID != "")
                    {
                    strQuery = strQuery + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                    databaseCommandSub.Parameters.AddWithValue("@creditBillID", creditBillID);
                    }
                else
                    {
                    strQuery = strQuery + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    databaseCommandSub.Parameters.AddWithValue("@number", number);
                    databaseCommandSub.Parameters.AddWithValue("@currency", currencyCode ?? "");
                    }
                
                databaseCommandSub.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                dataReaderSub = databaseCommandSub.ExecuteReader();
                
                if (dataReaderSub.HasRows)
                    {
                    while (dataReaderSub.Read())
                        {
                        amount = Convert.ToDouble(dataReaderSub["Price"].ToString()) * Convert.ToDouble(dataReaderSub["Amount"].ToString());
                        // Discount is a percentage taken off the line amount. Example: Price 50,
                        // Amount 4 and Discount 10 give amount 200 and tempPrice (90 / 100) * 200
                        // = 180.
                        tempPrice = ((100 - Convert.ToDouble(dataReaderSub["Discount"].ToString())) / 100) * amount;
                        sumPost = sumPost + tempPrice;
                        
                        W = ((Convert.ToDouble(dataReaderSub["VatPercent"].ToString()) + 100) / 100) * tempPrice + W;
                        
                        vat = Convert.ToDouble(dataReaderSub["VatPercent"].ToString()) * tempPrice / 100 + vat;

                        sum = sum + 1;
                        }
                    }
                }
            catch (SqlException r)
                {
                // Same rule as for agreement posts: a failure here returns 0 even if agreement
                // posts were already summed.
                SqlExceptionError(r);
                {
                double result = 0;
                return result;
                }
                }
            finally
                {
                databaseConnection.Close();
                }

            try
                {
                SqlCommand databaseCommandSub = new SqlCommand();
                databaseCommandSub.Connection = databaseConnection;
                databaseCommandSub.CommandType = CommandType.Text;
                
                strQuery = "";
                // Fee posts carry only a price and a VAT percent, so each fee counts at its full
                // price with no amount or discount.
                strQuery = "SELECT FeePost.Price,FeePost.VatPercent";

                if (creditBillID != "")
                    {
                    strQuery = strQuery + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                    databaseCommandSub.Parameters.AddWithValue("@creditBillID", creditBillID);
                    }
                else
                    {
                    strQuery = strQuery + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                    databaseCommandSub.Parameters.AddWithValue("@number", number);
                    databaseCommandSub.Parameters.AddWithValue("@currency", currencyCode ?? "");
                    }

                databaseCommandSub.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                dataReader = databaseCommandSub.ExecuteReader();
                
                if (dataReader.HasRows)
                    {
                    while (dataReader.Read())
                        {
                        // Example: a fee of 40 at VatPercent 25 adds 40 to sumPost, 50 to W, 10 to
                        // vat and 1 to sum.
                        tempPrice = Convert.ToDouble(dataReader["Price"].ToString());
                        sumPost = sumPost + tempPrice;
                        
                        W = ((Convert.ToDouble(dataReader["VatPercent"].ToString()) + 100) / 100) * tempPrice + W;

                        vat = Convert.ToDouble(dataReader["VatPercent"].ToString()) * tempPrice / 100 + vat;

                        sum = sum + 1;
                        }
                    }
                }
            catch (SqlException r)
                {
                SqlExceptionError(r);
                {
                double result = 0;
                return result;
                }
                }
            finally
                {
                databaseConnection.Close();
                }

            // The type code only picks which running total to return; all three queries run
            // whichever total is wanted.
            if (type == 1)
                {
                return vat;
                }
            else if (type == 2)
                {
                return sumPost;
                }
            else if (type == 3)
                {
                return W;
                }
            else if (type == 4)
                {
                return sum;
                }
            else
                {
                return 0;
                }
            }

        /// <summary>
        /// Overload that passes an empty currency, so lookups by bill number are not narrowed to
        /// any currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
            {
            return GetCreditBillAmount(creditBillID, number, type, "");
            }

        /// <summary>
        /// Refreshes the form-level currency array from active Currency rows. An array that is
        /// already loaded is reloaded only when some Currency row was modified in the last eight
        /// hours; otherwise the cached data is kept. A reload first counts the active rows, then
        /// allocates one Currencies object per row, then fills them in the order the query returns
        /// them.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
            {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            
            // A null or empty array skips the freshness check and always reloads, so the first
            // call loads unconditionally.
            if (currency != null)
                {
                if (currency.Length > 0)
                    {
                    try
                        {
                        SqlCommand databaseCommand = new SqlCommand();
                        databaseCommand.Connection = databaseConnection;
                        databaseCommand.CommandType = CommandType.Text;
                        
                        string strQuery = "";
                        DateTime dateTemp3 = DateTime.Now;
                        // Example: a call at 14:00 uses 06:00 the same day as the threshold. Any
                        // Currency row modified later than that, active or not, triggers a reload.
                        DateTime dateTemp2 = dateTemp3.AddHours(-8);
                        strQuery = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dateTemp2) + "' ";
                        
                        databaseCommand.CommandText = String.Format(strQuery, this.Name);
                        databaseConnection.Open();
                        SqlDataReader dataReader = databaseCommand.ExecuteReader();
                        
                        Int32 i = 0;
                        if (dataReader.HasRows)
                            {
                            dataReader.Read();
                            }
                        else
                            {
                            // No recently changed row means the cached array is taken as current,
                            // so the method returns without touching it.
                            databaseConnection.Close();
                            return;
                            }
                        }
                    catch (SqlException exception)
                        {
                        SqlExceptionError(exception);
                        // A failed freshness check also leaves the cached array in place.
                        return;
                        }
                    finally
                        {
                        databaseConnection.Close();
                        }
                    }
                }

            Int32 counterRows = 0;
            try
                {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                
                string strQuery = "";

                // Counting first fixes the array size before any row is read.
                strQuery = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                databaseCommand.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                SqlDataReader dataReader = databaseCommand.ExecuteReader();
                
                if (dataReader.HasRows)
                    {
                    dataReader.Read();

                    counterRows = Convert.ToInt32(dataReader["COUNT"].ToString());
                    }
                else
                    {
                    counterRows = 0;
                    }
                }
            catch (SqlException exception)
                {
                SqlExceptionError(exception);
                // If the count fails, the method returns before the old array is replaced.
                return;
                }
            finally
                {
                databaseConnection.Close();
                }

            try
                {
                currency = null;
                }
            catch(Exception e)
                {
                }
            // The old array is replaced by one holding exactly counterRows default-constructed
            // entries. With zero active currencies the array is empty and no further query runs.
            currency = new Currencies[counterRows];
            for (int i = 0; i < currency.Length; i++)
                {
                currency[i] = new Currencies();
                }

            if (currency.Length != 0)
                {

                try
                    {
                    SqlCommand databaseCommand = new SqlCommand();
                    databaseCommand.Connection = databaseConnection;
                    databaseCommand.CommandType = CommandType.Text;
                    
                    string strQuery = "";

                    strQuery = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";

                    databaseCommand.CommandText = String.Format(strQuery, this.Name);
                    databaseConnection.Open();
                    SqlDataReader dataReader = databaseCommand.ExecuteReader();
                    
                    Int32 i = 0;
                    if (dataReader.HasRows)
                        {
                        while (dataReader.Read())
                            {
                            // Guards against more rows arriving than were counted, for example a
                            // currency activated between the two queries; any extra rows are
                            // dropped. If fewer rows arrive, the trailing entries stay
                            // default-constructed.
                            if (i >= currency.Length)
                                {
                                break;
                                }
                            currency[i].International = dataReader["International"].ToString();
                            currency[i].Name = dataReader["Name"].ToString();
                            currency[i].Abbreviation = dataReader["Abbreviation"].ToString();
                            // Bit columns read through ToString as "True" or "False", which
                            // Convert.ToBoolean parses. A NULL reads as an empty string, so the
                            // conversion throws a FormatException, which the SqlException handler
                            // does not catch.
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
                            // The DefaultCurrency column is stored in the Default property.
                            currency[i].Default = Convert.ToBoolean(dataReader["DefaultCurrency"].ToString());

                            i++;
                            }
                        }
                    }
                catch (SqlException exception)
                    {
                    // If reading fails partway, the entries filled so far keep their values and
                    // the rest stay default-constructed; the previous array is not restored.
                    SqlExceptionError(exception);
                    }
                finally
                    {
                    databaseConnection.Close();
                    }
                }
            }

        /// <summary>
        /// Loads numbering ranges, price group names, reminder options and file settings from one
        /// active Settings row into form fields, or sets fixed defaults when no active row exists.
        /// When several rows are active, TOP 1 without ORDER BY takes whichever row the server
        /// returns first.
        /// </summary>
        private void LoadDatabaseSettings()
            {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            
            try
                {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                
                string strQuery = "";

                strQuery = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                databaseCommand.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                SqlDataReader dataReader = databaseCommand.ExecuteReader();
                
                Int32 i = 0;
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
                        catch(Exception e)
                            {
                            }
                        }
                    // Exactly five price groups are always created, one per PriceGroupName column,
                    // and they replace any earlier array.
                    priceGroup = new PriceGroup[5];
                    for (i = 0; i < priceGroup.Length; i++)
                        {
                        priceGroup[i] = new PriceGroup();
                        }

                    priceGroup[0].Name = dataReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = dataReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = dataReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = dataReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = dataReader["PriceGroupName5"].ToString();

                    // The first price group must have a name, so a blank one falls back to "1";
                    // the other four may stay blank.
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

                    // BillRemindMax and BillRemindFee are parsed as Int32 and then narrowed to
                    // short by a cast.
                    maxBillRemind = (short)Convert.ToInt32(dataReader["BillRemindMax"].ToString());

                    feeBillRemind = (short)Convert.ToInt32(dataReader["BillRemindFee"].ToString());

                    maxOneBillRemind = Convert.ToBoolean(dataReader["BillRemindMaxOneFee"].ToString());

                    boolRebillRees = Convert.ToBoolean(dataReader["BillRemindRebill"].ToString());

                    boolUpdateFeeDescription = Convert.ToBoolean(dataReader["BillRemindUpdate"].ToString());

                    if (strUpdateFeeDescription == null)
                        {
                        strUpdateFeeDescription = "";
                        }

                    strUpdateFeeDescription = dataReader["BillRemindUpdateDescription"].ToString();

                    // The note and customer file options and folders are set only from a database
                    // row. The default branch below leaves them at whatever values they already
                    // had.
                    noteFileOption = Convert.ToInt16(dataReader["NoteFileOption"].ToString());

                    noteFileFolder = dataReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(dataReader["CustomerFileOption"].ToString());

                    customerFileFolder = dataReader["CustomerFileFolder"].ToString();
                    }
                else
                    {
                    // Set default values if not in database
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
                        catch(Exception e)
                            {
                            }
                        }
                    priceGroup = new PriceGroup[5];
                    for (i = 0; i < priceGroup.Length; i++)
                        {
                        priceGroup[i] = new PriceGroup();
                        }

                    // The defaults follow the same rule as above: only the first price group gets
                    // a name.
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    minimumOrderNumber = 1;

                    increamentOrderNumber = 1;

                    // Separate order numbering is the only flag that defaults to on when no
                    // settings row exists.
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
            catch (SqlException exception)
                {
                // A SqlException from opening or running the query comes before any field is
                // assigned, so all fields keep their earlier values.
                SqlExceptionError(exception);
                }
            finally
                {
                databaseConnection.Close();
                }
            }

        /// <summary>
        /// Counts the rows of table that match conditions and returns the count, or -1 on a
        /// database error. The table needs a key column named after it plus an ID suffix.
        /// conditions is inserted verbatim as the WHERE body, so an empty condition leaves a bare
        /// WHERE and comes back as -1. Example: CountRowsInTable("Bill", "Active = 'True'") runs
        /// SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
            {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            
            long rowsTotal = -1;
            
            try
                {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                
                string strQuery = "";

                // COUNT on the ID column counts only the rows where that column is not NULL.
                strQuery = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                
                databaseCommand.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                SqlDataReader dataReader = databaseCommand.ExecuteReader();
                
                if (dataReader.HasRows)
                    {
                    dataReader.Read();
                    // An aggregate without GROUP BY always returns one row, so HasRows is true
                    // whenever the command succeeds. The count is parsed as Int32 and then widened
                    // to long.
                    rowsTotal = Convert.ToInt32(dataReader["COUNT"].ToString());
                    }
                }
            catch (SqlException exception)
                {
                SqlExceptionError(exception);
                return -1;
                }
            finally
                {
                databaseConnection.Close();
                }
            return rowsTotal;
            }

        /// <summary>
        /// Duplicates one active AgreementPost row onto another bill. searchString is appended
        /// directly after the Active test, so it must begin with its own connector such as AND.
        /// With several matches only the first row returned is copied, and with none nothing is
        /// inserted. The copy gets BillID newBillID, a fresh post number, current timestamps and
        /// the logged-in user; every other column is carried over as read.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
            {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            
            string strQuery;

            SqlDataReader dataReader;

            string temp = "";
            string orderAgreementID = temp;
            string templateAgreementID = temp;
            string amount = temp;
            string price = temp;
            string discount = temp;
            string vat = temp;
            string vatPercent = temp;
            string length = temp;
            string interval = temp;
            string intervalDays = temp;
            string description = temp;
            string startDate = temp;
            string billDate = temp;

            // The post number is fetched before the lookup, so it is obtained even when no source
            // row exists and the method returns without inserting.
            string postNumber = GetNewPostNumber();

            try
                {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                
                strQuery = "";

                strQuery = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;

                databaseCommand.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                dataReader = databaseCommand.ExecuteReader();
                
                if (dataReader.HasRows)
                    {
                    // Only one row is read. Its values are kept as strings so that the connection
                    // can be closed before the insert reuses it.
                    dataReader.Read();

                    orderAgreementID = dataReader["OrderAgreementID"].ToString();
                    templateAgreementID = dataReader["TemplateAgreementID"].ToString();
                    amount = dataReader["Amount"].ToString();
                    price = dataReader["Price"].ToString();
                    discount = dataReader["Discount"].ToString();
                    vat = dataReader["VatText"].ToString();
                    vatPercent = dataReader["VatPercent"].ToString();
                    length = dataReader["Length"].ToString();
                    interval = dataReader["BillIntervall"].ToString();
                    intervalDays = dataReader["BillIntervallDays"].ToString();
                    description = dataReader["Description"].ToString();
                    startDate = dataReader["StartDate"].ToString();
                    billDate = dataReader["BillDate"].ToString(); 
                    }
                else
                    {
                    // Closing here and again in finally is harmless, since Close on a closed
                    // SqlConnection does nothing.
                    databaseConnection.Close();
                    return;
                    }
                }
            catch (SqlException exception)
                {
                SqlExceptionError(exception);
                return;
                }
            finally
                {
                databaseConnection.Close();
                }

                // One timestamp serves as both DateCreated and DateModified, so the new row starts
                // with equal values.
                DateTime tempDateCreated = DateTime.Now;
            try
                {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                
                strQuery = "";

                // Active is written as the literal 'True'; every other value goes in as a
                // parameter.
                strQuery = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

                databaseCommand.Parameters.AddWithValue("@billID", newBillID ?? "");
                databaseCommand.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                databaseCommand.Parameters.AddWithValue("@templateAgreementID", templateAgreementID);
                databaseCommand.Parameters.AddWithValue("@number", postNumber ?? "");
                // Numeric values were turned into text by ToString under the current culture.
                // Swapping commas for dots turns a value such as 12,5 into 12.5 before it is sent
                // as text for the server to convert.
                databaseCommand.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@price", price.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@vatText", vat);
                databaseCommand.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@length", length.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@billIntervall", interval.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@billIntervallDays", intervalDays.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@description", description);
                // Dates are sent as the reader's culture-formatted text, not as DateTime values,
                // so the server must be able to parse that text.
                databaseCommand.Parameters.AddWithValue("@startDate", startDate);
                databaseCommand.Parameters.AddWithValue("@billDate", billDate);
                databaseCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(tempDateCreated));
                databaseCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(tempDateCreated));
                // loggedInUser itself must be set; only a null UserName is replaced by an empty
                // string.
                databaseCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                databaseCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                databaseCommand.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                // ExecuteReader runs the INSERT. The returned reader is not used and is released
                // when finally closes the connection.
                SqlDataReader dataReaderSub = databaseCommand.ExecuteReader();
                }
            catch (SqlException exception)
                {
                // An insert failure is reported but not returned, so the caller cannot tell
                // whether the copy happened.
                SqlExceptionError(exception);
                }
            finally
                {
                databaseConnection.Close();
                }
            }

        /// <summary>
        /// Copies a ServicePost row in the same two steps as CopyAgreementPostToBill, without the
        /// length, interval and start-date columns. It reads the first active match of
        /// searchString, then inserts it under newBillID with a fresh post number, current
        /// timestamps and the logged-in user.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
            {
            SqlConnection databaseConnection = new SqlConnection();
            databaseConnection = ConnectToDatabase(databaseConnection2);
            
            string strQuery;

            SqlDataReader dataReader;

            string temp = "";
            string orderServiceID = temp;
            string tempalteServiceID = temp;
            string amount = temp;
            string price = temp;
            string discount = temp;
            string vat = temp;
            string vatPercent = temp;
            string descritpion = temp;
            string billDate = temp;

            // As with agreement posts, the number is fetched before the source row is known to
            // exist.
            string postNumber = GetNewPostNumber();

            try
                {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                
                strQuery = "";

                strQuery = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                
                databaseCommand.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                dataReader = databaseCommand.ExecuteReader();
                
                if (dataReader.HasRows)
                    {
                    dataReader.Read();

                    orderServiceID = dataReader["OrderServiceID"].ToString();
                    tempalteServiceID = dataReader["TemplateServiceID"].ToString();
                    amount = dataReader["Amount"].ToString();
                    price = dataReader["Price"].ToString();
                    discount = dataReader["Discount"].ToString();
                    vat = dataReader["VatText"].ToString();
                    vatPercent = dataReader["VatPercent"].ToString();
                    descritpion = dataReader["Description"].ToString();
                    billDate = dataReader["BillDate"].ToString();
                    }
                else
                    {
                    // A search that matches nothing returns here without inserting anything.
                    databaseConnection.Close();
                    return;
                    }
                }
            catch (SqlException exception)
                {
                SqlExceptionError(exception);
                return;
                }
            finally
                {
                databaseConnection.Close();
                }

            DateTime tempDateCreated = DateTime.Now;
            try
                {
                SqlCommand databaseCommand = new SqlCommand();
                databaseCommand.Connection = databaseConnection;
                databaseCommand.CommandType = CommandType.Text;
                
                strQuery = "";

                strQuery = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('" + "True" + "', @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";

                databaseCommand.Parameters.AddWithValue("@billID", newBillID ?? "");
                databaseCommand.Parameters.AddWithValue("@orderServiceID", orderServiceID);
                databaseCommand.Parameters.AddWithValue("@templateServiceID", tempalteServiceID);
                databaseCommand.Parameters.AddWithValue("@number", postNumber ?? "");
                // Commas become dots in the numeric text for the same culture reason as in the
                // agreement copy; the description, VAT text and bill date pass unchanged.
                databaseCommand.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@price", price.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@vatText", vat);
                databaseCommand.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                databaseCommand.Parameters.AddWithValue("@description", descritpion);
                databaseCommand.Parameters.AddWithValue("@billDate", billDate);
                databaseCommand.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(tempDateCreated));
                databaseCommand.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(tempDateCreated));
                databaseCommand.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                databaseCommand.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");

                databaseCommand.CommandText = String.Format(strQuery, this.Name);
                databaseConnection.Open();
                // The INSERT runs through ExecuteReader; its reader goes unused and is released by
                // the Close in finally.
                SqlDataReader dataReaderSub = databaseCommand.ExecuteReader();
                }
            catch (SqlException exception)
                {
                // As with agreement posts, the error is reported only, and the caller gets no sign
                // that nothing was inserted.
                SqlExceptionError(exception);
                }
            finally
                {
                databaseConnection.Close();
                }
            }
        }
    }
