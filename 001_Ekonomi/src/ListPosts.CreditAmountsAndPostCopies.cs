/*
 * Totals the posts linked to a credit bill, keeps the currency list and the settings fields of the
 * ListPosts form loaded, counts table rows and copies single agreement or service posts onto
 * another bill. Every method takes its connection from ConnectToDatabase and runs its queries one
 * after another on that one object. Before each query it opens the connection, and a finally block
 * closes it so the next query can open it again. A SqlException is passed to SqlExceptionError,
 * and the method then ends with 0, -1 or no change.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
    public partial class ListPosts : Form
    {
        /// <summary>
        /// Finds a credit bill by its ID or, when the ID is empty, by its bill number, and totals
        /// its active agreement, service and fee posts into four running sums. The type argument
        /// picks the result: 1 is the summed VAT, 2 is the net sum, 3 is the sum including VAT and
        /// 4 is the number of posts found. Any other type gives 0. All three queries add to the
        /// same sums, so every figure covers the three post kinds together.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With neither an ID nor a number there is nothing to match, so the queries are
            // skipped and every type code, including the post count, yields 0.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            double num3;
            double num6;
            double price;
            double tax;
            double amountNoTax;
            SqlDataReader sqlDataReader;
            SqlDataReader sqlDataReader1;
            // The sums start at zero, so a credit bill with no active posts returns 0 for every
            // type.
            price = 0;
            tax = 0;
            amountNoTax = 0;
            num6 = 0;
            SqlConnection databaseConnection2 = ConnectToDatabase(this.databaseConnection2);
            string currencyCondition = "";
            // An empty currency means any currency. The condition is appended only in the
            // bill-number branches below, so when a credit bill ID is given the currency argument
            // has no effect.
            if (currency != "")
            {
                currencyCondition = " AND CreditBill.Currency = @Currency";
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection2;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    string empty = "";
                    // The first piece is empty, so the concatenation is just the SELECT list,
                    // followed below by the FROM/WHERE clause of the chosen branch.
                    string[] strArrays = new string[] { empty, "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent" };
                    empty = string.Concat(strArrays);
                    // An ID joins straight through CreditAgreementPost. A bill number has to join
                    // through CreditBill, which must also be active, and only that join can take
                    // the currency condition.
                    if (creditBillID != "")
                    {
                        empty = string.Concat(empty, " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID");
                    } else {
                        string[] strArrays1 = new string[] {empty, " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'", currencyCondition };
                        empty = string.Concat(strArrays1);
                    }
                    // string.Format runs over the command text with the form's Name as argument
                    // {0}. The text has no placeholders, so it passes through unchanged, but any
                    // brace later added to the query would be read as a format item.
                    sqlCommand.CommandText = string.Format(empty, this.Name);
                    // All three parameters are added whichever branch was built; SQL Server
                    // ignores the ones the text does not use. The ?? keeps a null currency from
                    // being sent as a missing value.
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                    sqlCommand.Parameters.AddWithValue("@BillNumber", number);
                    sqlCommand.Parameters.AddWithValue("@Currency", currency ?? "");
                    // This Open pairs with the Close in the finally block. The service and fee
                    // blocks open the same connection object again, which works only because it
                    // was closed here first.
                    databaseConnection2.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            short convert = System.Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                            // The agreement line price comes from CalculateAgreementPrice, given
                            // price, amount, discount, interval and interval days. Each column is
                            // read as text and parsed with the current culture, so a NULL column
                            // arrives as empty text and Convert throws FormatException.
                            num3 = CalculateAgreementPrice(System.Convert.ToDouble(sqlDataReader["Price"].ToString()), System.Convert.ToDouble(sqlDataReader["Amount"].ToString()), System.Convert.ToDouble(sqlDataReader["Discount"].ToString()), System.Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), System.Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                            price = price + num3;
                            // Whatever the names say, tax collects the amount including VAT and
                            // amountNoTax collects the VAT alone. Example: num3 = 540 at
                            // VatPercent 25 adds (25 + 100) / 100 * 540 = 675 to tax and 25 * 540
                            // / 100 = 135 to amountNoTax.
                            tax = (System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * num3 + tax;
                            amountNoTax = System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num3 / 100 + amountNoTax;
                            // num6 counts every post row read across all three queries and is the
                            // value returned for type 4.
                            num6 = num6 + 1;
                        }
                    }
                }
                catch (SqlException sqlException)
                {
                    // After the report the method returns 0 for every type, the same result as a
                    // credit bill with no posts. Sums gathered before the error are dropped.
                    this.SqlExceptionError(sqlException);
                    return 0;
                }
            }
            finally
            {
                // Runs on every exit, including the early return above. Exceptions other than
                // SqlException, such as FormatException from parsing, still close the connection
                // and then propagate to the caller.
                databaseConnection2.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = databaseConnection2;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    string str = "";
                    string[] objArray = new string[] { str, "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent" };
                    str = string.Concat(objArray);
                    // Same ID-or-number choice as for agreement posts, this time joining through
                    // CreditServicePost. The currency condition again joins only in the number
                    // branch.
                    if (creditBillID != "")
                    {
                        str = string.Concat(str, " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID");
                    } else {
                        string[] strArrays2 = new string[] { str, " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'", currencyCondition };
                        str = string.Concat(strArrays2);
                    }
                    sqlCommand1.CommandText = string.Format(str, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@CreditBillID", creditBillID);
                    sqlCommand1.Parameters.AddWithValue("@BillNumber", number);
                    sqlCommand1.Parameters.AddWithValue("@Currency", currency ?? "");
                    databaseConnection2.Open();
                    sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                        while (sqlDataReader1.Read())
                        {
                            // Service rows have no interval, so the line price is unit price times
                            // amount, less the discount percent. Example: Price 200, Amount 3 and
                            // Discount 10 give price2 = 600 and num3 = (100 - 10) / 100 * 600 =
                            // 540.
                            double price2 = System.Convert.ToDouble(sqlDataReader1["Price"].ToString()) * System.Convert.ToDouble(sqlDataReader1["Amount"].ToString());
                            num3 = (100 - System.Convert.ToDouble(sqlDataReader1["Discount"].ToString())) / 100 * price2;
                            price = price + num3;
                            // Same VAT split as agreement rows: tax gets the VAT-inclusive amount
                            // and amountNoTax gets the VAT part.
                            tax = (System.Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) + 100) / 100 * num3 + tax;
                            amountNoTax = System.Convert.ToDouble(sqlDataReader1["VatPercent"].ToString()) * num3 / 100 + amountNoTax;
                            num6 = num6 + 1;
                        }
                    }
                }
                catch (SqlException sqlException1)
                {
                    this.SqlExceptionError(sqlException1);
                    return 0;
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
            try
            {
                try
                {
                    SqlCommand sqlCommand2 = new SqlCommand();
                    sqlCommand2.Connection = databaseConnection2;
                    sqlCommand2.CommandType = System.Data.CommandType.Text;
                    string empty1 = "";
                    string[] strArrays3 = new string[] { empty1, "SELECT FeePost.Price,FeePost.VatPercent" };
                    empty1 = string.Concat(strArrays3);
                    // Fee posts are matched the same way through CreditFeePost. Their SELECT reads
                    // only price and VAT percent.
                    if (creditBillID != "")
                    {
                        empty1 = string.Concat(empty1, " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID");
                    } else {
                        string[] strArrays4 = new string[] { empty1, " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'", currencyCondition };
                        empty1 = string.Concat(strArrays4);
                    }
                    sqlCommand2.CommandText = string.Format(empty1, this.Name);
                    sqlCommand2.Parameters.AddWithValue("@CreditBillID", creditBillID);
                    sqlCommand2.Parameters.AddWithValue("@BillNumber", number);
                    sqlCommand2.Parameters.AddWithValue("@Currency", currency ?? "");
                    databaseConnection2.Open();
                    sqlDataReader = sqlCommand2.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        while (sqlDataReader.Read())
                        {
                            // A fee post counts at its price alone, with no amount or discount
                            // applied.
                            num3 = System.Convert.ToDouble(sqlDataReader["Price"].ToString());
                            price = price + num3;
                            tax = (System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100) / 100 * num3 + tax;
                            amountNoTax = System.Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num3 / 100 + amountNoTax;
                            num6 = num6 + 1;
                        }
                    }
                }
                catch (SqlException sqlException2)
                {
                    this.SqlExceptionError(sqlException2);
                    return 0;
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
            // The type code picks one accumulated figure. Example: a credit bill with one 540
            // service line at 25 percent returns 135 for type 1, 540 for type 2, 675 for type 3
            // and 1 for type 4.
            if (type == 1)
            {
                return amountNoTax;
            }
            if (type == 2)
            {
                return price;
            }
            if (type == 3)
            {
                return tax;
            }
            if (type != 4)
            {
                return 0;
            }
            else
            {
                return num6;
            }
        }

        /// <summary>
        /// Same lookup with an empty currency, so a search by bill number matches credit bills in
        /// any currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return this.GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Rebuilds the currency array from the active Currency rows. When an array is already
        /// loaded, it first checks whether any Currency row was modified in the last eight hours
        /// and keeps the loaded array if none was. The array is sized by a COUNT query and then
        /// filled by a second query.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection databaseConnection2 = ConnectToDatabase(this.databaseConnection2);
            // A null or empty array means nothing is loaded yet, so the freshness check is skipped
            // and the reload always runs.
            if (this.currency != null && this.currency.Length > 0)
            {
                try
                {
                    try
                    {
                        SqlCommand sqlCommand = new SqlCommand();
                        sqlCommand.Connection = databaseConnection2;
                        sqlCommand.CommandType = System.Data.CommandType.Text;
                        string str = "";
                        DateTime now = DateTime.Now;
                        // The cutoff is eight hours before the local clock, formatted by
                        // ConvertToSqlDateTime and placed in the text as a quoted literal.
                        // Example: at 16:00, only rows modified after 08:00 the same day count as
                        // a change.
                        str = string.Concat("SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '", this.ConvertToSqlDateTime(now.AddHours(-8)), "' ");
                        sqlCommand.CommandText = string.Format(str, this.Name);
                        databaseConnection2.Open();
                        SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                        // One matching row is enough to go on to the reload. No row means the
                        // loaded array is still current, and the method ends here.
                        if (sqlDataReader.HasRows)
                        {
                            sqlDataReader.Read();
                        }
                        else
                        {
                            // The finally block closes again; a second Close on an already closed
                            // SqlConnection does nothing.
                            databaseConnection2.Close();
                            return;
                        }
                    }
                    catch (SqlException sqlException)
                    {
                        // A failed freshness check returns before the array is touched, so the
                        // loaded currencies stay in use.
                        this.SqlExceptionError(sqlException);
                        return;
                    }
                }
                finally
                {
                    databaseConnection2.Close();
                }
            }
            // length stays 0 when the count returns no row, which leads to an empty array below.
            int length = 0;
            try
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = databaseConnection2;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    string str1 = "";
                    object[] name = new object[] { str1, "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'" };
                    str1 = string.Concat(name);
                    sqlCommand1.CommandText = string.Format(str1, this.Name);
                    databaseConnection2.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                    if (sqlDataReader1.HasRows)
                    {
                        sqlDataReader1.Read();
                        length = System.Convert.ToInt32(sqlDataReader1["COUNT"].ToString());
                    } else {
                        length = 0;
                    }
                }
                catch (SqlException sqlException1)
                {
                    this.SqlExceptionError(sqlException1);
                    // A failed count also keeps the loaded array, because the array is replaced
                    // only after this block.
                    return;
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
            try
            {
                this.currency = null;
            }
            catch (Exception)
            {
            }
            // From here the old array is gone. Each slot gets a new Currencies object so the field
            // assignments below never meet a null entry, and a slot that no row fills keeps its
            // default values.
            this.currency = new ListPosts.Currencies[length];
            int num1 = 0;
            if (0 < this.currency.Length)
            {
                do
                {
                    this.currency[num1] = new ListPosts.Currencies();
                    num1 = num1 + 1;
                }
                while (num1 < this.currency.Length);
            }
            // With no active currencies the array stays empty and the detail query is not run.
            if (this.currency.Length != 0)
            {
                try
                {
                    try
                    {
                        SqlCommand sqlCommand2 = new SqlCommand();
                        sqlCommand2.Connection = databaseConnection2;
                        sqlCommand2.CommandType = System.Data.CommandType.Text;
                        string str2 = "";
                        str2 = string.Concat("SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'");
                        sqlCommand2.CommandText = string.Format(str2, this.Name);
                        databaseConnection2.Open();
                        SqlDataReader sqlDataReader2 = sqlCommand2.ExecuteReader();
                        int num2 = 0;
                        if (sqlDataReader2.HasRows)
                        {
                            // The index check stops writes past the end of the array if more
                            // active rows exist now than the COUNT saw; the extra rows are
                            // ignored. Rows arrive in server order, since the query has no ORDER
                            // BY.
                            while (sqlDataReader2.Read() && num2 < this.currency.Length)
                            {
                                this.currency[num2].International = sqlDataReader2["International"].ToString();
                                this.currency[num2].Name = sqlDataReader2["Name"].ToString();
                                this.currency[num2].Abbreviation = sqlDataReader2["Abbreviation"].ToString();
                                // Flags are parsed with Convert.ToBoolean from their text,
                                // Decimals as a short, and Round, Ignore and Redebit as doubles.
                                this.currency[num2].Suffix = System.Convert.ToBoolean(sqlDataReader2["Suffix"].ToString());
                                this.currency[num2].Decimals = System.Convert.ToInt16(sqlDataReader2["Decimals"].ToString());
                                this.currency[num2].Round = System.Convert.ToDouble(sqlDataReader2["Round"].ToString());
                                this.currency[num2].Divider = System.Convert.ToBoolean(sqlDataReader2["Divider"].ToString());
                                this.currency[num2].StringDivider = sqlDataReader2["StringDivider"].ToString();
                                this.currency[num2].UseInternational = System.Convert.ToBoolean(sqlDataReader2["UseInternational"].ToString());
                                this.currency[num2].UseAbbreviation = System.Convert.ToBoolean(sqlDataReader2["UseAbbreviation"].ToString());
                                this.currency[num2].Ignore = System.Convert.ToDouble(sqlDataReader2["Ignore"].ToString());
                                this.currency[num2].Redebit = System.Convert.ToDouble(sqlDataReader2["Redebit"].ToString());
                                this.currency[num2].RoundUp = System.Convert.ToBoolean(sqlDataReader2["RoundUp"].ToString());
                                this.currency[num2].RoundDown = System.Convert.ToBoolean(sqlDataReader2["RoundDown"].ToString());
                                // The DefaultCurrency column is stored in the Default field.
                                this.currency[num2].Default = System.Convert.ToBoolean(sqlDataReader2["DefaultCurrency"].ToString());
                                num2 = num2 + 1;
                            }
                        }
                    }
                    catch (SqlException sqlException2)
                    {
                        // A failure at this point leaves the new array holding default-constructed
                        // entries, not the previous currencies.
                        this.SqlExceptionError(sqlException2);
                    }
                }
                finally
                {
                    databaseConnection2.Close();
                }
            }
        }

        /// <summary>
        /// Loads the numbering ranges, the price group names, the reminder options and the file
        /// options from the first active Settings row into form fields. When no active row exists,
        /// fixed defaults are used instead. A query error is reported through SqlExceptionError and
        /// assigns nothing.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection databaseConnection2 = ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection2;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    string str = "";
                    str = string.Concat("SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'");
                    sqlCommand.CommandText = string.Format(str, this.Name);
                    databaseConnection2.Open();
                    SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        // Number minimums are parsed as Int64 and increments as Int32, matching
                        // the field pairs used for customer, ticket, order, agreement, fee, bill
                        // and credit bill numbers.
                        this.minimumCustomerNumber = System.Convert.ToInt64(sqlDataReader["CustomerNumberMin"].ToString());
                        this.increamentCustomerNumber = System.Convert.ToInt32(sqlDataReader["CustomerNumberIncrement"].ToString());
                        this.generateCustomerNumber = System.Convert.ToBoolean(sqlDataReader["CustomerNumberGenerate"].ToString());
                        this.minimumTicketNumber = System.Convert.ToInt64(sqlDataReader["TicketNumberMin"].ToString());
                        this.increamentTicketNumber = System.Convert.ToInt32(sqlDataReader["TicketNumberIncrement"].ToString());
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
                        // Five price groups always exist, one per PriceGroupName column. Each slot
                        // is created before its Name is set.
                        this.priceGroup = new ListPosts.PriceGroup[5];
                        int num = 0;
                        if (0 < this.priceGroup.Length)
                        {
                            do
                            {
                                this.priceGroup[num] = new ListPosts.PriceGroup();
                                num = num + 1;
                            }
                            while (num < this.priceGroup.Length);
                        }
                        this.priceGroup[0].Name = sqlDataReader["PriceGroupName1"].ToString();
                        this.priceGroup[1].Name = sqlDataReader["PriceGroupName2"].ToString();
                        this.priceGroup[2].Name = sqlDataReader["PriceGroupName3"].ToString();
                        this.priceGroup[3].Name = sqlDataReader["PriceGroupName4"].ToString();
                        this.priceGroup[4].Name = sqlDataReader["PriceGroupName5"].ToString();
                        // The first group must have a name, so a blank one becomes "1". The other
                        // four may stay empty.
                        if (this.priceGroup[0].Name.Trim() == "")
                        {
                            this.priceGroup[0].Name = "1";
                        }
                        this.minimumOrderNumber = System.Convert.ToInt64(sqlDataReader["OrderNumberMin"].ToString());
                        this.increamentOrderNumber = System.Convert.ToInt32(sqlDataReader["OrderNumberIncrement"].ToString());
                        this.separateOrderNumber = System.Convert.ToBoolean(sqlDataReader["OrderNumberUseSeparate"].ToString());
                        this.minimumAgreementNumber = System.Convert.ToInt64(sqlDataReader["OrderAgreementNumberMin"].ToString());
                        this.increamentAgreementNumber = System.Convert.ToInt32(sqlDataReader["OrderAgreementNumberIncrement"].ToString());
                        this.minimumFeeNumber = System.Convert.ToInt64(sqlDataReader["OrderFeeNumberMin"].ToString());
                        this.increamentFeeNumber = System.Convert.ToInt32(sqlDataReader["OrderFeeNumberIncrement"].ToString());
                        this.minimumBillNumber = System.Convert.ToInt64(sqlDataReader["BillNumberMin"].ToString());
                        this.increamentBillNumber = System.Convert.ToInt32(sqlDataReader["BillNumberIncrement"].ToString());
                        this.minimumCreditBillNumber = System.Convert.ToInt64(sqlDataReader["CreditBillNumberMin"].ToString());
                        this.increamentCreditBillNumber = System.Convert.ToInt32(sqlDataReader["CreditBillNumberIncrement"].ToString());
                        // The reminder maximum and fee are parsed as Int32 and then cast to short.
                        this.maxBillRemind = (short)System.Convert.ToInt32(sqlDataReader["BillRemindMax"].ToString());
                        this.feeBillRemind = (short)System.Convert.ToInt32(sqlDataReader["BillRemindFee"].ToString());
                        this.maxOneBillRemind = System.Convert.ToBoolean(sqlDataReader["BillRemindMaxOneFee"].ToString());
                        this.boolRebillRees = System.Convert.ToBoolean(sqlDataReader["BillRemindRebill"].ToString());
                        this.boolUpdateFeeDescription = System.Convert.ToBoolean(sqlDataReader["BillRemindUpdate"].ToString());
                        if (this.strUpdateFeeDescription == null)
                        {
                            this.strUpdateFeeDescription = "";
                        }
                        this.strUpdateFeeDescription = sqlDataReader["BillRemindUpdateDescription"].ToString();
                        // The note and customer file options and folders are set only from a
                        // settings row. The no-row branch below leaves them unchanged.
                        noteFileOption = System.Convert.ToInt16(sqlDataReader["NoteFileOption"].ToString());
                        noteFileFolder = sqlDataReader["NoteFileFolder"].ToString();
                        customerFileOption = System.Convert.ToInt16(sqlDataReader["CustomerFileOption"].ToString());
                        customerFileFolder = sqlDataReader["CustomerFileFolder"].ToString();
                    }
                    else
                    {
                        // No active settings row: every minimum and increment becomes 1, customer
                        // number generation is off and only the first price group is named.
                        this.minimumCustomerNumber = 1;
                        this.increamentCustomerNumber = 1;
                        this.generateCustomerNumber = false;
                        this.minimumTicketNumber = 1;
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
                        this.priceGroup = new ListPosts.PriceGroup[5];
                        int num1 = 0;
                        if (0 < this.priceGroup.Length)
                        {
                            do
                            {
                                this.priceGroup[num1] = new ListPosts.PriceGroup();
                                num1 = num1 + 1;
                            }
                            while (num1 < this.priceGroup.Length);
                        }
                        this.priceGroup[0].Name = "1";
                        this.priceGroup[1].Name = "";
                        this.priceGroup[2].Name = "";
                        this.priceGroup[3].Name = "";
                        this.priceGroup[4].Name = "";
                        this.minimumOrderNumber = 1;
                        this.increamentOrderNumber = 1;
                        // Unlike the other flags in this branch, separate order numbering defaults
                        // to on.
                        this.separateOrderNumber = true;
                        this.minimumAgreementNumber = 1;
                        this.increamentAgreementNumber = 1;
                        this.minimumFeeNumber = 1;
                        this.increamentFeeNumber = 1;
                        this.minimumBillNumber = 1;
                        this.increamentBillNumber = 1;
                        this.minimumCreditBillNumber = 1;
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
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
        }

        /// <summary>
        /// Counts the rows of a table, assuming its key column is the table name followed by ID.
        /// Example: table "Bill" with conditions "Active = 'True'" gives SELECT COUNT (Bill.BillID)
        /// AS 'COUNT' FROM Bill WHERE Active = 'True'. Both arguments are placed in the text as
        /// given, and WHERE is always written, so conditions must hold a complete, non-empty
        /// condition.
        /// </summary>
        private long CountRowsInTable(string table, string conditions)
        {
            SqlDataReader sqlDataReader;
            long num;
            // -1 marks a failed query. A COUNT query always returns one row, so a successful call
            // returns 0 or more.
            num = -1;
            SqlConnection databaseConnection2 = ConnectToDatabase(this.databaseConnection2);
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection2;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    string empty = "";
                    string[] strArrays = new string[] { "SELECT COUNT (", table, ".", table, "ID) AS 'COUNT' FROM ", table, " WHERE ", conditions };
                    empty = string.Concat(strArrays);
                    sqlCommand.CommandText = string.Format(empty, this.Name);
                    databaseConnection2.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        // The count is parsed as Int32 and widened to the long return value.
                        num = System.Convert.ToInt32(sqlDataReader["COUNT"].ToString());
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return -1;
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
            return num;
        }

        /// <summary>
        /// Duplicates one active agreement post as a new post on bill newBillID, with a new number,
        /// the current time and the logged-in user as creator and modifier. searchString is
        /// appended right after the built-in Active test, so it must start with its own AND, as in
        /// " AND AgreementPost.AgreementPostID = 5". When several posts match, only the first row
        /// read is copied; when none match, nothing is inserted.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader sqlDataReader;
            string str = "";
            SqlConnection databaseConnection2 = ConnectToDatabase(this.databaseConnection2);
            // Every copied value is held as a string. All of them start empty and are set together
            // from the source row.
            string str1 = str;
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
            // The new post number is requested before the source row is read, so GetNewPostNumber
            // runs even when no post matches and nothing is inserted.
            string number = GetNewPostNumber();
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection2;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    string empty = "";
                    // The empty first piece makes the SELECT text the start of the command, with
                    // searchString as the end of its WHERE clause.
                    object[] objArray = new object[] { empty, "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'", searchString };
                    empty = string.Concat(objArray);
                    sqlCommand.CommandText = string.Format(empty, this.Name);
                    databaseConnection2.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        str1 = sqlDataReader["OrderAgreementID"].ToString();
                        str2 = sqlDataReader["TemplateAgreementID"].ToString();
                        str3 = sqlDataReader["Amount"].ToString();
                        str4 = sqlDataReader["Price"].ToString();
                        str5 = sqlDataReader["Discount"].ToString();
                        str6 = sqlDataReader["VatText"].ToString();
                        str7 = sqlDataReader["VatPercent"].ToString();
                        str8 = sqlDataReader["Length"].ToString();
                        str9 = sqlDataReader["BillIntervall"].ToString();
                        str10 = sqlDataReader["BillIntervallDays"].ToString();
                        str11 = sqlDataReader["Description"].ToString();
                        str12 = sqlDataReader["StartDate"].ToString();
                        str13 = sqlDataReader["BillDate"].ToString();
                    } else {
                        // No matching post: the finally block still closes the connection, and the
                        // insert block is never reached.
                        return;
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return;
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
            // One timestamp serves both DateCreated and DateModified, so the two are equal on the
            // new row.
            DateTime now = DateTime.Now;
            try
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = databaseConnection2;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    string str14 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                    sqlCommand1.CommandText = string.Format(str14, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@BillID", newBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@OrderAgreementID", str1);
                    sqlCommand1.Parameters.AddWithValue("@TemplateAgreementID", str2);
                    sqlCommand1.Parameters.AddWithValue("@Number", number ?? "");
                    // Numbers read back through ToString may carry a decimal comma under the
                    // current culture. Replacing it with a dot turns "12,5" into "12.5", so the
                    // string parameter converts to a number on the server. Text columns such as
                    // VatText and Description are passed unchanged.
                    sqlCommand1.Parameters.AddWithValue("@Amount", str3.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@Price", str4.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@Discount", str5.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@VatText", str6);
                    sqlCommand1.Parameters.AddWithValue("@VatPercent", str7.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@Length", str8.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@BillIntervall", str9.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@BillIntervallDays", str10.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@Description", str11);
                    // StartDate and BillDate go in as the text produced when they were read, not
                    // formatted by ConvertToSqlDateTime like the two timestamps.
                    sqlCommand1.Parameters.AddWithValue("@StartDate", str12);
                    sqlCommand1.Parameters.AddWithValue("@BillDate", str13);
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
                    sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
                    // loggedInUser must be set before a copy. A null user name is stored as an
                    // empty string.
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    databaseConnection2.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                }
                catch (SqlException sqlException1)
                {
                    // The method returns nothing, so a failed insert shows up only through
                    // SqlExceptionError.
                    this.SqlExceptionError(sqlException1);
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
        }

        /// <summary>
        /// Copies one active ServicePost the same way as the agreement copy: it reads the first row
        /// matching searchString, then inserts a duplicate on newBillID with a new number, the
        /// current time and the logged-in user. Service posts have no start date, length or
        /// interval, so only IDs, amount, price, discount, VAT, description and bill date are
        /// carried over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader sqlDataReader;
            string str = "";
            SqlConnection databaseConnection2 = ConnectToDatabase(this.databaseConnection2);
            string str1 = str;
            string str2 = str;
            string str3 = str;
            string str4 = str;
            string str5 = str;
            string str6 = str;
            string str7 = str;
            string str8 = str;
            string str13 = str;
            // As in the agreement copy, the number is requested before it is known whether a
            // matching post exists.
            string number = GetNewPostNumber();
            try
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = databaseConnection2;
                    sqlCommand.CommandType = System.Data.CommandType.Text;
                    string empty = "";
                    // searchString follows the Active test directly, so it needs a leading AND
                    // clause on ServicePost columns.
                    object[] objArray = new object[] { empty, "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'", searchString };
                    empty = string.Concat(objArray);
                    sqlCommand.CommandText = string.Format(empty, this.Name);
                    databaseConnection2.Open();
                    sqlDataReader = sqlCommand.ExecuteReader();
                    if (sqlDataReader.HasRows)
                    {
                        sqlDataReader.Read();
                        str1 = sqlDataReader["OrderServiceID"].ToString();
                        str2 = sqlDataReader["TemplateServiceID"].ToString();
                        str3 = sqlDataReader["Amount"].ToString();
                        str4 = sqlDataReader["Price"].ToString();
                        str5 = sqlDataReader["Discount"].ToString();
                        str6 = sqlDataReader["VatText"].ToString();
                        str7 = sqlDataReader["VatPercent"].ToString();
                        str8 = sqlDataReader["Description"].ToString();
                        str13 = sqlDataReader["BillDate"].ToString();
                    } else {
                        // No matching service post: the connection is closed in finally and
                        // nothing is inserted.
                        return;
                    }
                }
                catch (SqlException sqlException)
                {
                    this.SqlExceptionError(sqlException);
                    return;
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
            DateTime now = DateTime.Now;
            try
            {
                try
                {
                    SqlCommand sqlCommand1 = new SqlCommand();
                    sqlCommand1.Connection = databaseConnection2;
                    sqlCommand1.CommandType = System.Data.CommandType.Text;
                    string str15 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                    sqlCommand1.CommandText = string.Format(str15, this.Name);
                    sqlCommand1.Parameters.AddWithValue("@BillID", newBillID ?? "");
                    sqlCommand1.Parameters.AddWithValue("@OrderServiceID", str1);
                    sqlCommand1.Parameters.AddWithValue("@TemplateServiceID", str2);
                    sqlCommand1.Parameters.AddWithValue("@Number", number ?? "");
                    // Decimal commas become dots for the same server-side number conversion as in
                    // the agreement copy; VatText and Description stay as read.
                    sqlCommand1.Parameters.AddWithValue("@Amount", str3.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@Price", str4.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@Discount", str5.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@VatText", str6);
                    sqlCommand1.Parameters.AddWithValue("@VatPercent", str7.Replace(",", "."));
                    sqlCommand1.Parameters.AddWithValue("@Description", str8);
                    // BillDate is copied as the text read from the source row.
                    sqlCommand1.Parameters.AddWithValue("@BillDate", str13);
                    sqlCommand1.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime(now));
                    sqlCommand1.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime(now));
                    sqlCommand1.Parameters.AddWithValue("@UserCreated", this.loggedInUser.UserName ?? "");
                    sqlCommand1.Parameters.AddWithValue("@UserModified", this.loggedInUser.UserName ?? "");
                    databaseConnection2.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand1.ExecuteReader();
                }
                catch (SqlException sqlException1)
                {
                    // As with agreement posts, a failed insert is reported only through
                    // SqlExceptionError.
                    this.SqlExceptionError(sqlException1);
                }
            }
            finally
            {
                databaseConnection2.Close();
            }
        }
    }
}
