/*
 * Gathers the database work behind the search form: money totals for credit bills, currency and
 * settings data cached in form fields, row counts, and duplication of posts onto another bill.
 * Every method gets its own connection from ConnectToDatabase(databaseConnection2), then opens and
 * closes it around each query in turn, so one query's finally block must close the connection
 * before the next Open. A SqlException is passed to SqlExceptionError and the method then returns
 * a neutral result: 0, -1 or nothing. The currency array, the price group array and the numbering
 * and reminder fields are shared form state that these methods replace wholesale.
 */
using System;

namespace Ekonomi
{
    public partial class SearchResults : System.Windows.Forms.Form
    {
        /// <summary>
        /// Totals the agreement, service and fee posts linked to one credit bill and returns one
        /// figure picked by type: 1 VAT, 2 net price, 3 price with VAT, 4 number of post rows,
        /// anything else 0. The bill is chosen by creditBillID when that is non-empty, otherwise by
        /// its bill number, optionally narrowed to one currency. The three queries add into the
        /// same four running sums, so each figure covers all three post kinds together. A
        /// SqlException in any query makes the whole call return 0, discarding what earlier queries
        /// had summed.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a number there is no bill to match, so nothing is queried and
            // 0 is returned for every type.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0f;
            }
            System.Data.SqlClient.SqlConnection sqlCon1 = new System.Data.SqlClient.SqlConnection();
            // One connection object serves all three queries; each query opens it and its finally
            // block closes it, which has to happen before the next Open can succeed.
            System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
            double sequenceTotalPrice = 0f;
            double sequenceTotalPriceWithVat = 0f;
            double sequenceTotalVat = 0f;
            double sequenceCount = 0f;
            double price = 0f;
            string sqlQuery1 = "";
            System.Data.SqlClient.SqlDataReader reader1 = null;
            System.Data.SqlClient.SqlCommand command1 = null;
            System.Data.SqlClient.SqlDataReader toolReader = null;

