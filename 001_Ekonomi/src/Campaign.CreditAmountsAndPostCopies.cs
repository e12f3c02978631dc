/*
 * Works out credit-bill totals, refreshes the cached currency list, loads number-series and
 * reminder settings, counts table rows and copies agreement and service posts onto another bill.
 * Every method opens its own connection from ConnectToDatabase(databaseConnection2), runs one SQL
 * step at a time and closes the connection in a finally block before the next step. Any
 * SqlException goes to SqlExceptionError, and the method then returns a fallback (0, -1 or
 * nothing) instead of throwing. The form-level fields currency, priceGroup and the minimum and
 * increment number fields are filled here, so other parts of the form read them only after
 * UpdateCurrenciesFromDatabase or LoadDatabaseSettings has run.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Management;
using System.Windows.Forms;
using BarcodeLib;

namespace Ekonomi
{
    public partial class Campaign : Form
    {
        /// <summary>
        /// Sums the active agreement, service and fee posts of one credit bill, found either by its
        /// ID or by its bill number, and returns one figure chosen by type: 1 is total VAT, 2 is
        /// the total without VAT, 3 is the total with VAT, 4 is the number of posts, and any other
        /// value gives 0. The three post kinds are read in three separate queries, and all three
        /// feed the same running totals.
        /// </summary>
        private Double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a bill number there is nothing to look up, so 0 is returned
            // before any database work.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            // These accumulators carry over across all three queries, so a bill's total is
            // agreement posts plus service posts plus fee posts.
            double price = 0;
            double totalVat = 0;
            double totalWithVat = 0;
            double totalWithoutVat = 0;
            // Kept as a double so that type 4 can be returned through the same Double return value
            // as the money totals.
            double postCount = 0;
            SqlDataReader reader;
            SqlConnection readerDatabaseConnection = new SqlConnection();
            readerDatabaseConnection = ConnectToDatabase(databaseConnection2);
            // The caller's currency code is saved here for parameter binding, because the currency
            // parameter itself is reused just below to hold a SQL filter clause.
            string currencyValue = currency ?? "";
            // A non-empty currency turns into an extra AND clause on CreditBill.Currency. That
            // clause is appended only in the bill-number branches, so a lookup by creditBillID
            // ignores the currency.
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @currency";
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                cmdText = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A non-empty creditBillID wins: posts are joined to the credit bill directly by
                // ID. Otherwise the CreditBill table is joined in so that the bill can be matched
                // on BillNumber, and only active credit bills count.
                if (creditBillID != "")
                {
                    cmdText += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                }
                else
                {
                    cmdText += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                // The query text has no format placeholders, so String.Format leaves it as it was
                // built.
                cmd.CommandText = String.Format(cmdText, this.Name);
                // All three parameters are bound every time, so the same binding code serves both
                // query shapes even though each shape uses only some of them.
                cmd.Parameters.AddWithValue("@creditBillID", creditBillID);
                cmd.Parameters.AddWithValue("@number", number);
                cmd.Parameters.AddWithValue("@currency", currencyValue);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                // An empty result leaves the totals unchanged, so a credit bill without agreement
                // posts still goes on to its service and fee posts.
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        int billIntervallDays;

                        billIntervallDays = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        // The agreement post's net amount comes from CalculateAgreementPrice, fed
                        // with the stored price, amount, discount, billing interval and interval
                        // days, all converted from their text form.
                        price = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        totalWithoutVat = totalWithoutVat + price;
                        // VAT is applied per post with that post's own rate. For example, a net
                        // price of 200 at 25 percent adds (25 + 100) / 100 * 200 = 250 to the
                        // total with VAT.
                        totalWithVat = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100 * price + totalWithVat;
                        // The same example adds 25 * 200 / 100 = 50 to the VAT total. Only
                        // SqlException is caught here, so a value that cannot be converted to a
                        // number escapes to the caller.
                        totalVat = (Convert.ToDouble(reader["VatPercent"].ToString())) * price / 100 + totalVat;
                        postCount++;
                    }
                }
            }
            catch (SqlException eSql)
            {
                // A failed query makes the whole result 0 for every type, even if earlier post
                // kinds had already been summed.
                SqlExceptionError(eSql);
                return 0;
            }
            finally
            {
                // The connection is closed after each query. Closing it also ends the open reader,
                // so the same connection object can be opened again for the next post kind.
                readerDatabaseConnection.Close();
            }
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // Service posts have no billing interval, so their net amount is worked out inline
                // from price, amount and discount.
                cmdText = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    cmdText += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                }
                else
                {
                    cmdText += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                cmd.CommandText = String.Format(cmdText, this.Name);
                cmd.Parameters.AddWithValue("@creditBillID", creditBillID);
                cmd.Parameters.AddWithValue("@number", number);
                cmd.Parameters.AddWithValue("@currency", currencyValue);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        // Gross line amount before discount, for example price 50 times amount 2
                        // gives 100.
                        double tempd = Convert.ToDouble(reader["Price"].ToString()) * Convert.ToDouble(reader["Amount"].ToString());
                        // Discount is a percentage taken off the gross amount. With the example,
                        // (100 - 10) / 100 * 100 = 90 is added to the total without VAT.
                        price = (100 - Convert.ToDouble(reader["Discount"].ToString())) / 100 * tempd;
                        totalWithoutVat = totalWithoutVat + price;
                        totalWithVat = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100 * price + totalWithVat;
                        totalVat = (Convert.ToDouble(reader["VatPercent"].ToString())) * price / 100 + totalVat;
                        postCount++;
                    }
                }
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                return 0;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // Fee posts carry only a price and a VAT rate: no amount or discount is applied,
                // so the price is added as it stands.
                cmdText = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    cmdText += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                }
                else
                {
                    cmdText += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                cmd.CommandText = String.Format(cmdText, this.Name);
                cmd.Parameters.AddWithValue("@creditBillID", creditBillID);
                cmd.Parameters.AddWithValue("@number", number);
                cmd.Parameters.AddWithValue("@currency", currencyValue);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        price = Convert.ToDouble(reader["Price"].ToString());
                        totalWithoutVat = totalWithoutVat + price;
                        totalWithVat = (Convert.ToDouble(reader["VatPercent"].ToString()) + 100) / 100 * price + totalWithVat;
                        totalVat = (Convert.ToDouble(reader["VatPercent"].ToString())) * price / 100 + totalVat;
                        postCount++;
                    }
                }
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                return 0;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }
            // The type code picks which accumulator to return. All three queries run whatever type
            // is asked for, including type 4.
            if (type == 1)
            {
                return totalVat;
            }
            else if (type == 2)
            {
                return totalWithoutVat;
            }
            else if (type == 3)
            {
                return totalWithVat;
            }
            else if (type == 4)
            {
                return postCount;
            }
            // Any type outside 1 to 4 falls through to 0.
            return 0;
        }
        /// <summary>
        /// Convenience overload with no currency filter. The empty string skips the currency
        /// clause, and bill-number lookups match credit bills in any currency.
        /// </summary>
        private Double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        /// <summary>
        /// Rebuilds the form's currency array from the active rows of the Currency table. When
        /// currencies are already loaded, it first checks whether any Currency row changed in the
        /// last eight hours and keeps the cached array when none did. The array is sized from a
        /// COUNT query and then filled by a second query.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader reader;
            SqlConnection readerDatabaseConnection = new SqlConnection();
            readerDatabaseConnection = ConnectToDatabase(databaseConnection2);

            // The freshness check runs only when a currency array already exists. On first use the
            // list is always loaded.
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = readerDatabaseConnection;
                    cmd.CommandType = CommandType.Text;
                    String cmdText = "";
                    // Looks back eight hours from local time. The date is written into the SQL
                    // text through ConvertToSqlDateTime rather than bound as a parameter.
                    var dateModified = DateTime.Now.AddHours(-8);
                    cmdText = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dateModified) + "' ";
                    cmd.CommandText = String.Format(cmdText, this.Name);
                    readerDatabaseConnection.Open();
                    reader = cmd.ExecuteReader();
                    // Any currency modified after that moment means the cache may be stale, so
                    // control falls through to a full reload.
                    if (reader.HasRows)
                    {
                        reader.Read();
                    }
                    else
                    {
                        readerDatabaseConnection.Close();
                        // No recent changes were found, so the existing array is kept unchanged.
                        return; // finns inget att uppdatera
                    }
                }
                catch (SqlException eSql)
                {
                    SqlExceptionError(eSql);
                    return;
                }
                finally
                {
                    readerDatabaseConnection.Close();
                }
            }


            // The count decides the array length. A missing count row leaves it at 0, which
            // produces an empty array and skips the load query.
            int tempCurrencyCount = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // Only active currencies are counted, which matches the filter of the load query
                // below, so counted and loaded rows normally agree.
                cmdText = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                cmd.CommandText = String.Format(cmdText, this.Name);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    tempCurrencyCount = Convert.ToInt32(reader["COUNT"].ToString());

                }
                else
                {
                    tempCurrencyCount = 0;
                }
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                return;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }

            try
            {
                currency = null;
            }
            catch (Exception)
            {
            }

            // The array is replaced even before the load query runs. If that query then fails, the
            // form is left with default Currencies objects rather than the previous list.
            currency = new Currencies[tempCurrencyCount];
            int i = 0;
            // Every slot gets its own Currencies instance, so the load loop can assign fields
            // without a null check.
            if (0 < currency.Length)
            {
                do
                {
                    currency[i] = new Currencies();
                    i = i + 1;
                }
                while (i < currency.Length);
            }

            // With zero active currencies the load query is skipped and the field holds an empty
            // array.
            if (currency.Length != 0)
            {
                try
                {
                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = readerDatabaseConnection;
                    cmd.CommandType = CommandType.Text;
                    string cmdText = "";
                    // Rows come back in no stated order, so a currency's position in the array
                    // depends on how the database returns them.
                    cmdText = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    cmd.CommandText = String.Format(cmdText, this.Name);
                    readerDatabaseConnection.Open();
                    reader = cmd.ExecuteReader();
                    int tempCurrencyCount2 = 0;
                    if (reader.HasRows)
                    {
                        // The loop stops at the array length, so rows added between the count and
                        // this query are left out. If fewer rows arrive, the remaining slots keep
                        // their default values.
                        while (reader.Read() && tempCurrencyCount2 < currency.Length)
                        {
                            currency[tempCurrencyCount2].International = reader["International"].ToString();
                            currency[tempCurrencyCount2].Name = reader["Name"].ToString();
                            currency[tempCurrencyCount2].Abbreviation = reader["Abbreviation"].ToString();
                            currency[tempCurrencyCount2].Suffix = Convert.ToBoolean(reader["Suffix"].ToString());
                            currency[tempCurrencyCount2].Decimals = Convert.ToInt16(reader["Decimals"].ToString());
                            currency[tempCurrencyCount2].Round = Convert.ToDouble(reader["Round"].ToString());
                            currency[tempCurrencyCount2].Divider = Convert.ToBoolean(reader["Divider"].ToString());
                            currency[tempCurrencyCount2].StringDivider = reader["StringDivider"].ToString();
                            currency[tempCurrencyCount2].UseInternational = Convert.ToBoolean(reader["UseInternational"].ToString());
                            currency[tempCurrencyCount2].UseAbbreviation = Convert.ToBoolean(reader["UseAbbreviation"].ToString());
                            currency[tempCurrencyCount2].Ignore = Convert.ToDouble(reader["Ignore"].ToString());
                            currency[tempCurrencyCount2].Redebit = Convert.ToDouble(reader["Redebit"].ToString());
                            currency[tempCurrencyCount2].RoundUp = Convert.ToBoolean(reader["RoundUp"].ToString());
                            currency[tempCurrencyCount2].RoundDown = Convert.ToBoolean(reader["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the field named Default.
                            currency[tempCurrencyCount2].Default = Convert.ToBoolean(reader["DefaultCurrency"].ToString());
                            tempCurrencyCount2++;
                        }
                    }
                }
                catch (SqlException eSql)
                {
                    SqlExceptionError(eSql);
                    return;
                }
                finally
                {
                    readerDatabaseConnection.Close();
                }
            }
        }

        /// <summary>
        /// Loads the first active Settings row into the form's number-series, price-group, reminder
        /// and file-option fields. When no active row exists, it applies built-in defaults instead,
        /// so these fields always hold usable values after a successful call.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader reader;
            SqlConnection readerDatabaseConnection = new SqlConnection();
            readerDatabaseConnection = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // TOP 1 without ORDER BY means that, if several active Settings rows exist, the
                // one used is whichever the database returns first.
                cmdText = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                cmd.CommandText = String.Format(cmdText, this.Name);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                // Every field is set from this single row. A failure on open or execute reaches
                // the catch below before any assignment, leaving the previous values in place.
                if (reader.HasRows)
                {
                    reader.Read();
                    minimumCustomerNumber = Convert.ToInt64(reader["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(reader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(reader["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(reader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(reader["TicketNumberIncrement"].ToString());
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
                    // Exactly five price groups are built, matching the five PriceGroupName
                    // columns.
                    priceGroup = new PriceGroup[5];
                    int i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
                    }
                    priceGroup[0].Name = reader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = reader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = reader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = reader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = reader["PriceGroupName5"].ToString();
                    // The first price group must have a name: a blank one becomes "1", matching
                    // the default used when no settings row exists.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }
                    minimumOrderNumber = Convert.ToInt64(reader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(reader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(reader["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = Convert.ToInt64(reader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(reader["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(reader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(reader["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = Convert.ToInt64(reader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(reader["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(reader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(reader["CreditBillNumberIncrement"].ToString());
                    // The value is read as Int32 and then cast to short. In the default unchecked
                    // context anything outside -32768 to 32767 wraps around.
                    maxBillRemind = (short)Convert.ToInt32(reader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(reader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(reader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(reader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(reader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    strUpdateFeeDescription = reader["BillRemindUpdateDescription"].ToString();
                    noteFileOption = Convert.ToInt16(reader["NoteFileOption"].ToString());
                    noteFileFolder = reader["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(reader["CustomerFileOption"].ToString());
                    customerFileFolder = reader["CustomerFileFolder"].ToString();
                }
                else
                {
                    // No active settings row: every number series starts at 1 and steps by 1,
                    // customer numbers are not generated, and order numbers use their own series.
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
                    // The default price groups are five as well, with only the first named "1" and
                    // the other four left blank.
                    priceGroup = new PriceGroup[5];
                    int i = 0;
                    while (i < priceGroup.Length)
                    {
                        priceGroup[i] = new PriceGroup();
                        i = i + 1;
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
                    // Reminder defaults allow one reminder with fee value 1, with no single-fee
                    // limit, no rebilling and no fee-description update.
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
            catch (SqlException eSql)
            {
                // On a database error no defaults are applied, so fields keep whatever they held
                // before the call.
                SqlExceptionError(eSql);
                return;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }
        }

        /// <summary>
        /// Returns how many rows of table match conditions, counting the column named after the
        /// table with "ID" appended. For example, table "Bill" with conditions "Active = 'True'"
        /// builds SELECT COUNT (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlDataReader reader;
            SqlConnection readerDatabaseConnection = new SqlConnection();
            readerDatabaseConnection = ConnectToDatabase(databaseConnection2);
            // -1 marks "no result". It is returned when the query fails and also when no row comes
            // back.
            long rows = -1;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // Both table and conditions go into the SQL text as raw text. The conditions must
                // therefore be a complete predicate, because an empty string would leave a bare
                // WHERE.
                cmdText = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                cmd.CommandText = String.Format(cmdText, this.Name);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The count is parsed as Int32 and widened to long. Counts above
                    // Int32.MaxValue cannot be parsed here.
                    rows = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                // The error path gives the same -1 as "no result".
                return -1;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }
            return rows;
        }

        /// <summary>
        /// Copies one active agreement post onto the bill newBillID as a new active row. It keeps
        /// the amounts, VAT, interval, description and dates, but gives the copy a fresh post
        /// number and new created and modified stamps.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {

            SqlDataReader reader;
            SqlConnection readerDatabaseConnection = new SqlConnection();
            readerDatabaseConnection = ConnectToDatabase(databaseConnection2);

            // The fields are held as text exactly as the reader returned them and are passed back
            // as text parameters in the insert.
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
            // The new post number is fetched before the source row is read, so it is requested
            // even when no matching post is found.
            string newAgreementPostNumber = GetNewPostNumber();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // searchString is appended straight after the Active filter, so it must begin with
                // its own " AND ..." clause. If several posts match, only the first row returned
                // is copied.
                cmdText = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID," +
                    "AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall" +
                    ",AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate," +
                    "AgreementPost.VatPercent,AgreementPost.VatText" +
                    " FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                cmd.CommandText = String.Format(cmdText, this.Name);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                // Without a matching active post the method returns, the finally block closes the
                // connection, and nothing is inserted.
                if (reader.HasRows)
                {
                    reader.Read();
                    orderAgreementID = reader["OrderAgreementID"].ToString();
                    templateAgreementID = reader["TemplateAgreementID"].ToString();
                    amount = reader["Amount"].ToString();
                    price = reader["Price"].ToString();
                    discount = reader["Discount"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    length = reader["Length"].ToString();
                    billIntervall = reader["BillIntervall"].ToString();
                    billIntervallDays = reader["BillIntervallDays"].ToString();
                    description = reader["Description"].ToString();
                    startDate = reader["StartDate"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    // Returning from inside the try still runs the finally block, so the
                    // connection is closed on this path too.
                    return;
                }
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                return;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }
            // One timestamp is taken for both DateCreated and DateModified, so the two are equal
            // on the new row.
            var dateNow = DateTime.Now;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // The copy is always inserted as active, and its BillID comes from newBillID
                // rather than from the source row.
                cmdText = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                "'True', @billID, @orderAgreementID, @templateAgreementID, @number, @amount, @price, @discount, @vatText, @vatPercent, @length, @billIntervall, @billIntervallDays, @description, @startDate, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                cmd.CommandText = String.Format(cmdText, this.Name);
                // Null IDs and numbers are bound as empty strings, because AddWithValue cannot
                // take a null reference value here.
                cmd.Parameters.AddWithValue("@billID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@orderAgreementID", orderAgreementID);
                cmd.Parameters.AddWithValue("@templateAgreementID", templateAgreementID);
                cmd.Parameters.AddWithValue("@number", newAgreementPostNumber ?? "");
                // Numbers read through ToString may use a comma as the decimal separator, so
                // commas become points before the text goes to SQL Server; for example "12,50" is
                // sent as "12.50".
                cmd.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@price", price.Replace(",", "."));
                cmd.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@vatText", vatText);
                cmd.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@length", length.Replace(",", "."));
                cmd.Parameters.AddWithValue("@billIntervall", billIntervall.Replace(",", "."));
                cmd.Parameters.AddWithValue("@billIntervallDays", billIntervallDays.Replace(",", "."));
                cmd.Parameters.AddWithValue("@description", description);
                // Start and bill dates are passed back as the reader's own text form of the source
                // values, without the comma replacement.
                cmd.Parameters.AddWithValue("@startDate", startDate);
                cmd.Parameters.AddWithValue("@billDate", billDate);
                cmd.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateNow) ?? "");
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateNow) ?? "");
                // The logged-in user is recorded as both creator and last modifier of the copy.
                cmd.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                readerDatabaseConnection.Open();
                // The INSERT is sent through ExecuteReader, which runs the statement. The returned
                // reader is not read, and closing the connection in finally ends it.
                reader = cmd.ExecuteReader();
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                return;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }
        }

        /// <summary>
        /// Copies one active service post onto the bill newBillID in the same two steps as the
        /// agreement copy: read the first match, then insert a new active row with a fresh post
        /// number, the new bill ID and current stamps. Service posts carry no length or
        /// billing-interval columns, so fewer fields are carried over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {

            SqlDataReader reader;
            SqlConnection readerDatabaseConnection = new SqlConnection();
            readerDatabaseConnection = ConnectToDatabase(databaseConnection2);

            // Despite their names, these two locals hold the OrderServiceID and TemplateServiceID
            // values of the service post.
            string orderAgreementID = "";
            string templateAgreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // As with agreement posts, the new number is requested before the lookup, whether or
            // not a matching post exists.
            string newServicePostNumber = GetNewPostNumber();

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // searchString follows the Active filter directly, so it has to start with " AND".
                // Only the first matching row is used.
                cmdText = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID," +
                    "ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.VatPercent,ServicePost.VatText,ServicePost.BillDate" +
                    " FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                cmd.CommandText = String.Format(cmdText, this.Name);
                readerDatabaseConnection.Open();
                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    orderAgreementID = reader["OrderServiceID"].ToString();
                    templateAgreementID = reader["TemplateServiceID"].ToString();
                    amount = reader["Amount"].ToString();
                    price = reader["Price"].ToString();
                    discount = reader["Discount"].ToString();
                    vatText = reader["VatText"].ToString();
                    vatPercent = reader["VatPercent"].ToString();
                    description = reader["Description"].ToString();
                    billDate = reader["BillDate"].ToString();
                }
                else
                {
                    // No matching active service post means no insert. The finally block still
                    // closes the connection.
                    return;
                }
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                return;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }

            var dateNow = DateTime.Now;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = readerDatabaseConnection;
                cmd.CommandType = CommandType.Text;
                String cmdText = "";
                // The new row reuses the source's order and template service IDs, so the copy
                // stays linked to the same service order and template.
                cmdText = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES(" +
                "'True', @billID, @orderServiceID, @templateServiceID, @number, @amount, @price, @discount, @vatText, @vatPercent, @description, @billDate, @dateCreated, @dateModified, @userCreated, @userModified)";
                cmd.CommandText = String.Format(cmdText, this.Name);
                cmd.Parameters.AddWithValue("@billID", newBillID ?? "");
                cmd.Parameters.AddWithValue("@orderServiceID", orderAgreementID);
                cmd.Parameters.AddWithValue("@templateServiceID", templateAgreementID);
                cmd.Parameters.AddWithValue("@number", newServicePostNumber ?? "");
                // As in the agreement copy, comma decimal separators in the text values are turned
                // into points before they are sent to SQL Server.
                cmd.Parameters.AddWithValue("@amount", amount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@price", price.Replace(",", "."));
                cmd.Parameters.AddWithValue("@discount", discount.Replace(",", "."));
                cmd.Parameters.AddWithValue("@vatText", vatText);
                cmd.Parameters.AddWithValue("@vatPercent", vatPercent.Replace(",", "."));
                cmd.Parameters.AddWithValue("@description", description);
                cmd.Parameters.AddWithValue("@billDate", billDate);
                cmd.Parameters.AddWithValue("@dateCreated", ConvertToSqlDateTime(dateNow) ?? "");
                cmd.Parameters.AddWithValue("@dateModified", ConvertToSqlDateTime(dateNow) ?? "");
                cmd.Parameters.AddWithValue("@userCreated", loggedInUser.UserName ?? "");
                cmd.Parameters.AddWithValue("@userModified", loggedInUser.UserName ?? "");
                readerDatabaseConnection.Open();

                // ExecuteReader runs the insert. The reader goes unread and ends when the
                // connection is closed in finally.
                reader = cmd.ExecuteReader();
            }
            catch (SqlException eSql)
            {
                SqlExceptionError(eSql);
                return;
            }
            finally
            {
                readerDatabaseConnection.Close();
            }
        }
    }
}
