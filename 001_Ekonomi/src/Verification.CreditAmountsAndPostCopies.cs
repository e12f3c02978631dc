/*
 * Totals the posts on a credit bill, reloads the currency table and the settings row into fields,
 * counts rows in a table, and copies one agreement or service post onto a new bill. Each method
 * gets a connection from ConnectToDatabase(databaseConnection2), opens it for each query and
 * closes it in a finally block, so several queries in one method run one after another on the same
 * connection object. SQL errors go to SqlExceptionError and become a neutral result: 0, -1 or an
 * early return. The copy methods take a post number from GetNewPostNumber and stamp new rows with
 * loggedInUser and the current time.
 */
using System;
using System.Data.Sql;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Net.Mail;
using System.Data;
using System.Security.Principal;

namespace Ekonomi
{
    public partial class Verification
    {

        // type: 1=VatAmount, 2=PriceAmount 3=TotalAmount 4=Antal.
        private double GetCreditBillAmount(string creditBillID, string number, short type, string currency)
        {
            // When neither a credit bill ID nor a bill number is given there is nothing to look
            // up, so every type returns 0 without touching the database.
            if (creditBillID.Trim() == "" && number.Trim() == "")
            {
                return 0;
            }

            SqlConnection sqlServerConnection;
            SqlDataReader myReader;
            double amount;
            // Running totals shared by all three queries below, so the result for one credit bill
            // covers its agreement, service and fee posts together.
            double vatAmount = 0;
            double priceAmount = 0;
            double totalAmount = 0;
            double numberOfPosts = 0;

            // The same connection object is opened and closed once per post table; each finally
            // block closes it so the next Open can succeed.
            sqlServerConnection = ConnectToDatabase(databaseConnection2);

            // The caller's value is kept here because the parameter is reused below to hold the
            // SQL filter fragment. Example: "SEK" leaves currencyValue "SEK" and turns currency
            // into the AND clause. A null currency also differs from string.Empty, so the clause
            // is still used and @Currency is bound to an empty string.
            string currencyValue = currency ?? string.Empty;
            if (currency != string.Empty)
            {
                // From here on, currency != string.Empty means the currency filter is in use. The
                // fragment is appended only to the bill-number queries.
                currency = " AND CreditBill.Currency = @Currency";
            }

            //AgreementPost, CreditAgreementPost
            try
            {
                // The command text starts as this object's ToString() and is replaced before the
                // command runs.
                using (SqlCommand myCommand = new SqlCommand(ToString(), sqlServerConnection))
                {

                    myCommand.CommandType = System.Data.CommandType.Text;

                    string myQuery = "SELECT ";
                    myQuery += "AgreementPost.Amount,";
                    myQuery += "AgreementPost.Price,";
                    myQuery += "AgreementPost.Discount,";
                    myQuery += "AgreementPost.Length,";
                    myQuery += "AgreementPost.BillIntervall,";
                    myQuery += "AgreementPost.BillIntervallDays,";
                    myQuery += "AgreementPost.VatPercent";

                    // A non-empty credit bill ID takes precedence: post rows are matched directly
                    // on CreditBillID, and number and currency are ignored. Otherwise the query
                    // joins through CreditBill to find an active bill by BillNumber.
                    if (creditBillID != string.Empty)
                    {
                        myQuery += " FROM AgreementPost,CreditAgreementPost WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = @CreditBillID";
                        myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                    }
                    else
                    {
                        // Only rows that are active in all three tables count. Because the bill is
                        // found by number, the posts of every active credit bill with that number
                        // (and currency, if given) are summed together.
                        myQuery += " FROM AgreementPost, CreditAgreementPost, CreditBill WHERE AgreementPost.Active = 'True' AND CreditAgreementPost.Active = 'True' AND CreditAgreementPost.AgreementPostID = AgreementPost.AgreementPostID AND CreditAgreementPost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                        myCommand.Parameters.AddWithValue("@Number", number);
                        if (currency != string.Empty)
                        {
                            myCommand.Parameters.AddWithValue("@Currency", currencyValue);
                        }
                    }

                    // The query holds no {0} placeholder, so string.Format returns the text as
                    // built; the values travel in the parameters added above.
                    myCommand.CommandText = string.Format(myQuery, this.Name);

                    sqlServerConnection.Open();
                    // The reader is not closed separately; closing the connection in finally ends
                    // it before the next block opens the connection again.
                    myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            short billIntervallDays = System.Convert.ToInt16(myReader["BillIntervallDays"].ToString());
                            DateTime fromDate = new DateTime();
                            // The net amount of an agreement line comes from
                            // CalculateAgreementPrice, given price, quantity, discount, billing
                            // interval and interval days. The three sums below are all derived
                            // from that net figure.
                            amount = CalculateAgreementPrice(System.Convert.ToDouble(myReader["Price"].ToString()), System.Convert.ToDouble(myReader["Amount"].ToString()), System.Convert.ToDouble(myReader["Discount"].ToString()), System.Convert.ToDouble(myReader["BillIntervall"].ToString()), System.Convert.ToDouble(myReader["BillIntervallDays"].ToString()));

                            priceAmount = priceAmount + amount;
                            // Worked example: net 200 at VatPercent 25 adds 200 to priceAmount,
                            // (25 + 100) / 100 * 200 = 250 to totalAmount and 25 * 200 / 100 = 50
                            // to vatAmount. Total therefore equals net plus VAT.
                            totalAmount = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * amount + totalAmount;
                            vatAmount = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) * amount) / 100) + vatAmount;
                            // Counted once per post row across all three tables; this is the
                            // figure returned for type 4.
                            numberOfPosts += 1;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // Any SQL error ends the whole calculation with 0. Sums already gathered are
                // discarded, so the caller cannot tell this result from a bill with no posts.
                SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                sqlServerConnection.Close();
            }