            // The incoming currency value is kept for the @currency parameter because the currency
            // variable itself is overwritten below with SQL condition text.
            string currencyValue = currency ?? "";
            // A non-empty currency becomes an extra condition that only the bill-number branches
            // append; a lookup by creditBillID ignores the currency.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @currency";
            }

            // First Query
            try
            {
                command1 = new System.Data.SqlClient.SqlCommand();
                command1.Connection = connection;
                command1.CommandType = System.Data.CommandType.Text;
                sqlQuery1 = "";
                // Agreement posts need their interval columns as well as price, amount and
                // discount, because their net price comes from CalculateAgreementPrice rather than
                // from a plain product.
                sqlQuery1 = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // Lookup by ID joins only the link table; lookup by number also joins CreditBill
                // so the bill number, the bill's Active flag and its currency can be tested. Only
                // rows where both the post and its link are Active are counted.
                if (creditBillID != "")
                {
                    sqlQuery1 = sqlQuery1 + @" FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                }
                else
                {
                    sqlQuery1 = sqlQuery1 + @" FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                // The query holds no format placeholders, so String.Format returns the text
                // unchanged.
                command1.CommandText = String.Format(sqlQuery1, this.Name);
                // All three parameters are added whichever branch built the text; the query refers
                // only to the ones it contains.
                command1.Parameters.AddWithValue("@creditBillID", creditBillID);
                command1.Parameters.AddWithValue("@number", number);
                command1.Parameters.AddWithValue("@currency", currencyValue);
                connection.Open();
                reader1 = command1.ExecuteReader();
                // No matching rows leave the sums untouched and the next query still runs, so a
                // bill with no posts ends with every figure at 0.
                if (reader1.HasRows == true)
                {
                    while (reader1.Read() == true)
                    {
                        short billInterval = (System.Convert.ToInt16(reader1["BillIntervallDays"].ToString()));
                        System.DateTime billingDate = new System.DateTime();

                        // Net price of one agreement post, worked out by CalculateAgreementPrice
                        // from price, amount, discount and the two billing interval columns.
                        price = CalculateAgreementPrice(System.Convert.ToDouble(reader1["Price"].ToString()), System.Convert.ToDouble(reader1["Amount"].ToString()), System.Convert.ToDouble(reader1["Discount"].ToString()), System.Convert.ToDouble(reader1["BillIntervall"].ToString()), System.Convert.ToDouble(reader1["BillIntervallDays"].ToString()));
                        sequenceTotalPrice = sequenceTotalPrice + price;
                        // Gross and VAT are both derived from the net price and the row's VAT
                        // percent. Example: net 200 at 25 percent adds (25 + 100) / 100 × 200 =
                        // 250 to the gross total and 25 × 200 / 100 = 50 to the VAT total.
                        sequenceTotalPriceWithVat = ((System.Convert.ToDouble(reader1["VatPercent"].ToString()) + 100f) / 100f) * price + sequenceTotalPriceWithVat;
                        sequenceTotalVat = (System.Convert.ToDouble(reader1["VatPercent"].ToString()) * price / 100f) + sequenceTotalVat;
                        // Counts post rows of every kind, not bills; type 4 returns this count as
                        // a double.
                        sequenceCount = sequenceCount + 1;
                    }
                }                
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                // After reporting, the method stops with 0 and skips the service and fee queries;
                // the finally block still closes the connection. Only SqlException is caught, so a
                // FormatException from Convert on an empty or unexpected column value reaches the
                // caller.
                SqlExceptionError(xcp);
                return 0f;
            }
            finally
            {
                connection.Close();
            }

            // Second Query
            System.Data.SqlClient.SqlCommand command2 = null;
            string sqlQuery2 = "";

            try
            {
                command2 = new System.Data.SqlClient.SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                sqlQuery2 = "";
                // Service posts carry no interval data; their net price is a discounted product
                // computed inline below.
                sqlQuery2 = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    sqlQuery2 = sqlQuery2 + @" FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                }
                else
                {
                    sqlQuery2 = sqlQuery2 + @" FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                command2.CommandText = String.Format(sqlQuery2, this.Name);
                command2.Parameters.AddWithValue("@creditBillID", creditBillID);
                command2.Parameters.AddWithValue("@number", number);
                command2.Parameters.AddWithValue("@currency", currencyValue);
                // Opening again works only because the previous finally block closed the
                // connection.
                connection.Open();
                reader1 = command2.ExecuteReader();
                if (reader1.HasRows == true)
                {
                    while (reader1.Read() == true)
                    {
                        // Example: price 100, amount 2, discount 10 gives sum 200 and net price
                        // (100 − 10) / 100 × 200 = 180; at 25 percent VAT that adds 225 to the
                        // gross total and 45 to the VAT total.
                        double sum = System.Convert.ToDouble(reader1["Price"].ToString()) * System.Convert.ToDouble(reader1["Amount"].ToString());
                        price = ((100f - System.Convert.ToDouble(reader1["Discount"].ToString())) / 100f) * sum;
                        sequenceTotalPrice = sequenceTotalPrice + price;
                        sequenceTotalPriceWithVat = ((System.Convert.ToDouble(reader1["VatPercent"].ToString()) + 100f) / 100f) * price + sequenceTotalPriceWithVat;
                        sequenceTotalVat = (System.Convert.ToDouble(reader1["VatPercent"].ToString()) * price / 100f) + sequenceTotalVat;
                        sequenceCount = sequenceCount + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                // A failure here also returns 0, even though the agreement sums have already been
                // added up.
                SqlExceptionError(xcp);
                return 0f;
            }
            finally
            {
                connection.Close();
            }

            // Third Query
            System.Data.SqlClient.SqlCommand command3 = null;
            string sqlQuery3 = "";

            try
            {
                command3 = new System.Data.SqlClient.SqlCommand();
                command3.Connection = connection;
                command3.CommandType = System.Data.CommandType.Text;
                sqlQuery3 = "";
                // Fee posts have only a price and a VAT percent: each fee counts once, with no
                // amount or discount applied.
                sqlQuery3 = @"SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    sqlQuery3 = sqlQuery3 + @" FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                }
                else
                {
                    sqlQuery3 = sqlQuery3 + @" FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                command3.CommandText = String.Format(sqlQuery3, this.Name);
                command3.Parameters.AddWithValue("@creditBillID", creditBillID);
                command3.Parameters.AddWithValue("@number", number);
                command3.Parameters.AddWithValue("@currency", currencyValue);
                connection.Open();
                toolReader = command3.ExecuteReader();
                if (toolReader.HasRows == true)
                {
                    while (toolReader.Read() == true)
                    {
                        // The fee price is used directly as the net price.
                        price = System.Convert.ToDouble(toolReader["Price"].ToString());
                        sequenceTotalPrice = sequenceTotalPrice + price;
                        sequenceTotalPriceWithVat = ((System.Convert.ToDouble(toolReader["VatPercent"].ToString()) + 100f) / 100f) * price + sequenceTotalPriceWithVat;
                        sequenceTotalVat = (System.Convert.ToDouble(toolReader["VatPercent"].ToString()) * price / 100f) + sequenceTotalVat;
                        sequenceCount = sequenceCount + 1;
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                SqlExceptionError(xcp);
                return 0f;
            }
            finally
            {
                connection.Close();
            }

            // The type code only picks which running total to return; all four are computed on
            // every call.
            if (type == 1)
            {
                // Vat
                return sequenceTotalVat;
            }

            else if (type == 2)
            {
                // Price
                return sequenceTotalPrice;
            }
            else if (type == 3)
            {
                // Price with Vat
                return sequenceTotalPriceWithVat;
            }
            else if (type == 4)
            {
                // Count of Rows
                return sequenceCount;
            }
            else
            {
                // An unknown type code yields 0, the same value an empty bill gives.
                return 0f;
            }            
        }

        /// <summary>
        /// Overload without a currency filter: the empty string keeps the currency condition off
        /// the bill-number queries.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // Passes every argument through unchanged, so the totals and type codes are exactly
            // those of the four-argument version.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Refreshes the form's currency array from the active rows of the Currency table. When the
        /// array already holds entries, it first checks whether any currency row was modified in
        /// the last eight hours and keeps the cached array if none was. A refresh counts the active
        /// rows, allocates that many Currencies objects, then fills them from a second query in the
        /// order the rows come back.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            System.Data.SqlClient.SqlConnection sqlCon1 = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
            System.Data.SqlClient.SqlDataReader reader;

            // Check if any currency information has been updated lately
            if (currency != null && currency.Length > 0)
            {
                // This check runs only when a cached array exists; on first load the array is null
                // or empty and the method goes straight to the full reload.
                try
                {
                    System.Data.SqlClient.SqlCommand command2 = new System.Data.SqlClient.SqlCommand();
                    command2.Connection = connection;
                    command2.CommandType = System.Data.CommandType.Text;
                    string createCurrencyQuery2 = "";
                    System.DateTime currentDate = System.DateTime.Now;
                    // The cut-off is eight hours before the current local time.
                    System.DateTime twoHourPrior = currentDate.AddHours(-8);
                    // Any single row modified after the cut-off is enough; TOP 1 stops at the
                    // first one and its CurrencyID is never used.
                    createCurrencyQuery2 = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(twoHourPrior) + "' ";
                    command2.CommandText = String.Format(createCurrencyQuery2, this.Name);
                    connection.Open();
                    reader = command2.ExecuteReader();
                    int currencyCountFromDatabase2 = new int();
                    if (reader.HasRows == true)
                    {
                        reader.Read();
                        // Information has been updated lately
                        // Continue to the normal update code which is below
                    }
                    else
                    {
                        // Information has not been updated since last time
                        connection.Close();
                        // Nothing changed recently, so the cached currencies stay as they are; the
                        // finally block then closes the connection again, which SqlConnection
                        // allows on a closed connection.
                        return;
                    }
                }
                catch (System.Data.SqlClient.SqlException xcp)
                {
                    // On error the method returns before the reload, so the existing array is
                    // kept.
                    SqlExceptionError(xcp);
                    return;
                }

                finally
                {
                    connection.Close();
                }
            }

            // The count sizes the array before the data query runs; if the count query fails the
            // method returns and the old array is left in place.
            int currencyCountFromDatabase = 0;
            try
            {
                System.Data.SqlClient.SqlCommand command1 = new System.Data.SqlClient.SqlCommand();
                command1.Connection = connection;
                command1.CommandType = System.Data.CommandType.Text;
                string createCurrencyQuery1 = "";
                // COUNT always returns one row, so a successful query always reaches the Read
                // below; a table with no active currencies gives 0.
                createCurrencyQuery1 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                command1.CommandText = String.Format(createCurrencyQuery1, this.Name);
                connection.Open();
                reader = command1.ExecuteReader();
                if (reader.HasRows == true)
                {
                    reader.Read();
                    currencyCountFromDatabase = System.Convert.ToInt32(reader["COUNT"].ToString());
                }
                else
                {
                    currencyCountFromDatabase = 0;
                }
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                SqlExceptionError(xcp);
                return;
            }
            finally
            {
                connection.Close();
            }

            try
            {
                this.currency = null;
            }
            catch (Exception)
            {
            }
            // The array is replaced rather than resized, and every slot gets a new Currencies
            // object so each index is usable even if the data query returns fewer rows than were
            // counted.
            this.currency = new Currencies[currencyCountFromDatabase];
            int i = 0;
            if (i < this.currency.Length)
            {
                do
                {
                    this.currency[i] = new Currencies();
                    i++;
                }
                while (i < this.currency.Length);
            }

            // With zero active currencies the array stays empty and the data query is skipped.
            if (this.currency.Length != 0)
            {
                try
                {
                    System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    string createCurrencyQuery = "";
                    createCurrencyQuery = @"SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    command.CommandText = String.Format(createCurrencyQuery, this.Name);
                    connection.Open();
                    reader = command.ExecuteReader();
                    int j = 0;
                    if (reader.HasRows == true)
                    {
                        // The j bound stops writing past the array if rows were added between the
                        // count and this query; if rows were removed in between, the trailing
                        // entries keep their default values.
                        while (reader.Read() == true && j < this.currency.Length)
                        {
                            currency[j].International = reader["International"].ToString();
                            currency[j].Name = reader["Name"].ToString();
                            currency[j].Abbreviation = reader["Abbreviation"].ToString();
                            currency[j].Suffix = System.Convert.ToBoolean(reader["Suffix"].ToString());
                            currency[j].Decimals = System.Convert.ToInt16(reader["Decimals"].ToString());
                            currency[j].Round = System.Convert.ToDouble(reader["Round"].ToString());
                            currency[j].Divider = System.Convert.ToBoolean(reader["Divider"].ToString());
                            currency[j].StringDivider = reader["StringDivider"].ToString();
                            currency[j].UseInternational = System.Convert.ToBoolean(reader["UseInternational"].ToString());
                            currency[j].UseAbbreviation = System.Convert.ToBoolean(reader["UseAbbreviation"].ToString());
                            currency[j].Ignore = System.Convert.ToDouble(reader["Ignore"].ToString());
                            currency[j].Redebit = System.Convert.ToDouble(reader["Redebit"].ToString());
                            currency[j].RoundUp = System.Convert.ToBoolean(reader["RoundUp"].ToString());
                            currency[j].RoundDown = System.Convert.ToBoolean(reader["RoundDown"].ToString());
                            // The DefaultCurrency column fills the Default property.
                            currency[j].Default = System.Convert.ToBoolean(reader["DefaultCurrency"].ToString());
                            j++;
                        }
                    }
                }
                catch (System.Data.SqlClient.SqlException xcp)
                {
                    SqlExceptionError(xcp);
                    return;
                }

                finally
                {
                    connection.Close();
                }
            }
        }
        
        /// <summary>
        /// Loads numbering, price group names, reminder options and note and customer file options
        /// from the first active Settings row into form fields. If no active row exists, the
        /// numbering, price group and reminder fields get fixed defaults, while the note and
        /// customer file fields are left as they were. On a SqlException the fields keep the values
        /// they had before the call.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            System.Data.SqlClient.SqlConnection sqlCon1 = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);

            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string createQuery = "";
                // TOP 1 takes a single active row; with several active rows, which one comes back
                // is not fixed because the query has no ORDER BY.
                createQuery = @"SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                command.CommandText = String.Format(createQuery, this.Name);
                connection.Open();
                System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();

                if (reader.HasRows == true)
                {
                    reader.Read();
                    minimumCustomerNumber = System.Convert.ToInt64(reader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = System.Convert.ToInt32(reader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = System.Convert.ToBoolean(reader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = System.Convert.ToInt64(reader["TicketNumberMin"].ToString());
                    increamentTicketNumber = System.Convert.ToInt32(reader["TicketNumberIncrement"].ToString());
                    if (this.priceGroup != null)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // A new array of exactly five groups is built each time, one per
                    // PriceGroupName column, so indexes 0 to 4 below always exist.
                    this.priceGroup = new PriceGroup[5];
                    int i = 0;
                    if (i < this.priceGroup.Length)
                    {
                        do
                        {
                            this.priceGroup[i] = new PriceGroup();
                            i++;
                        }
                        while (i < this.priceGroup.Length);
                    }
                    this.priceGroup[0].Name = reader["PriceGroupName1"].ToString();
                    this.priceGroup[1].Name = reader["PriceGroupName2"].ToString();
                    this.priceGroup[2].Name = reader["PriceGroupName3"].ToString();
                    this.priceGroup[3].Name = reader["PriceGroupName4"].ToString();
                    this.priceGroup[4].Name = reader["PriceGroupName5"].ToString();

                    // The first price group always gets a name: a blank name from the database
                    // becomes "1", matching the default used when no settings row exists.
                    if (this.priceGroup[0].Name.Trim() == "")
                    {
                        this.priceGroup[0].Name = "1";
                    }

                    minimumOrderNumber = System.Convert.ToInt64(reader["OrderNumberMin"].ToString());
                    increamentOrderNumber = System.Convert.ToInt32(reader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = System.Convert.ToBoolean(reader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = System.Convert.ToInt64(reader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = System.Convert.ToInt32(reader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = System.Convert.ToInt64(reader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = System.Convert.ToInt32(reader["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = System.Convert.ToInt64(reader["BillNumberMin"].ToString());
                    increamentBillNumber = System.Convert.ToInt32(reader["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = System.Convert.ToInt64(reader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = System.Convert.ToInt32(reader["CreditBillNumberIncrement"].ToString());
                    maxBillRemind = (short)System.Convert.ToInt32(reader["BillRemindMax"].ToString());
                    feeBillRemind = (short)System.Convert.ToInt32(reader["BillRemindFee"].ToString());
                    maxOneBillRemind = System.Convert.ToBoolean(reader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = System.Convert.ToBoolean(reader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = System.Convert.ToBoolean(reader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = reader["BillRemindUpdateDescription"].ToString();
                    noteFileOption = System.Convert.ToInt16(reader["NoteFileOption"].ToString());
                    noteFileFolder = reader["NoteFileFolder"].ToString();
                    customerFileOption = System.Convert.ToInt16(reader["CustomerFileOption"].ToString());
                    customerFileFolder = reader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Just set standard values
                    minimumCustomerNumber = 1;
                    // Defaults when Settings has no active row: every number series starts at 1
                    // and steps by 1, only the first price group is named, and separate order
                    // numbering is switched on.
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;
                    if (this.priceGroup != null)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception)
                        {
                        }
                    }
                    this.priceGroup = new PriceGroup[5];
                    int i = 0;
                    if (i < this.priceGroup.Length)
                    {
                        do
                        {
                            this.priceGroup[i] = new PriceGroup();
                            i++;
                        }
                        while (i < this.priceGroup.Length);
                    }
                    this.priceGroup[0].Name = "1";
                    this.priceGroup[1].Name = "";
                    this.priceGroup[2].Name = "";
                    this.priceGroup[3].Name = "";
                    this.priceGroup[4].Name = "";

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
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                // After a failed query the defaults are not applied either, so the fields keep
                // their earlier values.
                SqlExceptionError(xcp);
                return;
            }
            finally
            {
                connection.Close();
            }
        }
        
        /// <summary>
        /// Counts rows of a table through its key column, which must be named table + "ID";
        /// conditions is placed after WHERE as raw SQL text, so it must be a complete condition.
        /// Example: table "Bill" with conditions "Active = 'True'" runs SELECT COUNT (Bill.BillID)
        /// AS 'COUNT' FROM Bill WHERE Active = 'True'. Returns the count, or -1 when the query
        /// fails.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            // -1 marks failure so callers can tell it apart from a real count of 0.
            long returnValue = -1;
            System.Data.SqlClient.SqlConnection sqlCon1 = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);
            try
            {
                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string createCustomerQuery = "";
                createCustomerQuery = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                command.CommandText = String.Format(createCustomerQuery, this.Name);
                connection.Open();
                System.Data.SqlClient.SqlDataReader reader = command.ExecuteReader();
                // COUNT yields one row even when nothing matches, so on success returnValue is
                // always replaced, with 0 for no matching rows.
                if (reader.HasRows == true)
                {
                    reader.Read();
                    // The count is parsed as a 32-bit value and widened to the long return type.
                    returnValue = System.Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                SqlExceptionError(xcp);
                return -1;
            }
            finally
            {
                connection.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// Copies the first active AgreementPost matching searchString into a new AgreementPost row
        /// attached to newBillID, with a new post number, the current time and the logged-in user
        /// as creator and modifier. searchString is appended straight after the Active test, so it
        /// must begin with its own connector such as " AND ...". If nothing matches, no row is
        /// inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            System.Data.SqlClient.SqlConnection sqlCon1 = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);

            // Insert into AgreementPost
            string orderAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string agreementLength = "";
            string BillIntervall = "";
            string BillIntervallDays = "";
            string description = "";
            string startDate = "";
            string billDate = "";
            // GetNewPostNumber is called before the lookup, so it runs even when nothing ends up
            // being copied.
            string postNumber = GetNewPostNumber();
            
            try
            {
                System.Data.SqlClient.SqlCommand command2 = new System.Data.SqlClient.SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                string createFeePostQuery2 = "";
                createFeePostQuery2 = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                command2.CommandText = String.Format(createFeePostQuery2, this.Name);
                connection.Open();
                System.Data.SqlClient.SqlDataReader reader2 = command2.ExecuteReader();
                if (reader2.HasRows == true)
                {
                    // Only the first matching row is read; further matches are ignored.
                    reader2.Read();
                    // Every column is kept as text and handed back to SQL Server in the insert, so
                    // values are carried over without being parsed here.
                    orderAgreementID = reader2["OrderAgreementID"].ToString();
                    templateAgreementID = reader2["TemplateAgreementID"].ToString();
                    amount = reader2["Amount"].ToString();
                    price = reader2["Price"].ToString();
                    discount = reader2["Discount"].ToString();
                    vatText = reader2["VatText"].ToString();
                    vatPercent = reader2["VatPercent"].ToString();
                    agreementLength = reader2["Length"].ToString();
                    BillIntervall = reader2["BillIntervall"].ToString();
                    BillIntervallDays = reader2["BillIntervallDays"].ToString();
                    description = reader2["Description"].ToString();
                    startDate = reader2["StartDate"].ToString();
                    billDate = reader2["BillDate"].ToString();
                }
                else
                {
                    // No source row: return before the insert; the finally block still closes the
                    // connection.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {

                SqlExceptionError(xcp);
                return;
            }
            finally
            {
                connection.Close();
            }
            
            // One timestamp feeds both the created and the modified date, so the two columns match
            // on the new row.
            DateTime currentDate = System.DateTime.Now;
            try
            {
                System.Data.SqlClient.SqlCommand command2 = new System.Data.SqlClient.SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                string createFeePostQuery2 = "";
                createFeePostQuery2 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(@active, @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                command2.CommandText = String.Format(createFeePostQuery2, this.Name);
                command2.Parameters.AddWithValue("@active", "True");
                // A null bill ID is sent as an empty string rather than left unset.
                command2.Parameters.AddWithValue("@billID", newBillID ?? "");
                command2.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                command2.Parameters.AddWithValue("@templateAgreementID", templateAgreementID);
                command2.Parameters.AddWithValue("@number", (object)postNumber ?? "");
                // Numeric values went through ToString under the current culture, which may write
                // a decimal comma; swapping it for a dot gives text SQL Server can convert to a
                // number, so "12,5" is sent as "12.5".
                command2.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                command2.Parameters.AddWithValue("@price", price.Replace(",", "."));
                command2.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                command2.Parameters.AddWithValue("@vatText", vatText);
                command2.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                command2.Parameters.AddWithValue("@length", agreementLength.Replace(",", "."));
                command2.Parameters.AddWithValue("@billIntervall", BillIntervall.Replace(",", "."));
                command2.Parameters.AddWithValue("@billIntervallDays", BillIntervallDays.Replace(",", "."));
                command2.Parameters.AddWithValue("@description", description);
                command2.Parameters.AddWithValue("@startDate", startDate);
                command2.Parameters.AddWithValue("@billDate", billDate);
                command2.Parameters.AddWithValue("@dateCreated", (object)ConvertToSqlDateTime(currentDate) ?? "");
                command2.Parameters.AddWithValue("@dateModified", (object)ConvertToSqlDateTime(currentDate) ?? "");
                // The current user's name fills both the creator and the modifier column.
                command2.Parameters.AddWithValue("@userCreated", (object)loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? "");
                connection.Open();
                // The insert runs through ExecuteReader; the returned reader is never read, and
                // the connection is closed in finally.
                System.Data.SqlClient.SqlDataReader noReader = command2.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                SqlExceptionError(xcp);
                return;
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Same copy procedure as for agreement posts, applied to ServicePost: the first active row
        /// matching searchString becomes a new row on newBillID with a new post number and current
        /// creation data. Service posts have no length, interval or start date columns, so fewer
        /// values are carried over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            System.Data.SqlClient.SqlConnection sqlCon1 = new System.Data.SqlClient.SqlConnection();
            System.Data.SqlClient.SqlConnection connection = ConnectToDatabase(databaseConnection2);

            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // Obtained before the lookup, as in the agreement copy, whether or not a source row is
            // found.
            string postNumber = GetNewPostNumber();

            try
            {
                System.Data.SqlClient.SqlCommand command2 = new System.Data.SqlClient.SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                string createFeePostQuery2 = "";
                // searchString follows the Active test directly and must supply its own leading
                // AND.
                createFeePostQuery2 = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                command2.CommandText = String.Format(createFeePostQuery2, this.Name);
                connection.Open();
                System.Data.SqlClient.SqlDataReader reader2 = command2.ExecuteReader();
                // Only the first match is read and copied.
                if (reader2.HasRows == true)
                {
                    reader2.Read();
                    orderServiceID = reader2["OrderServiceID"].ToString();
                    templateServiceID = reader2["TemplateServiceID"].ToString();
                    amount = reader2["Amount"].ToString();
                    price = reader2["Price"].ToString();
                    discount = reader2["Discount"].ToString();
                    vatText = reader2["VatText"].ToString();
                    vatPercent = reader2["VatPercent"].ToString();
                    description = reader2["Description"].ToString();
                    billDate = reader2["BillDate"].ToString();
                }
                else
                {
                    // Nothing matched, so no insert happens; finally still closes the connection.
                    return;
                }
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                SqlExceptionError(xcp);
                return;
            }
            finally
            {
                connection.Close();
            }

            // Both date columns and both user columns of the new row get the same value.
            DateTime currentDate = System.DateTime.Now;
            try
            {
                System.Data.SqlClient.SqlCommand command2 = new System.Data.SqlClient.SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                string createFeePostQuery2 = "";
                // The new row is always Active 'True' and belongs to the target bill; the source
                // row is not changed.
                createFeePostQuery2 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(@active, @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                command2.CommandText = String.Format(createFeePostQuery2, this.Name);
                command2.Parameters.AddWithValue("@active", "True");
                command2.Parameters.AddWithValue("@billID", newBillID ?? "");
                command2.Parameters.AddWithValue("@orderServiceID", orderServiceID);
                command2.Parameters.AddWithValue("@templateServiceID", templateServiceID);
                command2.Parameters.AddWithValue("@number", (object)postNumber ?? "");
                // Decimal commas from culture-dependent ToString output become dots, as in the
                // agreement copy.
                command2.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                command2.Parameters.AddWithValue("@price", price.Replace(",", "."));
                command2.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                command2.Parameters.AddWithValue("@vatText", vatText);
                command2.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                command2.Parameters.AddWithValue("@description", description);
                command2.Parameters.AddWithValue("@billDate", billDate);
                command2.Parameters.AddWithValue("@dateCreated", (object)ConvertToSqlDateTime(currentDate) ?? "");
                command2.Parameters.AddWithValue("@dateModified", (object)ConvertToSqlDateTime(currentDate) ?? "");
                // Creator and modifier both come from loggedInUser.UserName, falling back to an
                // empty string when it is null.
                command2.Parameters.AddWithValue("@userCreated", (object)loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@userModified", (object)loggedInUser.UserName ?? "");
                connection.Open();
                System.Data.SqlClient.SqlDataReader noReader = command2.ExecuteReader();
            }
            catch (System.Data.SqlClient.SqlException xcp)
            {
                SqlExceptionError(xcp);
                return;
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
