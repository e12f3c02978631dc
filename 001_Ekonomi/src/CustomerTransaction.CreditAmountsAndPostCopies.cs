/*
 * Computes totals for a credit bill from its agreement, service and fee posts, refreshes the
 * cached currency array and the number-range and reminder settings from the database, counts rows
 * in a table and copies one agreement or service post onto a bill. Every method gets its
 * connection from ConnectToDatabase with databaseConnection2 and reuses that one object for
 * several commands in turn. It opens the connection before each command and closes it after, and a
 * finally block closes it again. Only SqlException is caught; it is passed to SqlExceptionError
 * and the method returns a neutral value. Conversion errors from malformed or NULL column values
 * propagate to the caller.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Ekonomi
{
	public partial class CustomerTransaction : System.Windows.Forms.Form
	{
        #region Functions


        /// <summary>
        /// Sums the active posts linked to one credit bill in three passes (agreement, service,
        /// fee) and returns one figure chosen by type: 1 the summed VAT, 2 the summed amount before
        /// VAT, 3 the summed amount including VAT, 4 the number of posts read, any other type 0.
        /// The bill is found by creditBillID when that is non-empty, otherwise by BillNumber among
        /// active credit bills, optionally narrowed by currency. A SqlException in any pass returns
        /// 0, so an error cannot be told apart from an empty bill.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // With both keys blank there is nothing to look up, so 0 is returned before any
            // connection is made; a null key throws here because Trim is called on it.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            { return 0; }
            // x holds the net value of the current post and is reused by all three passes.
            double x = 0;
            SqlConnection Conn = new SqlConnection();
            // The connection from ConnectToDatabase replaces the one created on the line above and
            // serves all three passes in turn.
            Conn = ConnectToDatabase(databaseConnection2);
            // The accumulators start at zero and are only added to, so a bill with no active posts
            // yields 0 for every type.
            double BillAmount = 0;
            double BillNoneVatAmount = 0;
            double BillVatAmount = 0;
            double TotalPost = 0;
            SqlDataReader dbRead;
            // The raw currency value is kept before currency is overwritten with SQL text below; a
            // null currency gives an empty parameter value but, being unequal to "", still adds
            // the currency filter.
            string currencyValue = currency ?? "";
            // From here on currency holds either the empty string or the filter text that is
            // appended to each bill-number query.
            if (currency != "")
            { currency = " AND CreditBill.Currency = @Currency"; }
            //Contract Posts
            try
            {
                SqlCommand cmdContractPost = new SqlCommand();
                cmdContractPost.Connection = Conn;
                cmdContractPost.CommandType = CommandType.Text;
                string strContractPost = "";
                strContractPost = "SELECT AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.VatPercent";
                // The creditBillID branch joins the link table straight to the bill ID and ignores
                // the currency; only the bill-number branch joins CreditBill and applies the
                // filter.
                if (creditBillID != "")
                {
                    strContractPost = strContractPost + " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                    cmdContractPost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    // The post, its link row and the CreditBill must all be active; if several
                    // active credit bills share the number (and currency), their posts are all
                    // summed together.
                    strContractPost = strContractPost + " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    cmdContractPost.Parameters.AddWithValue("@Number", number);
                    // @Currency is added even when the filter text is empty; a parameter the SQL
                    // never references has no effect on the result.
                    cmdContractPost.Parameters.AddWithValue("@Currency", currencyValue);
                }
                // The command text has no format placeholders, so string.Format returns it
                // unchanged; a brace in the SQL would be read as a format item.
                cmdContractPost.CommandText = string.Format(strContractPost, this.Name);
                try
                {
                    Conn.Open();
                    dbRead = cmdContractPost.ExecuteReader();
                    if (dbRead.HasRows == true)
                    {
                        short t;
                        while (dbRead.Read() == true)
                        {
                            t = Convert.ToInt16(dbRead["BillIntervallDays"].ToString());
                            // Agreement posts are priced by CalculateAgreementPrice from price,
                            // quantity, discount and the two interval values, and its result is
                            // accumulated like the service and fee values. Each column goes
                            // through its string form, so a NULL column gives an empty string and
                            // the conversion throws a FormatException that is not caught here.
                            x = CalculateAgreementPrice(Convert.ToDouble(dbRead["Price"].ToString()), Convert.ToDouble(dbRead["Amount"].ToString()), Convert.ToDouble(dbRead["Discount"].ToString()),Convert.ToDouble(dbRead["BillIntervall"].ToString()),Convert.ToDouble(dbRead["BillIntervallDays"].ToString()));

                            BillAmount = BillAmount + x;
                            // Despite the name this accumulates the amount including VAT: x times
                            // (100 + VatPercent) / 100, so x = 180 at 25 percent adds 225.
                            BillNoneVatAmount = ((Convert.ToDouble(dbRead["VatPercent"].ToString()) + 100) / 100) * x + BillNoneVatAmount;
                            // VAT alone is x times VatPercent / 100, so x = 180 at 25 percent adds
                            // 45; type 3 therefore equals type 2 plus type 1.
                            BillVatAmount = ((Convert.ToDouble(dbRead["VatPercent"].ToString())) * x / 100) + BillVatAmount;
                            // Counts every post read across all three passes; type 4 returns this
                            // count as a double.
                            TotalPost++;
                        }
                    }
                    // Closing the connection also ends the open reader, which must happen before
                    // the next pass can call Open on the same connection.
                    Conn.Close();
                }
                catch (SqlException SQLex)
                {
                    this.SqlExceptionError(SQLex);
                    Conn.Close();
                    // Returning here skips the later passes and discards any totals gathered so
                    // far.
                    return 0;
                }
            }
            finally
            {
                // Close on an already closed connection does nothing, so this is harmless after
                // the close above and still releases the connection if a non-SQL exception
                // escapes.
                Conn.Close();
            }
            //Service Posts
            try
            {
                // The same connection object is reused; the previous pass closed it, so Open
                // succeeds again.
                SqlCommand cmdServicePost = new SqlCommand();
                cmdServicePost.Connection = Conn;
                cmdServicePost.CommandType = CommandType.Text;
                string strServicePost = "";
                strServicePost = "SELECT ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.VatPercent";
                if (creditBillID != "")
                {
                    strServicePost = strServicePost + " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                    cmdServicePost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strServicePost = strServicePost + " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    cmdServicePost.Parameters.AddWithValue("@Number", number);
                    cmdServicePost.Parameters.AddWithValue("@Currency", currencyValue);
                }
                cmdServicePost.CommandText = string.Format(strServicePost, this.Name);
                try
                {
                    Conn.Open();
                    dbRead = cmdServicePost.ExecuteReader();
                    if (dbRead.HasRows == true)
                    {
                        while (dbRead.Read() == true)
                        {
                            // Service posts have no interval: the net value is price times
                            // quantity, reduced by the discount percentage. Price 100, amount 2,
                            // discount 10 gives 200, then 0.9 × 200 = 180.
                            x = Convert.ToDouble(dbRead["Price"].ToString()) * Convert.ToDouble(dbRead["Amount"].ToString());
                            x = ((100 - Convert.ToDouble(dbRead["Discount"].ToString())) / 100) * x;
                            BillAmount = BillAmount + x;
                            BillNoneVatAmount = ((Convert.ToDouble(dbRead["VatPercent"].ToString()) + 100) / 100) * x + BillNoneVatAmount;
                            BillVatAmount = ((Convert.ToDouble(dbRead["VatPercent"].ToString())) * x / 100) + BillVatAmount;
                            TotalPost++;
                        }
                    }
                    Conn.Close();
                }
                catch (SqlException SQLex)
                {
                    this.SqlExceptionError(SQLex);
                    Conn.Close();
                    return 0;
                }
            }
            finally
            {
                Conn.Close();
            }
            //Fee Posts
            try
            {
                SqlCommand cmdFeePost = new SqlCommand();
                cmdFeePost.Connection = Conn;
                cmdFeePost.CommandType = CommandType.Text;
                string strFeePost = "";
                // Fee posts carry only a price and VAT rate, with no quantity or discount, so the
                // price itself is the net value.
                strFeePost = "SELECT FeePost.Price,FeePost.VatPercent";
                if (creditBillID != "")
                {
                    strFeePost = strFeePost + " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                    cmdFeePost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                }
                else
                {
                    strFeePost = strFeePost + " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                    cmdFeePost.Parameters.AddWithValue("@Number", number);
                    cmdFeePost.Parameters.AddWithValue("@Currency", currencyValue);
                }
                cmdFeePost.CommandText = string.Format(strFeePost, this.Name);
                try
                {
                    Conn.Open();
                    dbRead = cmdFeePost.ExecuteReader();
                    if (dbRead.HasRows == true)
                    {
                        while (dbRead.Read() == true)
                        {
                            x = Convert.ToDouble(dbRead["Price"].ToString());
                            BillAmount = BillAmount + x;
                            BillNoneVatAmount = ((Convert.ToDouble(dbRead["VatPercent"].ToString()) + 100) / 100) * x + BillNoneVatAmount;
                            BillVatAmount = ((Convert.ToDouble(dbRead["VatPercent"].ToString())) * x / 100) + BillVatAmount;
                            TotalPost++;
                        }
                    }
                    Conn.Close();
                }
                catch (SqlException SQLex)
                {
                    this.SqlExceptionError(SQLex);
                    Conn.Close();
                    return 0;
                }
            }
            finally
            {
                Conn.Close();
            }
            // All three passes run whichever figure is asked for; the type only picks which
            // accumulator is returned.
            if (type == 1)
            { return BillVatAmount; }
            else if (type == 2)
            { return BillAmount; }
            else if (type == 3)
            { return BillNoneVatAmount; }
            else if (type == 4)
            { return TotalPost; }
            return 0;
        }
        /// <summary>
        /// Passing "" as currency leaves out the currency filter, so a bill number matches active
        /// credit bills in any currency.
        /// </summary>
        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            return this.GetCreditBillAmount(creditBillID, number, type, "");
        }





        /// <summary>
        /// Läser in alla valutor och tillhörande information från databasen
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection Conn = new SqlConnection();
            Conn = ConnectToDatabase(databaseConnection2);
            // A non-empty cached array means currencies were loaded before. The full reload is
            // then skipped unless some Currency row, active or not, was modified within the last
            // eight hours. A null or empty array always falls through to a full load.
            if (currency != null)
            {
                if (currency.Length > 0)
                {
                    try
                    {
                        SqlCommand cmdCheckCurrencyModified = new SqlCommand();
                        cmdCheckCurrencyModified.Connection = Conn;
                        cmdCheckCurrencyModified.CommandType = CommandType.Text;
                        string strCheckCurrencyModified = "";
                        DateTime dateCurrencyModified = System.DateTime.Now.AddHours(-8);
                        // The cutoff is formatted by ConvertToSqlDateTime and embedded as a quoted
                        // literal; TOP 1 is enough because only whether any row exists matters.
                        strCheckCurrencyModified = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + this.ConvertToSqlDateTime(dateCurrencyModified) + "' ";
                        cmdCheckCurrencyModified.CommandText = string.Format(strCheckCurrencyModified, this.Name);
                        try
                        {
                            Conn.Open();
                            SqlDataReader dbReadCheckCurrencyModified = cmdCheckCurrencyModified.ExecuteReader();
                            // HasRows alone decides between reloading and returning with the
                            // cached array untouched; the row read is not used.
                            if (dbReadCheckCurrencyModified.HasRows)
                            {
                                // Valutorna har ändrats nyligen och läses in på nytt
                                dbReadCheckCurrencyModified.Read();
                            }
                            else
                            {
                                Conn.Close();
                                return;
                            }
                            Conn.Close();
                        }
                        catch (SqlException SQLex)
                        {
                            this.SqlExceptionError(SQLex);
                            // A failed check returns with the cached currencies unchanged, and the
                            // finally block closes the connection.
                            return;
                        }
                    }
                    finally
                    {
                        Conn.Close();
                    }
                }
            }
            //antal aktiva valutor i databasen
            int iActiveCurrincyInDatabase = 0;
            try
            {
                SqlCommand cmdCountCurrency = new SqlCommand();
                cmdCountCurrency.Connection = Conn;
                cmdCountCurrency.CommandType = CommandType.Text;
                string strCountCurrency = "";
                // The count sizes the array. COUNT always yields one row, so the else branch below
                // only guards and leaves the size at zero.
                strCountCurrency = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";
                cmdCountCurrency.CommandText = string.Format(strCountCurrency, this.Name);
                try
                {
                    Conn.Open();
                    SqlDataReader dbReadCountCurrency = cmdCountCurrency.ExecuteReader();
                    if (dbReadCountCurrency.HasRows)
                    {
                        dbReadCountCurrency.Read();
                        iActiveCurrincyInDatabase = Convert.ToInt32(dbReadCountCurrency["COUNT"].ToString());
                    }
                    else
                    {
                        iActiveCurrincyInDatabase = 0;
                    }
                    Conn.Close();
                }
                catch (SqlException SQLex)
                {
                    this.SqlExceptionError(SQLex);
                    Conn.Close();
                    // A failed count also keeps the old array, since it has not been replaced yet.
                    return;
                }
            }
            finally
            {
                Conn.Close();
            }

            try
            {
                //tar bort innehallet i currency
                currency = null;
            }
            catch (Exception)
            {
            }
            //Valuta arrayen ges rätt dimensioner för aktiva valutor.
            currency = new Currencies[iActiveCurrincyInDatabase];

            //Ett nytt valutaobjekt skapas för varje valuta i databasen.
            for (int i = 0; i < currency.Length; i = i + 1)
            {
                // The old array is already replaced at this point, before any row is read. Every
                // slot is given a fresh Currencies object, so slots the read below does not fill
                // keep that object's defaults.
                currency[i] = new Currencies();
            }

            //Läser från databasen.
            if (currency.Length > 0)
            {
                SqlCommand cmdReadCurrency = new SqlCommand();
                cmdReadCurrency.Connection = Conn;
                cmdReadCurrency.CommandType = CommandType.Text;
                string strReadCurrency = "";
                // Reads the same active rows that were counted; with no ORDER BY the array order
                // is whatever order the server returns.
                strReadCurrency = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE  Active = 'True'";
                cmdReadCurrency.CommandText = string.Format(strReadCurrency, this.Name);
                try
                {
                    Conn.Open();
                    SqlDataReader dbReadCurrency = cmdReadCurrency.ExecuteReader();
                    // sCurrencyCount is the next slot to fill and ends as the number of rows
                    // actually stored.
                    short sCurrencyCount = 0; //räknare som räknar var temparrayen är
                    if (dbReadCurrency.HasRows == true)
                    {
                        // The loop stops at the array length. Active rows added between the count
                        // and this read are dropped; if rows were removed, the trailing slots keep
                        // default values.
                        while (dbReadCurrency.Read() == true && sCurrencyCount < currency.Length)
                        {
                            currency[sCurrencyCount].International = dbReadCurrency["International"].ToString();
                            currency[sCurrencyCount].Name = dbReadCurrency["Name"].ToString();
                            currency[sCurrencyCount].Abbreviation = dbReadCurrency["Abbreviation"].ToString();
                            // Boolean and number columns are parsed from their string form; a NULL
                            // becomes an empty string and the conversion throws a FormatException,
                            // which is not caught and leaves the array partly filled.
                            currency[sCurrencyCount].Suffix = Convert.ToBoolean(dbReadCurrency["Suffix"].ToString());
                            currency[sCurrencyCount].Decimals = Convert.ToInt16(dbReadCurrency["Decimals"].ToString());
                            currency[sCurrencyCount].Round = Convert.ToDouble(dbReadCurrency["Round"].ToString());
                            currency[sCurrencyCount].Divider = Convert.ToBoolean(dbReadCurrency["Divider"].ToString());
                            currency[sCurrencyCount].StringDivider = dbReadCurrency["StringDivider"].ToString();
                            currency[sCurrencyCount].UseInternational = Convert.ToBoolean(dbReadCurrency["UseInternational"].ToString());
                            currency[sCurrencyCount].UseAbbreviation = Convert.ToBoolean(dbReadCurrency["UseAbbreviation"].ToString());
                            currency[sCurrencyCount].Ignore = Convert.ToDouble(dbReadCurrency["Ignore"].ToString());
                            currency[sCurrencyCount].Redebit = Convert.ToDouble(dbReadCurrency["Redebit"].ToString());
                            currency[sCurrencyCount].RoundUp = Convert.ToBoolean(dbReadCurrency["RoundUp"].ToString());
                            currency[sCurrencyCount].RoundDown = Convert.ToBoolean(dbReadCurrency["RoundDown"].ToString());
                            currency[sCurrencyCount].Default = Convert.ToBoolean(dbReadCurrency["DefaultCurrency"].ToString());
                            sCurrencyCount = Convert.ToInt16(sCurrencyCount + 1);
                        }
                    }
                }
                catch (SqlException SQLex)
                {
                    // A failure here leaves the new array with some or all slots still at
                    // defaults, since the old array is already gone.
                    this.SqlExceptionError(SQLex);
                    Conn.Close();
                    return;
                }
                finally
                {
                    // On the normal path this finally block is the only place the connection is
                    // closed after reading.
                    Conn.Close();
                }
            }
        }


        /// <summary>
        /// Loads one active Settings row into the form's number-range, price-group, reminder and
        /// file fields, or sets fixed defaults when no active row exists. TOP 1 without ORDER BY
        /// takes whichever active row the server returns first if there are several. On a
        /// SqlException the method returns without applying defaults.
        /// </summary>
        private void LoadDatabaseSettings()
        {
            SqlConnection Conn = new SqlConnection();
            Conn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmdSetting = new SqlCommand();
                cmdSetting.Connection = Conn;
                cmdSetting.CommandType = CommandType.Text;
                string strSetting = "";
                strSetting = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";
                cmdSetting.CommandText = string.Format(strSetting, this.Name);
                try
                {
                    Conn.Open();
                    SqlDataReader dbRead = cmdSetting.ExecuteReader();
                    if (dbRead.HasRows == true)
                    {
                        dbRead.Read();
                        // Each value goes through ToString before conversion, so a NULL column (an
                        // empty string) throws a FormatException that the SqlException handler
                        // does not catch.
                        minimumCustomerNumber = Convert.ToInt64(dbRead["CustomerNumberMin"].ToString());
                        increamentCustomerNumber = Convert.ToInt32(dbRead["CustomerNumberIncrement"].ToString());
                        generateCustomerNumber = Convert.ToBoolean(dbRead["CustomerNumberGenerate"].ToString());
                        minimumTicketNumber = Convert.ToInt64(dbRead["TicketNumberMin"].ToString());
                        increamentTicketNumber = Convert.ToInt32(dbRead["TicketNumberIncrement"].ToString());
                        if (priceGroup != null)
                        {
                            try
                            {
                                priceGroup = null;
                            }
                            catch { }
                        }
                        // Five price groups are always created, one per name column, each with its
                        // own object before its name is set.
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new PriceGroup();
                        }

                        priceGroup[0].Name = dbRead["PriceGroupName1"].ToString();
                        priceGroup[1].Name = dbRead["PriceGroupName2"].ToString();
                        priceGroup[2].Name = dbRead["PriceGroupName3"].ToString();
                        priceGroup[3].Name = dbRead["PriceGroupName4"].ToString();
                        priceGroup[4].Name = dbRead["PriceGroupName5"].ToString();
                        // A blank first group name becomes "1", so the first price group always
                        // has a name, as in the default branch below.
                        if (priceGroup[0].Name.Trim() == "")
                        { priceGroup[0].Name = "1"; }

                        minimumOrderNumber = Convert.ToInt64(dbRead["OrderNumberMin"].ToString());
                        increamentOrderNumber = Convert.ToInt32(dbRead["OrderNumberIncrement"].ToString());
                        separateOrderNumber = Convert.ToBoolean(dbRead["OrderNumberUseSeparate"].ToString());
                        minimumAgreementNumber = Convert.ToInt64(dbRead["OrderAgreementNumberMin"].ToString());
                        increamentAgreementNumber = Convert.ToInt32(dbRead["OrderAgreementNumberIncrement"].ToString());
                        minimumFeeNumber = Convert.ToInt64(dbRead["OrderFeeNumberMin"].ToString());
                        increamentFeeNumber = Convert.ToInt32(dbRead["OrderFeeNumberIncrement"].ToString());
                        minimumBillNumber = Convert.ToInt64(dbRead["BillNumberMin"].ToString());
                        increamentBillNumber = Convert.ToInt32(dbRead["BillNumberIncrement"].ToString());
                        minimumCreditBillNumber = Convert.ToInt64(dbRead["CreditBillNumberMin"].ToString());
                        increamentCreditBillNumber = Convert.ToInt32(dbRead["CreditBillNumberIncrement"].ToString());
                        // The reminder values are read as Int32 and cast to short unchecked, so
                        // out-of-range values wrap instead of throwing: 40000 becomes 40000 −
                        // 65536 = −25536.
                        maxBillRemind = unchecked((short)Convert.ToInt32(dbRead["BillRemindMax"].ToString()));
                        feeBillRemind = unchecked((short)Convert.ToInt32(dbRead["BillRemindFee"].ToString()));
                        maxOneBillRemind = Convert.ToBoolean(dbRead["BillRemindMaxOneFee"].ToString());
                        boolRebillRees = Convert.ToBoolean(dbRead["BillRemindRebill"].ToString());
                        boolUpdateFeeDescription = Convert.ToBoolean(dbRead["BillRemindUpdate"].ToString());
                        if (strUpdateFeeDescription == null)
                        { strUpdateFeeDescription = ""; }
                        strUpdateFeeDescription = dbRead["BillRemindUpdateDescription"].ToString();

                        noteFileOption = Convert.ToInt16(dbRead["NoteFileOption"].ToString());
                        noteFileFolder = dbRead["NoteFileFolder"].ToString();
                        customerFileOption = Convert.ToInt16(dbRead["CustomerFileOption"].ToString());
                        customerFileFolder = dbRead["CustomerFileFolder"].ToString();
                    }
                    else
                    {
                        // Without an active settings row every number series starts at 1 and steps
                        // by 1, customer numbers are not generated and separate order numbering is
                        // on. The note and customer file options and folders are not assigned in
                        // this branch, so they keep their previous values.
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
                            catch { }
                        }
                        priceGroup = new PriceGroup[5];
                        for (int i = 0; i < priceGroup.Length; i++)
                        {
                            priceGroup[i] = new PriceGroup();
                        }

                        // Only the first price group gets a name; the other four are blank.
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
                        { strUpdateFeeDescription = ""; }
                        strUpdateFeeDescription = "";
                    }
                    Conn.Close();
                    // The finally block below still runs after this return and closes the
                    // connection again.
                    return;
                }
                catch (SqlException SQLex)
                {
                    this.SqlExceptionError(SQLex);
                    return;
                }
            }
            finally
            {
                Conn.Close();
            }
        }
        
        /// <summary>
        /// Räknar antal rader i databastabellen baserat på table parametern och conditions parametern.
        /// </summary>
        /// <param name="table">Databastabell som ska räknas</param>
        /// <param name="conditions">Villkor som måste var uppfyllda</param>
        /// <returns>en long med svaret</returns>
        private long CountRowsInTable(string table, string conditions)
        {
            // -1 marks failure; a successful COUNT always returns one row, so a normal result is
            // zero or more.
            long answer = -1;
            SqlConnection Conn = new SqlConnection();
            Conn = ConnectToDatabase(databaseConnection2);
            try
            {
                SqlCommand cmdCountRows = new SqlCommand();
                cmdCountRows.Connection = Conn;
                cmdCountRows.CommandType = CommandType.Text;
                string strCountRows = "";
                // The counted column is table.tableID, so the table must have a column named after
                // itself plus "ID"; table "Bill" counts Bill.BillID. conditions is placed verbatim
                // after WHERE and must be a complete condition such as "Active = 'True'"; an empty
                // string leaves a bare WHERE and the query fails. COUNT of a column skips rows
                // where that column is NULL.
                strCountRows = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " + conditions;
                cmdCountRows.CommandText = string.Format(strCountRows, this.Name);
                try
                {
                    Conn.Open();
                    SqlDataReader dbReadRows = cmdCountRows.ExecuteReader();
                    if (dbReadRows.HasRows)
                    {
                        dbReadRows.Read();
                        // The count is parsed as Int32 and then widened to the long result.
                        answer = Convert.ToInt32(dbReadRows["COUNT"].ToString());
                    }
                    Conn.Close();
                    return answer;
                }
                catch (SqlException SQLex)
                {
                    this.SqlExceptionError(SQLex);
                    Conn.Close();
                    // A failed query is reported through SqlExceptionError and returns -1, which
                    // no real count can equal.
                    return -1;
                }
            }
            finally
            {
                Conn.Close();
            }
        }


        #region "KundAvtalspost"

        /// <summary>
        /// Kopiera från avtalspost
        /// </summary>
        /// <param name="searchString"></param>
        /// <param name="newBillID"></param>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            //hämtar ifrån databasen i avtalspost tabellen
            SqlConnection Conn = new SqlConnection();
            Conn = ConnectToDatabase(databaseConnection2);
            string strOrderAgreementID = "";
            string strTemplateAgreementID = "";
            // The new post number is fetched before the source row is looked up, so it is
            // requested even when no matching row is found and nothing is copied.
            string strPostNumber = GetNewPostNumber();
            string strAmount = "";
            string strPrice = "";
            string strDiscount = "";
            string strVatText = "";
            string strVatPercent = "";
            string strLength = "";
            string strBillIntervall = "";
            string strBillIntervallDays = "";
            string strDescription = "";
            string strStartDate = "";
            string strBillDate = "";
            try
            {
                SqlCommand cmdPostToInsert = new SqlCommand();
                cmdPostToInsert.Connection = Conn;
                cmdPostToInsert.CommandType = CommandType.Text;
                string strPostToInsert = "";
                // searchString is appended right after the Active test, so it must begin with its
                // own connector, e.g. " AND AgreementPost.AgreementPostID = 5". If it matches
                // several active posts, only the first row returned is copied.
                strPostToInsert = "SELECT AgreementPost.OrderAgreementID,AgreementPost.TemplateAgreementID,AgreementPost.Amount,AgreementPost.Price,AgreementPost.Discount,AgreementPost.Length,AgreementPost.BillIntervall,AgreementPost.BillIntervallDays,AgreementPost.Description,AgreementPost.StartDate,AgreementPost.BillDate,AgreementPost.VatPercent,AgreementPost.VatText FROM AgreementPost WHERE AgreementPost.Active = 'True'" + searchString;
                cmdPostToInsert.CommandText = string.Format(strPostToInsert, this.Name);
                try
                {
                    Conn.Open();
                    SqlDataReader dbRead = cmdPostToInsert.ExecuteReader();
                    if (dbRead.HasRows)
                    {
                        // All values are kept as strings in the current culture's format, so they
                        // can be written back with only the decimal separator changed.
                        dbRead.Read();
                        strOrderAgreementID = dbRead["OrderAgreementID"].ToString();
                        strTemplateAgreementID = dbRead["TemplateAgreementID"].ToString();
                        strAmount = dbRead["Amount"].ToString();
                        strPrice = dbRead["Price"].ToString();
                        strDiscount = dbRead["Discount"].ToString();
                        strVatText = dbRead["VatText"].ToString();
                        strVatPercent = dbRead["VatPercent"].ToString();
                        strLength = dbRead["Length"].ToString();
                        strBillIntervall = dbRead["BillIntervall"].ToString();
                        strBillIntervallDays = dbRead["BillIntervallDays"].ToString();
                        strDescription = dbRead["Description"].ToString();
                        strStartDate = dbRead["StartDate"].ToString();
                        strBillDate = dbRead["BillDate"].ToString();
                    }
                    else
                    {
                        Conn.Close();
                        // No matching active post means nothing to copy, so the method returns
                        // without inserting.
                        return;
                    }
                    Conn.Close();
                }
                catch (SqlException SQLex)
                {
                    this.SqlExceptionError(SQLex);
                    // A failed lookup skips the insert as well.
                    return;
                }
            }
            finally
            {
                Conn.Close();
            }

            // One timestamp serves both DateCreated and DateModified, so the new row shows them
            // equal.
            DateTime dateCreateModified = System.DateTime.Now;
            try
            {
                SqlCommand cmdInsertInto = new SqlCommand();
                cmdInsertInto.Connection = Conn;
                cmdInsertInto.CommandType = CommandType.Text;
                string strInsertInto = "";
                // The copy is always active and points at newBillID. It keeps the source's order
                // and template links, quantity, price, discount, VAT, length, interval values,
                // description and dates. It gets the new post number and the current user as
                // creator and modifier.
                strInsertInto = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                cmdInsertInto.CommandText = string.Format(strInsertInto, this.Name);
                cmdInsertInto.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmdInsertInto.Parameters.AddWithValue("@OrderAgreementID", strOrderAgreementID);
                cmdInsertInto.Parameters.AddWithValue("@TemplateAgreementID", strTemplateAgreementID);
                cmdInsertInto.Parameters.AddWithValue("@Number", strPostNumber ?? "");
                // Numbers read with a comma decimal separator are sent with a dot instead, e.g.
                // "12,5" becomes "12.5", since they are passed as strings for the server to
                // convert to its numeric columns.
                cmdInsertInto.Parameters.AddWithValue("@Amount", strAmount.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@Discount", strDiscount.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@VatText", strVatText);
                cmdInsertInto.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@Length", strLength.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@BillIntervall", strBillIntervall.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@BillIntervallDays", strBillIntervallDays.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@Description", strDescription);
                // The dates are passed as the strings the reader produced, in the current
                // culture's date format, and are converted by the server.
                cmdInsertInto.Parameters.AddWithValue("@StartDate", strStartDate);
                cmdInsertInto.Parameters.AddWithValue("@BillDate", strBillDate);
                cmdInsertInto.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreateModified));
                cmdInsertInto.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateCreateModified));
                cmdInsertInto.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmdInsertInto.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                try
                {
                    Conn.Open();
                    // ExecuteReader runs the INSERT; the reader it returns holds no rows and is
                    // discarded, and closing the connection ends it.
                    SqlDataReader dbRead = cmdInsertInto.ExecuteReader();
                    Conn.Close();
                }

                catch (SqlException SQLex)
                {
                    // An insert failure is reported through SqlExceptionError but not to the
                    // caller, which cannot tell whether the copy was made.
                    SqlExceptionError(SQLex);
                }
            }
            finally
            {
                Conn.Close();
            }
        }
        #endregion

        #region "KundServicepost"

        /// <summary>
        /// Kopierar från Servicepost vid fakturering
        /// </summary>
        /// <param name="searchString"></param>
        /// <param name="newBillID"></param>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            //hämtar ifrån databasen i servicepost tabellen
            SqlConnection Conn = new SqlConnection();
            Conn = ConnectToDatabase(databaseConnection2);
            string strOrderServiceID = "";
            string strTemplateServiceID = "";
            // As with agreement posts, the new post number is requested before the lookup, even if
            // nothing ends up being copied.
            string strPostNumber = GetNewPostNumber();
            string strAmount = "";
            string strPrice = "";
            string strDiscount = "";
            string strVatText = "";
            string strVatPercent = "";
            string strDescription = "";
            string strDate = "";
            try
            {
                SqlCommand cmdPostToInsert = new SqlCommand();
                cmdPostToInsert.Connection = Conn;
                cmdPostToInsert.CommandType = CommandType.Text;
                string strPostToInsert = "";
                // searchString must start with its own connector such as " AND ..."; only the
                // first matching active service post is copied.
                strPostToInsert = "SELECT ServicePost.OrderServiceID,ServicePost.TemplateServiceID,ServicePost.Amount,ServicePost.Price,ServicePost.Discount,ServicePost.Description,ServicePost.BillDate,ServicePost.VatPercent,ServicePost.VatText FROM ServicePost WHERE ServicePost.Active = 'True'" + searchString;
                cmdPostToInsert.CommandText = string.Format(strPostToInsert, this.Name);
                try
                {
                    Conn.Open();
                    SqlDataReader dbRead = cmdPostToInsert.ExecuteReader();
                    if (dbRead.HasRows)
                    {
                        dbRead.Read();
                        strOrderServiceID = dbRead["OrderServiceID"].ToString();
                        strTemplateServiceID = dbRead["TemplateServiceID"].ToString();
                        strAmount = dbRead["Amount"].ToString();
                        strPrice = dbRead["Price"].ToString();
                        strDiscount = dbRead["Discount"].ToString();
                        strVatText = dbRead["VatText"].ToString();
                        strVatPercent = dbRead["VatPercent"].ToString();
                        strDescription = dbRead["Description"].ToString();
                        // Service posts have no start date, length or interval, so only BillDate
                        // is carried over as the date.
                        strDate = dbRead["BillDate"].ToString();
                    }
                    else
                    {
                        // With no matching active service post the method returns without
                        // inserting anything.
                        Conn.Close();
                        return;
                    }
                    Conn.Close();
                }
                catch (SqlException SQLex)
                {
                    SqlExceptionError(SQLex);
                    return;
                }
            }
            finally
            {
                Conn.Close();
            }

            DateTime dateCreateModified = System.DateTime.Now;
            try
            {
                SqlCommand cmdInsertInto = new SqlCommand();
                cmdInsertInto.Connection = Conn;
                cmdInsertInto.CommandType = CommandType.Text;
                string strInsertInto = "";
                // The copy is active, points at newBillID, keeps the source's links, quantity,
                // price, discount, VAT, description and bill date, and gets the new post number
                // and the current user.
                strInsertInto = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                cmdInsertInto.CommandText = string.Format(strInsertInto, this.Name);
                cmdInsertInto.Parameters.AddWithValue("@BillID", newBillID ?? "");
                cmdInsertInto.Parameters.AddWithValue("@OrderServiceID", strOrderServiceID);
                cmdInsertInto.Parameters.AddWithValue("@TemplateServiceID", strTemplateServiceID);
                cmdInsertInto.Parameters.AddWithValue("@Number", strPostNumber ?? "");
                // A comma decimal separator is turned into a dot before the value is sent as a
                // string, e.g. "3,75" becomes "3.75".
                cmdInsertInto.Parameters.AddWithValue("@Amount", strAmount.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@Price", strPrice.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@Discount", strDiscount.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@VatText", strVatText);
                cmdInsertInto.Parameters.AddWithValue("@VatPercent", strVatPercent.Replace(",", "."));
                cmdInsertInto.Parameters.AddWithValue("@Description", strDescription);
                cmdInsertInto.Parameters.AddWithValue("@BillDate", strDate);
                cmdInsertInto.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateCreateModified));
                cmdInsertInto.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateCreateModified));
                cmdInsertInto.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                cmdInsertInto.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");
                try
                {
                    Conn.Open();
                    // The INSERT runs through ExecuteReader; the empty reader is dropped and ended
                    // by closing the connection.
                    SqlDataReader dbRead = cmdInsertInto.ExecuteReader();
                    Conn.Close();
                }

                catch (SqlException SQLex)
                {
                    // A failed insert is only reported through SqlExceptionError; the method
                    // returns normally either way.
                    SqlExceptionError(SQLex);
                }
            }
            finally
            {
                Conn.Close();
            }
        }
        #endregion

        #endregion

    }
}
