/*
 * Computes credit-bill totals from agreement, service and fee posts, reloads the cached currency
 * table, loads numbering and reminder settings, counts table rows, and copies one agreement or
 * service post onto another bill. Every method gets its connection from
 * ConnectToDatabase(databaseConnection2), opens it just before a query and closes it in a finally
 * block, so one connection object can serve several queries in a row. SQL errors go to
 * SqlExceptionError, and the method then returns early with a sentinel value (0.0, -1 or nothing).
 * Results live in form fields that other parts of the class read, such as currency, priceGroup and
 * the minimum and increment numbering values.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace Ekonomi {
    public partial class StandardList : Form {

        /// <summary>
        /// Adds up every active post linked to one credit bill across three tables (agreement,
        /// service and fee posts) and returns one of four totals picked by type: 1 VAT, 2 net, 3
        /// gross, 4 number of posts, and any other value 0.0. The bill is found by creditBillID
        /// when that is non-empty; otherwise it is found by bill number, with an optional currency
        /// filter. An SQL error in any of the three queries returns 0.0 at once, whatever type was
        /// asked for.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency) {
            
            // Both keys blank after trimming means there is nothing to look up, so the database is
            // never touched. The branch choice below compares the untrimmed ID, so an ID made only
            // of spaces still takes the ID branch.
            if (creditBillID.Trim() == "" && number.Trim() == "") {
                return 0.0;
            }
            double netAmount = 0.0;
            double grossAmount = 0.0;
            double vatAmount = 0.0;
            // The post count is kept as a double so it can come back through the same double
            // return as the money totals.
            double postCount = 0.0;
            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // The caller's currency code is kept here, because the currency parameter is reused
            // below as an SQL fragment.
            string currencyCode = currency;
            // With a code given, currency becomes the extra WHERE clause for the bill-number
            // queries; with "" it stays empty, so appending it adds nothing.
            if (currency != "") {
                currency = " AND CreditBill.Currency = @Currency";
            }
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str2 = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length," + "AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // ID branch: joins through the CreditAgreementPost link table only, and the
                // currency filter is not applied here.
                if (creditBillID != "") {
                    str2 = str2 + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else {
                    // Bill-number branch: also joins CreditBill to match on its BillNumber,
                    // requires that bill to be active, and appends the optional currency clause.
                    str2 = str2 + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                    sqlCommand.Parameters.AddWithValue("@BillNumber", number);
                    // @Currency is added exactly when the clause holding it was appended, so the
                    // placeholder always has a value.
                    if (currencyCode != "")
                        sqlCommand.Parameters.AddWithValue("@Currency", currencyCode ?? "");
                }
                // The query text has no format placeholders, so Format returns it unchanged.
                sqlCommand.CommandText = string.Format(str2, (object) this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                
                // No rows leaves all four totals unchanged for this post kind.
                if (sqlDataReader.HasRows) {
                    double num5;
                    while (sqlDataReader.Read()) {
                        short billIntervallDays = Convert.ToInt16(sqlDataReader["BillIntervallDays"].ToString());
                        // Net amount of one agreement row comes from CalculateAgreementPrice,
                        // given price, amount, discount, bill interval and interval days in that
                        // order.
                        num5 = this.CalculateAgreementPrice(Convert.ToDouble(sqlDataReader["Price"].ToString()), Convert.ToDouble(sqlDataReader["Amount"].ToString()), Convert.ToDouble(sqlDataReader["Discount"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervall"].ToString()), Convert.ToDouble(sqlDataReader["BillIntervallDays"].ToString()));
                        netAmount += num5;
                        // Gross adds VAT on top of net: net 200 at 25 percent gives 200 * 125 /
                        // 100 = 250, and the next line adds 50 to the VAT total.
                        grossAmount = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num5 + grossAmount;
                        vatAmount = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num5 / 100.0 + vatAmount;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException ex) {
                // Returning here skips the service and fee queries, and the caller gets the same
                // 0.0 it would get for a bill with no posts; the finally block still closes the
                // connection.
                this.SqlExceptionError(ex);
                return 0.0;
            }
            finally {
                // Closing here lets the next query open the same connection object again.
                connection.Close();
            }
            // Second pass: service posts, keyed and filtered the same way as the agreement posts.
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str2 = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "") {
                    str2 = str2 + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else {
                    str2 = str2 + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                    sqlCommand.Parameters.AddWithValue("@BillNumber", number);
                    if (currencyCode != "")
                        sqlCommand.Parameters.AddWithValue("@Currency", currencyCode ?? "");
                }
                sqlCommand.CommandText = string.Format(str2, (object) this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                
                if (sqlDataReader.HasRows) {
                    while (sqlDataReader.Read()) {
                        // Service net is price times amount less the discount percent: price 50,
                        // amount 3, discount 10 gives 150 and then 150 * 90 / 100 = 135; at 25
                        // percent VAT that adds 168.75 gross and 33.75 VAT.
                        double num5 = Convert.ToDouble(sqlDataReader["Price"].ToString()) * Convert.ToDouble(sqlDataReader["Amount"].ToString());
                        double num6 = (100.0 - Convert.ToDouble(sqlDataReader["Discount"].ToString())) / 100.0 * num5;
                        netAmount += num6;
                        grossAmount = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num6 + grossAmount;
                        vatAmount = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num6 / 100.0 + vatAmount;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException ex) {
                this.SqlExceptionError(ex);
                return 0.0;
            }
            finally {
                connection.Close();
            }
            // Third pass: fee posts, which carry only a price and a VAT percent.
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                string str2 = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "") {
                    str2 = str2 + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    sqlCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else {
                    str2 = str2 + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @BillNumber AND CreditBill.Active = 'True'" + currency;
                    sqlCommand.Parameters.AddWithValue("@BillNumber", number);
                    if (currencyCode != "")
                        sqlCommand.Parameters.AddWithValue("@Currency", currencyCode ?? "");
                }
                sqlCommand.CommandText = string.Format(str2, (object) this.Name);
                connection.Open();
                SqlDataReader sqlDataReader = sqlCommand.ExecuteReader();
                
                if (sqlDataReader.HasRows) {
                    while (sqlDataReader.Read()) {
                        // A fee's price is taken as its net amount as it stands, with no amount or
                        // discount.
                        double num5 = Convert.ToDouble(sqlDataReader["Price"].ToString());
                        netAmount += num5;
                        grossAmount = (Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) + 100.0) / 100.0 * num5 + grossAmount;
                        vatAmount = Convert.ToDouble(sqlDataReader["VatPercent"].ToString()) * num5 / 100.0 + vatAmount;
                        postCount += 1.0;
                    }
                }
            }
            catch (SqlException ex) {
                this.SqlExceptionError(ex);
                return 0.0;
            }
            finally {
                connection.Close();
            }
            // Totals are added across all three post kinds before the type picks which one comes
            // back.
            if (type == 1)
                return vatAmount;
            if (type == 2)
                return netAmount;
            if (type == 3)
                return grossAmount;
            if (type == 4)
                return postCount;
            return 0.0;
        }

        /// <summary>
        /// Same totals with no currency filter; the empty code leaves the bill-number queries
        /// unfiltered.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type) {
            return this.GetCreditBillAmount(creditBillID, number, type, "");
        }


        /// <summary>
        /// Rebuilds the currency array from the active rows of the Currency table. When an array is
        /// already loaded, it first looks for any Currency row modified in the last eight hours and
        /// keeps the old array if there is none. A reload counts the active rows, sizes a fresh
        /// array to that count and fills it from a second query.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {

            SqlConnection connection = this.ConnectToDatabase(this.databaseConnection2);
            // A null or empty array skips the freshness check, so the table is always reloaded in
            // that case.
            if (this.currency != null && this.currency.Length > 0)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;
                    // The cutoff is inserted into the SQL as a quoted literal; a call at 16:00
                    // looks for rows modified after 08:00 the same day.
                    string str2 = string.Concat("SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '", this.ConvertToSqlDateTime((ValueType)DateTime.Now.AddHours(-8.0)), "' ");
                    sqlCommand.CommandText = string.Format(str2, (object)this.Name);
                    connection.Open();
                    SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                    // No recent change keeps the current array; the finally block still closes the
                    // connection before the method returns.
                    if (!sqlDataReader1.HasRows)
                        return;
                    // Only the existence of a row matters; its CurrencyID is never read.
                    sqlDataReader1.Read();
                }
                catch (SqlException ex)
                {
                    this.SqlExceptionError(ex);
                    return;
                }
                finally
                {
                    connection.Close();
                }
            }
            int count = 0;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = connection;
                sqlCommand.CommandType = CommandType.Text;
                // Counting first sizes the array before the rows are read.
                string str2 = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(str2, (object)this.Name);
                connection.Open();
                SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
                if (sqlDataReader2.HasRows)
                {
                    sqlDataReader2.Read();
                    count = Convert.ToInt32(sqlDataReader2["COUNT"].ToString());
                }
                else
                    count = 0;
            }
            catch (SqlException ex)
            {
                // On error the method returns before the array is touched, so the previous
                // currencies stay in use.
                this.SqlExceptionError(ex);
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
            // Every slot gets its own Currencies object so the read loop can set fields on it
            // directly.
            this.currency = new StandardList.Currencies[count];
            for (int index2 = 0; index2 < this.currency.Length; ++index2)
                this.currency[index2] = new StandardList.Currencies();
            // With no active currencies the array stays empty and no second query runs; the next
            // call then skips the freshness check and reloads again.
            if (this.currency.Length != 0)
            {
                try
                {
                    SqlCommand sqlCommand = new SqlCommand();
                    sqlCommand.Connection = connection;
                    sqlCommand.CommandType = CommandType.Text;
                    string str2 = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    sqlCommand.CommandText = string.Format(str2, (object)this.Name);
                    connection.Open();
                    SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
                    int index2 = 0;
                    if (sqlDataReader2.HasRows)
                    {
                        // The index bound keeps the loop inside the array if more active rows come
                        // back than were counted; extra rows are ignored, and fewer rows leave the
                        // trailing slots with default values.
                        while (sqlDataReader2.Read() && index2 < this.currency.Length)
                        {
                            this.currency[index2].International = sqlDataReader2["International"].ToString();
                            this.currency[index2].Name = sqlDataReader2["Name"].ToString();
                            this.currency[index2].Abbreviation = sqlDataReader2["Abbreviation"].ToString();
                            this.currency[index2].Suffix = Convert.ToBoolean(sqlDataReader2["Suffix"].ToString());
                            this.currency[index2].Decimals = Convert.ToInt16(sqlDataReader2["Decimals"].ToString());
                            this.currency[index2].Round = Convert.ToDouble(sqlDataReader2["Round"].ToString());
                            this.currency[index2].Divider = Convert.ToBoolean(sqlDataReader2["Divider"].ToString());
                            this.currency[index2].StringDivider = sqlDataReader2["StringDivider"].ToString();
                            this.currency[index2].UseInternational = Convert.ToBoolean(sqlDataReader2["UseInternational"].ToString());
                            this.currency[index2].UseAbbreviation = Convert.ToBoolean(sqlDataReader2["UseAbbreviation"].ToString());
                            this.currency[index2].Ignore = Convert.ToDouble(sqlDataReader2["Ignore"].ToString());
                            this.currency[index2].Redebit = Convert.ToDouble(sqlDataReader2["Redebit"].ToString());
                            this.currency[index2].RoundUp = Convert.ToBoolean(sqlDataReader2["RoundUp"].ToString());
                            this.currency[index2].RoundDown = Convert.ToBoolean(sqlDataReader2["RoundDown"].ToString());
                            this.currency[index2].Default = Convert.ToBoolean(sqlDataReader2["DefaultCurrency"].ToString());
                            ++index2;
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // No return is needed here: the array is already replaced, and any slots not
                    // yet filled keep default values.
                    this.SqlExceptionError(ex);
                }
                finally
                {
                    connection.Close();
                }
            }
        }



        /// <summary>
        /// Loads numbering, price-group, reminder and file settings from the first active Settings
        /// row into form fields. When there is no such row, fixed defaults are used: minimums and
        /// increments of 1 and a single price group named "1". The defaults branch does not set the
        /// note and customer file option or folder fields, so those keep whatever they held before.
        /// On an SQL error, fields that were already assigned keep their new values and the rest
        /// keep their old ones.
        /// </summary>
        private void LoadDatabaseSettings()
        {

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str2 = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                sqlCommand.CommandText = string.Format(str2, (object)this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader2 = sqlCommand.ExecuteReader();
                // Only the first row the reader returns is read.
                if (sqlDataReader2.HasRows)
                {
                    sqlDataReader2.Read();
                    this.minimumCustomerNumber = Convert.ToInt64(sqlDataReader2["CustomerNumberMin"].ToString());
                    this.increamentCustomerNumber = Convert.ToInt32(sqlDataReader2["CustomerNumberIncrement"].ToString());
                    this.generateCustomerNumber = Convert.ToBoolean(sqlDataReader2["CustomerNumberGenerate"].ToString());
                    this.minimumTicketNumber = Convert.ToInt64(sqlDataReader2["TicketNumberMin"].ToString());
                    this.increamentTicketNumber = Convert.ToInt32(sqlDataReader2["TicketNumberIncrement"].ToString());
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
                    // Always five groups, one for each PriceGroupName column, replacing any
                    // earlier array.
                    this.priceGroup = new StandardList.PriceGroup[5];
                    for (int index3 = 0; index3 < this.priceGroup.Length; ++index3)
                        this.priceGroup[index3] = new StandardList.PriceGroup();
                    this.priceGroup[0].Name = sqlDataReader2["PriceGroupName1"].ToString();
                    this.priceGroup[1].Name = sqlDataReader2["PriceGroupName2"].ToString();
                    this.priceGroup[2].Name = sqlDataReader2["PriceGroupName3"].ToString();
                    this.priceGroup[3].Name = sqlDataReader2["PriceGroupName4"].ToString();
                    this.priceGroup[4].Name = sqlDataReader2["PriceGroupName5"].ToString();
                    // A blank first group name becomes "1", the same name the defaults branch
                    // uses, so the first group is never left without a name.
                    if (this.priceGroup[0].Name.Trim() == "")
                        this.priceGroup[0].Name = "1";
                    this.minimumOrderNumber = Convert.ToInt64(sqlDataReader2["OrderNumberMin"].ToString());
                    this.increamentOrderNumber = Convert.ToInt32(sqlDataReader2["OrderNumberIncrement"].ToString());
                    // separateOrderNumber decides whether order numbers use their own sequence; it
                    // defaults to true when no settings row exists.
                    this.separateOrderNumber = Convert.ToBoolean(sqlDataReader2["OrderNumberUseSeparate"].ToString());
                    this.minimumAgreementNumber = Convert.ToInt64(sqlDataReader2["OrderAgreementNumberMin"].ToString());
                    this.increamentAgreementNumber = Convert.ToInt32(sqlDataReader2["OrderAgreementNumberIncrement"].ToString());
                    this.minimumFeeNumber = Convert.ToInt64(sqlDataReader2["OrderFeeNumberMin"].ToString());
                    this.increamentFeeNumber = Convert.ToInt32(sqlDataReader2["OrderFeeNumberIncrement"].ToString());
                    this.minimumBillNumber = Convert.ToInt64(sqlDataReader2["BillNumberMin"].ToString());
                    this.increamentBillNumber = Convert.ToInt32(sqlDataReader2["BillNumberIncrement"].ToString());
                    this.minimumCreditBillNumber = Convert.ToInt64(sqlDataReader2["CreditBillNumberMin"].ToString());
                    this.increamentCreditBillNumber = Convert.ToInt32(sqlDataReader2["CreditBillNumberIncrement"].ToString());
                    this.maxBillRemind = (short)Convert.ToInt32(sqlDataReader2["BillRemindMax"].ToString());
                    this.feeBillRemind = (short)Convert.ToInt32(sqlDataReader2["BillRemindFee"].ToString());
                    this.maxOneBillRemind = Convert.ToBoolean(sqlDataReader2["BillRemindMaxOneFee"].ToString());
                    this.boolRebillRees = Convert.ToBoolean(sqlDataReader2["BillRemindRebill"].ToString());
                    this.boolUpdateFeeDescription = Convert.ToBoolean(sqlDataReader2["BillRemindUpdate"].ToString());
                    if (this.strUpdateFeeDescription == null)
                        this.strUpdateFeeDescription = "";
                    this.strUpdateFeeDescription = sqlDataReader2["BillRemindUpdateDescription"].ToString();
                    // Note and customer file settings are read only from a settings row; the else
                    // branch below leaves them unchanged.
                    this.noteFileOption = Convert.ToInt16(sqlDataReader2["NoteFileOption"].ToString());
                    this.noteFileFolder = sqlDataReader2["NoteFileFolder"].ToString();
                    this.customerFileOption = Convert.ToInt16(sqlDataReader2["CustomerFileOption"].ToString());
                    this.customerFileFolder = sqlDataReader2["CustomerFileFolder"].ToString();
                }
                else
                {
                    // No active settings row: every number sequence starts at 1 and steps by 1.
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
                    this.priceGroup = new StandardList.PriceGroup[5];
                    for (int index3 = 0; index3 < this.priceGroup.Length; ++index3)
                        this.priceGroup[index3] = new StandardList.PriceGroup();
                    // Only the first price group gets a name; the other four stay empty.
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
                        this.strUpdateFeeDescription = "";
                    this.strUpdateFeeDescription = "";
                }
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Counts rows of a table that match a caller-built condition. The key column is taken to
        /// be the table name plus "ID", so "Bill" gives SELECT COUNT (Bill.BillID) AS 'COUNT' FROM
        /// Bill WHERE followed by conditions. The conditions text goes in as it stands, so it must
        /// be a complete predicate such as "Active = 'True'". Returns -1 on an SQL error; a result
        /// with no rows also leaves -1.
        /// </summary>
        private long CountRowsInTable(string table, string conditions) {

            long count = -1L;
            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            try {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str2 = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                sqlCommand.CommandText =  string.Format(str2, (object) this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                if (sqlDataReader1.HasRows) {
                    sqlDataReader1.Read();
                    // COUNT comes back as an int and is widened to long.
                    count = Convert.ToInt32(sqlDataReader1["COUNT"].ToString());
                }
            }
            catch (SqlException ex) {
                this.SqlExceptionError(ex);
                return -1L;
            }
            finally {
                sqlConnection.Close();
            }
            return count;
        }

        /// <summary>
        /// Copies the first active AgreementPost matching searchString into a new AgreementPost row
        /// on bill newBillID. The copy keeps the source's order and template links, amounts, VAT,
        /// interval and dates, and gets a new post number, the current time and the logged-in user.
        /// The source row is only read, never changed. The read and the insert run one after the
        /// other on the same connection object.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID) {

            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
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
            // The new number is taken before the lookup, so GetNewPostNumber runs even when no
            // source row is found and nothing is copied.
            string newPostNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // searchString is appended straight after the Active filter, so it must begin with
                // a connector such as " AND AgreementPost.AgreementPostID = ...".
                string str3 = string.Concat("SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'", searchString);
                sqlCommand.CommandText = string.Format(str3, (object)this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                // No matching source row means nothing is inserted; the finally block still closes
                // the connection.
                if (!sqlDataReader1.HasRows)
                    return;
                // Only the first matching row is copied.
                sqlDataReader1.Read();
                // Values are carried over as their ToString text; a database null becomes an empty
                // string.
                orderAgreementID = sqlDataReader1["OrderAgreementID"].ToString();
                templateAgreementID = sqlDataReader1["TemplateAgreementID"].ToString();
                amount = sqlDataReader1["Amount"].ToString();
                price = sqlDataReader1["Price"].ToString();
                discount = sqlDataReader1["Discount"].ToString();
                vatText = sqlDataReader1["VatText"].ToString();
                vatPercent = sqlDataReader1["VatPercent"].ToString();
                length = sqlDataReader1["Length"].ToString();
                billIntervall = sqlDataReader1["BillIntervall"].ToString();
                billIntervallDays = sqlDataReader1["BillIntervallDays"].ToString();
                description = sqlDataReader1["Description"].ToString();
                startDate = sqlDataReader1["StartDate"].ToString();
                billDate = sqlDataReader1["BillDate"].ToString();
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            // One timestamp is used for both the created and modified columns.
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str3 = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate]," + "[DateCreated],[DateModified],[UserCreated],[UserModified])" + " VALUES(@Active, @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(str3, (object)this.Name);
                sqlCommand.Parameters.AddWithValue("@Active", "True");
                sqlCommand.Parameters.AddWithValue("@BillID", (object)newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                sqlCommand.Parameters.AddWithValue("@TemplateAgreementID", templateAgreementID);
                sqlCommand.Parameters.AddWithValue("@Number", (object)newPostNumber ?? "");
                // ToString under a culture with a comma decimal separator gives text like "12,5";
                // swapping in a dot gives "12.5", which SQL Server can convert when it stores the
                // string parameter into a numeric column.
                sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Length", length.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", description);
                // Dates go back as the text read above, with no reformatting.
                sqlCommand.Parameters.AddWithValue("@StartDate", startDate);
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                // The audit timestamps go through ConvertToSqlDateTime, the same helper the
                // currency freshness check uses.
                sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((ValueType)now));
                sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)now));
                // An empty string is stored when the logged-in user has no name.
                sqlCommand.Parameters.AddWithValue("@UserCreated", (object)this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // ExecuteReader runs the INSERT; the returned reader is never read, and closing
                // the connection in finally ends it.
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // An insert error is reported but not passed back, so the caller cannot tell
                // whether the copy was made.
                this.SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

        /// <summary>
        /// Copies the first active ServicePost matching searchString onto bill newBillID in the
        /// same two steps as the agreement copy: read the source row, then insert a new row with a
        /// fresh post number, the current time and the logged-in user. Service posts have no
        /// length, interval or start-date columns, so only their links, amount, price, discount,
        /// VAT, description and bill date are carried over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID) {


            SqlConnection sqlConnection = this.ConnectToDatabase(this.databaseConnection2);
            string orderServiceID = "";
            string templateServiceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";
            // As in the agreement copy, a post number is drawn even when no source row turns up.
            string newPostNumber = this.GetNewPostNumber();
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                // searchString must start with a connector such as " AND ...", because it is
                // appended straight after the Active filter.
                string str3 = string.Concat("SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'", searchString);
                sqlCommand.CommandText = string.Format(str3, (object)this.Name);
                sqlConnection.Open();
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
                // Nothing matched, so the method returns before the insert.
                if (!sqlDataReader1.HasRows)
                    return;
                sqlDataReader1.Read();
                orderServiceID = sqlDataReader1["OrderServiceID"].ToString();
                templateServiceID = sqlDataReader1["TemplateServiceID"].ToString();
                amount = sqlDataReader1["Amount"].ToString();
                price = sqlDataReader1["Price"].ToString();
                discount = sqlDataReader1["Discount"].ToString();
                vatText = sqlDataReader1["VatText"].ToString();
                vatPercent = sqlDataReader1["VatPercent"].ToString();
                description = sqlDataReader1["Description"].ToString();
                billDate = sqlDataReader1["BillDate"].ToString();
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
                return;
            }
            finally
            {
                sqlConnection.Close();
            }
            DateTime now = DateTime.Now;
            try
            {
                SqlCommand sqlCommand = new SqlCommand();
                sqlCommand.Connection = sqlConnection;
                sqlCommand.CommandType = CommandType.Text;
                string str3 = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate]," + "[DateCreated],[DateModified],[UserCreated],[UserModified])" + " VALUES(@Active, @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                sqlCommand.CommandText = string.Format(str3, (object)this.Name);
                sqlCommand.Parameters.AddWithValue("@Active", "True");
                sqlCommand.Parameters.AddWithValue("@BillID", (object)newBillID ?? "");
                sqlCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                sqlCommand.Parameters.AddWithValue("@TemplateServiceID", templateServiceID);
                sqlCommand.Parameters.AddWithValue("@Number", (object)newPostNumber ?? "");
                // Commas become dots so that numbers formatted with a comma decimal separator,
                // like "3,5", are sent as "3.5".
                sqlCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@VatText", vatText);
                sqlCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                sqlCommand.Parameters.AddWithValue("@Description", description);
                sqlCommand.Parameters.AddWithValue("@BillDate", billDate);
                sqlCommand.Parameters.AddWithValue("@DateCreated", this.ConvertToSqlDateTime((ValueType)now));
                sqlCommand.Parameters.AddWithValue("@DateModified", this.ConvertToSqlDateTime((ValueType)now));
                sqlCommand.Parameters.AddWithValue("@UserCreated", (object)this.loggedInUser.UserName ?? "");
                sqlCommand.Parameters.AddWithValue("@UserModified", (object)this.loggedInUser.UserName ?? "");
                sqlConnection.Open();
                // The INSERT runs through ExecuteReader; nothing is read back, and any error goes
                // to SqlExceptionError without telling the caller.
                SqlDataReader sqlDataReader1 = sqlCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                this.SqlExceptionError(ex);
            }
            finally
            {
                sqlConnection.Close();
            }
        }

    }
}
