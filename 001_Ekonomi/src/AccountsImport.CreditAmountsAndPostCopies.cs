/*
 * Supplies credit bill totals, loads currency and settings data into form fields, counts table
 * rows, and copies one agreement or service post onto another bill under a new post number. Every
 * method gets a connection from ConnectToDatabase, opens it for one command at a time and closes
 * it in finally, so methods with several steps reopen it between steps. SQL errors are passed to
 * SqlExceptionError and become a neutral result such as 0 or -1, or an early exit that leaves
 * fields as they were. Format errors from converting NULL columns are not caught. The copy methods
 * get their post number from GetNewPostNumber before they read the source row.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace Ekonomi
{

    public partial class AccountsImport : System.Windows.Forms.Form
    {
        #region Get Credit Numbers
        //----------------------------------------------
        //categorys
        //---
        //							1. Moms belopp
        //							2. Summa utan moms
        //							3. Summa med moms
        //							4. Antalet artiklar
        //----------------------------------------------
        double GetCreditBillAmount(string creditBillID, string number, Int16 type, string currency)
        {
            // Both arguments must be non-null, because Trim is called on them. When both are blank
            // there is nothing to look up, and 0 is returned without touching the database.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }
            // The three sums and the post count build up across all three queries, and type picks
            // which one is returned at the end.
            double sum;
            double sumIncVat = 0;
            double sumNoVat = 0;
            double sumVat = 0;
            double amount = 0;

            SqlDataReader readServices;
            // The new SqlConnection is replaced at once by the one from ConnectToDatabase, which
            // is the connection actually used.
            SqlConnection sqlConnection2 = new SqlConnection();
            sqlConnection2 = ConnectToDatabase(databaseConnection2);

            // currency is reused below to hold a SQL filter, so its raw value is kept here for the
            // parameter. A null currency is also not equal to "", so it adds the filter and is
            // bound as an empty string.
            string currencyValue = currency;
            if (currency != "")
            {
                currency = " AND CreditBill.Currency = @currency";
            }

            try
            {
                // Each of the three queries builds its own command on the shared connection. The
                // SELECT columns are fixed, and only the FROM and WHERE part depends on which key
                // was given.
                SqlCommand cmdReadAgreementPost = new SqlCommand();
                cmdReadAgreementPost.Connection = sqlConnection2;
                cmdReadAgreementPost.CommandType = CommandType.Text;
                string sqlAgreementPost = "";

                sqlAgreementPost = @"SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // A non-empty creditBillID selects posts directly through the link table and
                // ignores number, currency and CreditBill.Active. Otherwise posts are found
                // through CreditBill by BillNumber, limited to active credit bills and, when
                // given, to one currency.
                if (creditBillID != "")
                {
                    sqlAgreementPost += @" FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @creditBillID";
                }
                else
                {
                    sqlAgreementPost += @" FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                cmdReadAgreementPost.CommandText = string.Format(sqlAgreementPost, Name);
                // All three parameters are always bound. SQL Server accepts parameters the command
                // text does not use, so one set of bindings serves both query shapes.
                cmdReadAgreementPost.Parameters.AddWithValue("@creditBillID", creditBillID);
                cmdReadAgreementPost.Parameters.AddWithValue("@number", number ?? "");
                cmdReadAgreementPost.Parameters.AddWithValue("@currency", currencyValue ?? "");
                // Opened for this query only; finally closes it before the next query opens it
                // again.
                sqlConnection2.Open();
                readServices = cmdReadAgreementPost.ExecuteReader();
                if (readServices.HasRows)
                {
                    while (readServices.Read())
                    {
                        Int16 length = Convert.ToInt16(readServices["BillIntervallDays"].ToString());
                        // A credited agreement post is priced by CalculateAgreementPrice just like
                        // a billed one, and then VAT is applied. A price of 200 at 25% adds 200
                        // net, 250 gross and 50 VAT.
                        sum = CalculateAgreementPrice(Convert.ToDouble(readServices["Price"].ToString()), Convert.ToDouble(readServices["Amount"].ToString()), Convert.ToDouble(readServices["Discount"].ToString()), Convert.ToDouble(readServices["BillIntervall"].ToString()), Convert.ToDouble(readServices["BillIntervallDays"].ToString()));
                        sumNoVat += sum;
                        sumIncVat += (Convert.ToDouble(readServices["VatPercent"].ToString()) + 100) / 100 * sum;
                        sumVat += Convert.ToDouble(readServices["VatPercent"].ToString()) * sum / 100;
                        // amount counts credited posts of every kind; type 4 returns it.
                        amount++;
                    }
                }
            }
            catch (SqlException exc)
            {
                // An error in any of the three queries drops what the earlier ones summed and
                // returns 0, the same value as a credit bill with no posts.
                SqlExceptionError(exc);
                return 0;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // Second query: credited service posts, using the same connection and the same choice
            // between creditBillID and number.
            try
            {
                SqlCommand cmdReadServicePost = new SqlCommand();
                cmdReadServicePost.Connection = sqlConnection2;
                cmdReadServicePost.CommandType = CommandType.Text;
                string SqlAgreementPost = "";

                SqlAgreementPost = @"SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                // Same rule as for agreement posts: a creditBillID wins over number and currency.
                if (creditBillID != "")
                {
                    SqlAgreementPost += @" FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @creditBillID";
                }
                else
                {
                    SqlAgreementPost += @" FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                cmdReadServicePost.CommandText = string.Format(SqlAgreementPost, Name);
                cmdReadServicePost.Parameters.AddWithValue("@creditBillID", creditBillID);
                cmdReadServicePost.Parameters.AddWithValue("@number", number ?? "");
                cmdReadServicePost.Parameters.AddWithValue("@currency", currencyValue ?? "");
                sqlConnection2.Open();
                readServices = cmdReadServicePost.ExecuteReader();
                if (readServices.HasRows)
                {
                    while (readServices.Read())
                    {
                        // Price times quantity, then less the discount percentage: Price 80,
                        // Amount 5 and Discount 25 give 400, then 300.
                        sum = Convert.ToDouble(readServices["Price"].ToString()) * Convert.ToDouble(readServices["Amount"].ToString());
                        sum = (100 - Convert.ToDouble(readServices["Discount"].ToString())) / 100 * sum;
                        sumNoVat += sum;
                        sumIncVat += (Convert.ToDouble(readServices["VatPercent"].ToString()) + 100) / 100 * sum;
                        sumVat += Convert.ToDouble(readServices["VatPercent"].ToString()) * sum / 100;
                        amount++;
                    }
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return 0;
            }
            finally
            {
                sqlConnection2.Close();
            }

            // Third query: credited fee posts, which have a flat price with no quantity or
            // discount.
            try
            {
                SqlCommand cmdReadFeePost = new SqlCommand();
                cmdReadFeePost.Connection = sqlConnection2;
                cmdReadFeePost.CommandType = CommandType.Text;
                string SqlFeePost = "";

                SqlFeePost = @"SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    SqlFeePost += @" FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @creditBillID";
                }
                else
                {
                    SqlFeePost += @" FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @number AND CreditBill.Active = 'True'" + currency;
                }
                cmdReadFeePost.CommandText = string.Format(SqlFeePost, Name);
                cmdReadFeePost.Parameters.AddWithValue("@creditBillID", creditBillID);
                cmdReadFeePost.Parameters.AddWithValue("@number", number ?? "");
                cmdReadFeePost.Parameters.AddWithValue("@currency", currencyValue ?? "");
                sqlConnection2.Open();
                readServices = cmdReadFeePost.ExecuteReader();
                if (readServices.HasRows)
                {
                    while (readServices.Read())
                    {
                        sum = Convert.ToDouble(readServices["Price"].ToString());
                        sumNoVat += sum;
                        sumIncVat += (Convert.ToDouble(readServices["VatPercent"].ToString()) + 100) / 100 * sum;
                        sumVat += Convert.ToDouble(readServices["VatPercent"].ToString()) * sum / 100;
                        amount++;
                    }
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return 0;
            }
            finally
            {
                sqlConnection2.Close();
            }
            // All four totals are computed whatever type asks for; a type other than 1 to 4
            // returns 0.
            if (type == 1)
            {
                return sumVat;
            }
            else if (type == 2)
            {
                return sumNoVat;
            }
            else if (type == 3)
            {
                return sumIncVat;
            }
            else if (type == 4)
            {
                return amount;
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Overload without a currency: the empty string leaves the currency filter out.
        /// </summary>
        double GetCreditBillAmount(string creditBillID, string number, Int16 type)
        {
            return GetCreditBillAmount(creditBillID, number, type, "");
        }
        #endregion

        /// <summary>
        /// Rebuilds the currency array from the active Currency rows. If the array already holds
        /// entries, it first checks for any row modified in the last eight hours and keeps the
        /// cached array if it finds none. A null or empty array is always reloaded.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlDataReader readCurrency;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand cmdUpdates = new SqlCommand();
                    cmdUpdates.Connection = sqlConnection1;
                    cmdUpdates.CommandType = CommandType.Text;
                    string SqlUpdates = "";
                    // The window is counted back from now, not from the last load. Every call
                    // within eight hours of a change reloads, and a change older than eight hours
                    // does not pass this check.
                    SqlUpdates = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(DateTime.Now.AddHours(-8)) + "' ";
                    cmdUpdates.CommandText = string.Format(SqlUpdates, Name);
                    sqlConnection1.Open();
                    readCurrency = cmdUpdates.ExecuteReader();
                    if (readCurrency.HasRows)
                    {
                        // One matching row is enough. Its value is not used, and after finally
                        // closes the connection, control goes on to the reload.
                        readCurrency.Read();
                    }
                    else
                    {
                        // No reason to update since nothing new
                        sqlConnection1.Close();
                        return;
                    }
                }
                catch (SqlException exc)
                {
                    // A failed check returns without reloading, so the current array stays in use.
                    SqlExceptionError(exc);
                    return;
                }
                finally
                {
                    sqlConnection1.Close();
                }
            }

            // The array is sized from a count taken in its own query before the rows are read.
            int currencyCount = 0;
            try
            {
                SqlCommand cmdCurrencyCount = new SqlCommand();
                cmdCurrencyCount.Connection = sqlConnection1;
                cmdCurrencyCount.CommandType = CommandType.Text;
                string SqlCurrencyCount = "";
                // COUNT without GROUP BY always returns one row, so HasRows is true whenever this
                // query succeeds.
                SqlCurrencyCount = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                cmdCurrencyCount.CommandText = string.Format(SqlCurrencyCount, Name);
                sqlConnection1.Open();
                readCurrency = cmdCurrencyCount.ExecuteReader();
                if (readCurrency.HasRows)
                {
                    readCurrency.Read();
                    // The count text is converted to the size of the new array.
                    currencyCount = Convert.ToInt32(readCurrency["COUNT"].ToString());
                }
                else
                {
                    currencyCount = 0;
                }
            }
            catch (SqlException exc) { SqlExceptionError(exc); return; }
            finally { sqlConnection1.Close(); }
            // The old array is replaced only after the count succeeds; if the count query fails,
            // the method returns with the previous array still in place.
            try { currency = null; }
            catch (Exception ex) { }
            // Every slot gets a fresh Currencies object, so a slot the read loop never reaches
            // holds default values instead of null.
            currency = new Currencies[currencyCount];
            for (int i = 0; i < currency.Length; i++)
            {
                currency[i] = new Currencies();
            }
            // With no active currencies the array stays empty and no row query runs, so the next
            // call skips the eight-hour check and reloads again.
            if (currency.Length > 0)
            {
                try
                {
                    SqlCommand cmdCurrency = new SqlCommand();
                    cmdCurrency.Connection = sqlConnection1;
                    cmdCurrency.CommandType = CommandType.Text;
                    string SqlCurrency = "";
                    // The rows come back in no set order, so a currency's position in the array is
                    // not tied to any column.
                    SqlCurrency = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                    cmdCurrency.CommandText = string.Format(SqlCurrency, Name);
                    sqlConnection1.Open();
                    readCurrency = cmdCurrency.ExecuteReader();
                    int loopCounter = 0;
                    if (readCurrency.HasRows)
                    {
                        // loopCounter stops the fill at the counted size if rows were added
                        // between the two queries. If rows were removed, the last entries keep
                        // their defaults.
                        while (readCurrency.Read() && loopCounter < currency.Length)
                        {
                            // Text columns are copied as strings; a NULL becomes an empty string
                            // and does not fail.
                            currency[loopCounter].International = readCurrency["International"].ToString();
                            currency[loopCounter].Name = readCurrency["Name"].ToString();
                            currency[loopCounter].Abbreviation = readCurrency["Abbreviation"].ToString();
                            // Bit columns arrive as "True" or "False", which Convert.ToBoolean
                            // parses. A NULL becomes an empty string and throws a FormatException
                            // that is not caught here.
                            currency[loopCounter].Suffix = Convert.ToBoolean(readCurrency["Suffix"].ToString());
                            currency[loopCounter].Decimals = Convert.ToInt16(readCurrency["Decimals"].ToString());
                            // Round, Ignore and Redebit are parsed as doubles in the current
                            // culture.
                            currency[loopCounter].Round = Convert.ToDouble(readCurrency["Round"].ToString());
                            currency[loopCounter].Divider = Convert.ToBoolean(readCurrency["Divider"].ToString());
                            currency[loopCounter].StringDivider = readCurrency["StringDivider"].ToString();
                            currency[loopCounter].UseInternational = Convert.ToBoolean(readCurrency["UseInternational"].ToString());
                            currency[loopCounter].UseAbbreviation = Convert.ToBoolean(readCurrency["UseAbbreviation"].ToString());
                            currency[loopCounter].Ignore = Convert.ToDouble(readCurrency["Ignore"].ToString());
                            currency[loopCounter].Redebit = Convert.ToDouble(readCurrency["Redebit"].ToString());
                            currency[loopCounter].RoundUp = Convert.ToBoolean(readCurrency["RoundUp"].ToString());
                            currency[loopCounter].RoundDown = Convert.ToBoolean(readCurrency["RoundDown"].ToString());
                            currency[loopCounter].Default = Convert.ToBoolean(readCurrency["DefaultCurrency"].ToString());
                            loopCounter++;
                        }
                    }
                }
                catch (SqlException exc) { SqlExceptionError(exc); return; }
                finally { sqlConnection1.Close(); }
            }
        }

        #region Load Database Settings
        /// <summary>
        /// Loads numbering, price group, reminder and file-folder settings from an active Settings
        /// row into form fields. TOP 1 without ORDER BY takes any one row when several are active.
        /// If there is no active row, fixed defaults are used instead. On a SqlException the error
        /// is reported, no defaults are applied, and fields not yet assigned keep their earlier
        /// values.
        /// </summary>
        void LoadDatabaseSettings()
        {
            SqlDataReader readSettings;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmdSettings = new SqlCommand();
                cmdSettings.Connection = sqlConnection1;
                cmdSettings.CommandType = CommandType.Text;
                string SqlSettings = "";
                SqlSettings = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                cmdSettings.CommandText = string.Format(SqlSettings, Name);
                sqlConnection1.Open();
                readSettings = cmdSettings.ExecuteReader();
                // When a row exists, each field below is overwritten from it in order. A NULL in
                // any converted column throws a FormatException partway through, and the fields
                // after it are left unchanged.
                if (readSettings.HasRows)
                {
                    readSettings.Read();
                    // Each number series is stored as a minimum and an increment.
                    minimumCustomerNumber = Convert.ToInt64(readSettings["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(readSettings["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(readSettings["CustomerNumberGenerate"].ToString());
                    minimumTicketNumber = Convert.ToInt64(readSettings["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(readSettings["TicketNumberIncrement"].ToString());
                    if (priceGroup != null)
                    {
                        try { priceGroup = null; }
                        catch (Exception ex) { }
                    }
                    // Five price groups are always created, one for each PriceGroupName column.
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    priceGroup[0].Name = readSettings["PriceGroupName1"].ToString();
                    priceGroup[1].Name = readSettings["PriceGroupName2"].ToString();
                    priceGroup[2].Name = readSettings["PriceGroupName3"].ToString();
                    priceGroup[3].Name = readSettings["PriceGroupName4"].ToString();
                    priceGroup[4].Name = readSettings["PriceGroupName5"].ToString();
                    // The first price group must have a name, so a blank one becomes "1", the same
                    // name the no-row defaults use.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }
                    minimumOrderNumber = Convert.ToInt64(readSettings["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(readSettings["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(readSettings["OrderNumberUseSeparate"].ToString());
                    minimumAgreementNumber = Convert.ToInt64(readSettings["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(readSettings["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(readSettings["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(readSettings["OrderFeeNumberIncrement"].ToString());
                    minimumBillNumber = Convert.ToInt64(readSettings["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(readSettings["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(readSettings["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(readSettings["CreditBillNumberIncrement"].ToString());
                    // The value is converted as Int32 and then cast. In an unchecked context, a
                    // value outside the Int16 range keeps only its low 16 bits, so 40000 becomes
                    // -25536.
                    maxBillRemind = (short)Convert.ToInt32(readSettings["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(readSettings["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(readSettings["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(readSettings["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(readSettings["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // The stored text replaces whatever the field held; a NULL column gives an
                    // empty string.
                    strUpdateFeeDescription = readSettings["BillRemindUpdateDescription"].ToString();
                    // Option codes are read as Int16, and folders as raw text.
                    noteFileOption = Convert.ToInt16(readSettings["NoteFileOption"].ToString());
                    noteFileFolder = readSettings["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(readSettings["CustomerFileOption"].ToString());
                    customerFileFolder = readSettings["CustomerFileFolder"].ToString();
                }
                else
                {
                    // Defaults when no active row exists: every series starts at 1 and steps by 1,
                    // order numbers use their own series, reminder switches are off with max and
                    // fee at 1, and the file options keep their previous values.
                    minimumCustomerNumber = 1;
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;
                    if (priceGroup != null)
                    {
                        try { priceGroup = null; }
                        catch (Exception ex) { }
                    }
                    priceGroup = new PriceGroup[5];
                    for (int i = 0; i < priceGroup.Length; i++)
                    {
                        priceGroup[i] = new PriceGroup();
                    }
                    // The no-row defaults name only the first price group.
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
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
            }
            finally
            {
                sqlConnection1.Close();
            }
        }
        #endregion

        #region Get Database Information
        #region Check, Get & Save Settings
        /// <summary>
        /// Counts the rows of table that match conditions. It expects the table's key column to be
        /// named after the table plus ID, and COUNT over that column skips rows where it is NULL.
        /// Returns -1 when the query fails.
        /// </summary>
        long CountRowsInTable(string table, string conditions)
        {
            SqlDataReader readCount;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            long count = -1;
            try
            {
                SqlCommand cmdCount = new SqlCommand();
                cmdCount.Connection = sqlConnection1;
                cmdCount.CommandType = CommandType.Text;
                string SqlCount = "";
                // Both parts are inserted as written, so conditions must be a complete predicate.
                // Table "Bill" with "Active = 'True'" gives SELECT COUNT (Bill.BillID) AS 'COUNT'
                // FROM Bill WHERE Active = 'True'. An empty conditions leaves a bare WHERE, which
                // fails and returns -1.
                SqlCount = "SELECT COUNT (" + table + "." + table + @"ID) AS 'COUNT' FROM " + table + @" WHERE " + conditions;
                cmdCount.CommandText = string.Format(SqlCount, Name);
                sqlConnection1.Open();
                readCount = cmdCount.ExecuteReader();
                if (readCount.HasRows)
                {
                    readCount.Read();
                    // SQL COUNT returns an int, so converting through Int32 loses nothing before
                    // widening to long.
                    count = Convert.ToInt32(readCount["COUNT"].ToString());
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return -1;
            }
            finally
            {
                sqlConnection1.Close();
            }
            return count;
        }
        #endregion
        #endregion

        #region Copy Posts To Bill
        /// <summary>
        /// Copies the first active AgreementPost row that matches searchString onto newBillID as a
        /// new active post, with a new Number and the current user and time. The source row is not
        /// changed. searchString is appended after the Active test, so it must start with AND or be
        /// empty.
        /// </summary>
        void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlDataReader readAgreementPost;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            // Values are held as the reader's string forms until the insert.
            string agreementPostID = "";
            string agreementTemplateID = "";
            string agreementPostAmount = "";
            string agreementPostPrice = "";
            string agreementPostDiscount = "";
            string agreementPostText = "";
            string agreementPostVatPercent = "";
            string agreementPostLength = "";
            string agreementPostInterval1 = "";
            string agreementPostInterval2 = "";
            string agreementPostDescription = "";
            string agreementPostStartDate = "";
            string agreementPostBillDate = "";
            // The number is computed before the source row is read. Because GetNewPostNumber
            // reserves nothing, the number stays distinct only if this insert lands before another
            // number is computed.
            string postNumber = GetNewPostNumber();
            try
            {
                SqlCommand cmdReadAgreementPost = new SqlCommand();
                cmdReadAgreementPost.Connection = sqlConnection1;
                cmdReadAgreementPost.CommandType = CommandType.Text;
                string SqlReadAgreementPost = "";
                // Without ORDER BY, a searchString that matches several rows copies whichever row
                // comes first.
                SqlReadAgreementPost = @"SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                cmdReadAgreementPost.CommandText = string.Format(SqlReadAgreementPost, Name);
                sqlConnection1.Open();
                readAgreementPost = cmdReadAgreementPost.ExecuteReader();
                // Only the first row is read, and any further matches are ignored.
                if (readAgreementPost.HasRows)
                {
                    readAgreementPost.Read();
                    // agreementPostID holds the post's OrderAgreementID, which is written to the
                    // same column of the copy.
                    agreementPostID = readAgreementPost["OrderAgreementID"].ToString();
                    agreementTemplateID = readAgreementPost["TemplateAgreementID"].ToString();
                    agreementPostAmount = readAgreementPost["Amount"].ToString();
                    agreementPostPrice = readAgreementPost["Price"].ToString();
                    agreementPostDiscount = readAgreementPost["Discount"].ToString();
                    agreementPostText = readAgreementPost["VatText"].ToString();
                    agreementPostVatPercent = readAgreementPost["VatPercent"].ToString();
                    agreementPostLength = readAgreementPost["Length"].ToString();
                    agreementPostInterval1 = readAgreementPost["BillIntervall"].ToString();
                    agreementPostInterval2 = readAgreementPost["BillIntervallDays"].ToString();
                    agreementPostDescription = readAgreementPost["Description"].ToString();
                    agreementPostStartDate = readAgreementPost["StartDate"].ToString();
                    agreementPostBillDate = readAgreementPost["BillDate"].ToString();
                }
                else
                {
                    // No matching row, so nothing is inserted; the finally block still closes the
                    // connection.
                    return;
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // One timestamp feeds both DateCreated and DateModified, so the two are equal on the
            // new row.
            DateTime dt = DateTime.Now;
            try
            {
                SqlCommand cmdInsertAgreementPost = new SqlCommand();
                cmdInsertAgreementPost.Connection = sqlConnection1;
                cmdInsertAgreementPost.CommandType = CommandType.Text;
                string SqlInsertAgreementPost = "";
                // Active is always written as 'True', so GetBillAmountArray counts the copy for
                // newBillID.
                SqlInsertAgreementPost = @"INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                "VALUES(" +
                "'True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                cmdInsertAgreementPost.CommandText = string.Format(SqlInsertAgreementPost, Name);
                // A null newBillID is sent as an empty string.
                cmdInsertAgreementPost.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmdInsertAgreementPost.Parameters.AddWithValue("@OrderAgreementID", agreementPostID);
                cmdInsertAgreementPost.Parameters.AddWithValue("@TemplateAgreementID", agreementTemplateID);
                cmdInsertAgreementPost.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Numbers are sent as text with a decimal comma changed to a point, so "12,5"
                // becomes "12.5" before SQL Server converts it.
                cmdInsertAgreementPost.Parameters.AddWithValue("@Amount", agreementPostAmount.Replace(",", "."));
                cmdInsertAgreementPost.Parameters.AddWithValue("@Price", agreementPostPrice.Replace(",", "."));
                cmdInsertAgreementPost.Parameters.AddWithValue("@Discount", agreementPostDiscount.Replace(",", "."));
                cmdInsertAgreementPost.Parameters.AddWithValue("@VatText", agreementPostText);
                cmdInsertAgreementPost.Parameters.AddWithValue("@VatPercent", agreementPostVatPercent.Replace(",", "."));
                cmdInsertAgreementPost.Parameters.AddWithValue("@Length", agreementPostLength.Replace(",", "."));
                cmdInsertAgreementPost.Parameters.AddWithValue("@BillIntervall", agreementPostInterval1.Replace(",", "."));
                cmdInsertAgreementPost.Parameters.AddWithValue("@BillIntervallDays", agreementPostInterval2.Replace(",", "."));
                cmdInsertAgreementPost.Parameters.AddWithValue("@Description", agreementPostDescription);
                // Dates are sent in the reader's string form, and SQL Server does the conversion.
                cmdInsertAgreementPost.Parameters.AddWithValue("@StartDate", agreementPostStartDate);
                cmdInsertAgreementPost.Parameters.AddWithValue("@BillDate", agreementPostBillDate);
                // A null from ConvertToSqlDateTime is sent as an empty string.
                cmdInsertAgreementPost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dt) ?? "");
                cmdInsertAgreementPost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt) ?? "");
                // The copy is stamped with the current user as both creator and modifier.
                cmdInsertAgreementPost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmdInsertAgreementPost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                // ExecuteReader runs the INSERT itself.
                SqlDataReader rdrInsert = cmdInsertAgreementPost.ExecuteReader();
            }
            catch (SqlException exc)
            {
                // An insert failure is reported but not returned, so callers cannot tell whether
                // the copy was made.
                SqlExceptionError(exc);
            }
            finally
            {
                sqlConnection1.Close();
            }
        }
        /// <summary>
        /// Follows the same copy pattern for one ServicePost row: fields are read as text, numbers
        /// get a decimal point, and a new active post with a fresh Number is inserted for
        /// newBillID. Service posts have no length, interval or start date, so only the bill date
        /// is copied.
        /// </summary>
        void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlDataReader readServicePost;
            SqlConnection sqlConnection1 = new SqlConnection();
            sqlConnection1 = ConnectToDatabase(databaseConnection2);
            string temporaryServicePostID = "";
            string temporaryServiceID = "";
            string temporaryServicePostAmount = "";
            string temporaryServicePostPrice = "";
            string temporaryServicePostDiscount = "";
            string temporaryServicePostText = "";
            string temporaryServicePostVatPercent = "";
            string temporaryServicePostDescription = "";
            string temporaryServicePostDate = "";
            // Computed before the read, as in the agreement copy.
            string postNumber = GetNewPostNumber();
            try
            {
                SqlCommand cmdReadServicePost = new SqlCommand();
                cmdReadServicePost.Connection = sqlConnection1;
                cmdReadServicePost.CommandType = CommandType.Text;
                string SqlReadServicePost = "";
                                                // searchString must begin with AND or be empty; with
                                                // several matches, only the first row read is
                                                // copied.
                                                SqlReadServicePost = @"SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                cmdReadServicePost.CommandText = string.Format(SqlReadServicePost, Name);
                sqlConnection1.Open();
                readServicePost = cmdReadServicePost.ExecuteReader();
                if (readServicePost.HasRows)
                {
                    readServicePost.Read();
                    // OrderServiceID and TemplateServiceID are copied to the new post unchanged.
                    temporaryServicePostID = readServicePost["OrderServiceID"].ToString();
                    temporaryServiceID = readServicePost["TemplateServiceID"].ToString();
                    temporaryServicePostAmount = readServicePost["Amount"].ToString();
                    temporaryServicePostPrice = readServicePost["Price"].ToString();
                    temporaryServicePostDiscount = readServicePost["Discount"].ToString();
                    temporaryServicePostText = readServicePost["VatText"].ToString();
                    temporaryServicePostVatPercent = readServicePost["VatPercent"].ToString();
                    temporaryServicePostDescription = readServicePost["Description"].ToString();
                    temporaryServicePostDate = readServicePost["BillDate"].ToString();
                }
                else
                {
                    // Nothing matched, so nothing is inserted.
                    return;
                }
            }
            catch (SqlException exc)
            {
                SqlExceptionError(exc);
                return;
            }
            finally
            {
                sqlConnection1.Close();
            }
            // One timestamp is used for both audit columns.
            DateTime dt = DateTime.Now;
            try
            {
                SqlCommand cmdInsertServicePost = new SqlCommand();
                cmdInsertServicePost.Connection = sqlConnection1;
                cmdInsertServicePost.CommandType = CommandType.Text;
                string SqlInsertServicePost = "";
                // The column list follows the SELECT above, with BillID, Number and the audit
                // columns given new values.
                SqlInsertServicePost = @"INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) " +
                "VALUES(" +
                "'True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                cmdInsertServicePost.CommandText = string.Format(SqlInsertServicePost, Name);
                cmdInsertServicePost.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmdInsertServicePost.Parameters.AddWithValue("@OrderServiceID", temporaryServicePostID);
                cmdInsertServicePost.Parameters.AddWithValue("@TemplateServiceID", temporaryServiceID);
                cmdInsertServicePost.Parameters.AddWithValue("@Number", postNumber ?? "");
                // Decimal commas become points here too.
                cmdInsertServicePost.Parameters.AddWithValue("@Amount", temporaryServicePostAmount.Replace(",", "."));
                cmdInsertServicePost.Parameters.AddWithValue("@Price", temporaryServicePostPrice.Replace(",", "."));
                cmdInsertServicePost.Parameters.AddWithValue("@Discount", temporaryServicePostDiscount.Replace(",", "."));
                cmdInsertServicePost.Parameters.AddWithValue("@VatText", temporaryServicePostText);
                cmdInsertServicePost.Parameters.AddWithValue("@VatPercent", temporaryServicePostVatPercent.Replace(",", "."));
                cmdInsertServicePost.Parameters.AddWithValue("@Description", temporaryServicePostDescription);
                cmdInsertServicePost.Parameters.AddWithValue("@BillDate", temporaryServicePostDate);
                cmdInsertServicePost.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dt) ?? "");
                cmdInsertServicePost.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dt) ?? "");
                cmdInsertServicePost.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmdInsertServicePost.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                sqlConnection1.Open();
                SqlDataReader rdrInsert = cmdInsertServicePost.ExecuteReader();
            }
            catch (SqlException exc)
            {
                // Errors are only reported, and the method returns normally either way.
                SqlExceptionError(exc);
            }
            finally
            {
                sqlConnection1.Close();
            }
        }
        #endregion
    }
}
