/*
 * Totals the agreement, service and fee posts attached to a credit bill, and copies single
 * agreement or service posts from an order onto a bill. It also reloads the cached currency array
 * and the numbering, price group and reminder settings, and offers a generic row counter. Each
 * method gets its own connection from ConnectToDatabase(databaseConnection2) and reuses that one
 * SqlConnection for several queries in sequence. Each query closes the connection in a finally
 * block so the next Open succeeds. SQL errors go to SqlExceptionError and become a neutral result
 * such as 0, -1 or an early return, so callers never see the exception.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Xml.Serialization;
using Ekonomi;
using System.Management;


namespace Ekonomi
{
	public partial class DocumentSearch : System.Windows.Forms.Form
	{
        /// <summary>
        /// Get sum of amounts in credit bill
        /// type = 1 returnerar moms
        /// type = 2 returnerar exkl. moms
        /// type = 3 returnerar inkl. moms
        /// Obs. Currency - Om currency valt, så ska alla poster vara i den valutan.
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private double GetCreditBillAmount(String creditBillID, String number, Int16 type, String currency)
        {
            // Posts can only be found by ID or by bill number. When both are blank (whitespace
            // counts as blank), every type, including the row count for type 4, returns 0 without
            // touching the database.
            if (creditBillID.Trim() == "" && number.Trim() == "") { return 0; }

            // intRows counts every post read across all three queries, whatever its amount, so
            // zero-priced posts still count. It is returned for type 4, a value the summary above
            // does not list.
            double intRows = 0;
            double dblAmountExVAT = 0;
            double dblAmountExVATPost = 0;
            double dblAmountInclVAT = 0;
            // The names are close but the meanings differ: dblAmountIncVAT accumulates only the
            // VAT part (returned for type 1), while dblAmountInclVAT accumulates the gross amount
            // including VAT (returned for type 3).
            double dblAmountIncVAT = 0;
            double dblAmountMoms = 0;
            double dblBillAmount = 0;

            SqlDataReader readerPost;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            // The caller's currency code is kept in currencyValue for the @Currency parameter. The
            // parameter variable itself is reused on the next line to hold SQL condition text.
            String currencyValue = currency ?? "";
            // A non-empty currency becomes an extra AND clause, and only the bill-number queries
            // append it. An empty currency stays empty, so nothing is appended and posts of every
            // currency are summed.
            if (currency != "") { currency = " AND CreditBill.Currency = @Currency"; }


            #region AgreementPost
            try
            {
                SqlCommand myCommandPost = new SqlCommand();
                myCommandPost.Connection = myConnection;
                myCommandPost.CommandType = CommandType.Text;

                //Get Agreement post
                //...................
                String SQLPost = "";
                SQLPost = "SELECT " +
                "AgreementPost.Amount," +
                "AgreementPost.Price," +
                "AgreementPost.Discount," +
                "AgreementPost.Length," +
                "AgreementPost.BillIntervall," +
                "AgreementPost.BillIntervallDays," +
                "AgreementPost.VatPercent";
                // With an ID, posts are matched directly through the link table. Otherwise
                // CreditBill is joined in and matched on an active bill with that BillNumber, plus
                // the optional currency clause.
                if (creditBillID != "")
                {
                    SQLPost += " FROM AgreementPost,CreditAgreementPost WHERE " +
                    "AgreementPost.Active = 'True' AND " +
                    "CreditAgreementPost.Active = 'True' AND " +
                    "CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND " +
                    "CreditAgreementPost.CreditBillID = @CreditBillID";
                }
                else
                {
                    SQLPost += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE " +
                    "AgreementPost.Active = 'True' AND " +
                    "CreditAgreementPost.Active = 'True' AND " +
                    "CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND " +
                    "CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND " +
                    "CreditBill.BillNumber = @Number AND " +
                    "CreditBill.Active = 'True'" + currency;
                }
                // The query text has no {0} placeholder, so String.Format returns it unchanged.
                myCommandPost.CommandText = String.Format(SQLPost, this.Name);
                // All three parameters are added whichever branch built the text. Parameters the
                // text does not reference are simply unused by the server.
                myCommandPost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommandPost.Parameters.AddWithValue("@Number", number ?? "");
                myCommandPost.Parameters.AddWithValue("@Currency", currencyValue);

                // The finally block of the previous region closed this same connection object,
                // which is what lets it be opened again here. The reader is ended when the
                // connection closes.
                myConnection.Open();
                readerPost = myCommandPost.ExecuteReader();

                if (readerPost.HasRows == true)
                {
                    while (readerPost.Read() == true)
                    {
                        Int16 BillIntervallDays = Convert.ToInt16(readerPost["BillIntervallDays"].ToString());
                        // An agreement post's net amount comes from CalculateAgreementPrice, given
                        // price, amount, discount, billing interval and interval days, so
                        // recurring billing is priced there rather than here.
                        dblAmountExVATPost = CalculateAgreementPrice(Convert.ToDouble(readerPost["Price"].ToString()), Convert.ToDouble(readerPost["Amount"].ToString()), Convert.ToDouble(readerPost["Discount"].ToString()), Convert.ToDouble(readerPost["BillIntervall"].ToString()), Convert.ToDouble(readerPost["BillIntervallDays"].ToString()));
                        dblAmountExVAT += dblAmountExVATPost;
                        // Gross and VAT are derived per post from that post's own VatPercent, so
                        // posts at different rates each add at their own rate. Example: a net 100
                        // at 25 percent adds (25+100)/100*100 = 125 to gross and 25*100/100 = 25
                        // to VAT.
                        dblAmountInclVAT = (Convert.ToDouble(readerPost["VatPercent"].ToString()) + 100) / 100 * dblAmountExVATPost + dblAmountInclVAT;
                        dblAmountIncVAT = Convert.ToDouble(readerPost["VatPercent"].ToString()) * dblAmountExVATPost / 100 + dblAmountIncVAT;
                        intRows++;
                    }
                }
            }
            catch (SqlException exSql)
            {
                // An SQL error in any region abandons the whole calculation and returns 0,
                // discarding sums from regions already read. To the caller an error therefore
                // looks the same as an empty credit bill.
                SqlExceptionError(exSql);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            #region ServicePost
            try
            {
                SqlCommand myCommandPost = new SqlCommand();
                myCommandPost.Connection = myConnection;
                myCommandPost.CommandType = CommandType.Text;

                //Get Service post
                //...................
                String SQLPost = "";
                SQLPost = "SELECT " +
                "ServicePost.Amount," +
                "ServicePost.Price," +
                "ServicePost.Discount," +
                "ServicePost.VatPercent";
                // Same two lookup paths as the agreement query, now over ServicePost and its
                // CreditServicePost link rows.
                if (creditBillID != "")
                {
                    SQLPost += " FROM ServicePost,CreditServicePost WHERE " +
                    "ServicePost.Active = 'True' AND " +
                    "CreditServicePost.Active = 'True' AND " +
                    "CreditServicePost.ServicePostID = ServicePost.ServicePostID AND " +
                    "CreditServicePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    SQLPost += " FROM ServicePost, CreditServicePost, CreditBill WHERE " +
                    "ServicePost.Active = 'True' AND " +
                    "CreditServicePost.Active = 'True' AND " +
                    "CreditServicePost.ServicePostID = ServicePost.ServicePostID AND " +
                    "CreditServicePost.CreditBillID = CreditBill.CreditBillID AND " +
                    "CreditBill.BillNumber = @Number AND " +
                    "CreditBill.Active = 'True'" + currency;
                }
                myCommandPost.CommandText = String.Format(SQLPost, this.Name);
                myCommandPost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommandPost.Parameters.AddWithValue("@Number", number ?? "");
                myCommandPost.Parameters.AddWithValue("@Currency", currencyValue);

                myConnection.Open();
                readerPost = myCommandPost.ExecuteReader();

                if (readerPost.HasRows == true)
                {
                    while (readerPost.Read() == true)
                    {
                        // Service posts are priced inline: price times quantity, then the discount
                        // percent is taken off. Example: price 50, amount 3 and discount 10 give
                        // 150, then (100-10)/100*150 = 135 net.
                        Double Price = Convert.ToDouble(readerPost["Price"].ToString()) * Convert.ToDouble(readerPost["Amount"].ToString());
                        dblAmountExVATPost = (100 - Convert.ToDouble(readerPost["Discount"].ToString())) / 100 * Price;
                        dblAmountExVAT += dblAmountExVATPost;
                        dblAmountInclVAT = (Convert.ToDouble(readerPost["VatPercent"].ToString()) + 100) / 100 * dblAmountExVATPost + dblAmountInclVAT;
                        dblAmountIncVAT = Convert.ToDouble(readerPost["VatPercent"].ToString()) * dblAmountExVATPost / 100 + dblAmountIncVAT;
                        intRows++;
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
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
                SqlCommand myCommandPost = new SqlCommand();
                myCommandPost.Connection = myConnection;
                myCommandPost.CommandType = CommandType.Text;

                //Get fee post
                //...................
                String SQLPost = "";
                // Fee posts carry only a price, with no quantity or discount, so that price is the
                // post's net amount.
                SQLPost = "SELECT " +
                "FeePost.Price," +
                "FeePost.VatPercent";
                if (creditBillID != "")
                {
                    SQLPost += " FROM FeePost,CreditFeePost WHERE " +
                    "FeePost.Active = 'True' AND " +
                    "CreditFeePost.Active = 'True' AND " +
                    "CreditFeePost.FeePostID = FeePost.FeePostID AND " +
                    "CreditFeePost.CreditBillID = @CreditBillID";
                }
                else
                {
                    // As with the other post kinds, the currency clause only takes part in the
                    // bill-number lookup.
                    SQLPost += " FROM FeePost, CreditFeePost, CreditBill WHERE " +
                    "FeePost.Active = 'True' AND " +
                    "CreditFeePost.Active = 'True' AND " +
                    "CreditFeePost.FeePostID = FeePost.FeePostID AND " +
                    "CreditFeePost.CreditBillID = CreditBill.CreditBillID AND " +
                    "CreditBill.BillNumber = @Number AND " +
                    "CreditBill.Active = 'True'" + currency;
                }
                myCommandPost.CommandText = String.Format(SQLPost, this.Name);
                myCommandPost.Parameters.AddWithValue("@CreditBillID", creditBillID);
                myCommandPost.Parameters.AddWithValue("@Number", number ?? "");
                myCommandPost.Parameters.AddWithValue("@Currency", currencyValue);

                myConnection.Open();
                readerPost = myCommandPost.ExecuteReader();

                if (readerPost.HasRows == true)
                {
                    while (readerPost.Read() == true)
                    {
                        // Example: a fee of 40 at VatPercent 25 adds 40 net, (25+100)/100*40 = 50
                        // gross and 25*40/100 = 10 VAT.
                        dblAmountExVATPost = Convert.ToDouble(readerPost["Price"].ToString());
                        dblAmountExVAT += dblAmountExVATPost;
                        dblAmountInclVAT = (Convert.ToDouble(readerPost["VatPercent"].ToString()) + 100) / 100 * dblAmountExVATPost + dblAmountInclVAT;
                        dblAmountIncVAT = Convert.ToDouble(readerPost["VatPercent"].ToString()) * dblAmountExVATPost / 100 + dblAmountIncVAT;
                        intRows++;
                    }
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return 0;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            // The type chooses which running total to return. Any value other than 1 to 4 falls
            // through to 0.
            if (type == 1)
            {
                return dblAmountIncVAT;
            }
            else if (type == 2)
            {
                return dblAmountExVAT;
            }
            else if (type == 3)
            {
                return dblAmountInclVAT;
            }
            else if (type == 4)
            {
                return intRows;
            }

            return 0;

        }

        /// <summary>
        /// Get sum of amounts in credit bill
        /// type = 1 returnerar moms
        /// type = 2 returnerar exkl. moms
        /// type = 3 returnerar inkl. moms
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private double GetCreditBillAmount(String creditBillID, String number, Int16 type)
        {
            // Forwards an empty currency, so no currency condition is added and bills in any
            // currency are summed.
            return GetCreditBillAmount(creditBillID, number, type, "");
        }

        /// <summary>
        /// Rebuilds the currency array from the active Currency rows. If an array is already
        /// loaded, it first checks whether any currency row changed within the last eight hours and
        /// returns early, keeping the cached array, when none did. A null or empty array always
        /// triggers a full load.
        /// </summary>
        private void UpdateCurrenciesFromDatabase()
        {
            Int32 iRows = 0;
            Int32 counter;

            SqlDataReader readerCurrencies;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            #region check if we need to retrive from database
            //get currency data from database
            if (currency != null && currency.Length > 0)
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    String SQLString = "";

                    //load information
                    DateTime tmpDate = DateTime.Now;
                    // The cutoff is eight hours before now. Run at 14:00, the cutoff is 06:00, and
                    // any currency row with a later DateModified forces a reload.
                    DateTime newDate = tmpDate.AddHours(-8);

                    // TOP 1 is enough because only the existence of a newer row matters. The check
                    // is not limited to active rows, so changes to inactive currencies also
                    // trigger a reload.
                    SQLString = "SELECT TOP 1 " +
                    " CurrencyID" +
                    " FROM Currency" +
                    " WHERE " +
                    " DateModified > '" + ConvertToSqlDateTime(newDate) + "' ";

                    myCommand.CommandText = String.Format(SQLString, this.Name);

                    myConnection.Open();
                    readerCurrencies = myCommand.ExecuteReader();

                    iRows = 0;
                    if (readerCurrencies.HasRows == true)
                    {
                        readerCurrencies.Read();
                    }
                    else
                    {
                        // No recent change: keep the cached array untouched and skip the reload.
                        myConnection.Close();
                        return;
                    }
                }
                catch (SqlException exSql)
                {
                    // If the freshness check itself fails, the reload is skipped too and the old
                    // array stays in use.
                    SqlExceptionError(exSql);
                    return;
                }
                finally
                {
                    myConnection.Close();
                }
            }
            #endregion

            //count how monyrecords in table.
            #region Create master array
            iRows = 0;
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                String SQLString = "";
                // The count sizes the array before any rows are read. It uses the same Active
                // filter as the data query below, so the two normally agree.
                SQLString = "SELECT " +
                " COUNT (CurrencyID) AS 'COUNT'" +
                " FROM Currency" +
                " WHERE " +
                " Active = 'True'";

                myCommand.CommandText = String.Format(SQLString, this.Name);

                myConnection.Open();
                readerCurrencies = myCommand.ExecuteReader();

                // COUNT always returns one row, so the else branch only guards an unexpected empty
                // result. A count of 0 gives an empty array, and the data query is then skipped.
                if (readerCurrencies.HasRows == true)
                {
                    readerCurrencies.Read();
                    iRows = Convert.ToInt32(readerCurrencies["COUNT"].ToString());
                }
                else
                {
                    iRows = 0;
                }
            }
            catch (SqlException exSql)
            {
                // A failed count returns before the array is replaced, so the previous currencies
                // stay available.
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            //clear master array and add number of currencies as array length
            try
            {
                this.currency = null;
            }
            catch (Exception ex) { }
            // From here on the old array is gone. Every slot gets a default Currencies object, so
            // entries stay non-null even if the data query below fails or returns fewer rows than
            // were counted.
            this.currency = new Currencies[iRows];

            for (counter = 0; counter < this.currency.Length; counter++)
            {
                this.currency[counter] = new Currencies();
            }

            //load database read to master array
            #region Load from database
            if (this.currency.Length > 0)
            {
                try
                {
                    SqlCommand myCommand = new SqlCommand();
                    myCommand.Connection = myConnection;
                    myCommand.CommandType = CommandType.Text;

                    String SQLString = "";
                    // There is no ORDER BY, so array positions follow whatever order the server
                    // returns the rows in.
                    SQLString = "SELECT " +
                    "International,Name,Abbreviation,Suffix,Decimals," +
                    "Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit" +
                    " FROM Currency" +
                    " WHERE " +
                    " Active = 'True'";

                    myCommand.CommandText = String.Format(SQLString, this.Name);

                    myConnection.Open();
                    readerCurrencies = myCommand.ExecuteReader();

                    counter = 0;

                    if (readerCurrencies.HasRows == true)
                    {
                        // The counter guard stops at the counted size, so rows added between the
                        // count and this query are skipped instead of indexing past the end of the
                        // array.
                        while (readerCurrencies.Read() == true && counter < this.currency.Length)
                        {
                            //Read all records into array
                            //=========================================
                            currency[counter].International = readerCurrencies["International"].ToString();
                            currency[counter].Name = readerCurrencies["Name"].ToString();
                            currency[counter].Abbreviation = readerCurrencies["Abbreviation"].ToString();
                            // Flag and number columns are converted from their string form, so
                            // they must be non-null. A NULL reads as an empty string, which
                            // Convert.ToBoolean and ToInt16 reject with a FormatException rather
                            // than a SqlException.
                            currency[counter].Suffix = Convert.ToBoolean(readerCurrencies["Suffix"].ToString());
                            currency[counter].Decimals = Convert.ToInt16(readerCurrencies["Decimals"].ToString());
                            currency[counter].Round = Convert.ToDouble(readerCurrencies["Round"].ToString());
                            currency[counter].Divider = Convert.ToBoolean(readerCurrencies["Divider"].ToString());
                            currency[counter].StringDivider = readerCurrencies["StringDivider"].ToString();
                            currency[counter].UseInternational = Convert.ToBoolean(readerCurrencies["UseInternational"].ToString());
                            currency[counter].UseAbbreviation = Convert.ToBoolean(readerCurrencies["UseAbbreviation"].ToString());
                            currency[counter].Ignore = Convert.ToDouble(readerCurrencies["Ignore"].ToString());
                            currency[counter].Redebit = Convert.ToDouble(readerCurrencies["Redebit"].ToString());
                            currency[counter].RoundUp = Convert.ToBoolean(readerCurrencies["RoundUp"].ToString());
                            currency[counter].RoundDown = Convert.ToBoolean(readerCurrencies["RoundDown"].ToString());
                            currency[counter].Default = Convert.ToBoolean(readerCurrencies["DefaultCurrency"].ToString());

                            //next row in database read
                            counter++;
                        }
                    }
                }
                catch (SqlException exSql)
                {
                    // A failed data query leaves the freshly created default entries in place, not
                    // the previous currencies.
                    SqlExceptionError(exSql);
                }
                finally
                {
                    myConnection.Close();
                }
            }
            #endregion
        }

		#region Load settings
		/// <summary>
		/// Loads setting from the database
		/// </summary>
		private void LoadDatabaseSettings()
		{
            // Reads one active Settings row into the form's number ranges, price group names,
            // reminder options and file options. When no active row exists, built-in defaults
            // (mostly 1 for minimums and increments) are used instead. An SQL error leaves every
            // field exactly as it was.
            Int32 counter;
			SqlDataReader readerSettings;			
			SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

			try
			{
				SqlCommand myCommand = new SqlCommand();
				myCommand.Connection = myConnection;
				myCommand.CommandType = CommandType.Text;

				String SQLString = "";
				// TOP 1 takes a single row if several are active. With no ORDER BY, the server
				// decides which one.
				SQLString = "SELECT TOP 1 " +
				"CustomerNumberMin," +
				"CustomerNumberIncrement," +
				"CustomerNumberGenerate," +
				"TicketNumberMin," +
				"TicketNumberIncrement," +
				"PriceGroupName1," +
				"PriceGroupName2," +
				"PriceGroupName3," +
				"PriceGroupName4," +
				"PriceGroupName5," +
				"OrderNumberMin," +
				"OrderNumberIncrement," +
				"OrderNumberUseSeparate," +
				"OrderAgreementNumberMin," +
				"OrderAgreementNumberIncrement," +
				"OrderFeeNumberMin," +
				"OrderFeeNumberIncrement," +
				"BillNumberMin," +
				"BillNumberIncrement," +
				"CreditBillNumberMin," +
				"CreditBillNumberIncrement," +
				"BillRemindMax," +
				"BillRemindFee," +
				"BillRemindMaxOneFee," +
				"BillRemindRebill," +
				"BillRemindUpdate," +
				"BillRemindUpdateDescription," +
				"NoteFileOption," +
				"NoteFileFolder," +
				"CustomerFileOption," +
				"CustomerFileFolder" +
				" FROM Settings" +
				" WHERE " +
				" Active = 'True'";


				myCommand.CommandText = String.Format(SQLString, this.Name);

				myConnection.Open();
				readerSettings = myCommand.ExecuteReader();

				if (readerSettings.HasRows == true)
				{
                    readerSettings.Read();

                    minimumCustomerNumber = Convert.ToInt64(readerSettings["CustomerNumberMin"].ToString());
                    increamentCustomerNumber = Convert.ToInt32(readerSettings["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(readerSettings["CustomerNumberGenerate"].ToString());

                    minimumTicketNumber = Convert.ToInt64(readerSettings["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(readerSettings["TicketNumberIncrement"].ToString());

                    #region create master array for Pricegroups
                    // The priceGroup array is always rebuilt with five fresh entries, one for each
                    // PriceGroupName column, before any names are assigned.
                    if (this.priceGroup != null)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception ex) { }
                    }
                    this.priceGroup = new PriceGroup[5];

                    for (counter = 0; counter < this.priceGroup.Length; counter++)
                    {
                        this.priceGroup[counter] = new PriceGroup();
                    }
                    #endregion
                    priceGroup[0].Name = readerSettings["PriceGroupName1"].ToString();
                    priceGroup[1].Name = readerSettings["PriceGroupName2"].ToString();
                    priceGroup[2].Name = readerSettings["PriceGroupName3"].ToString();
                    priceGroup[3].Name = readerSettings["PriceGroupName4"].ToString();
                    priceGroup[4].Name = readerSettings["PriceGroupName5"].ToString();
                    // Only the first price group is guaranteed a name: a blank first name becomes
                    // "1", while the other four may stay empty.
                    if (priceGroup[0].Name.Trim() == "") { priceGroup[0].Name = "1"; }

                    minimumOrderNumber = Convert.ToInt64(readerSettings["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(readerSettings["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(readerSettings["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(readerSettings["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(readerSettings["OrderAgreementNumberIncrement"].ToString());
                    minimumFeeNumber = Convert.ToInt64(readerSettings["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(readerSettings["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(readerSettings["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(readerSettings["BillNumberIncrement"].ToString());
                    minimumCreditBillNumber = Convert.ToInt64(readerSettings["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(readerSettings["CreditBillNumberIncrement"].ToString());
                    // Reminder values are read as Int32 and narrowed to Int16 by a cast. In an
                    // unchecked context a value above 32767 wraps, so 40000 would become -25536.
                    maxBillRemind = (Int16)Convert.ToInt32(readerSettings["BillRemindMax"].ToString());
                    feeBillRemind = (Int16)Convert.ToInt32(readerSettings["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(readerSettings["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(readerSettings["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(readerSettings["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    strUpdateFeeDescription = readerSettings["BillRemindUpdateDescription"].ToString();

                    // The note and customer file settings are only assigned when a row is found.
                    // The default branch below leaves these four fields unchanged.
                    noteFileOption = Convert.ToInt16(readerSettings["NoteFileOption"].ToString());
                    noteFileFolder = readerSettings["NoteFileFolder"].ToString();
                    customerFileOption = Convert.ToInt16(readerSettings["CustomerFileOption"].ToString());
                    customerFileFolder = readerSettings["CustomerFileFolder"].ToString();
				}
				else
				{
					//default values	
					//=========================================
					minimumCustomerNumber = 1;
					increamentCustomerNumber = 1;
					generateCustomerNumber = false;

					minimumTicketNumber = 1;
					increamentTicketNumber = 1;

                    #region create master array for Pricegroups
                    if (this.priceGroup != null)
                    {
                        try
                        {
                            this.priceGroup = null;
                        }
                        catch (Exception ex) { }
                    }
                    // Same rebuild as in the found branch, so priceGroup holds five non-null
                    // entries either way.
                    this.priceGroup = new PriceGroup[5];

                    for (counter = 0; counter < this.priceGroup.Length; counter++)
                    {
                        this.priceGroup[counter] = new PriceGroup();
                    }
                    #endregion
                    //PriceGroups
                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";
                    
                    //Order numbers
                    minimumOrderNumber = 1;
					increamentOrderNumber = 1;
					// Separate order numbering defaults to on, while every other flag in this
					// branch defaults to off.
					separateOrderNumber = true;
					minimumAgreementNumber = 1;
					increamentAgreementNumber = 1;
					minimumFeeNumber = 1;
					increamentFeeNumber = 1;
					
                    //Invoice numbers
                    minimumBillNumber = 1;
					increamentBillNumber = 1;
                    minimumCreditBillNumber = 1;
                    increamentCreditBillNumber = 1;
                    maxBillRemind = 1;
						feeBillRemind = 1;
                    maxOneBillRemind = false;
                    boolRebillRees = false;
                    boolUpdateFeeDescription = false;
                    if (strUpdateFeeDescription == null) { strUpdateFeeDescription = ""; }
                    strUpdateFeeDescription = "";
                }
			}
			catch(SqlException exSql)
			{
				SqlExceptionError(exSql);
			}
			finally
			{
				myConnection.Close();
			}
		}
		#endregion

        /// <summary>
        /// Counts rows in a table through its key column, which must be named the table name
        /// followed by ID, filtered by a raw SQL condition. Returns -1 on SQL error. Example: table
        /// "Bill" with conditions "Active = 'True'" runs SELECT COUNT (Bill.BillID) AS 'COUNT' FROM
        /// Bill WHERE Active = 'True'.
        /// </summary>
        private Int64 CountRowsInTable(String table, String conditions) {
            SqlDataReader readerRows;

            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);
            Int64 iResult = -1;

            try
            {

                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                String SQLString = "";
                // Table and conditions go into the text as given. Because WHERE is always emitted,
                // conditions must be a complete, non-empty predicate. It also must not contain
                // braces, since the text then passes through String.Format.
                SQLString = "SELECT " +
                " COUNT (" + table + "." + table + "ID) AS 'COUNT'" +
                " FROM " + table +
                " WHERE " + conditions;
                myCommand1.CommandText = String.Format(SQLString, this.Name);

                myConnection.Open();
                readerRows = myCommand1.ExecuteReader();

                if (readerRows.HasRows == true)
                {
                    readerRows.Read();
                    // The count is parsed as Int32 and widened to the Int64 result. COUNT always
                    // yields one row, so the initial -1 survives only on the error path.
                    iResult = Convert.ToInt32(readerRows["COUNT"].ToString());
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return -1;
            }
            finally
            {
                myConnection.Close();
            }
            return iResult;
        }

        #region CopyPost
        /// <summary>
        /// Copy all agreement post from order to the invoice. Search string exemple: AND AgreementPost.AgreementPostID = '" + agreementID + "'");
        /// </summary>
        /// <param name="searchString"></param>
        private void CopyAgreementPostToBill(String searchString, String newBillID)
        {
            // Copies one active agreement post that matches searchString onto bill newBillID. The
            // copy is a new active AgreementPost row with a fresh post number, the current time
            // and the logged-in user. Only the first matching row is copied; if none matches or
            // the lookup fails, nothing is inserted.
            SqlDataReader sqlReader;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            String OrderAgreementID;
            String TemplateAgreementID;
            String Amount, Price; ;
            String Discount;
            String VatText;
            String VatPercent;
            String Length;
            String BillIntervall;
            String BillIntervallDays;
            String Description;
            String StartDate;
            String BillDate;

            OrderAgreementID = "";
            TemplateAgreementID = "";
            Amount = Price = "";
            Discount = "";
            VatText = "";
            VatPercent = "";
            Length = "";
            BillIntervall = "";
            BillIntervallDays = "";
            Description = "";
            StartDate = "";
            BillDate = "";

            // The new post number is requested before the source row is looked up, so it is
            // fetched even when nothing ends up being copied.
            String NewPostNumber = GetNewPostNumber();

            //hämta information i ordern
            #region Get information from order
            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                String SQLString = "";
                // searchString is appended directly after the Active condition, so it must start
                // with a connective such as " AND ...", as in the summary's example. An empty
                // string matches every active agreement post, of which only the first is read.
                SQLString = "SELECT " +
                "AgreementPost.OrderAgreementID," +
                "AgreementPost.TemplateAgreementID," +
                "AgreementPost.Amount," +
                "AgreementPost.Price," +
                "AgreementPost.Discount," +
                "AgreementPost.Length," +
                "AgreementPost.BillIntervall," +
                "AgreementPost.BillIntervallDays," +
                "AgreementPost.Description,"+
                "AgreementPost.StartDate,"+
                "AgreementPost.BillDate,"+
                "AgreementPost.VatPercent," +
                "AgreementPost.VatText" +
                " FROM AgreementPost" +
                " WHERE " +
                "AgreementPost.Active = 'True'" + searchString;

                myCommand1.CommandText = String.Format(SQLString, this.Name);

                myConnection.Open();
                sqlReader = myCommand1.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    // All columns are kept in their ToString form and written back as strings, so
                    // values round-trip through text rather than through their typed values.
                    OrderAgreementID = sqlReader["OrderAgreementID"].ToString();
                    TemplateAgreementID = sqlReader["TemplateAgreementID"].ToString();
                    Amount = sqlReader["Amount"].ToString();
                    Price = sqlReader["Price"].ToString();
                    Discount = sqlReader["Discount"].ToString();
                    VatText = sqlReader["VatText"].ToString();
                    VatPercent = sqlReader["VatPercent"].ToString();
                    Length = sqlReader["Length"].ToString();
                    BillIntervall = sqlReader["BillIntervall"].ToString();
                    BillIntervallDays = sqlReader["BillIntervallDays"].ToString();
                    Description = sqlReader["Description"].ToString();
                    StartDate = sqlReader["StartDate"].ToString();
                    BillDate = sqlReader["BillDate"].ToString();
                }
                else
                {
                    // No matching post: return without inserting anything for newBillID.
                    return;
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            // dateNow is captured once after the lookup, so DateCreated and DateModified of the
            // copy get the same value.
            DateTime dateNow = DateTime.Now;

            #region Create agreement post on ticket
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                String SQLString = "";

                // The copy is a fresh row: Active is True, BillID points at the target bill, and
                // OrderAgreementID and TemplateAgreementID are carried over from the source row.
                SQLString = "INSERT INTO [AgreementPost] " +
                "([Active]," +
                "[BillID]," +
                "[OrderAgreementID]," +
                "[TemplateAgreementID]," +
                "[Number]," +
                "[Amount]," +
                "[Price]," +
                "[Discount]," +
                "[VatText]," +
                "[VatPercent]," +
                "[Length]," +
                "[BillIntervall]," +
                "[BillIntervallDays]," +
                "[Description]," +
                "[StartDate]," +
                "[BillDate]," +
                "[DateCreated]," +
                "[DateModified]," +
                "[UserCreated]," +
                "[UserModified]" +
                ") VALUES(" +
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
                "@BillDate, " +
                "@DateCreated, " +
                "@DateModified, " +
                "@UserCreated, " +
                "@UserModified)";

                myCommand.CommandText = String.Format(SQLString, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderAgreementID", OrderAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", TemplateAgreementID);
                myCommand.Parameters.AddWithValue("@Number", NewPostNumber ?? "");
                // Decimal commas are swapped for dots, so a culture-formatted value such as
                // "12,50" reaches the server as "12.50". VatText, Description and the date strings
                // are passed exactly as read.
                myCommand.Parameters.AddWithValue("@Amount", Amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", Discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", VatText);
                myCommand.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", Length.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", BillIntervall.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", BillIntervallDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", Description);
                myCommand.Parameters.AddWithValue("@StartDate", StartDate);
                myCommand.Parameters.AddWithValue("@BillDate", BillDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                // The copy is recorded as created and modified by the logged-in user, not by
                // whoever created the source post.
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();
                // ExecuteReader runs the INSERT. The returned reader is never read, and it ends
                // when the connection is closed in finally.
                SqlDataReader reader = myCommand.ExecuteReader();

            }
            catch (SqlException exSql)
            {
                // An insert error is reported but not rethrown, so the caller cannot tell a failed
                // copy from a successful one.
                SqlExceptionError(exSql);
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
        }

        /// <summary>
        /// Copy all service post from order to the invoice. Search string exemple: AND ServicePost.ServicePostID = '" + ServicePostID + "'");
        /// </summary>
        /// <param name="searchString"></param>
        private void CopyServicePostToBill(String searchString, String newBillID)
        {
            // Same copy flow as for agreement posts, applied to ServicePost: one active matching
            // row is read, then re-inserted against newBillID with a new post number. Service
            // posts have no length, billing interval or start date to carry over.
            SqlDataReader sqlReader;
            SqlConnection myConnection = new SqlConnection();
            myConnection = ConnectToDatabase(databaseConnection2);

            String OrderServiceID;
            String TemplateServiceID;
            String Amount, Price; ;
            String Discount;
            String VatText;
            String VatPercent;
            String Description;
            String BillDate;

            OrderServiceID = "";
            TemplateServiceID = "";
            Amount = Price = "";
            Discount = "";
            VatText = "";
            VatPercent = "";
            Description = "";
            BillDate = "";

            // As with agreement posts, the number is fetched before knowing whether a source row
            // exists.
            String NewPostNumber = GetNewPostNumber();

            //hämta information i ordern
            #region Get information from order
            try
            {
                SqlCommand myCommand1 = new SqlCommand();
                myCommand1.Connection = myConnection;
                myCommand1.CommandType = CommandType.Text;

                String SQLString = "";
                // searchString follows "Active = 'True'" directly and must start with AND; the
                // summary's example filters on ServicePost.ServicePostID.
                SQLString = "SELECT " +
                "ServicePost.OrderServiceID," +
                "ServicePost.TemplateServiceID," +
                "ServicePost.Amount," +
                "ServicePost.Price," +
                "ServicePost.Discount," +
                "ServicePost.Description," +
                "ServicePost.BillDate," +
                "ServicePost.VatPercent," +
                "ServicePost.VatText" +
                " FROM ServicePost" +
                " WHERE " +
                "ServicePost.Active = 'True'" + searchString;

                myCommand1.CommandText = String.Format(SQLString, this.Name);

                myConnection.Open();
                sqlReader = myCommand1.ExecuteReader();

                if (sqlReader.HasRows == true)
                {
                    sqlReader.Read();
                    OrderServiceID = sqlReader["OrderServiceID"].ToString();
                    TemplateServiceID = sqlReader["TemplateServiceID"].ToString();
                    Amount = sqlReader["Amount"].ToString();
                    Price = sqlReader["Price"].ToString();
                    Discount = sqlReader["Discount"].ToString();
                    VatText = sqlReader["VatText"].ToString();
                    VatPercent = sqlReader["VatPercent"].ToString();
                    Description = sqlReader["Description"].ToString();
                    BillDate = sqlReader["BillDate"].ToString();
                }
                else
                {
                    // Nothing matched: no service post is created for the bill.
                    return;
                }
            }
            catch (SqlException exSql)
            {
                SqlExceptionError(exSql);
                return;
            }
            finally
            {
                myConnection.Close();
            }
            #endregion

            // One timestamp serves both DateCreated and DateModified of the copy.
            DateTime dateNow = DateTime.Now;

            #region Create service post on ticket
            try
            {
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = myConnection;
                myCommand.CommandType = CommandType.Text;

                String SQLString = "";

                SQLString = "INSERT INTO [ServicePost] " +
                "([Active]," +
                "[BillID]," +
                "[OrderServiceID]," +
                "[TemplateServiceID]," +
                "[Number]," +
                "[Amount]," +
                "[Price]," +
                "[Discount]," +
                "[VatText]," +
                "[VatPercent]," +
                "[Description]," +
                "[BillDate]," +
                "[DateCreated]," +
                "[DateModified]," +
                "[UserCreated]," +
                "[UserModified]" +
                ") VALUES(" +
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
                "@BillDate, " +
                "@DateCreated, " +
                "@DateModified, " +
                "@UserCreated, " +
                "@UserModified)";

                myCommand.CommandText = String.Format(SQLString, this.Name);
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? "");
                myCommand.Parameters.AddWithValue("@OrderServiceID", OrderServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", TemplateServiceID);
                myCommand.Parameters.AddWithValue("@Number", NewPostNumber ?? "");
                // Numeric fields get the same comma-to-dot conversion as agreement posts before
                // being sent to the server.
                myCommand.Parameters.AddWithValue("@Amount", Amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", Price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", Discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", VatText);
                myCommand.Parameters.AddWithValue("@VatPercent", VatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", Description);
                myCommand.Parameters.AddWithValue("@BillDate", BillDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dateNow));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dateNow));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? "");
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? "");

                myConnection.Open();
                SqlDataReader reader = myCommand.ExecuteReader();

            }
            catch (SqlException exSql)
            {
                // Errors are reported but not rethrown, so the caller receives no signal that the
                // copy failed.
                SqlExceptionError(exSql);
            }
            finally
            {
                myConnection.Close();
            }
            #endregion
        }
        #endregion
	}
}