            //ServicePost, CreditServicePost
            try
            {
                using (SqlCommand myCommand = new SqlCommand(ToString(), sqlServerConnection))
                {

                    myCommand.CommandType = System.Data.CommandType.Text;

                    string myQuery = "SELECT ";
                    myQuery += "ServicePost.Amount,";
                    myQuery += "ServicePost.Price,";
                    myQuery += "ServicePost.Discount,";
                    myQuery += "ServicePost.VatPercent";

                    // The same ID-or-number choice as for agreement posts, so all three queries
                    // select posts of the same credit bill or bills.
                    if (creditBillID != string.Empty)
                    {
                        myQuery += " FROM ServicePost,CreditServicePost WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = @CreditBillID";
                        myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                    }
                    else
                    {
                        myQuery += " FROM ServicePost, CreditServicePost, CreditBill WHERE ServicePost.Active = 'True' AND CreditServicePost.Active = 'True' AND CreditServicePost.ServicePostID = ServicePost.ServicePostID AND CreditServicePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                        myCommand.Parameters.AddWithValue("@Number", number);
                        if (currency != string.Empty)
                        {
                            myCommand.Parameters.AddWithValue("@Currency", currencyValue);
                        }
                    }

                    myCommand.CommandText = string.Format(myQuery, this.Name);

                    sqlServerConnection.Open();
                    myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // Service posts have no billing interval. Their net is price times
                            // quantity, reduced by the discount percent. Example: Price 100,
                            // Amount 3, Discount 10 gives 300, then (100 - 10) / 100 * 300 = 270.
                            double dummyPrice = System.Convert.ToDouble(myReader["Price"].ToString()) * System.Convert.ToDouble(myReader["Amount"].ToString());
                            amount = ((100 - System.Convert.ToDouble(myReader["Discount"].ToString())) / 100) * dummyPrice;
                            priceAmount = priceAmount + amount;
                            // The VAT split is the same as for agreement posts, applied to the
                            // discounted service net.
                            totalAmount = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * amount + totalAmount;
                            vatAmount = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) * amount) / 100) + vatAmount;
                            numberOfPosts += 1;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // A failure here returns 0 even though agreement posts were already summed.
                SqlExceptionError(ex);
                return 0;
            }
            finally
            {
                sqlServerConnection.Close();
            }

            //FeePost, CreditFeePost
            try
            {
                using (SqlCommand myCommand = new SqlCommand(ToString(), sqlServerConnection))
                {

                    myCommand.CommandType = System.Data.CommandType.Text;

                    string myQuery = "SELECT ";
                    myQuery += "FeePost.Price,";
                    myQuery += "FeePost.VatPercent";

                    if (creditBillID != string.Empty)
                    {
                        // Fee posts join on FeePostID in the same way. The currency fragment again
                        // applies only when the bill is found by number.
                        myQuery += " FROM FeePost,CreditFeePost WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = @CreditBillID";
                        myCommand.Parameters.AddWithValue("@CreditBillID", creditBillID);
                    }
                    else
                    {
                        myQuery += " FROM FeePost, CreditFeePost, CreditBill WHERE FeePost.Active = 'True' AND CreditFeePost.Active = 'True' AND CreditFeePost.FeePostID = FeePost.FeePostID AND CreditFeePost.CreditBillID = CreditBill.CreditBillID AND CreditBill.BillNumber = @Number AND CreditBill.Active = 'True'" + currency;
                        myCommand.Parameters.AddWithValue("@Number", number);
                        if (currency != string.Empty)
                        {
                            myCommand.Parameters.AddWithValue("@Currency", currencyValue);
                        }
                    }

                    myCommand.CommandText = string.Format(myQuery, this.Name);

                    sqlServerConnection.Open();
                    myReader = myCommand.ExecuteReader();

                    if (myReader.HasRows)
                    {
                        while (myReader.Read())
                        {
                            // Fee posts carry only a price, which is taken as the net amount with
                            // no quantity or discount.
                            amount = System.Convert.ToDouble(myReader["Price"].ToString());
                            priceAmount = priceAmount + amount;
                            totalAmount = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) + 100) / 100) * amount + totalAmount;
                            vatAmount = ((System.Convert.ToDouble(myReader["VatPercent"].ToString()) * amount) / 100) + vatAmount;
                            numberOfPosts += 1;
                        }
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
                sqlServerConnection.Close();
            }

            // Any type outside 1 to 4 falls through to 0, the same value an empty or failed lookup
            // gives.
            if (type == 1)
            {
                return vatAmount;
            }
            else if (type == 2)
            {
                return priceAmount;
            }
            else if (type == 3)
            {
                return totalAmount;
            }
            else if (type == 4)
            {
                return numberOfPosts;
            }
            else
            {
                return 0;
            }
        }

        private double GetCreditBillAmount(string creditBillID, string number, short type)
        {
            // Passing string.Empty keeps the currency clause out of the bill-number queries, so
            // credit bills of every currency with that number are summed.
            return GetCreditBillAmount(creditBillID, number, type, string.Empty);
        }

        private void UpdateCurrenciesFromDatabase()
        {
            SqlConnection sqlServerConnection;
            SqlDataReader myReader;
            int counter;

            sqlServerConnection = ConnectToDatabase(databaseConnection2);

            System.Data.SqlClient.SqlCommand myCommand = null;
            SqlDataReader myReader2 = null;

            //Check if the table has been updated since last time
            if (currency != null)
            {
                // A non-empty array means currencies were loaded before, and then the reload runs
                // only if some row changed recently. A null or empty array always goes straight to
                // a full load.
                if (currency.Length > 0)
                {
                    try
                    {
                        myCommand = new System.Data.SqlClient.SqlCommand();
                        myCommand.Connection = sqlServerConnection;
                        myCommand.CommandType = System.Data.CommandType.Text;
                        string myQuery = "";
                        // The window is the last eight hours on the local clock. At 14:00, any
                        // Currency row with DateModified after 06:00 the same day triggers a
                        // reload; older changes are not picked up while the array is already
                        // filled.
                        DateTime dtCurDate = DateTime.Now.AddHours(-8);

                        // Only the existence of a row matters, so TOP 1 is enough. The text from
                        // ConvertToSqlDateTime is placed between quotes in the statement.
                        myQuery = "SELECT TOP 1  CurrencyID FROM Currency WHERE  DateModified > '" + ConvertToSqlDateTime(dtCurDate) + "' ";

                        myCommand.CommandText = string.Format(myQuery, this.Name);

                        sqlServerConnection.Open();
                        myReader2 = myCommand.ExecuteReader();

                        int modifiedCurrenciesCounter = 0;


                        // A hit leaves the try block and continues to the full reload below. No
                        // hit means nothing changed, so the current array is kept.
                        if (myReader2.HasRows)
                        {
                            myReader2.Read();
                        }
                        else
                        {
                            // The connection is closed here and again in finally; closing an
                            // already closed SqlConnection does nothing. The early return keeps
                            // the existing array.
                            sqlServerConnection.Close();
                            return;
                        }
                    }
                    catch (SqlException ex)
                    {
                        SqlExceptionError(ex);
                        // A failed check also returns early and leaves the old array in place.
                        return;
                    }
                    finally
                    {
                        sqlServerConnection.Close();
                    }
                }
            }

            counter = 0;

            //Calculate total number of currencies for the database
            try
            {
                using (myCommand = new System.Data.SqlClient.SqlCommand())
                {

                    myCommand.Connection = sqlServerConnection;
                    myCommand.CommandType = System.Data.CommandType.Text;
                    string myQuery = "";

                    // The count sizes the array. It uses the same Active filter as the load query
                    // below, so both see the same set of rows.
                    myQuery = "SELECT COUNT (CurrencyID) AS 'COUNT' FROM Currency WHERE Active = 'True'";

                    myCommand.CommandText = string.Format(myQuery, this.Name);

                    sqlServerConnection.Open();
                    myReader2 = myCommand.ExecuteReader();

                    if (myReader2.HasRows)
                    {
                        myReader2.Read();
                        // COUNT returns one row even for an empty table, so counter becomes the
                        // number of active currencies, possibly 0.
                        counter = Convert.ToInt32(myReader2["COUNT"].ToString());
                    }
                    else
                    {
                        counter = 0;
                    }
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // If counting fails, the method stops before the field is replaced, so the earlier
                // currencies stay in use.
                return;
            }
            finally
            {
                sqlServerConnection.Close();
            }

            try
            {
                currency = null;
            }
            catch (Exception ex)
            {
            }

            // The array is replaced outright. With a count of 0 it is empty and the load query
            // below is skipped.
            currency = new Currencies[counter];


            //Create a new currency class for each item in the mandatory Currency 
            counter = 0;
            // Each slot gets a new object first, so the reader loop can set properties directly,
            // and any slot the loop does not reach stays a default Currencies.
            while (counter < currency.Length)
            {
                currency[counter] = new Currencies();
                counter = counter + 1;
            }

            if (currency.Length != 0)
            {
                try
                {
                    using (myCommand = new System.Data.SqlClient.SqlCommand())
                    {
                        myCommand.Connection = sqlServerConnection;
                        myCommand.CommandType = System.Data.CommandType.Text;
                        string myQuery = "";

                        // The SELECT names no order, so a currency's index in the array is not
                        // fixed between reloads.
                        myQuery = "SELECT International,Name,Abbreviation,Suffix,Decimals,Round,RoundUp,RoundDown,DefaultCurrency,Divider,StringDivider,UseInternational,UseAbbreviation,Ignore,Redebit FROM Currency WHERE " + " Active = 'True'";

                        myCommand.CommandText = string.Format(myQuery, this.Name);

                        sqlServerConnection.Open();
                        myReader = myCommand.ExecuteReader();

                        counter = 0;

                        if (myReader.HasRows)
                        {
                            // The counter bound protects against rows added between the COUNT and
                            // this SELECT: extra rows are ignored rather than written past the end
                            // of the array. If fewer rows arrive, default entries remain at the
                            // end.
                            while (myReader.Read() && counter < currency.Length)
                            {
                                currency[counter].International = myReader["International"].ToString();
                                currency[counter].Name = myReader["Name"].ToString();
                                currency[counter].Abbreviation = myReader["Abbreviation"].ToString();
                                // Bit columns come back as "True" or "False" text, which
                                // Convert.ToBoolean parses. A NULL becomes an empty string and
                                // makes the conversion throw FormatException, which the
                                // SqlException handler below does not catch.
                                currency[counter].Suffix = Convert.ToBoolean(myReader["Suffix"].ToString());
                                currency[counter].Decimals = Convert.ToInt16(myReader["Decimals"].ToString());
                                currency[counter].Round = Convert.ToDouble(myReader["Round"].ToString());
                                currency[counter].Divider = Convert.ToBoolean(myReader["Divider"].ToString());
                                currency[counter].StringDivider = myReader["StringDivider"].ToString();
                                currency[counter].UseInternational = Convert.ToBoolean(myReader["UseInternational"].ToString());
                                currency[counter].UseAbbreviation = Convert.ToBoolean(myReader["UseAbbreviation"].ToString());
                                currency[counter].Ignore = Convert.ToDouble(myReader["Ignore"].ToString());
                                currency[counter].Redebit = Convert.ToDouble(myReader["Redebit"].ToString());
                                currency[counter].RoundUp = Convert.ToBoolean(myReader["RoundUp"].ToString());
                                currency[counter].RoundDown = Convert.ToBoolean(myReader["RoundDown"].ToString());
                                // The DefaultCurrency column is stored in the Default property.
                                currency[counter].Default = Convert.ToBoolean(myReader["DefaultCurrency"].ToString());

                                counter = counter + 1;
                            }
                        }
                    }
                }
                catch (SqlException ex)
                {
                    // If loading fails, the newly sized array keeps the entries filled before the
                    // error, and the remaining slots stay default objects.
                    SqlExceptionError(ex);
                }
                finally
                {
                    sqlServerConnection.Close();
                }
            }
        }

        private void LoadDatabaseSettings()
        {
            SqlConnection sqlServerConnection;
            SqlDataReader myReader;

            sqlServerConnection = ConnectToDatabase(databaseConnection2);

            System.Data.SqlClient.SqlCommand myCommand = null;
            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = sqlServerConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string myQuery = "";

                // TOP 1 has no ORDER BY, so when several settings rows are active the server
                // decides which one is used.
                myQuery = "SELECT TOP 1 CustomerNumberMin,CustomerNumberIncrement,CustomerNumberGenerate,TicketNumberMin,TicketNumberIncrement,PriceGroupName1,PriceGroupName2,PriceGroupName3,PriceGroupName4,PriceGroupName5,OrderNumberMin,OrderNumberIncrement,OrderNumberUseSeparate,OrderAgreementNumberMin,OrderAgreementNumberIncrement,OrderFeeNumberMin,OrderFeeNumberIncrement,BillNumberMin,BillNumberIncrement,CreditBillNumberMin,CreditBillNumberIncrement,BillRemindMax,BillRemindFee,BillRemindMaxOneFee,BillRemindRebill,BillRemindUpdate,BillRemindUpdateDescription,NoteFileOption,NoteFileFolder,CustomerFileOption,CustomerFileFolder FROM Settings WHERE Active = 'True'";

                myCommand.CommandText = string.Format(myQuery, this.Name);

                sqlServerConnection.Open();
                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();

                    //Customers
                    minimumCustomerNumber = Convert.ToInt64(myReader["CustomerNumberMin"].ToString());
                    // Minimum and increment pairs define each number series; the increment is read
                    // as Int32 while the minimum is Int64.
                    increamentCustomerNumber = Convert.ToInt32(myReader["CustomerNumberIncrement"].ToString());
                    generateCustomerNumber = Convert.ToBoolean(myReader["CustomerNumberGenerate"].ToString());

                    //Tickets
                    minimumTicketNumber = Convert.ToInt64(myReader["TicketNumberMin"].ToString());
                    increamentTicketNumber = Convert.ToInt32(myReader["TicketNumberIncrement"].ToString());

                    //Groups
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    // The price-group array is always rebuilt with exactly five entries, one per
                    // PriceGroupName column, and each entry is created before its name is set.
                    priceGroup = new PriceGroup[5];
                    int counter = 0;

                    while (counter < priceGroup.Length)
                    {
                        priceGroup[counter] = new PriceGroup();
                        counter = counter + 1;
                    }

                    priceGroup[0].Name = myReader["PriceGroupName1"].ToString();
                    priceGroup[1].Name = myReader["PriceGroupName2"].ToString();
                    priceGroup[2].Name = myReader["PriceGroupName3"].ToString();
                    priceGroup[3].Name = myReader["PriceGroupName4"].ToString();
                    priceGroup[4].Name = myReader["PriceGroupName5"].ToString();

                    // Group 1 must have a name, so a blank one becomes "1", matching the default
                    // used when no settings row exists. Groups 2 to 5 may stay blank.
                    if (priceGroup[0].Name.Trim() == "")
                    {
                        priceGroup[0].Name = "1";
                    }

                    //Orders
                    minimumOrderNumber = Convert.ToInt64(myReader["OrderNumberMin"].ToString());
                    increamentOrderNumber = Convert.ToInt32(myReader["OrderNumberIncrement"].ToString());
                    separateOrderNumber = Convert.ToBoolean(myReader["OrderNumberUseSeparate"].ToString());

                    minimumAgreementNumber = Convert.ToInt64(myReader["OrderAgreementNumberMin"].ToString());
                    increamentAgreementNumber = Convert.ToInt32(myReader["OrderAgreementNumberIncrement"].ToString());

                    minimumFeeNumber = Convert.ToInt64(myReader["OrderFeeNumberMin"].ToString());
                    increamentFeeNumber = Convert.ToInt32(myReader["OrderFeeNumberIncrement"].ToString());

                    minimumBillNumber = Convert.ToInt64(myReader["BillNumberMin"].ToString());
                    increamentBillNumber = Convert.ToInt32(myReader["BillNumberIncrement"].ToString());

                    minimumCreditBillNumber = Convert.ToInt64(myReader["CreditBillNumberMin"].ToString());
                    increamentCreditBillNumber = Convert.ToInt32(myReader["CreditBillNumberIncrement"].ToString());

                    // The value is read as Int32 and cast to short. In the default unchecked
                    // context, a value outside the short range keeps only its low 16 bits.
                    maxBillRemind = (short)Convert.ToInt32(myReader["BillRemindMax"].ToString());
                    feeBillRemind = (short)Convert.ToInt32(myReader["BillRemindFee"].ToString());
                    maxOneBillRemind = Convert.ToBoolean(myReader["BillRemindMaxOneFee"].ToString());
                    boolRebillRees = Convert.ToBoolean(myReader["BillRemindRebill"].ToString());
                    boolUpdateFeeDescription = Convert.ToBoolean(myReader["BillRemindUpdate"].ToString());
                    if (strUpdateFeeDescription == null)
                    {
                        strUpdateFeeDescription = "";
                    }
                    // ToString on a NULL column yields an empty string, so the description is
                    // never null after this line.
                    strUpdateFeeDescription = myReader["BillRemindUpdateDescription"].ToString();

                    //Files
                    noteFileOption = Convert.ToInt16(myReader["NoteFileOption"].ToString());
                    // Folder paths are stored as read, with NULL becoming an empty string.
                    noteFileFolder = myReader["NoteFileFolder"].ToString();

                    customerFileOption = Convert.ToInt16(myReader["CustomerFileOption"].ToString());
                    customerFileFolder = myReader["CustomerFileFolder"].ToString();
                }
                else
                {
                    //Customers
                    minimumCustomerNumber = 1;
                    // Defaults used when no active settings row exists: every number series starts
                    // at 1 and steps by 1.
                    increamentCustomerNumber = 1;
                    generateCustomerNumber = false;

                    //Tickets
                    minimumTicketNumber = 1;
                    increamentTicketNumber = 1;

                    //Groups
                    if (priceGroup != null)
                    {
                        try
                        {
                            priceGroup = null;
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                    priceGroup = new PriceGroup[5];
                    int counter = 0;

                    while (counter < priceGroup.Length)
                    {
                        priceGroup[counter] = new PriceGroup();
                        counter = counter + 1;
                    }

                    priceGroup[0].Name = "1";
                    priceGroup[1].Name = "";
                    priceGroup[2].Name = "";
                    priceGroup[3].Name = "";
                    priceGroup[4].Name = "";

                    //Orders
                    minimumOrderNumber = 1;
                    increamentOrderNumber = 1;
                    // These defaults are not all zero or false: separate order numbering is on,
                    // and the reminder maximum and fee are both 1.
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
                // On an SQL error, fields assigned before the failure keep their new values and
                // all others keep their previous ones.
                SqlExceptionError(ex);
            }
            finally
            {
                sqlServerConnection.Close();
            }
        }

        private long CountRowsInTable(string table, string conditions)
        {
            SqlConnection sqlServerConnection;
            SqlDataReader myReader;
            // -1 marks a failure. A successful COUNT always yields a row, so on success this is
            // replaced by 0 or more.
            long counter = -1;

            sqlServerConnection = ConnectToDatabase(databaseConnection2);

            System.Data.SqlClient.SqlCommand myCommand = null;
            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = sqlServerConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string myQuery = "";

                // The key column is taken to be the table name plus "ID". Example: table "Bill"
                // with conditions "Active = 'True'" gives SELECT COUNT (Bill.BillID) AS 'COUNT'
                // FROM Bill WHERE Active = 'True'. conditions is inserted as SQL text and must not
                // be empty, because WHERE needs an expression.
                myQuery = "SELECT COUNT (" + table + "." + table + "ID) AS 'COUNT' FROM " + table + " WHERE " +
                    conditions;

                myCommand.CommandText = string.Format(myQuery, this.Name);

                sqlServerConnection.Open();
                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    myReader.Read();
                    // The count is parsed as Int32 and then widened to the long return value.
                    counter = Convert.ToInt32(myReader["COUNT"].ToString());
                }
            }
            catch (SqlException ex)
            {
                SqlExceptionError(ex);
                // Any SQL error returns -1, which a caller can tell apart from a real count of 0.
                return -1;
            }
            finally
            {
                sqlServerConnection.Close();
            }

            return counter;
        }

        /// <summary>
        /// Copies the first active agreement post matched by searchString as a new active post on
        /// bill newBillID. The copy gets a fresh post number and the current time as both its
        /// created and modified time.
        /// </summary>
        private void CopyAgreementPostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlServerConnection;
            SqlDataReader myReader;

            string orderAgreementID = "";
            string agreementID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string agreementLength = "";
            string billIntervall = "";
            string billIntervallDays = "";
            string description = "";
            string startDate = "";
            string billDate = "";

            sqlServerConnection = ConnectToDatabase(databaseConnection2);

            // The post number is fetched before the lookup. If no row matches, the method returns
            // and the number goes unused.
            string newPostNumber = GetNewPostNumber();

            System.Data.SqlClient.SqlCommand myCommand = null;
            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = sqlServerConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string myQuery = "";

                myQuery += "SELECT ";
                myQuery += "AgreementPost.OrderAgreementID,";
                myQuery += "AgreementPost.TemplateAgreementID,";
                myQuery += "AgreementPost.Amount,";
                myQuery += "AgreementPost.Price,";
                myQuery += "AgreementPost.Discount,";
                myQuery += "AgreementPost.Length,";
                myQuery += "AgreementPost.BillIntervall,";
                myQuery += "AgreementPost.BillIntervallDays,";
                myQuery += "AgreementPost.Description,";
                myQuery += "AgreementPost.StartDate,";
                myQuery += "AgreementPost.BillDate,";
                myQuery += "AgreementPost.VatPercent,";
                myQuery += "AgreementPost.VatText";
                // searchString follows the Active test directly, so it must start with its own
                // connector, for example " AND AgreementPost.AgreementPostID = 42".
                myQuery += " FROM AgreementPost" +
                " WHERE AgreementPost.Active = 'True'" + searchString;

                myCommand.CommandText = string.Format(myQuery, this.Name);

                sqlServerConnection.Open();
                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Only the first row is copied, and any further matches are ignored.
                    myReader.Read();

                    // Every column is kept as text, with NULLs becoming empty strings, and passed
                    // back to SQL Server as string parameters in the insert.
                    orderAgreementID = myReader["OrderAgreementID"].ToString();
                    agreementID = myReader["TemplateAgreementID"].ToString();
                    amount = myReader["Amount"].ToString();
                    price = myReader["Price"].ToString();
                    discount = myReader["Discount"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    agreementLength = myReader["Length"].ToString();
                    billIntervall = myReader["BillIntervall"].ToString();
                    billIntervallDays = myReader["BillIntervallDays"].ToString();
                    description = myReader["Description"].ToString();
                    startDate = myReader["StartDate"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // No matching post means nothing is inserted; the finally block still closes
                    // the connection.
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
                sqlServerConnection.Close();
            }

            // One timestamp is used for both DateCreated and DateModified, so the new row shows
            // them equal.
            DateTime dtDate = DateTime.Now;

            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = sqlServerConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string myQuery = "";

                myQuery = "INSERT INTO [AgreementPost] ([Active],[BillID],[OrderAgreementID],[TemplateAgreementID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Length],[BillIntervall],[BillIntervallDays],[Description],[StartDate],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderAgreementID, @TemplateAgreementID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Length, @BillIntervall, @BillIntervallDays, @Description, @StartDate, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                // Only BillID comes from the caller. Order, template, amounts and dates come from
                // the source post, which is left unchanged.
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? string.Empty);
                myCommand.Parameters.AddWithValue("@OrderAgreementID", orderAgreementID);
                myCommand.Parameters.AddWithValue("@TemplateAgreementID", agreementID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? string.Empty);
                // Numbers were turned into text with the current culture's decimal separator.
                // Swapping a comma for a dot turns "12,50" into "12.50" before SQL Server converts
                // the string parameter to the column type.
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Length", agreementLength.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervall", billIntervall.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@BillIntervallDays", billIntervallDays.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                // Dates go in as their ToString text, so SQL Server has to parse that culture's
                // date format for StartDate and BillDate.
                myCommand.Parameters.AddWithValue("@StartDate", startDate);
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtDate));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtDate));
                // loggedInUser must be set before this call. Its UserName is recorded as both the
                // creator and the modifier.
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? string.Empty);
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? string.Empty);
                myCommand.CommandText = string.Format(myQuery, this.Name);

                sqlServerConnection.Open();

                SqlDataReader result;
                // The insert runs through ExecuteReader. The reader it returns is not read, and it
                // ends when finally closes the connection.
                result = myCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // An insert failure is reported only through SqlExceptionError. The method returns
                // normally either way, so the caller gets no signal.
                SqlExceptionError(ex);
            }
            finally
            {
                sqlServerConnection.Close();
            }
        }

        /// <summary>
        /// Follows the same read-then-insert pattern as CopyAgreementPostToBill, but for service
        /// posts. These have no length, billing interval or start date to carry over.
        /// </summary>
        private void CopyServicePostToBill(string searchString, string newBillID)
        {
            SqlConnection sqlServerConnection;
            SqlDataReader myReader;

            string orderServiceID = "";
            string serviceID = "";
            string amount = "";
            string price = "";
            string discount = "";
            string vatText = "";
            string vatPercent = "";
            string description = "";
            string billDate = "";

            sqlServerConnection = ConnectToDatabase(databaseConnection2);

            // The number is taken before the lookup, just as for agreement posts, and is used only
            // if a source row is found.
            string newPostNumber = GetNewPostNumber();

            System.Data.SqlClient.SqlCommand myCommand = null;
            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = sqlServerConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string myQuery = "";

                myQuery += "SELECT ";
                myQuery += "ServicePost.OrderServiceID,";
                myQuery += "ServicePost.TemplateServiceID,";
                myQuery += "ServicePost.Amount,";
                myQuery += "ServicePost.Price,";
                myQuery += "ServicePost.Discount,";
                myQuery += "ServicePost.Description,";
                myQuery += "ServicePost.BillDate,";
                myQuery += "ServicePost.VatPercent,";
                myQuery += "ServicePost.VatText";
                // searchString must begin with its own " AND ..." connector because it follows the
                // Active test directly.
                myQuery += " FROM ServicePost" +
                " WHERE ServicePost.Active = 'True'" + searchString;

                myCommand.CommandText = string.Format(myQuery, this.Name);

                sqlServerConnection.Open();
                myReader = myCommand.ExecuteReader();

                if (myReader.HasRows)
                {
                    // Only the first matching service post is copied.
                    myReader.Read();

                    orderServiceID = myReader["OrderServiceID"].ToString();
                    serviceID = myReader["TemplateServiceID"].ToString();
                    amount = myReader["Amount"].ToString();
                    price = myReader["Price"].ToString();
                    discount = myReader["Discount"].ToString();
                    vatText = myReader["VatText"].ToString();
                    vatPercent = myReader["VatPercent"].ToString();
                    description = myReader["Description"].ToString();
                    billDate = myReader["BillDate"].ToString();
                }
                else
                {
                    // Without a source row the method ends here without inserting anything.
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
                sqlServerConnection.Close();
            }

            DateTime dtDate = DateTime.Now;

            try
            {
                myCommand = new System.Data.SqlClient.SqlCommand();
                myCommand.Connection = sqlServerConnection;
                myCommand.CommandType = System.Data.CommandType.Text;
                string myQuery = "";

                // New service posts are always active, and both user columns are set to the
                // current user.
                myQuery = "INSERT INTO [ServicePost] ([Active],[BillID],[OrderServiceID],[TemplateServiceID],[Number],[Amount],[Price],[Discount],[VatText],[VatPercent],[Description],[BillDate],[DateCreated],[DateModified],[UserCreated],[UserModified]) VALUES('True', @BillID, @OrderServiceID, @TemplateServiceID, @Number, @Amount, @Price, @Discount, @VatText, @VatPercent, @Description, @BillDate, @DateCreated, @DateModified, @UserCreated, @UserModified)";
                myCommand.Parameters.AddWithValue("@BillID", newBillID ?? string.Empty);
                myCommand.Parameters.AddWithValue("@OrderServiceID", orderServiceID);
                myCommand.Parameters.AddWithValue("@TemplateServiceID", serviceID);
                myCommand.Parameters.AddWithValue("@Number", newPostNumber ?? string.Empty);
                // Comma-to-dot swapping covers quantity, price, discount and VAT percent, the
                // numeric columns read as culture-formatted text.
                myCommand.Parameters.AddWithValue("@Amount", amount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Price", price.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Discount", discount.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@VatText", vatText);
                myCommand.Parameters.AddWithValue("@VatPercent", vatPercent.Replace(",", "."));
                myCommand.Parameters.AddWithValue("@Description", description);
                myCommand.Parameters.AddWithValue("@BillDate", billDate);
                myCommand.Parameters.AddWithValue("@DateCreated", ConvertToSqlDateTime(dtDate));
                myCommand.Parameters.AddWithValue("@DateModified", ConvertToSqlDateTime(dtDate));
                myCommand.Parameters.AddWithValue("@UserCreated", loggedInUser.UserName ?? string.Empty);
                myCommand.Parameters.AddWithValue("@UserModified", loggedInUser.UserName ?? string.Empty);
                myCommand.CommandText = string.Format(myQuery, this.Name);

                sqlServerConnection.Open();

                SqlDataReader result;
                // Like the agreement copy, the insert runs as a reader that is never read and ends
                // when the connection closes.
                result = myCommand.ExecuteReader();
            }
            catch (SqlException ex)
            {
                // Failures are passed to SqlExceptionError, and the method returns normally either
                // way.
                SqlExceptionError(ex);
            }
            finally
            {
                sqlServerConnection.Close();
            }
        }
    }
}
