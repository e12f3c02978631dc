/*
 * Reads and writes bill-related rows in a SQL Server database for the EmailList form.
 * GetCreditBillAmount runs three queries in turn on one connection (agreement posts, service
 * posts, fee posts linked to a credit bill) and adds them into shared running totals for net, VAT,
 * gross and row count, then returns one of them. UpdateCurrenciesFromDatabase and
 * LoadDatabaseSettings refill form fields from the Currency and Settings tables: the currency
 * array, number ranges, price groups and reminder options. CountRowsInTable builds a COUNT query
 * from a table name and condition text. The two Copy methods read one post row and insert a copy
 * of it tied to a new bill under a fresh post number. Every query opens the connection and closes
 * it in a finally block, so the queries always run one after another.
 */
namespace Ekonomi
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO.Ports;
    using System.Net.Mail;
    using System.Net.Sockets;
    using System.Windows.Forms;

    public partial class EmailList : Form
    {
        /// <summary>
        /// Sums every active post on a credit bill and returns one figure chosen by type: 1 is
        /// total VAT, 2 is total net, 3 is total gross, 4 is the number of posts, and any other
        /// value gives 0. The bill is found by creditBillID when that is non-empty. Otherwise it is
        /// found by bill number, optionally filtered by currency. If any of the three queries
        /// throws a SqlException, the method reports it and returns 0, and the totals gathered so
        /// far are discarded.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // Both arguments are trimmed, so neither may be null. When both are blank, no query
            // runs and 0 is returned for every type.
            if ((creditBillID.Trim() == "") && (number.Trim() == ""))
            {
                return 0.0;
            }
            // num holds the running net total, num2 the net of the current post, num3 the post
            // count, num4 the VAT total and num5 the gross total. All four totals carry across the
            // three queries below.
            double num = 0.0;
            SqlDataReader reader = null;
            SqlConnection databaseconn = null;
            double num2 = 0.0;
            double num3 = 0.0;
            double num4 = 0.0;
            double num5 = 0.0;
            databaseconn = this.ConnectToDatabase(this.databaseConnection2);
            // The currency filter is appended only in the bill-number branches. An empty currency
            // therefore matches credit bills in every currency.
            string currencyCondition = "";
            if (currency != "")
            {
                currencyCondition = " AND CreditBill.Currency = @Currency";
            }
            try
            {
                SqlCommand command = new SqlCommand
                {
                    Connection = databaseconn,
                    CommandType = System.Data.CommandType.Text
                };
                string str = "";
                str = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A non-empty creditBillID wins: this branch ignores number and currency and joins
                // only through the link table. The number branch also joins CreditBill and
                // requires the bill to be active.
                if (creditBillID != "")
                {
                    str = str + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    str = str + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
                }
                // The query text contains no format placeholder, so Format returns it unchanged.
                command.CommandText = string.Format(str, this.Name);
                // All three parameters are always added, even though each query text refers to
                // only one or two of them. The null-coalescing guard lets currency arrive as null
                // without AddWithValue receiving a null value.
                command.Parameters.AddWithValue("@CreditBillID", creditBillID);
                command.Parameters.AddWithValue("@Number", number);
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                // The connection is opened for this query and closed in the finally block, so the
                // next block can open the same connection again.
                databaseconn.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        short num6;
                        DateTime now;
                        now = new DateTime();

                        num6 = Convert.ToInt16(reader["BillIntervallDays"].ToString());
                        // The net of an agreement post comes from CalculateAgreementPrice, which
                        // is given the price, amount, discount, billing interval and interval days
                        // of the row.
                        num2 = CalculateAgreementPrice(Convert.ToDouble(reader["Price"].ToString()), Convert.ToDouble(reader["Amount"].ToString()), Convert.ToDouble(reader["Discount"].ToString()), Convert.ToDouble(reader["BillIntervall"].ToString()), Convert.ToDouble(reader["BillIntervallDays"].ToString()));
                        num += num2;
                        // Gross adds the net multiplied by (100 + VAT) / 100. For example, a net
                        // of 200 at 25 percent VAT adds 250 to gross and, on the next line, 50 to
                        // the VAT total.
                        num5 = (((Convert.ToDouble(reader["VatPercent"].ToString()) + 100.0) / 100.0) * num2) + num5;
                        num4 = ((Convert.ToDouble(reader["VatPercent"].ToString()) * num2) / 100.0) + num4;
                        // The count covers posts of all three kinds, so type 4 returns agreement,
                        // service and fee posts together.
                        num3++;
                    }
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return 0.0;
            }
            finally
            {
                // This block closes the connection on every path, including the early return of 0
                // from the catch.
                databaseconn.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseconn;
                command.CommandType = System.Data.CommandType.Text;
                string str = "";
                // Service posts have no length or billing interval, so their net is computed
                // directly from price, amount and discount instead of through
                // CalculateAgreementPrice.
                str = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    str = str + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    str = str + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
                }
                command.CommandText = string.Format(str, this.Name);
                command.Parameters.AddWithValue("@CreditBillID", creditBillID);
                command.Parameters.AddWithValue("@Number", number);
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                databaseconn.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    while (reader2.Read())
                    {
                        // num7 is the undiscounted line value, price times amount.
                        double num7 = Convert.ToDouble(reader2["Price"].ToString()) * Convert.ToDouble(reader2["Amount"].ToString());
                        // The discount is a percentage removed from the line value. For example,
                        // price 50, amount 4 and discount 10 give 200 × 90 / 100 = 180.
                        num2 = ((100.0 - Convert.ToDouble(reader2["Discount"].ToString())) / 100.0) * num7;
                        num += num2;
                        num5 = (((Convert.ToDouble(reader2["VatPercent"].ToString()) + 100.0) / 100.0) * num2) + num5;
                        num4 = ((Convert.ToDouble(reader2["VatPercent"].ToString()) * num2) / 100.0) + num4;
                        num3++;
                    }
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
                return 0.0;
            }
            finally
            {
                databaseconn.Close();
            }
            try
            {
                SqlCommand command = new SqlCommand();
                command.Connection = databaseconn;
                command.CommandType = System.Data.CommandType.Text;
                string str = "";
                // Fee posts carry only a price and a VAT percent. The price is taken as the net
                // with no amount or discount applied.
                str = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    str = str + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    str = str + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currencyCondition;
                }
                command.CommandText = string.Format(str, this.Name);
                command.Parameters.AddWithValue("@CreditBillID", creditBillID);
                command.Parameters.AddWithValue("@Number", number);
                command.Parameters.AddWithValue("@Currency", currency ?? "");
                databaseconn.Open();
                SqlDataReader reader3 = command.ExecuteReader();
                if (reader3.HasRows)
                {
                    while (reader3.Read())
                    {
                        num2 = Convert.ToDouble(reader3["Price"].ToString());
                        num += num2;
                        num5 = (((Convert.ToDouble(reader3["VatPercent"].ToString()) + 100.0) / 100.0) * num2) + num5;
                        num4 = ((Convert.ToDouble(reader3["VatPercent"].ToString()) * num2) / 100.0) + num4;
                        num3++;
                    }
                }
            }
            catch (SqlException exception3)
            {
                this.SqlExceptionError(exception3);
                return 0.0;
            }
            finally
            {
                databaseconn.Close();
            }
            // The type is checked only after all three queries have run, so every type costs the
            // same three round trips to the database.
            if (type == 1)
            {
                return num4;
            }
            if (type == 2)
            {
                return num;
            }
            if (type == 3)
            {
                return num5;
            }
            if (type == 4)
            {
                // The post count is returned as a double, like the other totals.
                return num3;
            }
            return 0.0;
        }

        /// <summary>
        /// This overload passes an empty currency, so no currency filter is added.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return this.GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Reloads the currency array from the active rows of the Currency table. If the array
        /// already has entries, it first checks whether any currency row changed in the last eight
        /// hours and returns at once, keeping the old array, if none did. A SqlException in the
        /// count query leaves the array as it was. A SqlException in the fill query leaves the
        /// array holding default Currencies objects.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader reader = null;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // An array that is null or empty skips the change check, so the first load always
            // reads the table.
            if ((this.currency != null) && (this.currency.Length > 0))
            {
                SqlCommand command;
                SqlDataReader reader2;

                try
                {
                    command = new SqlCommand();
                    command.Connection = connection;
                    command.CommandType = System.Data.CommandType.Text;
                    string str = "";
                    // The cutoff is now minus eight hours. For example, a call at 14:00 looks for
                    // rows modified after 06:00 the same day.
                    DateTime time = DateTime.Now.AddHours(-8.0);
                    str = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(time) + "' ";
                    command.CommandText = string.Format(str, this.Name);
                    connection.Open();
                    reader2 = command.ExecuteReader();
                    int num = 0;
                    if (reader2.HasRows)
                    {
                        // The row is read only to confirm that a recent change exists. Finding one
                        // lets the method go on to the full reload.
                        reader2.Read();
                    }
                    else
                    {
                        // The connection is closed both here and in the finally block. Calling
                        // Close on a SqlConnection that is already closed has no further effect.
                        connection.Close();
                        return;
                    }
                }
                catch (SqlException exception)
                {
                    this.SqlExceptionError(exception);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }
            // length stays 0 when the count query returns no row. The array is then rebuilt empty
            // and the fill query is skipped.
            int length = 0;
            try
            {
                SqlCommand command2;
                SqlDataReader reader3;
                command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                string str2 = "";
                str2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                command2.CommandText = string.Format(str2, this.Name);
                connection.Open();
                reader3 = command2.ExecuteReader();
                if (reader3.HasRows)
                {
                    reader3.Read();
                    // COUNT is read as text and converted, so a value beyond int range would throw
                    // an OverflowException here.
                    length = Convert.ToInt32(reader3["COUNT"].ToString());
                }
                else
                {
                    length = 0;
                }
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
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
            // The array is sized from the count before it is filled, and every slot gets an object
            // first. Entries the fill query does not reach therefore hold default values, not
            // null.
            this.currency = new Currencies[length];
            for (int i = 0; i < this.currency.Length; i++)
            {
                this.currency[i] = new Currencies();
            }
            if (this.currency.Length > 0)
            {
                try
                {
                    SqlCommand command3;
                    SqlDataReader reader4;
                    command3 = new SqlCommand();
                    command3.Connection = connection;
                    command3.CommandType = System.Data.CommandType.Text;
                    string str3 = "";
                    str3 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    command3.CommandText = string.Format(str3, this.Name);
                    connection.Open();
                    reader4 = command3.ExecuteReader();
                    int num3 = 0;
                    if (reader4.HasRows)
                    {
                        // The index guard stops the fill when the array is full. Active rows added
                        // between the count and this query are dropped, and if rows were removed,
                        // the remaining slots keep their defaults.
                        while (reader4.Read() && (num3 < this.currency.Length))
                        {
                            this.currency[num3].International = reader4["International"].ToString();
                            this.currency[num3].Name = reader4["Name"].ToString();
                            this.currency[num3].Abbreviation = reader4["Abbreviation"].ToString();
                            // Bit columns read as "True" or "False" through ToString and convert
                            // back. A NULL column gives an empty string, which makes Convert throw
                            // a FormatException that the SqlException handler does not catch.
                            this.currency[num3].Suffix = Convert.ToBoolean(reader4["Suffix"].ToString());
                            this.currency[num3].Decimals = Convert.ToInt16(reader4["Decimals"].ToString());
                            this.currency[num3].Round = Convert.ToDouble(reader4["Round"].ToString());
                            this.currency[num3].Divider = Convert.ToBoolean(reader4["Divider"].ToString());
                            this.currency[num3].StringDivider = reader4["StringDivider"].ToString();
                            this.currency[num3].UseInternational = Convert.ToBoolean(reader4["UseInternational"].ToString());
                            this.currency[num3].UseAbbreviation = Convert.ToBoolean(reader4["UseAbbreviation"].ToString());
                            this.currency[num3].Ignore = Convert.ToDouble(reader4["Ignore"].ToString());
                            this.currency[num3].Redebit = Convert.ToDouble(reader4["Redebit"].ToString());
                            this.currency[num3].RoundUp = Convert.ToBoolean(reader4["RoundUp"].ToString());
                            this.currency[num3].RoundDown = Convert.ToBoolean(reader4["RoundDown"].ToString());
                            // The DefaultCurrency column is stored in the Default property.
                            this.currency[num3].Default = Convert.ToBoolean(reader4["DefaultCurrency"].ToString());
                            num3++;
                        }
                    }
                }
                catch (SqlException exception3)
                {
                    this.SqlExceptionError(exception3);
                }
                finally
                {
                    connection.Close();
                }
            }
        }

        /// <summary>
        /// Loads the first active Settings row into the form's numbering, price-group, reminder and
        /// file-option fields. If there is no active row, every field gets a fixed default. On a
        /// SqlException the error is reported and fields assigned before the failure keep their new
        /// values, while the rest keep their previous ones.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlDataReader reader = null;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                string str = "";
                // TOP 1 has no ORDER BY, so if several Settings rows are active, the row used is
                // whichever one the server returns first.
                str = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                SqlDataReader reader2 = command.ExecuteReader();
                if (reader2.HasRows)
                {
                    reader2.Read();
                    this.minimumCustomerNumber = Convert.ToInt64(reader2["CustomerNumberMin"].ToString());
                    this.increamentCustomerNumber = Convert.ToInt32(reader2["CustomerNumberIncrement"].ToString());
                    this.generateCustomerNumber = Convert.ToBoolean(reader2["CustomerNumberGenerate"].ToString());
                    this.minimumTicketNumber = Convert.ToInt64(reader2["TicketNumberMin"].ToString());
                    this.increamentTicketNumber = Convert.ToInt32(reader2["TicketNumberIncrement"].ToString());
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
                    // There are always exactly five price groups, one for each PriceGroupName
                    // column. They are recreated on every load.
                    this.priceGroup = new PriceGroup[5];
                    for (int i = 0; i < this.priceGroup.Length; i++)
                    {
                        this.priceGroup[i] = new PriceGroup();
                    }
                    this.priceGroup[0].Name = reader2["PriceGroupName1"].ToString();
                    this.priceGroup[1].Name = reader2["PriceGroupName2"].ToString();
                    this.priceGroup[2].Name = reader2["PriceGroupName3"].ToString();
                    this.priceGroup[3].Name = reader2["PriceGroupName4"].ToString();
                    this.priceGroup[4].Name = reader2["PriceGroupName5"].ToString();
                    // Only the first group gets a fallback name of "1" when its column is blank.
                    // Groups two to five may stay empty.
                    if (this.priceGroup[0].Name.Trim() == "")
                    {
                        this.priceGroup[0].Name = "1";
                    }
                    this.minimumOrderNumber = Convert.ToInt64(reader2["OrderNumberMin"].ToString());
                    this.increamentOrderNumber = Convert.ToInt32(reader2["OrderNumberIncrement"].ToString());
                    this.separateOrderNumber = Convert.ToBoolean(reader2["OrderNumberUseSeparate"].ToString());
                    this.minimumAgreementNumber = Convert.ToInt64(reader2["OrderAgreementNumberMin"].ToString());
                    this.increamentAgreementNumber = Convert.ToInt32(reader2["OrderAgreementNumberIncrement"].ToString());
                    this.minimumFeeNumber = Convert.ToInt64(reader2["OrderFeeNumberMin"].ToString());
                    this.increamentFeeNumber = Convert.ToInt32(reader2["OrderFeeNumberIncrement"].ToString());
                    this.minimumBillNumber = Convert.ToInt64(reader2["BillNumberMin"].ToString());
                    this.increamentBillNumber = Convert.ToInt32(reader2["BillNumberIncrement"].ToString());
                    this.minimumCreditBillNumber = Convert.ToInt64(reader2["CreditBillNumberMin"].ToString());
                    this.increamentCreditBillNumber = Convert.ToInt32(reader2["CreditBillNumberIncrement"].ToString());
                    // The value is read as an int and then cast to short. Outside a checked
                    // context, a value above 32767 wraps around instead of throwing.
                    this.maxBillRemind = (short)Convert.ToInt32(reader2["BillRemindMax"].ToString());
                    this.feeBillRemind = (short)Convert.ToInt32(reader2["BillRemindFee"].ToString());
                    this.maxOneBillRemind = Convert.ToBoolean(reader2["BillRemindMaxOneFee"].ToString());
                    this.boolRebillRees = Convert.ToBoolean(reader2["BillRemindRebill"].ToString());
                    this.boolUpdateFeeDescription = Convert.ToBoolean(reader2["BillRemindUpdate"].ToString());
                    if (this.strUpdateFeeDescription == null)
                    {
                        this.strUpdateFeeDescription = "";
                    }
                    // Whatever the null check above does, the field ends up holding the column
                    // text.
                    this.strUpdateFeeDescription = reader2["BillRemindUpdateDescription"].ToString();
                    this.noteFileOption = Convert.ToInt16(reader2["NoteFileOption"].ToString());
                    this.noteFileFolder = reader2["NoteFileFolder"].ToString();
                    this.customerFileOption = Convert.ToInt16(reader2["CustomerFileOption"].ToString());
                    this.customerFileFolder = reader2["CustomerFileFolder"].ToString();
                }
                else
                {
                    // These are the defaults used when Settings has no active row: every minimum
                    // and increment is 1, separate order numbers are on, the reminder maximum and
                    // fee are 1, and the other reminder flags are off. The file option fields are
                    // not touched.
                    this.minimumCustomerNumber = 1L;
                    this.increamentCustomerNumber = 1;
                    this.generateCustomerNumber = false;
                    this.minimumTicketNumber = 1L;
                    this.increamentTicketNumber = 1;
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
                    for (int j = 0; j < this.priceGroup.Length; j++)
                    {
                        this.priceGroup[j] = new PriceGroup();
                    }
                    // This matches the loaded case: the first price group is named "1" and the
                    // others are empty.
                    this.priceGroup[0].Name = "1";
                    this.priceGroup[1].Name = "";
                    this.priceGroup[2].Name = "";
                    this.priceGroup[3].Name = "";
                    this.priceGroup[4].Name = "";
                    this.minimumOrderNumber = 1L;
                    this.increamentOrderNumber = 1;
                    this.separateOrderNumber = true;
                    this.minimumAgreementNumber = 1L;
                    this.increamentAgreementNumber = 1;
                    this.minimumFeeNumber = 1L;
                    this.increamentFeeNumber = 1;
                    this.minimumBillNumber = 1L;
                    this.increamentBillNumber = 1;
                    this.minimumCreditBillNumber = 1L;
                    this.increamentCreditBillNumber = 1;
                    this.maxBillRemind = 1;
                    this.feeBillRemind = 1;
                    this.maxOneBillRemind = false;
                    this.boolRebillRees = false;
                    this.boolUpdateFeeDescription = false;
                    if (this.strUpdateFeeDescription == null)
                    {
                        this.strUpdateFeeDescription = "";
                    }
                    this.strUpdateFeeDescription = "";
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Counts the rows of a table that match a condition and returns -1 when a SqlException
        /// occurs. The key column is assumed to be named after the table with "ID" appended. For
        /// example, table "Bill" with conditions "Active = 'True'" produces SELECT COUNT
        /// (Bill.BillID) AS 'COUNT' FROM Bill WHERE Active = 'True'.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            string[] strArray;
            SqlCommand command;
            SqlDataReader reader;
            SqlConnection connection;
            string str;
            // The -1 starting value is returned only if the reader has no row. A COUNT without
            // GROUP BY always returns one row, so in practice the result is -1 only on error.
            long num = -1L;
            connection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                str = "";
                // WHERE is always written, so conditions must be a non-empty predicate or the
                // statement will not parse.
                strArray = new string[] { "SELECT COUNT (", table, ".", table, "ID) AS 'COUNT' FROM ", table, " WHERE ", conditions };
                str = string.Concat(strArray);
                // The assembled text goes through string.Format. A brace in conditions is
                // therefore read as a format item: {0} is replaced by the form's Name, and an
                // unmatched brace throws a FormatException.
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    // The count is converted with ToInt32 even though the method returns a long,
                    // so counts beyond int range throw.
                    num = Convert.ToInt32(reader["COUNT"].ToString());
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return -1L;
            }
            finally
            {
                connection.Close();
            }
            return num;
        }

        /// <summary>
        /// Copies one active agreement post, selected by searchString, into a new active
        /// AgreementPost row that belongs to newBillID. The order, template, pricing, VAT,
        /// interval, description and date columns are copied as text. The copy gets a fresh post
        /// number and creation stamps for the current user and time. If no row matches, or the
        /// lookup throws a SqlException, nothing is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader reader = null;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str = "";
            string str2 = str;
            string str3 = str;
            string str4 = str;
            string str5 = str;
            string str6 = str;
            string str7 = str;
            string str8 = str;
            string str9 = str;
            string str10 = str;
            string str11 = str;
            string str12 = str;
            string str13 = str;
            string str14 = str;
            // GetNewPostNumber is called before the lookup, so it runs even when no source row is
            // found.
            string newPostNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                str = "";
                // searchString is appended right after the Active test, so it must begin with a
                // space and AND, for example " AND AgreementPost.AgreementPostID = 7".
                str = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    // Only the first matching row is read, so a searchString that matches several
                    // posts still copies just one.
                    reader.Read();
                    str2 = reader["OrderAgreementID"].ToString();
                    str3 = reader["TemplateAgreementID"].ToString();
                    str4 = reader["Amount"].ToString();
                    str5 = reader["Price"].ToString();
                    str6 = reader["Discount"].ToString();
                    str7 = reader["VatText"].ToString();
                    str8 = reader["VatPercent"].ToString();
                    str9 = reader["Length"].ToString();
                    str10 = reader["BillIntervall"].ToString();
                    str11 = reader["BillIntervallDays"].ToString();
                    str12 = reader["Description"].ToString();
                    str13 = reader["StartDate"].ToString();
                    str14 = reader["BillDate"].ToString();
                }
                else
                {
                    // Returning inside the try still runs the finally block, which closes the
                    // connection.
                    return;
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return;
            }
            finally
            {
                connection.Close();
            }
            // One timestamp is taken and used for both DateCreated and DateModified, so the two
            // columns of the new row are identical.
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand command2;
                string str15;
                command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                str15 = "";
                str15 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                command2.CommandText = string.Format(str15, this.Name);
                command2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command2.Parameters.AddWithValue("@OrderAgreementID", str2);
                command2.Parameters.AddWithValue("@TemplateAgreementID", str3);
                command2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Numbers that ToString rendered with a decimal comma, such as 12,5, are sent as
                // 12.5 so the server can convert the string parameter to a number.
                command2.Parameters.AddWithValue("@Amount", str4.Replace(",", "."));
                command2.Parameters.AddWithValue("@Price", str5.Replace(",", "."));
                command2.Parameters.AddWithValue("@Discount", str6.Replace(",", "."));
                command2.Parameters.AddWithValue("@VatText", str7);
                command2.Parameters.AddWithValue("@VatPercent", str8.Replace(",", "."));
                command2.Parameters.AddWithValue("@Length", str9.Replace(",", "."));
                command2.Parameters.AddWithValue("@BillIntervall", str10.Replace(",", "."));
                command2.Parameters.AddWithValue("@BillIntervallDays", str11.Replace(",", "."));
                command2.Parameters.AddWithValue("@Description", str12);
                // The dates are passed as the text ToString produced from the source row and are
                // converted back by the server on insert.
                command2.Parameters.AddWithValue("@StartDate", str13);
                command2.Parameters.AddWithValue("@BillDate", str14);
                command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                // loggedInUser must be set before this call. Only its UserName is guarded against
                // null.
                command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Works the same way as CopyAgreementPostToBill, but for ServicePost. It copies the first
        /// active service post matched by searchString into a new row for newBillID under a fresh
        /// post number. Service posts have no length, billing interval or start date, so fewer
        /// columns are carried over. Nothing is inserted when no row matches or the lookup throws a
        /// SqlException.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader reader = null;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            string str = "";
            string str2 = str;
            string str3 = str;
            string str4 = str;
            string str5 = str;
            string str6 = str;
            string str7 = str;
            string str8 = str;
            string str9 = str;
            string date = str;
            string newPostNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand command;
                command = new SqlCommand();
                command.Connection = connection;
                command.CommandType = System.Data.CommandType.Text;
                str = "";
                // As in the agreement copy, searchString must start with a space and AND because
                // it follows the Active test directly.
                str = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                command.CommandText = string.Format(str, this.Name);
                connection.Open();
                reader = command.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Read();
                    str2 = reader["OrderServiceID"].ToString();
                    str3 = reader["TemplateServiceID"].ToString();
                    str4 = reader["Amount"].ToString();
                    str5 = reader["Price"].ToString();
                    str6 = reader["Discount"].ToString();
                    str7 = reader["VatText"].ToString();
                    str8 = reader["VatPercent"].ToString();
                    str9 = reader["Description"].ToString();
                    date = reader["BillDate"].ToString();
                }
                else
                {
                    return;
                }
            }
            catch (SqlException exception)
            {
                this.SqlExceptionError(exception);
                return;
            }
            finally
            {
                connection.Close();
            }
            // Created and modified stamps come from this single value, so they match.
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand command2;
                string str12;
                command2 = new SqlCommand();
                command2.Connection = connection;
                command2.CommandType = System.Data.CommandType.Text;
                str12 = "";
                str12 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                command2.CommandText = string.Format(str12, this.Name);
                command2.Parameters.AddWithValue("@BillID", newBillID ?? "");
                command2.Parameters.AddWithValue("@OrderServiceID", str2);
                command2.Parameters.AddWithValue("@TemplateServiceID", str3);
                command2.Parameters.AddWithValue("@Number", newPostNumber ?? "");
                // Decimal commas are turned into dots before the values are sent as string
                // parameters. For example, a discount read as 7,5 is inserted as 7.5.
                command2.Parameters.AddWithValue("@Amount", str4.Replace(",", "."));
                command2.Parameters.AddWithValue("@Price", str5.Replace(",", "."));
                command2.Parameters.AddWithValue("@Discount", str6.Replace(",", "."));
                command2.Parameters.AddWithValue("@VatText", str7);
                command2.Parameters.AddWithValue("@VatPercent", str8.Replace(",", "."));
                command2.Parameters.AddWithValue("@Description", str9);
                command2.Parameters.AddWithValue("@BillDate", date);
                command2.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now) ?? "");
                command2.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now) ?? "");
                command2.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                command2.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                connection.Open();
                SqlDataReader reader2 = command2.ExecuteReader();
            }
            catch (SqlException exception2)
            {
                this.SqlExceptionError(exception2);
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
